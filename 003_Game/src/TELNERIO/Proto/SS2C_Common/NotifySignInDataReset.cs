/*
 * A field-less notice telling the client its sign-in data was reset. The empty meta array leaves
 * message ID 6136 as its only content.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 签到数据重置的通知
	 */
	public class NotifySignInDataReset : Message
	{
	
		public new const ushort __MSGID__ = 6136;
	
		public new const uint __VHASH__ = 3331761120;
	
	
		public NotifySignInDataReset()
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
