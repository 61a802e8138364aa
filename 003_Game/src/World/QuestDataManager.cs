/*
 * Holds the client's view of the player's quests. Active quests are kept by quest id as pooled
 * QuestDataEx objects, traced quest ids in an ordered list, finish counts in pooled FinishQuest
 * records, and the templates the player may accept in a cached list. AddQuestData,
 * UpdatequestFCLogs, UpdateQuestStatus and the remove and submit methods update these maps, return
 * freed objects to their pools, then notify the single listener. Adding or removing an active
 * quest sets _bNeedRefreshCanAccept, and RefreshCanAcceptQuest rebuilds the cached list only while
 * that flag is set.
 */
using System;
using System.Collections.Generic;
using Data;
using TELNERIO.Common.QuestDataDef;

namespace World
{
	public class QuestDataManager : WorldSingleton<QuestDataManager>
	{
		/// <summary>
		/// Finish count record for one quest. Reset zeroes both fields so a record can be reused
		/// through SimplePool.
		/// </summary>
		private class FinishQuest : Engine.Pool.SimplePool<FinishQuest>, Engine.Pool.IPool<FinishQuest>
		{
			public ushort questID;
			public int finishCount;

			public new FinishQuest Reset()
			{
				this.questID = 0;
				this.finishCount = 0;
				return this;
			}
		}

		/// <summary>
		/// AddQuestTrace logs an error once the traced list grows past this size, but it still
		/// keeps the id.
		/// </summary>
		private const int MAX_TRACE_COUNT = 20;
		public const int MAX_QUEST_REWARD = 4;

		private IQuestListener _listener;

		/// <summary>
		/// Active quests by quest id. The values come from the QuestDataEx pool and go back to it
		/// on removal, submission or Clear.
		/// </summary>
		private Dictionary<ushort, QuestDataEx> _questData = new Dictionary<ushort, QuestDataEx>(); 
		private List<ushort> _tracingQuestIDs = new List<ushort>();
		private Dictionary<ushort, FinishQuest> _finishQuests = new Dictionary<ushort, FinishQuest>();
		/// <summary>
		/// Filled by RefreshCanAcceptQuest and read through GetCanAcceptData and IsQuestCanAccept,
		/// so it reflects the state as of the last refresh.
		/// </summary>
		private List<Data.QuestTemplate> _listCanAccept = new List<Data.QuestTemplate>();
		/// <summary>
		/// Starts true so that the first RefreshCanAcceptQuest builds the list.
		/// </summary>
		private bool _bNeedRefreshCanAccept = true;

		/// <summary>
		/// Returns every pooled object before clearing its map, then sets the refresh flag. The
		/// listener and the can-accept list are kept.
		/// </summary>
		public void Clear()
		{
			foreach (KeyValuePair<ushort, QuestDataEx> pair in _questData)
			{
				QuestDataEx questData = pair.Value;
				QuestDataEx.ToPool(questData);
			}
			_questData.Clear();
			_tracingQuestIDs.Clear();

			foreach (KeyValuePair<ushort, FinishQuest> pair in _finishQuests)
			{
				FinishQuest finishQuest = pair.Value;
				Engine.Pool.SimplePool<FinishQuest>.ToPool(finishQuest);
			}
			_finishQuests.Clear();

			_bNeedRefreshCanAccept = true;
		}
		
		public bool CanTrace()
		{
			return true;
		}

		/// <summary>
		/// Returns the live dictionary itself, not a copy.
		/// </summary>
		public Dictionary<ushort, QuestDataEx> allQuestData
		{
			get{return _questData;}
		}

		public List<ushort> GetAllTraceData()
		{
			return _tracingQuestIDs;
		}

		public void SetListener(IQuestListener listener)
		{
			_listener = listener;
		}

		/// <summary>
		/// Passing logError as false lets callers check for a quest without logging an error, as
		/// RefreshCanAcceptQuest does. A missing id returns null.
		/// </summary>
		public QuestDataEx GetQuestData(ushort questID, bool logError = true)
		{
			QuestDataEx questData;
			_questData.TryGetValue(questID, out questData);
			if(questData == null && logError)
			{
				Module.Log.Error("QuestDataManager.GetQuestData can't find the questData:" + questID);
			}
			return questData;
		}

		/// <summary>
		/// A missing quest is logged twice, once here and once in GetQuestData. Tracing an id that
		/// is already traced does not add it again, but the flag is still set and the listener is
		/// told each time.
		/// </summary>
		public void AddQuestTrace(ushort questID)
		{
			QuestDataEx questData = GetQuestData(questID, true);
			if (questData == null)
			{ 
				Module.Log.Error("QuestDataManager.AddTraceQuest can't find the trace quest:" + questID);
				return;
			}

			if (!_tracingQuestIDs.Contains(questID))
			{
				_tracingQuestIDs.Add(questID);
			}
			if(_tracingQuestIDs.Count > MAX_TRACE_COUNT)
			{
				Module.Log.Error("QuestDataManager.AddTraceQuest trace data is full");
			}
			questData.tracing = true;

			if(_listener != null)
			{
				_listener.OnQuestTrace(questData);
			}
		}


