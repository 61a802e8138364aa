/*
 * Syncs one side's battlefield total: total_score is the points and side_type is the side they
 * belong to. Updating both sides therefore takes two messages.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 宋金战战场总分同步
	 * S2C
	 */
	public class NotifySongJinFightTotalScroe : Message
	{

		public new const ushort __MSGID__ = 6160;

		public new const uint __VHASH__ = 3398184804;


		//积分数值
		public int total_score;

		//战场阵营数据
		public ushort side_type;


		public NotifySongJinFightTotalScroe()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "total_score", 
			BaseType.US, "side_type"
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
