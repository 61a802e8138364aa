/*
 * Answers a treasure-box refresh with the full TreasureHuntData plus a ushort status code. Its
 * fields match those of ReplyStartTreasureHunt, so only the message ID and version hash tell the
 * two apart.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 服务器回复客户端刷新宝箱请求
	 */
	public class ReplyRefreshTreasure : Message
	{

		public new const ushort __MSGID__ = 6122;

		public new const uint __VHASH__ = 993098926;


		//服务器同步寻宝数据
		public TELNERIO.Common.TreasureHuntDef.TreasureHuntData data;

		//状态码
		//详见SL2C_Common.ETreasureHunt
		public ushort result;


		public ReplyRefreshTreasure()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.MB, "data", typeof(TELNERIO.Common.TreasureHuntDef.TreasureHuntData), 
			BaseType.US, "result"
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
