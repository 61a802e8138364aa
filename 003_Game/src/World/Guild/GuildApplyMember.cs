/*
 * Pooled record of one player asking to join the guild, filled from the server answer by Assign.
 * Reset clears the id, name, combat value and level for reuse, and job is overwritten on the next
 * Assign.
 */
using Engine.Pool;
using TELNERIO.Common.MediumGuildDef;

namespace World.Guild
{
	/// <summary>
	/// GuildApplyMember 描述了请求加入公会的玩家结构体
	/// </summary>
	public class GuildApplyMember : SimplePool<GuildApplyMember>, IPool<GuildApplyMember>
	{
		public ulong roleID;			//玩家ID
		public string roleName;		//玩家名称
		public int	combatValue;	//玩家战力
		public ushort	roleLevel;		//玩家等级
		public ushort	job;

		public void Assign(MGJoinApplicationForAnswer data)
		{
			roleID = data.role_id;
			roleName = data.name;
			combatValue = data.combat_value;
			roleLevel = data.level;
			job = data.job;
		}

		public GuildApplyMember Reset()
		{
			roleID = 0;
			roleName = string.Empty;
			combatValue = 0;
			roleLevel = 0;
			return this;
		}
	}
}
