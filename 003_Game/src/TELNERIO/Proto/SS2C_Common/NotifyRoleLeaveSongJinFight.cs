/*
 * Tells the client that a player left the SongJin battle. The player is identified by a 64-bit
 * role_id, the same type RoleEnterSongJinFight uses for its role_id.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 玩家离开宋金战
	 */
	public class NotifyRoleLeaveSongJinFight : Message
	{
	
		public new const ushort __MSGID__ = 6158;
	
		public new const uint __VHASH__ = 2550441933;
	
	
		//离开的角色角色ID
		public ulong role_id;
	
	
		public NotifyRoleLeaveSongJinFight()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.UL, "role_id"
		};
	
		public override ushort messageID()
		{
			return __MSGID__;
		}
	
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
