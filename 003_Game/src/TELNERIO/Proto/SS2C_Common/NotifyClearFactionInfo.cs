/*
 * Signals the client to clear faction data. __META__ is empty and the class has no fields, so only
 * the message ID and version hash set it apart.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 清除阵营信息
	 */
	public class NotifyClearFactionInfo : Message
	{
	
		public new const ushort __MSGID__ = 6144;
	
		public new const uint __VHASH__ = 1979156074;
	
	
		public NotifyClearFactionInfo()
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
