/*
 * Answers a request to start a treasure hunt with the hunt data and a status code. Its layout is
 * identical to ReplyRefreshTreasure, and data stays null after construction, so the sender fills
 * it before the message holds any hunt state.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 服务器同步寻宝数据
	 */
	public class ReplyStartTreasureHunt : Message
	{

		public new const ushort __MSGID__ = 6121;

		public new const uint __VHASH__ = 2981433042;


		//服务器同步寻宝数据
		public TELNERIO.Common.TreasureHuntDef.TreasureHuntData data;

		//状态码
		//详见SL2C_Common.ETreasureHunt
		public ushort result;


		public ReplyStartTreasureHunt()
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
