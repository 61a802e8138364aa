/*
 * Client-side record of one team game level: the map id and use count copied from server data,
 * plus the TEAM-type level template looked up by map id. Instances are reused through a private
 * free list. ToPool resets an instance before adding it and skips one already listed; FromPool
 * pops the last entry or creates a reset one.
 */
using System.Collections.Generic;
using Data;
using GameLevelTemplate = Data.GameLevelTemplate;
using TELNERIO.Common.GameLevelDef;

namespace World
{
	public class TeamGameLevelInst : TeamInstGLData
	{
		private GameLevelTemplate	m_template = null;

		public TeamGameLevelInst() : base()
		{

		}

		private static List<TeamGameLevelInst> s_poolInstAccount = new List<TeamGameLevelInst>();
		/// <summary>
		/// The template is looked up again on each Assign, so reassigning with a new map id also
		/// refreshes it.
		/// </summary>
		public void Assign(TeamInstGLData obj)
		{
			this.map_id = obj.map_id;
			this.use_count = obj.use_count;
			m_template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)GAME_LEVEL_TYPE.TEAM,map_id);

		}

		public ushort GetMapID()
		{
			return this.map_id;
		}

		public int GetUseCount()
		{
			return this.use_count;
		}

		public GameLevelTemplate GetGameLevelTemplate()
		{
			return m_template;
		}

		public TeamGameLevelInst Reset()
		{
			this.map_id = 0;
			this.use_count = 0;
			m_template = null;
			return this;
		}
			
		public static TeamGameLevelInst FromPool()
		{
			TeamGameLevelInst ret;
			if(s_poolInstAccount.Count > 0)
			{
				ret = s_poolInstAccount[s_poolInstAccount.Count-1];
				s_poolInstAccount.RemoveAt(s_poolInstAccount.Count-1);
				return ret;
			}
			ret = new TeamGameLevelInst();
			ret.Reset();
			return ret;
		}
		public static void ToPool(TeamGameLevelInst inst)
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
