/*
 * Answers a request to teleport to an activity from the UI with one ushort result code. The three
 * overrides expose only the class's static constants and its meta array.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 活动传送
	 */
	public class ReplyUIActivityTransfer : Message
	{
	
		public new const ushort __MSGID__ = 6127;
	
		public new const uint __VHASH__ = 823064754;
	
	
		//返回码
		//详见SL2C_Common.EUIActivityTransfer
		public ushort result_code;
	
	
		public ReplyUIActivityTransfer()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "result_code"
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
