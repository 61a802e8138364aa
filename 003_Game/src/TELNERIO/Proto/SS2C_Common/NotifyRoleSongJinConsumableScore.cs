/*
 * Pushes the player's spendable SongJin score as one signed int. This is separate from
 * fight_score, which NotifyRoleSongJinFightScore sends under message 6154.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 玩家在宋金战中当前消耗积分
	 */
	public class NotifyRoleSongJinConsumableScore : Message
	{

		public new const ushort __MSGID__ = 6153;

		public new const uint __VHASH__ = 4033690712;


		//当前消耗积分
		public int consumable_score;


		public NotifyRoleSongJinConsumableScore()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "consumable_score"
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
