/*
 * A field-less signal, message 6149, telling the client to drop today's top-up amount and
 * claimable tier. With an empty meta array, the ID is all it carries.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 通知客户端清除累计充值活动今日充值及可领取档次数据
	 */
	public class NotifyClearPayActivity : Message
	{
	
		public new const ushort __MSGID__ = 6149;
	
		public new const uint __VHASH__ = 2568050658;
	
	
		public NotifyClearPayActivity()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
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
