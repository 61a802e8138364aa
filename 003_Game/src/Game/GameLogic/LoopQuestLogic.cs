/*
 * Coordinates the client's five kinds of repeatable loop quests through one handler per kind,
 * stored in an array indexed by the QUEST_* constants. Quest events from the data managers arrive
 * through the listener callbacks. Each event is matched to handlers with IsFitQuest and leads to
 * red-point and panel refreshes, which read held quests from QuestDataManager and counts from
 * RoleLimitManager. Panel actions (pay to finish, refresh, go, transfer) become server requests.
 * The paid actions first show a cost notice and then resume in a confirm callback that reads the
 * quest ID stored in m_submitQuestID. AutoAcceptLoopQuest scans the can-accept list and sends a
 * direct-accept request for each eligible loop quest.
 */
namespace Game.GameLogic
{
    using System.Collections.Generic;

    using Data;

    using Module = global::Module;

    using World;

    using UnityEngine;

    using Game.UI;

    using TELNERIO.Proto;

    using Control;

    using Game.GameLogic.AutoPathing;

    using Game.GameLogic.TriggerTip;



    public class LoopQuestLogic : LogicBase, ILoopQuestListener

    {

        /// <summary>
        /// Slot indices into m_coreLogic used by the panel-facing methods; they are not the
        /// QuestTemplate.YY_DAYLY_* loop types that AutoAcceptLoopQuest, GetAcceptedLoopQuest and
        /// TransferQuest take, and handlers convert a slot to its loop type through GetQuestType.
        /// </summary>
        public const int QUEST_DAILY = 0;

        public const int QUEST_FACTION = 1;

        public const int QUEST_JOB = 2;

        public const int QUEST_BROTHERHOOD = 3;

        public const int QUEST_WEAK_FACTION = 4;

        /// <summary>
        /// Length of m_coreLogic; GetCoreLogic rejects any index equal to or above it.
        /// </summary>
        public const int QUEST_COUNT = 5;



        private const ushort SCENE_PRELOAD_TO_ID = 1;



        private static LoopQuestLogic s_instance;



        /// <summary>
        /// Quest ID held between showing a cost notice and its confirm callback; the submit and
        /// refresh flows share it, so whichever request was made last decides the ID the
        /// confirmation sends.
        /// </summary>
        private ushort m_submitQuestID;



        /// <summary>
        /// One handler per slot; the broadcast loops skip null entries and GetCoreLogic logs them.
        /// </summary>
        private ILoopQuestCoreListener[] m_coreLogic = new ILoopQuestCoreListener[QUEST_COUNT];



	    /// <summary>
	    /// Construction registers this object as the LoopQuestDataManager listener and fills every
	    /// slot from the handlers' own singletons, so Instance() is the expected way to obtain it.
	    /// </summary>
	    public LoopQuestLogic()

        {

            WorldSingleton<LoopQuestDataManager>.Instance().SetListener(this);



            m_coreLogic[QUEST_DAILY] = DailyQuestLogic.Instance();

            m_coreLogic[QUEST_FACTION] = FactionQuestLogic.Instance();

            m_coreLogic[QUEST_JOB] = JobQuestLogic.Instance();

            m_coreLogic[QUEST_BROTHERHOOD] = BrotherhoodQuestLogic.Instance();

            m_coreLogic[QUEST_WEAK_FACTION] = WeakFactionQuestLogic.Instance();

        }



        public static LoopQuestLogic Instance()

	    {

		    // Created on first use; the constructor's registration side effects happen only then.
		    if (s_instance == null)

		    {

			    s_instance = new LoopQuestLogic();

		    }



		    return s_instance;

	    }



        #region 逻辑接口

	    public override void Clear()

        {

            base.Clear();

            // Also empties the shared loop-quest data store, so loop-quest data must be delivered
            // again after a logic reset.
            WorldSingleton<LoopQuestDataManager>.Instance().Clear();

        }

        #endregion



        #region ILoopQuestListener

        /// <summary>
        /// This handler and the three that follow do nothing; panel refreshes are driven by the
        /// quest-level callbacks below.
        /// </summary>
        public void OnLoopQuestUpdate(LoopQuestDataEx questData)

        {

        }



        public void OnLoopQuestAdd(LoopQuestDataEx questData)

        {

        }



        public void OnLoopQuestRemove(ushort loopQuestType)

