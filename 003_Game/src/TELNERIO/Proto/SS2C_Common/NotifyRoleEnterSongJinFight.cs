/*
 * Announces players joining the SongJin battle, split into one list per side. Each element is a
 * RoleEnterSongJinFight carrying ID, name, fight score and arrival time, so adding a field there
 * changes both lists.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using System.Collections.Generic;
	using PKit;

	/*
	 * 玩家进入某阵营
	 * S2C协议
	 */
	public class NotifyRoleEnterSongJinFight : Message
	{

		public new const ushort __MSGID__ = 6157;

		public new const uint __VHASH__ = 2445787843;


		//进入宋阵营的角色
		public List<RoleEnterSongJinFight> song_role_list;

		//进入金阵营的角色
		public List<RoleEnterSongJinFight> jin_role_list;


		public NotifyRoleEnterSongJinFight()
		{
		}

		/// <summary>
		/// Both lists are still null right after construction.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			BaseType.LS, BaseType.MB, "song_role_list", typeof(RoleEnterSongJinFight), 
			BaseType.LS, BaseType.MB, "jin_role_list", typeof(RoleEnterSongJinFight)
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
