/*
 * Client-side state of one guild activity. It links the server activity data it extends to its
 * configured template, and keeps a private free list so instances can be reused through FromPool
 * and ToPool.
 */
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;
using Data;

namespace World.Guild
{
	public class GuildActivityInst : MediumGuildActivityData
	{
		public bool isActivated = false;

		private GuildActivityTemplate m_template = null;

		public GuildActivityInst() : base()
		{

		}

		private static List<GuildActivityInst> s_poolInstAccount = new List<GuildActivityInst>();
		public void Assign(GuildActivityTemplate data)
		{
			m_template = data;
			this.ActivityID = data.ActivityID;
		}

		public bool IsStart()
		{
			return this.is_started;
		}

		public void WeekReset()
		{
			this.started_count = 0;
		}

		/// <summary>
		/// Returns the configured maximum minus the started count, floored at 0. With MaxCount 3, a
		/// started_count of 1 gives 2 and a started_count of 5 gives 0; no template gives 0.
		/// </summary>
		public ushort GetRemainCount()
		{
			if(m_template == null)
			{
				return 0;
			}
			int remainCount = (int)m_template.MaxCount - started_count;
			if(remainCount < 0)
			{
				remainCount = 0;
			}
			return (ushort)remainCount;
		}

		public GuildActivityTemplate GetActivityTemplate()
		{
			return m_template;
		}

		public void Reset()
		{
			this.ActivityID = 0;
			started_count = 0;
			isActivated = false;
			is_started = false;
			m_template = null;
		}

		public static GuildActivityInst FromPool()
		{
			GuildActivityInst ret;
			if(s_poolInstAccount.Count > 0)
			{
				ret = s_poolInstAccount[s_poolInstAccount.Count-1];
				s_poolInstAccount.RemoveAt(s_poolInstAccount.Count-1);
				return ret;
			}
			ret = new GuildActivityInst();
			ret.Reset();
			return ret;
		}
		/// <summary>
		/// Resets before the duplicate check, so even an instance that is already in the list gets
		/// cleared. The IndexOf scan keeps it from being listed twice.
		/// </summary>
		public static void ToPool(GuildActivityInst inst)
		{
			if(inst == null)
			{
				return;
			}
			inst.Reset();
			if(s_poolInstAccount.IndexOf(inst) != -1)
			{
				return;
			}
			s_poolInstAccount.Add(inst);
		}
	}
}
