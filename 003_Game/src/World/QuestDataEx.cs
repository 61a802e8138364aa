/*
 * Extends a received quest record with its template, a tracing flag and a cached completion state
 * per condition group, and recycles instances through a static free list. Callers take an instance
 * from FromPool, copy incoming data in with Assign, set questTemplate, then call
 * RefreshGroupFinish, which compares fc_logs with each condition's target count and fills
 * _groupFinish. IsFinish, IsAllGroupFinish and IsGroupFinish only read that cache. Each walk over
 * the conditions uses one flat index into fc_logs that runs across all groups in template order,
 * and loop quests take their targets from loop condition records instead. ToPool resets an
 * instance and stores it for reuse.
 */
using System.Collections.Generic;
using Engine;

using TELNERIO.Common.QuestDataDef;
using Data;

namespace World
{
	public class QuestDataEx : QuestData
	{
		/// <summary>
		/// Static free list shared by every instance. FromPool takes from its end and ToPool adds
		/// to its end, so the most recently returned object is reused first.
		/// </summary>
		private static List<QuestDataEx> _freeQuestDataEx = new List<QuestDataEx>();

		/// <summary>
		/// Notified by RefreshGroupFinish when the quest first becomes submittable; Reset leaves it
		/// in place, and AddQuestData sets it again on reuse.
		/// </summary>
		private IQuestListener _listener;

		public QuestDataEx()
		{
			// The inherited fc_logs and loop_sequence_ids lists are created once here, because
			// Assign and Reset only clear and refill them.
			fc_logs = new List<ushort>();
            loop_sequence_ids = new List<ushort>();
        }
		
		public void SetListener(IQuestListener listener)
		{
			_listener = listener;
		}

		/// <summary>
		/// Copies the scalar fields and the contents of both lists, so this instance keeps its own
		/// lists rather than sharing the source's. questTemplate and the group cache are not
		/// touched, so RefreshGroupFinish has to run afterwards.
		/// </summary>
		public void Assign(QuestData questData)
		{
			quest_id = questData.quest_id;
			remain_time = questData.remain_time;
			status = questData.status;

            fc_logs.Clear();
            fc_logs.AddRange(questData.fc_logs);

			cur_ring = questData.cur_ring;

            loop_sequence_ids.Clear();
            loop_sequence_ids.AddRange(questData.loop_sequence_ids);
		}
		
		public static QuestDataEx FromPool()
		{
            QuestDataEx questDataEx;
			// Pops the last free instance if there is one. Otherwise it builds a new one and
			// resets it; pooled instances were already reset by ToPool.
			if(_freeQuestDataEx.Count > 0)
			{
				questDataEx = _freeQuestDataEx[_freeQuestDataEx.Count - 1];
				_freeQuestDataEx.RemoveAt(_freeQuestDataEx.Count - 1);
			}
			else
			{
                questDataEx = new QuestDataEx();
                questDataEx.Reset();
			}
			return questDataEx;
		}
		
		/// <summary>
		/// A null argument is ignored. The instance is reset before the duplicate check, and the
		/// linear IndexOf search keeps an object that is returned twice from being stored twice.
		/// </summary>
		public static void ToPool(QuestDataEx questDataEx)
		{
			if (questDataEx == null)
			{
				return;
			}
			questDataEx.Reset();
			if (_freeQuestDataEx.IndexOf(questDataEx) != -1)
			{
				return;
			}
			_freeQuestDataEx.Add(questDataEx);
		}		
		
		/// <summary>
		/// Clears the quest id, timer, template, tracing flag, group cache, progress list and loop
		/// id list, then returns this for chaining.
		/// </summary>
		public QuestDataEx Reset()
		{
			remain_time = 0;
			questTemplate = null;
			quest_id = 0;
			tracing = false;
			_groupFinish.Clear();

			fc_logs.Clear();

			cur_ring = 0;

            loop_sequence_ids.Clear();
			return this;
		}

		public Data.QuestTemplate questTemplate;
		public bool tracing;

		/// <summary>
		/// One entry per condition group of questTemplate. An entry is true when every condition in
		/// that group has reached its target, and RefreshGroupFinish rebuilds the list.
		/// </summary>
		public List<bool> _groupFinish = new List<bool>();

