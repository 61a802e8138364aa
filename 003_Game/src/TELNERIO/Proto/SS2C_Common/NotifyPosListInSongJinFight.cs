/*
 * Syncs map positions in the SongJin battle, with one list of SongJinRoleMapInfo entries per side
 * plus the player's own entry.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using System.Collections.Generic;
	using PKit;

	/*
	 * 玩家在宋金战中敌我位置的同步
	 */
	public class NotifyPosListInSongJinFight : Message
	{

		public new const ushort __MSGID__ = 6151;

		public new const uint __VHASH__ = 4210626112;


		//宋阵营玩家
		public List<SongJinRoleMapInfo> song;

		//金阵营玩家
		public List<SongJinRoleMapInfo> jin;

		//自己的位置
		public SongJinRoleMapInfo self;


		public NotifyPosListInSongJinFight()
		{
		}

		/// <summary>
		/// The list entries name their element type by typeof. The constructor sets nothing, so
		/// song, jin and self stay null until a sender assigns them.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			BaseType.LS, BaseType.MB, "song", typeof(SongJinRoleMapInfo), 
			BaseType.LS, BaseType.MB, "jin", typeof(SongJinRoleMapInfo), 
			BaseType.MB, "self", typeof(SongJinRoleMapInfo)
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
