/*
 * Answers a reward gift claim with a result code, the gift type and the claimed condition value.
 * get_gift_type and condition have the same types as NotifyRewardGiftData's gift type and its
 * taken_condition_list entries.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 奖励礼包领取返回
	 */
	public class ReplyTakeRewardGift : Message
	{

		public new const ushort __MSGID__ = 6148;

		public new const uint __VHASH__ = 2575219007;


		//返回码详见ESTakeRewardGiftCode 
		public ushort result_code;

		//领取奖励类型
		public ushort get_gift_type;

		//条件值
		public uint condition;


		public ReplyTakeRewardGift()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "result_code", 
			BaseType.US, "get_gift_type", 
			BaseType.UI, "condition"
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
