/*
 * Keeps the player's loop quest progress keyed by quest ID and reuses LoopQuestDataEx objects from
 * a static list pool. AddLoopQuestData either overwrites an existing entry's counters or takes a
 * pooled object, attaches its quest template and inserts it. It reports the first case to the
 * ILoopQuestListener as an update and the second as an add. Removal returns objects to the pool
 * before they leave the dictionary, and Clear goes through RemoveAllLoopQuest, so the listener is
 * told about a full clear too.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.Quest;


namespace World
{
    public class LoopQuestDataManager : WorldSingleton<LoopQuestDataManager>
    {

        public const int MAX_LOOP_QUEST_FINISH = 10;

        ILoopQuestListener mListener;

        /// <summary>
        /// 谱系任务数据 key->questID
        /// </summary>
        Dictionary<ushort, LoopQuestDataEx> mLoopQuests = new Dictionary<ushort, LoopQuestDataEx>();

        public LoopQuestDataManager()
        {

        }

        public void SetListener(ILoopQuestListener listener)
        {
            mListener = listener;
        }

        /// <summary>
        /// 添加谱系任务
        /// </summary>
        /// <param name="questID">任务ID</param>
        /// <param name="curCycle">当前环</param>
        /// <param name="curCycleFinishedCount">当前环完成数</param>
        /// <param name="finishedCount">完成数</param>
        public void AddLoopQuestData(ushort questID, ushort curCycle, ushort curCycleFinishedCount, ushort finishedCount)
        {
            // An existing entry keeps its questTemplate; only the three counters are overwritten.
            LoopQuestDataEx questEx;
            mLoopQuests.TryGetValue(questID, out questEx);
            if (questEx != null)
            {
                questEx.curCycle = curCycle;
                questEx.curCycleFinishCount = curCycleFinishedCount;
                questEx.finishCount = finishedCount;

                if (mListener != null)
                {
                    mListener.OnLoopQuestUpdate(questEx);
                }
            }
            else
            {
                questEx = LoopQuestDataEx.FromPool();
                questEx.questID = questID;
                questEx.curCycle = curCycle;
                questEx.curCycleFinishCount = curCycleFinishedCount;
                questEx.finishCount = finishedCount;
                // The template is looked up only on insert and may be null, which
                // GetLoopQuestDataByQuestType skips over.
                questEx.questTemplate = Data.QuestTemplateData.Instance().GetQuestTemplate(questID);

                mLoopQuests.Add(questID, questEx);

                if (mListener != null)
                {
                    mListener.OnLoopQuestAdd(questEx);
                }
            }
        }

        /// <summary>
        /// Unknown IDs are logged and ignored, and no callback fires.
        /// </summary>
        public void SetLoopQuestCurCycleFinishCount(ushort loopQuestID,ushort count)
        {
            LoopQuestDataEx questEx;
            mLoopQuests.TryGetValue(loopQuestID, out questEx);
            if (questEx == null)
            {
                Module.Log.Error("LoopQuestDataManager.SetLoopQuestCurCycleFinishCount can't find the loopQuest:" + loopQuestID);
                return;
            }

            questEx.curCycleFinishCount = count;

            if (mListener != null)
            {
                mListener.OnLoopQuestUpdate(questEx);
            }
        }


        /// <summary>
        /// 获取谱系任务数据
        /// </summary>
        /// <param name="questId">任务Id</param>
        /// <param name="log">没有找到时，是否打印错误日志</param>
        /// <returns></returns>
        public LoopQuestDataEx GetLoopQuestData(ushort questId,bool log = true)
        {
            LoopQuestDataEx questEx;
            mLoopQuests.TryGetValue(questId, out questEx);
            if (questEx == null && log)
            {
                Module.Log.Error("LoopQuestDataManager.GetLoopQuestData can't find the loopquest:" + questId);
            }
            return questEx;
        }

        /// <summary>
        /// 查找对应类型的谱系任务
        /// </summary>
        /// <param name="questType"></param>
        /// <returns></returns>
        public LoopQuestDataEx GetLoopQuestDataByQuestType(ushort questType)
        {
            // Returns the first match in dictionary enumeration order, so when several quests
            // share a loop type, which one comes back is not specified.
            foreach (var pair in mLoopQuests)
            {
                var questEx = pair.Value;
                if (questEx == null || questEx.questTemplate == null)
                {
                    continue;
                }
                if (questEx.questTemplate.loopQuestType == questType)
                {
                    return questEx;
                }
            }

            return null;

        }

        /// <summary>
        /// The key is removed and OnLoopQuestRemove fires even when the ID was not found; only the
        /// error log tells the two cases apart.
        /// </summary>
        public void RemoveLoopQuest(ushort questID)
        {
            LoopQuestDataEx questEx;
            mLoopQuests.TryGetValue(questID, out questEx);
            if (questEx == null)
            {
                Module.Log.Error("LoopQuestDataManager.RemoveLoopQuest can't find the loopquest:" + questID);
            }
            else
            {
                LoopQuestDataEx.ToPool(questEx);
            }

            mLoopQuests.Remove(questID);

            if (mListener != null)
            {
                mListener.OnLoopQuestRemove(questID);
            }
        }

        public void RemoveAllLoopQuest()
        {

            // Every entry goes back to the pool before the dictionary is emptied.
            foreach (var pair in mLoopQuests)
            {
                var questEx = pair.Value;
                LoopQuestDataEx.ToPool(questEx);
            }
            mLoopQuests.Clear();

            if (mListener != null)
            {
                mListener.OnLoopQuestRemoveAll();
            }
        }

        public void Clear()
        {
            RemoveAllLoopQuest();
        }

    }



    /// <summary>
    /// A plain progress record for one loop quest, meant to be taken with FromPool and given back
    /// with ToPool.
    /// </summary>
    public class LoopQuestDataEx
    {

        public ushort questID;//任务ID
        public ushort curCycle;//当前环
        public ushort curCycleFinishCount;//当前环完成数
        public ushort finishCount;//已完成数
        public Data.QuestTemplate questTemplate;

        static List<LoopQuestDataEx> mLoopQuestExPool = new List<LoopQuestDataEx>();

        public LoopQuestDataEx()
        {

        }

        /// <summary>
        /// The pool is last-in, first-out, so the most recently returned object is reused first.
        /// Only new objects are Reset here, because pooled ones were already Reset in ToPool.
        /// </summary>
        public static LoopQuestDataEx FromPool()
        {
            LoopQuestDataEx inst;
            if (mLoopQuestExPool.Count > 0)
            {
                inst = mLoopQuestExPool[mLoopQuestExPool.Count - 1];
                mLoopQuestExPool.RemoveAt(mLoopQuestExPool.Count - 1);
            }
            else
            {
                inst = new LoopQuestDataEx();
                inst.Reset();
            }
            return inst;
        }

        public static void ToPool(LoopQuestDataEx inst)
        {
            if (inst == null)
            {
                return;
            }

            inst.Reset();

            // This linear search keeps the same object from being stored twice, which would later
            // hand it to two owners.
            if (mLoopQuestExPool.IndexOf(inst) != -1)
            {
                return;
            }

            mLoopQuestExPool.Add(inst);
        }

        public LoopQuestDataEx Reset()
        {
            questID = 0;
            curCycle = 0;
            curCycleFinishCount = 0;
            finishCount = 0;
            return this;
        }
    }
}
