/*
 * Sends the SongJin result when the battle ends: the winning side, the player's rank and the
 * player's real score. Rank starts at 1, so first place arrives as 1.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 宋金战战局结束结算
	 */
	public class NotifySongJinFightCalc : Message
	{

		public new const ushort __MSGID__ = 6161;

		public new const uint __VHASH__ = 1202402157;


		//胜利阵营
		public ushort win_side_type;

		//排名，从1开始
		public ushort your_rank;

		//真实积分
		public int your_score;


		public NotifySongJinFightCalc()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "win_side_type", 
			BaseType.US, "your_rank", 
			BaseType.SI, "your_score"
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
