/*
 * Syncs treasure hunt state with one nested TreasureHuntData and no status code.
 * ReplyStartTreasureHunt and ReplyRefreshTreasure, by contrast, pair the same data with a result.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 服务器同步寻宝数据
	 */
	public class ReplyTreasureHuntData : Message
	{

		public new const ushort __MSGID__ = 6120;

		public new const uint __VHASH__ = 3568706915;


		//服务器同步寻宝数据
		public TELNERIO.Common.TreasureHuntDef.TreasureHuntData data;


		public ReplyTreasureHuntData()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.MB, "data", typeof(TELNERIO.Common.TreasureHuntDef.TreasureHuntData)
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