		public void RefreshGroupFinish()
		{
			if (questTemplate == null)
			{
				return;
			}
			// This snapshot is taken before the rebuild so that the listener fires only when the
			// state changes from no finished group to at least one.
			bool isFinish = IsFinish();
			List<QuestConditionGroup> groups = questTemplate.GetAllConditionGroup();
			_groupFinish.Clear();

			// Every group starts as finished and is set back to false by any condition still short
			// of its target.
			for (int i = 0; i < groups.Count; ++i)
			{
				_groupFinish.Add(true);
			}
			// fc_logs is one flat list across all groups. With groups of 2 and 3 conditions, group
			// 0 uses indexes 0 and 1, and group 1 uses indexes 2 to 4.
			ushort fcLogIndex = 0;
			for (int i = 0; i < groups.Count; ++i)
			{
				List<QuestCondition> conditions = groups[i].condits;
				for (int j = 0; j < conditions.Count; ++j, ++fcLogIndex)
				{
					// If the progress list is shorter than the template's condition count, the
					// current group is marked unfinished and the method stops without notifying
					// the listener.
					if (fcLogIndex >= fc_logs.Count)
					{
						Module.Log.Error("QuestDataEx.RefreshGroupFinish Index out of range:" + fcLogIndex);
						_groupFinish[i] = false;
						return;
					}
					QuestCondition condition = conditions[j];
                    if (questTemplate.IsLoop())
                    {
                        if (fcLogIndex >= loop_sequence_ids.Count)
                        {
                            Module.Log.Error("QuestDataEx.RefreshGroupFinish loop index out of range:" + fcLogIndex);
                            _groupFinish[i] = false;
                            return;
                        }
                        // A loop slot with sequence id 0, or one whose loop condition can't be
                        // found, is skipped and so never holds its group back.
                        if (loop_sequence_ids[fcLogIndex] == 0)
                        {
                            continue;
                        }
                        QuestLoopCondition loopCondition = QuestLoopConditionData.Instance().GetQuestLoopCondition(loop_sequence_ids[fcLogIndex]);
                        if (loopCondition == null)
                        {
                            continue;
                        }

                        // Loop quests compare progress with the target count of the loop condition
                        // chosen by loop_sequence_ids, not with the template condition's own
                        // targetCount.
                        if (fc_logs[fcLogIndex] < loopCondition.ConditionTargetCount)
                        {
                            _groupFinish[i] = false;
                        }
                    }
                    else
                    {
                        if (fc_logs[fcLogIndex] < condition.targetCount)
                        {
                            _groupFinish[i] = false;
                        }
                    }
				}
			}
			// Example: _groupFinish going from [false, false] to [true, false] changes IsFinish
			// from false to true and raises OnQuestCanSubmit once.
			bool newFinish = IsFinish();
			if (!isFinish && newFinish && _listener != null)
			{
				_listener.OnQuestCanSubmit(this);
			}
		}

