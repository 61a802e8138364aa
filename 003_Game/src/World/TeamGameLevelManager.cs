/*
 * Holds team game level records keyed by map id, plus a countdown for the team world cooldown.
 * Server data creates or refreshes records, and Update ticks the countdown each frame. An optional
 * listener hears about adds, updates, cooldown changes and the cooldown ending.
 */
using System.Collections.Generic;
using Data;
using GameLevelTemplate = Data.GameLevelTemplate;
using Module;
using TELNERIO.Common.GameLevelDef;

namespace World
{
	public class TeamGameLevelManager : WorldSingleton<TeamGameLevelManager>
	{
		private ITeamGameLevelListener m_listener = null;

		private	float m_cdTime = 0f;

		private Dictionary<ushort, TeamGameLevelInst> m_refUnits = new Dictionary<ushort, TeamGameLevelInst>();

		public TeamGameLevelManager()
		{
		}

		/// <summary>
		/// The end event fires once, on the frame the value crosses zero; the value is then clamped
		/// to 0 so later frames skip the block. Example: 0.5 with a delta of 0.8 gives -0.3, which
		/// is clamped to 0 with one event.
		/// </summary>
		public override void Update(float deltaTime)
		{
			if(m_cdTime > 0f)
			{
				m_cdTime -= deltaTime;
				if(m_cdTime <= 0f)
				{
					m_cdTime = 0f;
					if(m_listener != null)
					{
						m_listener.OnCDTimeEnd();
					}
				}
			}
		}

		public void Clear()
		{
			m_cdTime = 0f;

			var itor = m_refUnits.GetEnumerator();
			TeamGameLevelInst inst;
			while(itor.MoveNext())
			{
				inst = itor.Current.Value;
				TeamGameLevelInst.ToPool(inst);
			}
			m_refUnits.Clear();
		}

		public void SetListener(ITeamGameLevelListener listener)
		{
			m_listener = listener;
		}

		/// <summary>
		/// Truncates toward zero, so 2.7 remaining reports 2.
		/// </summary>
		public int GetTeamWorldADCDTime()
		{
			return (int)m_cdTime;
		}

		/// <summary>
		/// The raw value is converted through ServerTime.GetRemainTime. The listener is told only
		/// when the converted value differs from the stored one.
		/// </summary>
		public void SetTeamWorldADCDTime(uint remainTime)
		{
			float cdTime = WorldSingleton<ServerTime>.Instance().GetRemainTime((int)remainTime);
			if(cdTime == m_cdTime)
			{
				return;
			}

			m_cdTime = cdTime;
			if(m_listener != null)
			{
				m_listener.OnCDTimeChange();
			}
		}

		/// <summary>
		/// Works as an upsert keyed by map_id. An existing record is reassigned and reported as an
		/// update; otherwise a pooled record is added and reported as an add.
		/// </summary>
		public void UpdateTeamGameLevelInst(TeamInstGLData instData)
		{
			if(instData == null)
			{
				return;
			}

			TeamGameLevelInst inst;
			bool result = m_refUnits.TryGetValue(instData.map_id, out inst);
			if(result)
			{
				inst.Assign(instData);
				if(m_listener != null)
				{
					m_listener.OnUpdateTeamGameLevelInst(inst);
				}
				return;
			}

			inst = TeamGameLevelInst.FromPool();
			inst.Assign(instData);
			m_refUnits.Add(instData.map_id, inst);
			if(m_listener != null)
			{
				m_listener.OnAddTeamGameLevelInst(inst);
			}
		}

		public Dictionary<ushort, TeamGameLevelInst> GetAllData()
		{
			return m_refUnits;
		}

		public TeamGameLevelInst GetTeamGameLevelInst(ushort mapID,bool bForceGet = true)
		{
			TeamGameLevelInst inst;
			bool result = m_refUnits.TryGetValue(mapID, out inst);
			if(result == false)
			{
				if(bForceGet)
				{
					Log.Error ("TeamGameLevelManager.GetTeamGameLevelInst() can't find inst" + mapID);
				}
			}
			return inst;
		}

		/// <summary>
		/// Returns the template count minus the use count, floored at 0. A map with no record
		/// counts as 0 uses, and that lookup is not logged. Example: a GameLevelCount of 5 with a
		/// use count of 2 gives 3; no template gives 0.
		/// </summary>
		public int GetRemainCount(ushort mapID)
		{
			GameLevelTemplate template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)GAME_LEVEL_TYPE.TEAM,mapID);
			if(template == null)
			{
				return 0;
			}

			var inst = GetTeamGameLevelInst(mapID,false);
			int useCount = inst == null ? 0 : inst.GetUseCount();
			int remainCount = template.GameLevelCount - useCount;
			return remainCount < 0 ? 0 : remainCount;
		}
	}
}
