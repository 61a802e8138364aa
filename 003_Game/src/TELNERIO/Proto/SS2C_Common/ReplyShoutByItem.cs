/*
 * Answers the use of a loudspeaker item with a single ushort result code. The message carries none
 * of the shout content itself.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 物品喇叭， 包括玩家发来
	 * S2C协议
	 */
	public class ReplyShoutByItem : Message
	{
	
		public new const ushort __MSGID__ = 6125;
	
		public new const uint __VHASH__ = 1944467212;
	
	
		//返回码
		//详见SL2C_Common.ESpeakerType
		public ushort result_code;
	
	
		public ReplyShoutByItem()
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