		/// <summary>
		/// Returns true when some condition aimed at npcID still has progress below its target. NPC
		/// and NPC_FAVOR conditions match on their target id, and all other types match on
		/// GetDescTargetID. Loop slots are skipped as in RefreshGroupFinish, and an index out of
		/// range gives false.
		/// </summary>
		public bool IsNPCTargetNotFinish(ushort npcID)
		{
			if (questTemplate == null)
			{
				return false;
			}
			List<QuestConditionGroup> groups = questTemplate.GetAllConditionGroup();
			ushort fcLogIndex = 0;
			bool isMatch = false;
			for (int i = 0; i < groups.Count; ++i)
			{
				List<QuestCondition> conditions = groups[i].condits;
				for (int j = 0; j < conditions.Count; ++j, ++fcLogIndex)
				{
					QuestCondition condition = conditions[j];
					isMatch = false;
					if (fcLogIndex >= fc_logs.Count)
					{
						Module.Log.Error("QuestDataEx.IsNPCTargetNotFinish Index out of range:" + fcLogIndex);
						return false;
					}

					if (questTemplate.IsLoop())
					{
						if (fcLogIndex >= loop_sequence_ids.Count)
						{
							Module.Log.Error("QuestDataEx.IsNPCTargetNotFinish Loop index out of range:" + fcLogIndex);
							return false;
						}
						if (loop_sequence_ids[fcLogIndex] == 0)
						{
							continue;
						}

                        QuestLoopCondition questLoopCondition = QuestLoopConditionData.Instance().GetQuestLoopCondition(loop_sequence_ids[fcLogIndex]);
						if (questLoopCondition == null)
						{
							continue;
						}
						switch (questLoopCondition.ConditionType)
						{
						case QUEST_CONDITION_TYPE.NPC:
						case QUEST_CONDITION_TYPE.NPC_FAVOR:
							if (questLoopCondition.ConditionTargetID == npcID)
							{
								isMatch = true;
							}
							break;
						default:
							if (questLoopCondition.GetDescTargetID() == npcID)
							{
								isMatch = true;
							}
							break;
						}

						if (isMatch && fc_logs[fcLogIndex] < questLoopCondition.ConditionTargetCount)
						{
							return true;
						}
					}
					else
					{
						switch (condition.type)
						{
						case QUEST_CONDITION_TYPE.NPC:
						case QUEST_CONDITION_TYPE.NPC_FAVOR:
							if (condition.targetID == npcID)
							{
								isMatch = true;
							}
							break;
						default:
							if (condition.GetDescTargetID() == npcID)
							{
								isMatch = true;
							}
							break;
						}

						if (isMatch && fc_logs[fcLogIndex] < condition.targetCount)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Walks the conditions in flat fc_logs order and returns the guide data of the first
		/// unfinished condition whose target id is nonzero. An unfinished condition with target id
		/// 0 still overwrites the outputs, so if no later one has a nonzero id the outputs hold the
		/// last such condition. With no template or no unfinished condition, all four outputs stay
		/// 0.
		/// </summary>
		public void GetNextNotFinishCondition(out ushort desTargetType, out uint desTargetID, out ushort desMapID, out uint desLayoutID)
		{
			desMapID = 0;
			desTargetType = 0;
			desTargetID = desLayoutID = 0;
			if (questTemplate == null)
			{
				return;
			}
			List<QuestConditionGroup> groups = questTemplate.GetAllConditionGroup();
			ushort fcLogIndex = 0;
			for (int i = 0; i < groups.Count; ++i)
			{
				List<QuestCondition> conditions = groups[i].condits;
				for (int j = 0; j < conditions.Count; ++j, ++fcLogIndex)
				{
					QuestCondition condition = conditions[j];
					if (fcLogIndex >= fc_logs.Count)
					{
						Module.Log.Error("QuestDataEx.GetNextNotFinishCondition index out of range:" + fcLogIndex);
						return;
					}

					if (questTemplate.IsLoop())
					{
						if (fcLogIndex >= loop_sequence_ids.Count)
						{
							Module.Log.Error("QuestDataEx.GetNextNotFinishCondition loop index out of range:" + fcLogIndex);
							return;
						}
						if (loop_sequence_ids[fcLogIndex] == 0)
						{
							continue;
						}

						QuestLoopCondition questLoopCondition = QuestLoopConditionData.Instance().GetQuestLoopCondition(loop_sequence_ids[fcLogIndex]);
						if (questLoopCondition == null)
						{
							continue;
						}

						if(fc_logs[fcLogIndex] >= questLoopCondition.ConditionTargetCount)
						{
							continue;
						}

						desTargetType = questLoopCondition.GetDescTargetType();
						desTargetID = questLoopCondition.GetDescTargetID();
						desMapID = questLoopCondition.GetDescMapID();
						desLayoutID = questLoopCondition.GetDescLayoutID();
						if (desTargetID != 0)
						{
							return;
						}

					}
					else
					{
						if(fc_logs[fcLogIndex] >= condition.targetCount)
						{
							continue;
						}

						desTargetType = condition.GetDescTargetType();
						desTargetID = condition.GetDescTargetID();
						desTargetID = condition.GetDescTargetID();
						desMapID = condition.GetDescMapID();
						desLayoutID = condition.GetDescLayoutID();

						if (desTargetID != 0)
						{
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the cache built by RefreshGroupFinish. An index at or past the cache size is
		/// logged and reported as unfinished.
		/// </summary>
		public bool IsGroupFinish(int groupIndex)
		{
			if (groupIndex >= _groupFinish.Count)
			{
				Module.Log.Error("QuestDataEx.IsGroupFinish index out of range:" + groupIndex);
				return false;
			}
			return _groupFinish[groupIndex];
		}

		/// <summary>
		/// True as soon as one group is finished; an empty cache gives false.
		/// </summary>
		public bool IsFinish()
		{
			foreach (bool item in _groupFinish)
			{
				if (item)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike IsFinish, this needs every group to be finished, and an empty cache gives true.
		/// </summary>
		public bool IsAllGroupFinish()
		{
			foreach (bool item in _groupFinish)
			{
				if (!item)
				{
					return false;
				}
			}
			return true;
		}
	}
}
