/*
 * Reports cumulative and daily top-up progress. Each half gives an amount, the highest claimable
 * tier and a bit set of tiers already claimed. The accessors return static values, so every
 * instance reports the same ID, hash and meta array.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 活动充值数据
	 */
	public class NotifyActivtyPayRewardData : Message
	{

		public new const ushort __MSGID__ = 6146;

		public new const uint __VHASH__ = 1269364972;


		//累计充值金额
		public uint activity_total_pay;

		//累计充值可以领取的档次
		public short max_reward_type;

		//累计充值已领取二进制标志
		public ushort rewarded_data;

		//每日活动充值金额
		public int everyday_activity_pay;

		//每日累计充值可领取的档次
		public short max_everyday_reward_type;

		//每日累计充值已领取的二进制
		public ushort everyday_rewarded_data;


		public NotifyActivtyPayRewardData()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.UI, "activity_total_pay", 
			BaseType.SS, "max_reward_type", 
			BaseType.US, "rewarded_data", 
			BaseType.SI, "everyday_activity_pay", 
			BaseType.SS, "max_everyday_reward_type", 
			BaseType.US, "everyday_rewarded_data"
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