        {

        }



        public void OnLoopQuestRemoveAll()

        {

        }



        /// <summary>
        /// A quest log entry changed: only the accepted-quest area of matching panels is redrawn,
        /// and handlers whose CanUpdateUI is false are skipped. Unlike UpdateQuest, no red point
        /// and no rule area is refreshed here.
        /// </summary>
        public void OnQuestFCLogChange(QuestDataEx questData, int logKey, ushort subKey)

        {

            if (questData == null || questData.questTemplate == null)

            {

                return;

            }



            foreach (ILoopQuestCoreListener listener in m_coreLogic)

            {

                if (listener == null)

                {

                    continue;

                }



                // Several handlers may accept the same template, and each one that does is
                // updated.
                if (listener.IsFitQuest(questData.questTemplate) == true)

                {

                    if (listener.CanUpdateUI() == false)

                    {

                        continue;

                    }



                    UpdateAcceptedUI(listener);

                }

            }

        }



        public void OnQuestAddOrUpdate(QuestDataEx questData)

        {

            if (questData == null || questData.questTemplate == null)

            {

                return;

            }



            // Add and update take the same path as remove and complete, a refresh of every
            // matching handler.
            UpdateQuest(questData.questTemplate);

        }



        public void OnQuestRemove(ushort questID)

        {

            // The template is looked up by ID, so this works from the ID alone; an ID with no
            // template makes UpdateQuest return at once.
            QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(questID);

            UpdateQuest(template);

        }



        public void OnQuestComplete(ushort questID)

        {

            QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(questID);

            UpdateQuest(template);

        }



        /// <summary>
        /// Shared refresh path: every handler whose IsFitQuest accepts the template first refreshes
        /// its red point and then redraws its whole panel, rule area and accepted area.
        /// </summary>
        public void UpdateQuest(QuestTemplate questTemplate)

        {

            if (questTemplate == null)

            {

                return;

            }



            foreach (ILoopQuestCoreListener listener in m_coreLogic)

            {

                if (listener == null)

                {

                    continue;

                }



                if (listener.IsFitQuest(questTemplate) == true)

                {

                    listener.RefreshRedPoint();

                    UpdateCanAcceptUI(listener);

                }

            }

        }



        public void RefreshRedPoint(ushort questType)

        {

            ILoopQuestCoreListener coreLogic = GetCoreLogic(questType);

            if (coreLogic == null)

            {

                return;

            }



            coreLogic.RefreshRedPoint();

        }



        private void UpdateCanAcceptUI(ILoopQuestCoreListener questLogic)

        {

            if (questLogic == null)

            {

                return;

            }



            // UpdateRuleUI begins with ClearPage, so it runs first and UpdateAcceptedUI then
            // writes condition and button text onto the cleared page.
            UpdateRuleUI(questLogic);

            UpdateAcceptedUI(questLogic);

        }



        public void UpdateCanAcceptUI(ushort questType)

        {

            ILoopQuestCoreListener coreLogic = GetCoreLogic(questType);

            if (coreLogic == null)

            {

                return;

            }



            UpdateCanAcceptUI(coreLogic);

        }



        /// <summary>
        /// Maps a slot to its handler. An out-of-range index is logged and gives null; an empty
        /// slot is logged and its null is returned as well, so callers need only a null check.
        /// Example: questType 5 equals QUEST_COUNT and is rejected.
        /// </summary>
        private ILoopQuestCoreListener GetCoreLogic(ushort questType)

        {

            if (questType >= QUEST_COUNT)

            {

                Module.Log.Error("LoopQuestLogic.GetCoreLogic index out of range:" + questType);

                return null;

            }



            if (m_coreLogic[questType] == null)

            {

                Module.Log.Error("LoopQuestLogic.GetCoreLogic empty logic");

            }



            return m_coreLogic[questType];

        }



        /// <summary>
        /// Fired when a count changes; gives one slot the same red-point and full-panel refresh
        /// that UpdateQuest gives matching handlers.
        /// </summary>
        public void OnQuestCountChange(ushort questType)

        {

            ILoopQuestCoreListener questLogic = GetCoreLogic(questType);

            if (questLogic == null)

            {

                return;

            }



            questLogic.RefreshRedPoint();

            UpdateCanAcceptUI(questLogic);

        }



        #endregion