		/// <summary>
		/// Overwrites the count of a known quest, or takes a new record from the pool. Either way
		/// the listener receives the new count.
		/// </summary>
		public void AddFinishQuestID(ushort questID, int finishCount)
		{
			FinishQuest finishQuest;
			_finishQuests.TryGetValue(questID, out finishQuest);
			if(finishQuest != null)
			{
				finishQuest.finishCount = finishCount;
			}
			else
			{
				finishQuest = Engine.Pool.SimplePool<FinishQuest>.FromPool();
				finishQuest.questID = questID;
				finishQuest.finishCount = finishCount;
				_finishQuests.Add(questID, finishQuest);
			}

			if(_listener != null)
			{
				_listener.OnFinishQuestCountChange(questID, finishCount);
			}
		}

		/// <summary>
		/// The record goes back to the pool before it leaves the dictionary. An unknown id is
		/// logged and no notice is sent.
		/// </summary>
		public void RemoveFinishQuest(ushort questID)
		{
			FinishQuest finishQuest;
			_finishQuests.TryGetValue(questID, out finishQuest);
			if(finishQuest == null)
			{
				Module.Log.Error("QuestDataManager.RemoveFinishQuest not a finish quest:" + questID);
				return;
			}
			
			Engine.Pool.SimplePool<FinishQuest>.ToPool(finishQuest);
			_finishQuests.Remove(questID);

			if (_listener != null)
			{
				_listener.OnFinishQuestRemove(questID);
			}
		}

		public int GetQuestFinishCount(ushort questID)
		{
			FinishQuest finishQuest;
			_finishQuests.TryGetValue(questID, out finishQuest);
			if(finishQuest == null)
			{
				return 0;
			}
			return finishQuest.finishCount;
		}

		/// <summary>
		/// A record whose count is 0 or below counts as not finished, the same as having no record.
		/// </summary>
		public bool IsQuestFinish(ushort questID)
		{
			FinishQuest finishQuest;
			_finishQuests.TryGetValue(questID, out finishQuest);
			return finishQuest != null && finishQuest.finishCount > 0;
		}

		/// <summary>
		/// Quests without a template are dropped without logging. A known quest is refreshed in
		/// place and reported as an update. A new one is taken from the pool and given the listener
		/// and template before RefreshGroupFinish, which needs the template; it is then stored,
		/// marks the can-accept list for refresh and is reported as added.
		/// </summary>
		public void AddQuestData(QuestData questData)
		{
			Data.QuestTemplate questTemplate = Data.QuestTemplateData.Instance().GetQuestTemplate(questData.quest_id);
			if (questTemplate == null)
			{
				return;
			}

			QuestDataEx questDataEx;
			_questData.TryGetValue(questData.quest_id, out questDataEx);
			if (questDataEx != null)
			{
				questDataEx.Assign(questData);
				questDataEx.RefreshGroupFinish();
				if (_listener != null)
				{
					_listener.OnQuestUpdate(questDataEx);
				}
			}
			else
			{
				questDataEx = QuestDataEx.FromPool();
                // The listener and template are set before RefreshGroupFinish, so a quest that
                // arrives already finished raises OnQuestCanSubmit, because the reset cache counts
                // as not finished.
                questDataEx.SetListener(_listener);
				questDataEx.Assign(questData);
				questDataEx.questTemplate = questTemplate;
				questDataEx.RefreshGroupFinish();
				_questData.Add(questData.quest_id, questDataEx);

                SetNeedRefreshAcceptData(true);

				if (_listener != null)
				{
					_listener.OnQuestAdd(questDataEx);
				}
			}
		}

		/// <summary>
		/// index is a flat fc_logs position across all condition groups and must be below the
		/// current count, because this method never grows the list. Rebuilding the group cache here
		/// can raise OnQuestCanSubmit before OnQuestFCLogChange is sent.
		/// </summary>
		public void UpdatequestFCLogs(ushort questID, ushort index, ushort count)
		{
			QuestDataEx questData;
			_questData.TryGetValue(questID, out questData);
			if (questData == null)
			{
				Module.Log.Error("QuestDataManager.UpdatequestFCLogs can't find the quest:" + questID);
				return;
			}
            if (index >= questData.fc_logs.Count)
			{
                Module.Log.Error("QuestDataManager.UpdatequestFCLogs index out of range:" + index);
				return;
			}
            questData.fc_logs[index] = count;
			questData.RefreshGroupFinish();
			if(_listener != null)
			{
				_listener.OnQuestFCLogChange(questData, index, count);
			}
		}

