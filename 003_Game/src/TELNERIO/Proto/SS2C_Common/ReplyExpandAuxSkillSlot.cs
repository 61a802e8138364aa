/*
 * Answers a request to add an AI skill slot, returning a ushort result code and the current slot
 * count. Both fields are listed in __META__ under the same tag.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * AI技能相关-扩充技能位
	 */
	public class ReplyExpandAuxSkillSlot : Message
	{
	
		public new const ushort __MSGID__ = 6133;
	
		public new const uint __VHASH__ = 2416451881;
	
	
		//返回码详见ESReplyExpandAuxSkillSlotResult
		public ushort result_code;
	
		//当前技能格子数
		public ushort slot_count;
	
	
		public ReplyExpandAuxSkillSlot()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "result_code",
			BaseType.US, "slot_count"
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
