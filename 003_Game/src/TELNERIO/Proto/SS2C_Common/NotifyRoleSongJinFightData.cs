/*
 * Sends the player's SongJin data on entering the scene as one nested SongJinRoleDataEnterScene
 * object. Its __META__ entry gives the full type by typeof, and the field stays null until it is
 * set.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 玩家在宋金战中的数据
	 */
	public class NotifyRoleSongJinFightData : Message
	{

		public new const ushort __MSGID__ = 6152;

		public new const uint __VHASH__ = 658749903;


		//宋金战角色数据
		public TELNERIO.Common.InstFightDef.SongJinRoleDataEnterScene song_jin_role_data_enter_scene;


		public NotifyRoleSongJinFightData()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.MB, "song_jin_role_data_enter_scene", typeof(TELNERIO.Common.InstFightDef.SongJinRoleDataEnterScene)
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