		/// <summary>
		/// Setting the status it already has is ignored, so the listener only hears real changes.
		/// </summary>
		public void UpdateQuestStatus(ushort questID, ushort status)
		{
			QuestDataEx questData;
			_questData.TryGetValue(questID, out questData);
			if (questData == null)
			{
				Module.Log.Error("QuestDataManager.UpdateQuestStatus can't find the quest:" + questID);
				return;
			}
			if (questData.status == status)
			{
				return;
			}
			questData.status = status;
			if (_listener != null)
			{
				_listener.OnQuestStatusChange(questData, status);
			}
		}

		/// <summary>
		/// The steps run in this order: the object goes to the pool, leaves the map, the refresh
		/// flag is set, and OnQuestRemove is sent. Then the id leaves the traced list and
		/// OnQuestRemoveTrace is sent, even if the quest was not traced.
		/// </summary>
		public void RemoveQuestData(ushort questId)
		{
			QuestDataEx questDataEx;
			_questData.TryGetValue(questId, out questDataEx);

 			if(questDataEx == null)
			{
				Module.Log.Error("QuestDataManager.RemoveQuestData can't find the quest:" + questId);
				return;
			}
		
			QuestDataEx.ToPool(questDataEx);

			_questData.Remove(questId);
            SetNeedRefreshAcceptData(true);
			
			if(_listener != null)
			{
				_listener.OnQuestRemove(questId);
			}
			
			_tracingQuestIDs.Remove(questId);
			if(_listener != null)
			{
				_listener.OnQuestRemoveTrace(questId);
			}
		}

        /// <summary>
        /// Unlike RemoveQuestData, this drops the trace and sends OnQuestRemoveTrace before the
        /// quest is removed, and the final notice is OnQuestComplete.
        /// </summary>
        public void SubmitQuestData(ushort questId)
        {
            QuestDataEx questDataEx;
            _questData.TryGetValue(questId, out questDataEx);

            if (questDataEx == null)
            {
                Module.Log.Error("QuestDataManager.SubmitQuestData can't find the quest:" + questId);
                return;
            }

            _tracingQuestIDs.Remove(questId);
            if (_listener != null)
            {
                _listener.OnQuestRemoveTrace(questId);
            }

            QuestDataEx.ToPool(questDataEx);

            _questData.Remove(questId);
            SetNeedRefreshAcceptData(true);

            if (_listener != null)
            {
                _listener.OnQuestComplete(questId);
            }
        }

		/// <summary>
		/// The id leaves the traced list even when no active quest has it. The tracing flag change
		/// and the notice happen only for an active quest.
		/// </summary>
		public void RemoveQuestTrace(ushort removeID)
		{
			_tracingQuestIDs.Remove(removeID);
			QuestDataEx questDataEx;
			_questData.TryGetValue(removeID, out questDataEx);
			if(questDataEx != null)
			{
				questDataEx.tracing = false;
				if(_listener != null)
				{
					_listener.OnQuestRemoveTrace(removeID);
				}
			}

		}

        public bool IsQuestTracing(ushort id)
        {
            return _tracingQuestIDs.Contains(id);
        }

