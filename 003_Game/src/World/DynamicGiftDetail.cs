/*
 * Holds one gift entry (type, id and value) copied from a DynamicGiftDetailData. Instances are
 * pooled, so Reset zeroes every field before reuse.
 */
using Engine;
using TELNERIO.Common.ItemGiftDef;

namespace World
{
	public class DynamicGiftDetail : Engine.Pool.SimplePool<DynamicGiftDetail>, Engine.Pool.IPool<DynamicGiftDetail>
	{
		public ushort 			giftType;
		public uint 			giftID;
		public uint				giftValue;

		public DynamicGiftDetail()
		{
		}

		public void Assign(DynamicGiftDetailData data)
		{
			giftType = data.gift_type;
			giftID = data.id;
			giftValue = data.val;
		}

		public DynamicGiftDetail Reset()
		{
			giftType = 0;
			giftID = 0;
			giftValue = 0;

			return this;
		}
	}
}
