/*
 * Describes one player joining the SongJin battle: ID, name, fight score and arrival time. As a
 * Struct it has a version hash and a field list but no message ID, and it is the element type of
 * the NotifyRoleEnterSongJinFight lists.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 玩家进入宋金战场的信息
	 */
	public class RoleEnterSongJinFight : Struct
	{
	
		public const uint __VHASH__ = 1769112314;
	
	
		//角色ID
		public ulong role_id;
	
		//角色名
		public string role_name;
	
		//战斗力
		public int fight_score;
	
		//到达时间
		public uint reach_time;
	
	
		public RoleEnterSongJinFight()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.UL, "role_id",
			BaseType.ST, "role_name",
			BaseType.SI, "fight_score",
			BaseType.UI, "reach_time"
		};
	
		public override uint versionHash()
		{
			return __VHASH__;
		}
	
		public override object[] metaData()
		{
			return __META__;
		}
	}
}