        /// <summary>
        /// A filter of 0 means every eligible loop quest. Any other value is a QuestTemplate loop
        /// type (YY_DAYLY_*), not a slot, and limits both the cap check and the accept loop to that
        /// type.
        /// </summary>
        public void AutoAcceptLoopQuest(ushort questTypeFilter = 0)

        {

            if(questTypeFilter != 0)

            {

                int limitCount = 0;

                int limitMaxCount = 0;

                // Reads the RoleLimitLogic counter that belongs to the loop type; an unknown
                // nonzero type is logged and nothing is sent.
                switch (questTypeFilter)

                {

                    case Data.QuestTemplate.YY_DAYLY_XIEZHU:

                        RoleLimitLogic.Instance().GetDailyLoopQuestCount(out limitCount, out limitMaxCount);

                        break;

                    case Data.QuestTemplate.YY_DAYLY_JUSTICE:

                        RoleLimitLogic.Instance().GetJusticeLoopQuestCount(out limitCount, out limitMaxCount);

                        break;

                    case Data.QuestTemplate.YY_DAYLY_EVIL:

                        RoleLimitLogic.Instance().GetEvilLoopQuestCount(out limitCount, out limitMaxCount);

                        break;

                    case Data.QuestTemplate.YY_DAYLY_JOB:

                        RoleLimitLogic.Instance().GetJobLoopQuestCount(out limitCount, out limitMaxCount);

                        break;

                    case Data.QuestTemplate.YY_DAYLY_BROTHERHOOD:

                        RoleLimitLogic.Instance().GetBrotherhoodQuestCount(out limitCount, out limitMaxCount);

                        break;

                    case Data.QuestTemplate.YY_DAYLY_JUSTICE_WEAK:

                        RoleLimitLogic.Instance().GetJusticeWeakFactionQuestCount(out limitCount, out limitMaxCount);

                        break;

                    case Data.QuestTemplate.YY_DAYLY_EVIL_WEAK:

                        RoleLimitLogic.Instance().GetEvilWeakFactionQuestCount(out limitCount, out limitMaxCount);

                        break;

                    default:

                        Module.Log.Error("LoopQuestLogic.AutoAcceptLoopQuest unhandle type:" + questTypeFilter);

                        return;

                }



                // The weak-faction tab is told whether the selected counter is at zero, whichever
                // of the listed types was passed.
                FactionLogic.Instance().UpdateWeakFactionTab(limitCount == 0);



                // Cap reached for this type, e.g. limitCount 10 with limitMaxCount 10, so no
                // accept request is sent.
                if (limitCount >= limitMaxCount)

                {

                    return;

                }

            }



            // Refreshes unconditionally before reading, while HasCanAcceptQuest refreshes only
            // when the manager flags the data as stale.
            WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();

            List<QuestTemplate> canAcceptList = WorldSingleton<QuestDataManager>.Instance().GetCanAcceptData();

            QuestDataEx acceptedQuest = null;

            if(questTypeFilter != 0)

            {

                // Looked up once before the loop, so that templates of a type already held can be
                // skipped below.
                acceptedQuest = GetAcceptedLoopQuest(questTypeFilter);

            }

            

            foreach (QuestTemplate template in canAcceptList)

            {

                if (template.IsLoop() != true)

                {

                    continue;

                }



                // Job loops need the job-quest system switch on, brotherhood loops need an
                // existing social group, and weak-faction loops need a weak faction; templates
                // failing their check are skipped.
                if (template.loopQuestType == QuestTemplate.YY_DAYLY_JOB

                    && SystemParamLogic.Instance().IsJobQuestOpen() == false)

                {

                    continue;

                }



                if (template.IsBrotherhoodLoop() && World.Social.BrotherhoodManager.Instance().HasSocial() == false)

                {

                    continue;

                }



                if (template.IsWeakFactionLoop() && WorldSingleton<FactionManager>.Instance().HasWeakFaction() == false)

                {

                    continue;

                }



                if (questTypeFilter != 0)

                {

                    if (template.loopQuestType != questTypeFilter)

                    {

                        continue;

                    }



                    //只情况刷新的那个问题，如果本身已经接了，不再自动接

                    if(acceptedQuest != null && acceptedQuest.questTemplate.loopQuestType == template.loopQuestType)

                    {

                        continue;

                    }

                }



                // One request per surviving template. With filter 0 several types can be requested
                // in one call, and the already-held check above does not run.
                RequestAcceptDirectly(template.QuestTemplateID);

            }

        }



