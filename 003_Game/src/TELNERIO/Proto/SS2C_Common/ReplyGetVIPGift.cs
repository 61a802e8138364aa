/*
 * Answers a VIP gift claim with the gift type, a result code and the updated claim bit set. The
 * bit set has the same uint type as NotifyVIPLevel.vip_gift_get_value, so both can be read with
 * the same one-bit-per-gift check.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 领VIP礼包
	 */
	public class ReplyGetVIPGift : Message
	{
	
		public new const ushort __MSGID__ = 6116;
	
		public new const uint __VHASH__ = 655044645;
	
	
		//VIP礼包类型
                //详见USVIPGiftDef
		public ushort vip_gift_type;

		//返回码
		//详见SL2C_Common.EGiftResult
		public ushort result_code;
	
		//玩家VIP礼包领取情况值，判断领取，对应二进制每一位
		public uint vip_gift_get_value;
	
	
		public ReplyGetVIPGift()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "vip_gift_type",
			BaseType.US, "result_code",
			BaseType.UI, "vip_gift_get_value"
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
