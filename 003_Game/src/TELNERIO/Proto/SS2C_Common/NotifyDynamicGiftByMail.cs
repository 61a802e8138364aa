/*
 * A field-less notice that dynamic gifts earned before login were delivered by mail. Its empty
 * meta array means the message ID, 6118, is the whole content.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 通知客户端玩家登陆前有过动态礼包，已经通过邮件发送
	 */
	public class NotifyDynamicGiftByMail : Message
	{
	
		public new const ushort __MSGID__ = 6118;
	
		public new const uint __VHASH__ = 1873746600;
	
	
		public NotifyDynamicGiftByMail()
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
