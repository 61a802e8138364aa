/*
 * Tells the client to show a button prompt of a given type. The one ushort field is listed in
 * __META__ by name, so renaming it means editing that string too.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 通知客户端按钮提示
	 */
	public class NotifyCommonPrompt : Message
	{
	
		public new const ushort __MSGID__ = 6119;
	
		public new const uint __VHASH__ = 2703349586;
	
	
		//提示类型,枚举定义在ECommonPromptType
		public ushort type;
	
	
		public NotifyCommonPrompt()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "type"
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
