/*
 * Lists which reward conditions of a gift type have already been claimed. get_gift_type selects
 * the gift kind, and taken_condition_list holds the claimed condition values as uints.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using System.Collections.Generic;
	using PKit;

	/*
	 * 奖励礼包数据
	 */
	public class NotifyRewardGiftData : Message
	{

		public new const ushort __MSGID__ = 6147;

		public new const uint __VHASH__ = 3472842235;


		//领取奖励类型 魔盒礼包EGetGiftType
		public ushort get_gift_type;

		//作为发放条件对应的已经领取的列表
		public List<uint> taken_condition_list;


		public NotifyRewardGiftData()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.US, "get_gift_type", 
			BaseType.LS, BaseType.UI, "taken_condition_list"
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