        /// <summary>
        /// Linear scan of all held quests; returns the first loop quest of the given loop type in
        /// dictionary enumeration order, or null when none is held.
        /// </summary>
        public QuestDataEx GetAcceptedLoopQuest(ushort loopQuestType)

        {

            Dictionary<ushort, QuestDataEx> questDict = WorldSingleton<QuestDataManager>.Instance().allQuestData;

            foreach (KeyValuePair<ushort, QuestDataEx> pair in questDict)

            {

                QuestDataEx questData = pair.Value;

                QuestTemplate template = questData.questTemplate;

                if (template == null)

                {

                    continue;

                }



                if (template.IsLoop() != true)

                {

                    continue;

                }



                if (template.loopQuestType != loopQuestType)

                {

                    continue;

                }



                return questData;

            }



            return null;

        }



        /// <summary>
        /// Returns the QuestID of the first entry in the type's level group whose Job is 0 or
        /// equals the player's job and whose MinLevel..MaxLevel range includes the player's level.
        /// Returns 0 when the group is missing or no entry matches. Example: at level 35, with
        /// entries for levels 1-30 and then 31-40, the second entry's QuestID is returned.
        /// </summary>
        public ushort GetFitQuestID(ushort type)

        {

            List<QuestLoopLevelTemplate> templates = QuestLoopLevelData.Instance().GetLevelGroup(type);

            if (templates == null)

            {

                return 0;

            }



            foreach (QuestLoopLevelTemplate template in templates)

            {

                if (template.Job != 0

                    && template.Job != World.AoI.MainPlayer.Instance().GetJob())

                {

                    continue;

                }



                if (template.MinLevel > World.AoI.MainPlayer.Instance().GetLevel()

                    || template.MaxLevel < World.AoI.MainPlayer.Instance().GetLevel())

                {

                    continue;

                }



                return template.QuestID;

            }



            return 0;

        }



        /// <summary>
        /// Sends one drop request for each held quest whose template IsFaction, whether or not it
        /// is a loop quest.
        /// </summary>
        public void RequestDropAllFactionQuest()

        {

            Dictionary<ushort, QuestDataEx> questDict = WorldSingleton<QuestDataManager>.Instance().allQuestData;

            foreach (KeyValuePair<ushort, QuestDataEx> pair in questDict)

            {

                QuestDataEx questData = pair.Value;

                QuestTemplate template = questData.questTemplate;

                if (template == null)

                {

                    continue;

                }



                if (template.IsFaction() == false)

                {

                    continue;

                }



                RequestDropQuest(template.QuestTemplateID);

            }

        }



        /// <summary>
        /// Matches held loop quests on QuestDisplayType rather than on loop type.
        /// </summary>
        public void RequestDropAllLoopQuest(ushort displayType)

        {

            Dictionary<ushort, QuestDataEx> questDict = WorldSingleton<QuestDataManager>.Instance().allQuestData;

            foreach (KeyValuePair<ushort, QuestDataEx> pair in questDict)

            {

                QuestDataEx questData = pair.Value;

                QuestTemplate template = questData.questTemplate;

                if (template == null)

                {

                    continue;

                }



                if (template.IsLoop() == false)

                {

                    continue;

                }



                if (template.QuestDisplayType == displayType)

                {

                    RequestDropQuest(template.QuestTemplateID);

                }

            }

        }



        /// <summary>
        /// Only sends the request; this method changes no local quest state.
        /// </summary>
        public void RequestDropQuest(ushort questID)

        {

            global::TELNERIO.Proto.C2SS_Quest.RequestDropQuest requestDropQuest = new global::TELNERIO.Proto.C2SS_Quest.RequestDropQuest();

            requestDropQuest.quest_id = questID;



            CommManager.Instance().Send(requestDropQuest);

        }



        private void RequestAcceptDirectly(ushort questID)

        {

            global::TELNERIO.Proto.C2SS_Quest.RequestDirectAccept requestAccept = new global::TELNERIO.Proto.C2SS_Quest.RequestDirectAccept();

            requestAccept.quest_id = questID;



            CommManager.Instance().Send(requestAccept);

        }



