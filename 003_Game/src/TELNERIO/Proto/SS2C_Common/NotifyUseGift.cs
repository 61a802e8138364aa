/*
 * Reports the result of using a gift: a result code, the gift ID, the item that overflowed the
 * bag, and how many free item and pet slots are needed. The two slot counts are kept separate, so
 * the client can report which kind of space is short.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 通知客户端使用礼包结果
	 */
	public partial class NotifyUseGift : Message
	{
	
		public new const ushort __MSGID__ = 6117;
	
		public new const uint __VHASH__ = 1396527387;
	
	
		//返回码
		//详见SL2C_Common.EGiftResult
		public ushort result_code;
	
		//礼包物品ID
		public uint gift_id;
	
		//发物品时发送给客户端提示哪件物品过滤背包
		public uint item_template_id_over_flow;
	
		//需要的空闲物品格子数量
		public ushort need_item_slot_num;
	
		//需要的空闲宠物格子数量
		public ushort need_pet_slot_num;
	
	
		public NotifyUseGift()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "result_code",
			BaseType.UI, "gift_id",
			BaseType.UI, "item_template_id_over_flow",
			BaseType.US, "need_item_slot_num",
			BaseType.US, "need_pet_slot_num"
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
