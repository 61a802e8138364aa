/*
 * Tells the client its VIP level changed, along with its VIP experience and a bit set of claimed
 * VIP gifts. vip_gift_get_value is a uint, so one bit per gift covers 32 gifts; for example, value
 * 5 marks bits 0 and 2.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 通知客户端玩家VIP等级有变化
	 */
	public class NotifyVIPLevel : Message
	{
	
		public new const ushort __MSGID__ = 6115;
	
		public new const uint __VHASH__ = 2694643205;
	
	
		//玩家VIP等级
		public ushort vip_level;
	
		//玩家VIP经验
		public int total_exchange_value;
	
		//玩家VIP礼包领取情况值，判断领取，对应二进制每一位
		public uint vip_gift_get_value;
	
	
		public NotifyVIPLevel()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "vip_level",
			BaseType.SI, "total_exchange_value",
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
