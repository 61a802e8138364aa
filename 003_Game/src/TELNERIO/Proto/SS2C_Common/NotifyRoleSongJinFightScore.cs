/*
 * Pushes the player's SongJin fight score as a signed int under message 6154. The consumable score
 * and the ticket reward travel in their own messages, 6153 and 6155.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 玩家在宋金战中的积分
	 */
	public class NotifyRoleSongJinFightScore : Message
	{

		public new const ushort __MSGID__ = 6154;

		public new const uint __VHASH__ = 427816401;


		//积分
		public int fight_score;


		public NotifyRoleSongJinFightScore()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "fight_score"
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