        /// <summary>
        /// First step of pay-to-finish. It stores the ID, reads the cost of one submit action for
        /// the notice text, and checks affordability with the false flag. The notice then calls
        /// OnRequestSubmitQuestDirectly on confirmation, which rechecks with true.
        /// </summary>
        public void RequestSubmitQuestDirectly(ushort questID)

        {

            m_submitQuestID = questID;

            int consumeValue = CommercialLogic.Instance().GetActionConsumeValue(BusinessTemplate.ACTION_SUBMIT_QUEST, 1);

            SystemInfoArgs infoArgs = new SystemInfoArgs(1);

            infoArgs.SetValue(0, consumeValue);

            bool isSubmit = CommercialLogic.Instance().CheckActionConsume(BusinessTemplate.ACTION_SUBMIT_QUEST, 1, false);



            ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_QUEST_SUBMIT, isSubmit, 

                ErrorCodeData.ERROR_INFO_CONFIRM_SUBMIT_QUEST, infoArgs, OnRequestSubmitQuestDirectly);

        }



        private void OnRequestSubmitQuestDirectly()

        {

            // The client-side money recheck runs only when the debug pre-check switch is on; when
            // it is off, the request goes out without it.
            if (DebugLogic.Instance().GetClientPreCheck())

            {

                if (CommercialLogic.Instance().CheckActionConsume(BusinessTemplate.ACTION_SUBMIT_QUEST, 1, true) == false)

                {

                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NOT_ENOUGH_MONEY);

                    return;

                }

            }

            

            QuestTemplate questTemplate = QuestTemplateData.Instance().GetQuestTemplate(m_submitQuestID);

            if (questTemplate != null)

            {

                // Faction quests and faction or weak-faction loops are logged under the faction
                // submit action, and job loops under the job one. Other types log nothing but are
                // still submitted.
                int logType = 0;

                if (questTemplate.IsFaction() 

                    || questTemplate.IsFactionLoop()

                    || questTemplate.IsWeakFactionLoop())

                {

                    logType = (int)External.SMoneyActionID.QUEST_SUBMIT_FACTION;

                }

                else if (questTemplate.IsJobLoop())

                {

                    logType = (int)External.SMoneyActionID.QUEST_SUBMIT_JOB_DAILY;

                }



                if (logType != 0)

                {

                    CommercialLogic.Instance().LogActionEvent(logType, BusinessTemplate.ACTION_SUBMIT_QUEST, 1);

                }

            }



	        // Uses m_submitQuestID as it stands now, which reflects the latest
	        // RequestSubmitQuestDirectly or RequestRefreshQuest call.
	        global::TELNERIO.Proto.C2SS_Quest.RequestDirectSubmit requestSubmit = new global::TELNERIO.Proto.C2SS_Quest.RequestDirectSubmit();

	        requestSubmit.quest_id = m_submitQuestID;

