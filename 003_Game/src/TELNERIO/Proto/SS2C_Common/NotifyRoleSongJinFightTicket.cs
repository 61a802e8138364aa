/*
 * Sends the player's battle reward points in the SongJin fight as a single int. It is tagged in
 * __META__ like the other single-int score messages here.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 玩家在宋金战中的战局奖励积分
	 */
	public class NotifyRoleSongJinFightTicket : Message
	{

		public new const ushort __MSGID__ = 6155;

		public new const uint __VHASH__ = 3170812675;


		//战局奖励
		public int ticket;


		public NotifyRoleSongJinFightTicket()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "ticket"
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
