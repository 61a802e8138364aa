/*
 * Holds one GuildActivityInst per configured guild activity, keyed by ActivityID and built by Init
 * from the template table. Server messages then update fields on existing entries only: unknown
 * ids are logged (unless suppressed) and dropped, never added. Each update calls the matching
 * listener method. Clear hands every instance back to the pool and drops the request flag.
 */
using System.Collections.Generic;
using Data;
using TELNERIO.Common.MediumGuildDef;
using Module;
namespace World.Guild
{
	public class GuildActivityManager : WorldSingleton<GuildActivityManager>
	{
		/// <summary>
		/// The caller sets this flag to record that activity data has been requested; only Clear
		/// resets it here.
		/// </summary>
		private bool m_request = false;

		private IGuildActivityListener m_listener = null;

		private Dictionary<ushort,GuildActivityInst> m_refInst = new Dictionary<ushort, GuildActivityInst>();

		public GuildActivityManager()
		{
		}

		/// <summary>
		/// Clear runs first so a repeated Init does not keep stale entries. Null templates are
		/// skipped, and Dictionary.Add throws if two templates share an ActivityID.
		/// </summary>
		public void Init()
		{
			Clear();
			Dictionary<ushort,GuildActivityTemplate> data = GuildActivityData.Instance().GetData();
			var itor = data.GetEnumerator();
			GuildActivityInst pInst;
			while(itor.MoveNext())
			{
				GuildActivityTemplate temp = itor.Current.Value;
				if(temp == null)
				{
					continue;
				}
				pInst = GuildActivityInst.FromPool();
				pInst.Assign(temp);
				m_refInst.Add(temp.ActivityID,pInst);
			}
		}

		public void Clear()
		{
			m_request = false;
			RemoveAllActivityInst();
		}

		public bool IsRequestData()
		{
			return m_request;
		}

		public void SetRequestData(bool request)
		{
			m_request = request;
		}

		public void SetListener(IGuildActivityListener listener)
		{
			m_listener = listener;
		}

		public Dictionary<ushort,GuildActivityInst> GetData()
		{
			return m_refInst;
		}

		/// <summary>
		/// Returns null on a miss. bForceGet only controls whether the miss is logged.
		/// </summary>
		public GuildActivityInst GetActivityInst(ushort activityID,bool bForceGet = true)
		{
			GuildActivityInst inst;
			bool result = m_refInst.TryGetValue(activityID,out inst);
			if(result == false && bForceGet)
			{
				Log.Error ("GuildActivityManager.GetActivityInst() no find inst:" + activityID);
			}
			return inst;
		}

		/// <summary>
		/// isActivated comes from the parameter, which defaults to true, not from the message. Only
		/// is_started and started_count are copied from the message.
		/// </summary>
		public void UpdateActivityInst(MediumGuildActivityData pActivityData,bool isActivated = true,bool tipNotExits = true)
		{
			if(pActivityData == null)
			{
				return;
			}
			GuildActivityInst inst;
			bool result = m_refInst.TryGetValue(pActivityData.ActivityID,out inst);
			if(result == false)
			{
				if(tipNotExits)
				{
					Log.Error("GuildActivityManager.UpdateActivityInst() no find inst:" + pActivityData.ActivityID);
				}
				return;
			}
			inst.isActivated = isActivated;
			inst.is_started = pActivityData.is_started;
			inst.started_count = pActivityData.started_count;
			if(m_listener != null)
			{
				m_listener.OnUpdateGuildActivityInst(inst);
			}
		}

		public void UpdateActivityActivated(ushort activityID,bool isActivated,bool bForceGet = true)
		{
			GuildActivityInst inst;
			bool result = m_refInst.TryGetValue(activityID,out inst);
			if(result == false)
			{
				if(bForceGet)
				{
					Log.Error("GuildActivityManager.UpdateActivityActivated() no find inst:" + activityID);
				}
				return;
			}
			inst.isActivated = isActivated;
			if(m_listener != null)
			{
				m_listener.OnGuildActivityActivatedChange(inst);
			}
		}

		/// <summary>
		/// This overload also overwrites started_count, while the one below changes only
		/// is_started. Both raise the same start-change event.
		/// </summary>
		public void UpdateActivityStart(ushort activityID,bool isStart,ushort useCount,bool bForceGet = true)
		{
			GuildActivityInst inst;
			bool result = m_refInst.TryGetValue(activityID,out inst);
			if(result == false)
			{
				if(bForceGet)
				{
					Log.Error("GuildActivityManager.UpdateActivityStart() no find inst:" + activityID);
				}
				return;
			}
			inst.is_started = isStart;
			inst.started_count = useCount;
			if(m_listener != null)
			{
				m_listener.OnGuildActivityStartChange(inst);
			}
		}

		public void UpdateActivityStart(ushort activityID,bool isStart,bool bForceGet = true)
		{
			GuildActivityInst inst;
			bool result = m_refInst.TryGetValue(activityID,out inst);
			if(result == false)
			{
				if(bForceGet)
				{
					Log.Error("GuildActivityManager.UpdateActivityStart() no find inst:" + activityID);
				}
				return;
			}
			inst.is_started = isStart;
			if(m_listener != null)
			{
				m_listener.OnGuildActivityStartChange(inst);
			}
		}

		/// <summary>
		/// Sets started_count directly; GetRemainCount on the instance subtracts it from the
		/// template maximum.
		/// </summary>
		public void UpdateActivityCount(ushort activityID,ushort count,bool bForceGet = true)
		{
			GuildActivityInst inst;
			bool result = m_refInst.TryGetValue(activityID,out inst);
			if(result == false)
			{
				if(bForceGet)
				{
					Log.Error("GuildActivityManager.UpdateActivityCanStart() no find inst:" + activityID);
				}
				return;
			}
			inst.started_count = count;
			if(m_listener != null)
			{
				m_listener.OnGuildActivityCountChange(inst);
			}
		}

		/// <summary>
		/// Zeroes only started_count on each instance and keeps isActivated and is_started. The
		/// listener gets one call after all instances are reset, not one per activity.
		/// </summary>
		public void ActivityWeekReset()
		{
			var itor = m_refInst.GetEnumerator();
			GuildActivityInst inst;
			while(itor.MoveNext())
			{
				inst = itor.Current.Value;
				if(inst == null)
				{
					continue;
				}
				inst.WeekReset();
			}
			if(m_listener != null)
			{
				m_listener.OnGuildActivityWeekReset();
			}
		}


		/// <summary>
		/// Instances go back to the pool before the dictionary is cleared, because clearing during
		/// the loop would invalidate the enumerator.
		/// </summary>
		private void RemoveAllActivityInst()
		{
			var itor = m_refInst.GetEnumerator();
			GuildActivityInst inst;
			while(itor.MoveNext())
			{
				inst = itor.Current.Value;
				GuildActivityInst.ToPool(inst);
			}
			m_refInst.Clear();
		}
	}
}