	        CommManager.Instance().Send(requestSubmit);

        }



        /// <summary>
        /// Same two-step notice flow as submit, but the cost action comes from
        /// GetQuestRefreshActionID and confirmation goes to OnRequestRefreshQuest.
        /// </summary>
        public void RequestRefreshQuest(ushort questID)

        {

            m_submitQuestID = questID;

            ushort actionID = GetQuestRefreshActionID(m_submitQuestID);

            int consumeValue = CommercialLogic.Instance().GetActionConsumeValue(actionID, 1);

            bool isSubmit = CommercialLogic.Instance().CheckActionConsume(actionID, 1, false);

            SystemInfoArgs infoArgs = new SystemInfoArgs(1);

            infoArgs.SetValue(0, consumeValue);

            ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_QUEST_REFRSH, isSubmit, ErrorCodeData.ERROR_INFO_CONFIRM_REFRESH_QUEST, infoArgs, OnRequestRefreshQuest);

        }



        private void OnRequestRefreshQuest()

        {

            ushort actionID = GetQuestRefreshActionID(m_submitQuestID);

            int consumeValue = CommercialLogic.Instance().GetActionConsumeValue(actionID, 1);

            // Unlike the submit path, a failed pre-check returns without showing the
            // not-enough-money message.
            if (DebugLogic.Instance().GetClientPreCheck() && CommercialLogic.Instance().CheckActionConsume(actionID, 1, true) == false)

            {

                return;

            }



            QuestTemplate questTemplate = QuestTemplateData.Instance().GetQuestTemplate(m_submitQuestID);

            if (questTemplate != null)

            {

                // Same logging split as submit, but with the refresh action IDs and the action ID
                // chosen for this quest.
                int logType = 0;

                if (questTemplate.IsFaction()

                    || questTemplate.IsFactionLoop()

                    || questTemplate.IsWeakFactionLoop())

                {

                    logType = (int)External.SMoneyActionID.QUEST_REFRESH_FACTION;

                }

                else if (questTemplate.IsJobLoop())

                {

                    logType = (int)External.SMoneyActionID.QUEST_REFRESH_JOB_DAILY;

                }



                if (logType != 0)

                {

                    CommercialLogic.Instance().LogActionEvent(logType, actionID, 1);

                }

            }



            global::TELNERIO.Proto.C2SS_Quest.RequestReset requestQuest = new global::TELNERIO.Proto.C2SS_Quest.RequestReset();

            requestQuest.quest_id = m_submitQuestID;

            CommManager.Instance().Send(requestQuest);

        }



        /// <summary>
        /// Faction and weak-faction loops use the faction refresh cost, while daily, job and
        /// brotherhood loops all use the daily refresh cost. A missing template gives 0 silently; a
        /// template of any other type is logged and also gives 0.
        /// </summary>
        public ushort GetQuestRefreshActionID(ushort questID)

        {

            QuestTemplate questTemplate = QuestTemplateData.Instance().GetQuestTemplate(questID);

            if (questTemplate == null)

            {

                return 0;

            }



            if (questTemplate.IsFactionLoop() || questTemplate.IsWeakFactionLoop())

            {

                return BusinessTemplate.ACTION_REFRESH_FACTION;

            }



            if (questTemplate.IsDailyLoop())

            {

                return BusinessTemplate.ACTION_REFRESH_DAILY;

            }



            if (questTemplate.IsJobLoop())

            {

                return BusinessTemplate.ACTION_REFRESH_DAILY;

            }



            if (questTemplate.IsBrotherhoodLoop())

            {

                return BusinessTemplate.ACTION_REFRESH_DAILY;

            }



            Module.Log.Error("LoopQuestLogic.GetQuestRefreshActionID unkonwn questTYpe:" + questID);

            return 0;

        }



        /// <summary>
        /// Delegates to the slot's handler; an invalid or empty slot gives false.
        /// </summary>
        public bool IsShowRedPoint(ushort questType)

        {

            ILoopQuestCoreListener coreLogic = GetCoreLogic(questType);

            if (coreLogic == null)

            {

                return false;

            }



            return coreLogic.IsShowRedPoint();

        }



        #region UI

        /// <summary>
        /// Pay-to-finish button: converts the slot to its loop type and finds the held quest of
        /// that type. An already finished quest only shows a message; otherwise the paid submit
        /// flow starts.
        /// </summary>
        public void RequestPayFinish(ushort questType)

        {

            ILoopQuestCoreListener coreLogic = GetCoreLogic(questType);

            if (coreLogic == null)

            {

                return;

            }



            ushort loopQuestType = coreLogic.GetQuestType();

            QuestDataEx questData = GetAcceptedLoopQuest(loopQuestType);

            if (questData == null)

            {

                return;

            }



            if (questData.IsFinish())

            {

                SystemInfoManager.Instance().ShowSystemInfo(ErrorCodeData.ERROR_INFO_LOOPQUEST_ALREADY_FINISH);

                return;

            }



            RequestSubmitQuestDirectly(questData.quest_id);

        }



        /// <summary>
        /// Routes the player to the held quest's next condition or its submit point; does nothing
        /// when no quest of that type is held.
        /// </summary>
        public void QuickGo(ushort questType)

        {

            ILoopQuestCoreListener coreLogic = GetCoreLogic(questType);

            if (coreLogic == null)

            {

                return;

            }



            ushort loopQuestType = coreLogic.GetQuestType();

            QuestDataEx questData = GetAcceptedLoopQuest(loopQuestType);

            if (questData == null)

            {

                return;

            }



            QuestLogic.Instance().GotoQuestConditionOrSubmit(questData.quest_id);

        }



        /// <summary>
        /// Takes a loop type directly, not a slot index.
        /// </summary>
        public void TransferQuest(ushort loopQuestType)

        {

            QuestDataEx questData = GetAcceptedLoopQuest(loopQuestType);

            if (questData == null)

            {

                return;

            }



            QuestLogic.Instance().TryTransferQuest(questData.quest_id);

        }



        /// <summary>
        /// Refreshes using the level-appropriate template ID from GetFitQuestID, not the ID of a
        /// held quest.
        /// </summary>
        public void RefreshQuest(ushort questType)

        {

            ILoopQuestCoreListener coreLogic = GetCoreLogic(questType);

            if (coreLogic == null)

            {

                return;

            }



            ushort loopQuestType = coreLogic.GetQuestType();

            ushort templateID = GetFitQuestID(loopQuestType);



            RequestRefreshQuest(templateID);

        }



        /// <summary>
        /// Redraws the rule area: clears the page, draws the rules, then writes the count text.
        /// Example: finishCount 3 and maxCount 10 are formatted into LOOP_QUEST_FINISHCOUNT as 3
        /// and 10. At or above the cap it stops before rewards and the transfer button, so neither
        /// is set.
        /// </summary>
        private void UpdateRuleUI(ILoopQuestCoreListener questView)

        {

            if (questView == null)

            {

                return;

            }



            questView.ClearPage();

            questView.UpdateRule();



            ushort questType = questView.GetQuestType();



            int finishCount = 0;

            int maxCount = 0;

            GetLoopQuestCount(questType, out finishCount, out maxCount);



            string countText = string.Empty;

            countText = string.Format(GlobalStringData.LOOP_QUEST_FINISHCOUNT, finishCount, maxCount);

            questView.SetQuestFinishCount(countText);

            

            if (finishCount >= maxCount)

            {

                return;

            }



            // Rewards come from the held quest; with none held, UpdateReward returns early and the
            // transfer button is not touched.
            QuestDataEx questData = Instance().GetAcceptedLoopQuest(questType);

            UpdateReward(questData, questView);



            if (questData != null)

            {

                bool isShow = QuestLogic.Instance().CanShowQuestTransferButton(questData.quest_id);

                questView.ShowTransferButton(isShow);

            }

            

        }



        /// <summary>
        /// Converts the loop type to a role-limit property and reads its used and maximum counts
        /// from RoleLimitManager.
        /// </summary>
        public void GetLoopQuestCount(ushort loopQuestType, out int finishCount, out int maxCount)

	    {

            int roleLimitPropertyType = QuestLoopLevelTemplate.GetRoleLimitProperty(loopQuestType);



		    WorldSingleton<global::World.RoleLimitManager>.Instance().GetRoleLimitCount((ushort)roleLimitPropertyType,  out finishCount, out maxCount, false);

        }



        /// <summary>
        /// Fills four reward slots in order. Null or empty entries are sent as blank slots so that
        /// earlier rewards do not remain. Each GetRewardText call replaces the atlas fetched before
        /// the loop.
        /// </summary>
        private void UpdateReward(QuestDataEx questData, ILoopQuestCoreListener questView)

        {

            if (questData == null || questView == null)

            {

                return;

            }



            QuestTemplate template = questData.questTemplate;

            if (template == null)

            {

                return;

            }



            QuestLogic.QuestReward[] rewardList = QuestLogic.Instance().GetQuestReward(template);

            if (rewardList == null)

            {

                return;

            }



            QuestLogic.QuestReward reward;

            string itemColor = string.Empty;

            string itemName = string.Empty;

            string itemCount = string.Empty;

            string itemIconName = string.Empty;

            UIAtlas atlas = global::Game.UI.UIAssets.GetItemAtlas();

            for (int i = 0; i < 4; i++)
            {

                reward = rewardList[i];

                if (reward == null || reward.IsEmpty())

                {

                    questView.SetReward(i, null, string.Empty, string.Empty, string.Empty, string.Empty);

                    continue;

                }



                reward.GetRewardText(out atlas, out itemColor, out itemName, out itemCount, out itemIconName);

                questView.SetReward(i, atlas, itemColor, itemName, itemCount, itemIconName);

            }

        }



        /// <summary>
        /// Shows the held quest's condition text and then its button state. When no quest is held
        /// or the cap is reached, it shows the no-quest text and a finished button instead.
        /// </summary>
        private void UpdateAcceptedUI(ILoopQuestCoreListener questView)

        {

            if (questView == null)

            {

                return;

            }



            ushort loopQuestType = questView.GetQuestType();

            QuestDataEx questData = GetAcceptedLoopQuest(loopQuestType);



            int finishCount = 0;

            int maxCount = 0;

            GetLoopQuestCount(loopQuestType, out finishCount, out maxCount);



            if (questData == null || finishCount >= maxCount)

            {

                questView.SetQuestCondition(GlobalStringData.QUEST_NO_DAILY_QUEST);

                questView.SetQuestButtonText(GlobalStringData.QUEST_FINISHED);

                return;

            }



            string conditionText = QuestLogic.Instance().GetQuestConditionText(questData);

            questView.SetQuestCondition(conditionText);



            UpdateAcceptedBottomArea(questView);

        }



        /// <summary>
        /// The button reads QUEST_GO while the held quest is unfinished, and QUEST_FINISHED once it
        /// is finished or when none is held.
        /// </summary>
        private void UpdateAcceptedBottomArea(ILoopQuestCoreListener questView)

        {

            if (questView == null)

            {

                return;

            }



            ushort loopQuestType = questView.GetQuestType();

            QuestDataEx questData = GetAcceptedLoopQuest(loopQuestType);

            if (questData == null)

            {

                questView.SetQuestButtonText(GlobalStringData.QUEST_FINISHED);

                return;

            }



            string goText = GlobalStringData.QUEST_GO;

            if (questData.IsFinish())

            {

                goText = GlobalStringData.QUEST_FINISHED;

            }



            questView.SetQuestButtonText(goText);

        }

        #endregion



        /// <summary>
        /// True if any held quest matches the handler's IsFitQuest. Unlike GetAcceptedLoopQuest,
        /// this does not require IsLoop.
        /// </summary>
        public bool HasAcceptedQuest(ILoopQuestCoreListener questView)

        {

            if (questView == null)

            {

                return false;

            }



            Dictionary<ushort, QuestDataEx> questDict = WorldSingleton<QuestDataManager>.Instance().allQuestData;

            foreach (KeyValuePair<ushort, QuestDataEx> pair in questDict)

            {

                QuestDataEx questData = pair.Value;

                if (questData == null || questData.questTemplate == null)

                {

                    continue;

                }



                if (questView.IsFitQuest(questData.questTemplate))

                {

                    return true;

                }

            }



            return false;

        }



        /// <summary>
        /// Refreshes the can-accept list only when the data manager flags it, then looks for any
        /// template the handler accepts.
        /// </summary>
        public bool HasCanAcceptQuest(ILoopQuestCoreListener questView)

        {

            if (questView == null)

            {

                return false;

            }



            if (WorldSingleton<QuestDataManager>.Instance().GetNeedRefreshAcceptData())

            {

                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();

            }



            List<QuestTemplate> canAcceptList = WorldSingleton<QuestDataManager>.Instance().GetCanAcceptData();

            foreach (QuestTemplate template in canAcceptList)

            {

                if (template == null)

                {

                    continue;

                }



                if (questView.IsFitQuest(template))

                {

                    return true;

                }

            }



            return false;

        }



        //结算界面是否需要显示红点，满足以下条件：
        //1 当前结算界面的环任务已领取但未完任务
        //2 未领取的同类型环任务有可领取
        //3 同类型的环任务的领取次数未达到上限
        public bool ShouldShowRedPoint(ILoopQuestCoreListener questView)
        {
            // The handler's own gate comes first; when PreCheckRedPoint is false, no dot is shown
            // regardless of the conditions below.
            if (questView == null) { return false; }
            if (questView.PreCheckRedPoint() == false) { return false; }
            bool canShow = false;
            // A held matching quest is enough on its own, so the dot shows even when the count is
            // at the cap.
            if (HasAcceptedQuest(questView))
            {
                canShow = true;
            }
            //检查接任务的限制条件：等级、lock等
            if (WorldSingleton<QuestDataManager>.Instance().GetNeedRefreshAcceptData())
            {
                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();
            }
            //2有可接任务
            if (HasCanAcceptQuest(questView))
            {
                //3已领取次数未达到上限
                int finishCount, maxCount;
                ushort questType = questView.GetQuestType();
                Instance().GetLoopQuestCount(questType, out finishCount, out maxCount);
                // Example: finishCount 9 with maxCount 10 allows the dot, but 10 of 10 does not.
                if (finishCount < maxCount)
                {
                    canShow = true;
                }
            }
            return canShow;
        }

    }
}
