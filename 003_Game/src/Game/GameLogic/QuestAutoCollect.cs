/*
 * Automatically moves the player to the nearest NPC of one template and interacts with it while a
 * quest needs that. BeginAutoCollect sets the quest and the NPC template; when no template is
 * given, it takes it from the quest's next unfinished dialog-NPC condition. Update runs a
 * countdown and, every OBSERVE_SPAN seconds while the player is not casting, path-finding,
 * chanting, channeling or tetanic, sorts matching NPCs by distance and clicks the nearest. The run
 * ends through EndAutoCollect, which OnQuestCanSubmit and Clear call; OnQuestCanSubmit may first
 * send the player to submit.
 */
using System;

using System.Collections.Generic;

using UnityEngine;



using Module = global::Module;

using World;

using World.AoI;
using Data;

using Engine.Pool;

using Game.Control;



namespace Game.GameLogic

{

    public class QuestAutoCollect

    {

        /// <summary>
        /// Seconds between scans once collecting is active.
        /// </summary>
        const float OBSERVE_SPAN = 0.5f;

        private static QuestAutoCollect s_instance;

        private ushort m_questID;

        /// <summary>
        /// Starts at 0, so the first Update after BeginAutoCollect scans at once; each time it
        /// expires it is reset to OBSERVE_SPAN.
        /// </summary>
        private float m_collectCountDown;

        private List<ushort> m_templateIDList = new List<ushort>();

        /// <summary>
        /// Pooled entries rebuilt on every scan; ClearDistanceSelector returns them to the pool
        /// first.
        /// </summary>
        private List<DistanceSelector> m_distSelectorList = new List<DistanceSelector>();



        private class DistanceSelector : SimplePool<DistanceSelector>, IComparable<DistanceSelector>

        {

            public ulong aoiID;

            public float dist;



            /// <summary>
            /// Orders by ascending distance, so Sort puts the nearest NPC at index 0.
            /// </summary>
            public int CompareTo(DistanceSelector other)

            {

                if (this.dist > other.dist)

                {

                    return 1;

                }

                else if (this.dist < other.dist)

                {

                    return -1;

                }

                else

                {

                    return 0;

                }

            }



            public DistanceSelector Reset()

            {

                aoiID = 0;

                dist = 0;

                return this;

            }

        }



        public QuestAutoCollect()

        {

        }



        public static QuestAutoCollect Instance()

        {

            if (s_instance == null)

            {

                s_instance = new QuestAutoCollect();

            }



            return s_instance;

        }



        public void Update(float delay)

        {

            // Example: a countdown of 0 and a delay of 0.016 give -0.016, so a scan runs and the
            // countdown goes back to 0.5.
            if (m_questID != 0 && m_collectCountDown >= 0)

            {

                m_collectCountDown -= delay;

                if (m_collectCountDown < 0)

                {

                    //冷却时间到了，观测并自动寻路去采集

                    m_collectCountDown = OBSERVE_SPAN;

                    if (CanProcessAuto())

                    {

                        ObserveNeedCollect();

                    }

                }

            }

        }



        public ushort GetQuestID()

        {

            return m_questID;

        }



        private bool CanProcessAuto()

        {

            //战斗过程中，先不自动移动在采集

            if (SkillLogic.Instance().IsCastRequesting())

            {

                return false;

            }



            //寻路过程跟读条过程中不进行自动采集

            if (PathController.Instance().IsPathFinding())

            {

                return false;

            }



            if(ChantLogic.Instance().IsChanting() || ChantLogic.Instance().IsChanneling() || MainPlayer.Instance().IsTetanic())

            {

                return false;

            }



            return true;

        }



        private void ClearDistanceSelector()

        {

            foreach (DistanceSelector selector in m_distSelectorList)

            {

                SimplePool<DistanceSelector>.ToPool(selector);

            }

            m_distSelectorList.Clear();

        }



        private void ObserveNeedCollect()

        {

            ClearDistanceSelector();



            Dictionary<ulong, AoIObject> aoiDict = WorldSingleton<AoIObjectManager>.Instance().AoIObjects;

            float dist = 0;

            Vector3 pos;

            DistanceSelector selector;

            foreach (KeyValuePair<ulong, AoIObject> pair in aoiDict)

            {

                AoIObject aoiObj = pair.Value;

                if (aoiObj.IsNPC() == false)

                {

                    continue;

                }

                NPC npc = aoiObj as NPC;

                if (npc == null || npc.GetNPCTemplate() == null)

                {

                    continue;

                }



                // Only NPCs whose template is in the list are candidates; BeginAutoCollect keeps
                // exactly one entry there.
                if (m_templateIDList.Contains(npc.GetTemplateID()) == false)

                {

                    continue;

                }

                

                dist = WorldSingleton<AoIObjectManager>.Instance().CalDistance(aoiObj, MainPlayer.Instance());

                pos = aoiObj.GetLocationEx().pos;



                selector = SimplePool<DistanceSelector>.FromPool();

                selector.aoiID = aoiObj.GetAoIID();

                selector.dist = dist;



                m_distSelectorList.Add(selector);

            }



            // With no matching NPC in view, nothing is clicked and the next scan tries again.
            if (m_distSelectorList.Count == 0)

            {

                return;

            }



            m_distSelectorList.Sort();



            // Nearest candidate after sorting.
            ulong aoiID = m_distSelectorList[0].aoiID;



            //直接调用进行点击，内部会处理寻路并采集

            MainPlayerController.Instance().RequestClickAoIObject(aoiID, false, true);

        }



        /// <summary>
        /// An explicit npcTemplateID skips the quest lookup. A call for the quest already being
        /// collected changes nothing, and a template ID still 0 after lookup does not start
        /// collecting.
        /// </summary>
        public void BeginAutoCollect(ushort questID, ushort npcTemplateID = 0)

        {

            if (npcTemplateID == 0)

            {

                QuestDataEx questData = WorldSingleton<QuestDataManager>.Instance().GetQuestData(questID, true);

                if (questData == null)

                {

                    return;

                }



                uint sourceID = 0;

                ushort destID = 0;

                ushort resultType = 0;

                uint resultParam = 0;

                questData.GetNextNotFinishCondition(out resultType, out sourceID, out destID, out resultParam);

                // Only a dialog-NPC condition starts collecting; its source ID is used as the NPC
                // template ID.
                if (resultType != (ushort)TELNERIO.Common.QuestDef.FinishConditionType.DIALOG_NPC)

                {

                    return;

                }



                npcTemplateID = (ushort)sourceID;

            }



            if (m_questID == questID)

            {

                return;

            }



            if (npcTemplateID == 0)

            {

                return;

            }



            m_collectCountDown = 0;



            m_questID = questID;

            m_templateIDList.Clear();

            m_templateIDList.Add(npcTemplateID);

        }



        public void EndAutoCollect()

        {

            m_questID = 0;

        }



        /// <summary>
        /// Ignored unless it is the quest being collected. Quests marked for auto-submit send the
        /// player to submit, and collecting stops in either case.
        /// </summary>
        public void OnQuestCanSubmit(ushort questID)

        {

            if (m_questID != questID)

            {

                return;

            }



            QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(questID);

            if (template != null && template.NeedAutoSubmit())

            {

                QuestLogic.Instance().GotoQuestConditionOrSubmit(questID);

            }

            EndAutoCollect();

        }



        public void Clear()

        {

            EndAutoCollect();

        }

    }

}