        public bool IsQuestCanAccept(ushort id)
        {
            foreach (Data.QuestTemplate  pair in _listCanAccept)
            {
                if (pair.QuestTemplateID == id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the player's used count for role limit id displayType + 30 with that limit's
        /// upper value from the template table; for example, display type 3 reads limit 33.
        /// logicType is not used, and a missing template gives a bound of 0.
        /// </summary>
        public bool IsDisplayTypeCountCanAccept(ushort logicType, ushort displayType)
        {
            int roleLimitId = displayType - 1 + 31;

            int LimitNum = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(roleLimitId);
            Data.RoleLimitTemplate roleLimitInfo = Data.RoleLimitData.Instance().GetRoleLimitProperty((ushort)roleLimitId);
            int DefNum = 0;
            if (roleLimitInfo != null)
                DefNum = roleLimitInfo.GetUpperLimitValue();

            if ((LimitNum < DefNum))
            {
                return true;
            }

            return false;
        }

		private int SortByDisplayType(Data.QuestTemplate a, Data.QuestTemplate b)
		{
			return a.QuestDisplayType - b.QuestDisplayType;
		}

        public void SetNeedRefreshAcceptData(bool tf)
        {
            _bNeedRefreshCanAccept = tf;
        }

        public bool GetNeedRefreshAcceptData()
        {
            return _bNeedRefreshCanAccept;
        }

        public List<Data.QuestTemplate> GetCanAcceptData()
        {
            return _listCanAccept;
        }

		/// <summary>
		/// Rebuilds _listCanAccept from every quest template, but only while the refresh flag is
		/// set, and clears the flag first. A template is kept only if it passes every filter in
		/// turn: it can be accepted and is not a default quest, at least one listed previous quest
		/// is finished, faction and guild requirements hold, per-type limits allow it, and it is
		/// not already active.
		/// </summary>
		public void RefreshCanAcceptQuest()
		{
            if (!GetNeedRefreshAcceptData())
                return;

            SetNeedRefreshAcceptData(false);

			_listCanAccept.Clear();
			
			Dictionary<ushort, QuestTemplate> datas = Data.QuestTemplateData.Instance().data;

			foreach(KeyValuePair<ushort, Data.QuestTemplate> pair in datas)
			{
				QuestTemplate questTemplateData = pair.Value;

				if(!questTemplateData.CanAccept())
				{
					continue;
				}

                if (questTemplateData.IsDefaultQuest())
                {
                    continue;
                }

				// When previous quests are listed, one finished previous quest is enough. If the
				// parsed list comes back empty, the template is not held back.
				if (!string.IsNullOrEmpty(questTemplateData.PrevQuest))
				{
                    bool bHasFinish = false;
                    List<ushort> pres = questTemplateData.GetAllPreQuest();
                    foreach (ushort pre in pres)
                    {
                        if (IsQuestFinish(pre))
                        {
                            bHasFinish = true;
                            break;
                        }
                    }
                    if (pres.Count > 0 && !bHasFinish)
                        continue;
				}
				
				// ReqClique 1 needs a faction level above 0 and ReqClique 2 needs one below 0, so
				// a level of exactly 0 fails both. Other values pass.
				if(questTemplateData.ReqClique != 0)
				{
					switch(questTemplateData.ReqClique)
					{
					case 1:
						if(World.AoI.MainPlayer.Instance().GetFactionLevel() <= 0)
						{
							continue;
						}
						break;
					case 2:
						if(World.AoI.MainPlayer.Instance().GetFactionLevel() >= 0)
						{
							continue;
						}
						break;
					}
				}

				// The same sign test applies to display types 11, 16 and 19 (level above 0) and
				// 12, 17 and 20 (level below 0). Display type 5 needs HasGulid to be true.
				switch (questTemplateData.QuestDisplayType)
				{
				case 11:
				case 16:
				case 19:
					if(World.AoI.MainPlayer.Instance().GetFactionLevel() <= 0)
					{
						continue;
					}
					break;
				case 12:
				case 17:
				case 20:
					if(World.AoI.MainPlayer.Instance().GetFactionLevel() >= 0)
					{
						continue;
					}
					break;
				case 5:
                    if (!World.Guild.GuildDataManager.Instance().HasGulid())
                    {
                        continue;
                    }
					break;
				}
				
                // Loop quests are limited by the role limit counter for their loop type and are
                // skipped once the current count reaches the maximum. Repeatable quests go through
                // IsDisplayTypeCountCanAccept, and all other quests are skipped once finished.
                if (questTemplateData.IsLoop())
                {
                    if (questTemplateData.IsOfficialLoop() 
                        && !WorldSingleton<World.Guild.GuildDomainManager>.Instance().HasAnyDomain())
                    {
                        continue;
                    }

                    if (questTemplateData.IsWeakFactionLoop() 
                        && !WorldSingleton<FactionManager>.Instance().IsWeakFaction())
                    {
                        continue;
                    }

                    int roleLimitId = Data.QuestLoopLevelTemplate.GetRoleLimitProperty(questTemplateData.loopQuestType);
                    int curCount = 0;
                    int maxCount = 0;
                    WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)roleLimitId, out curCount, out maxCount, false);
                    if (curCount >= maxCount)
                    {
                        continue;
                    }

                    if (questTemplateData.QuestDisplayType == 7)
                    {
                        Module.Log.Error("QuestDataManager.RefreshCanAcceptQuest agency quest not implement");
                    }
                }
                else if (questTemplateData.IsRepeat())
                {
                    if (!IsDisplayTypeCountCanAccept(questTemplateData.QuestLogicType, questTemplateData.QuestDisplayType))
                    {
                        continue;
                    }
                }
                else
                {
                    if (IsQuestFinish(questTemplateData.QuestTemplateID))
                    {
                        continue;
                    }
                }

				// Quests the player already holds are left out; passing logError as false keeps
				// this check from logging.
				if (GetQuestData(questTemplateData.QuestTemplateID, false) != null)
				{
					continue;
				}

				_listCanAccept.Add(questTemplateData);
			}
		}
	}
}
