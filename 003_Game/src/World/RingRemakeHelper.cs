/*
 * Checks whether a ring's quality, level or star can be raised by looking up the craft product
 * template for that product type and level, and returns a bit mask of the reasons it can't, where
 * 0 means it can. A missing template sets the matching maximum bit. Otherwise the consume causes
 * from CraftProductHelper are merged in, and level and star raises also compare the couple social
 * level with the template's ReqStarLevel, which quality raises do not.
 */
using Data;
using World.Social;

namespace World
{
	class RingRemakeHelper : RemakeHelperBase
	{
		public const uint CAN_REMAKE = 0;
		/// <summary>
		/// Reason bits start at bit 6; for example, CAN_NOT_MAX_REMAKE_LEVEL is 1 &lt;&lt; 7 = 128.
		/// </summary>
		public const uint CAN_NOT_COUPLE_LEVEL = 1U<<6;
		public const uint CAN_NOT_MAX_REMAKE_LEVEL = 1U<<7;
		public const uint CAN_NOT_MAX_STAR_LEVEL_UP = 1U<<8;
		public const uint CAN_NOT_MAX_QUALITY = 1U<<9;

		public static uint CantCraft(ushort level)
		{
			CraftProductTemplate temp = CraftProductData.Instance().GetCraftProductTemplate((ushort)TELNERIO.Common.CraftProductDef.ProductType.RAISE_RING_QUALITY, level, true);
			return CantCraft(temp);
		}

		public static uint CantRemake(ushort level)
		{
			CraftProductTemplate temp = CraftProductData.Instance().GetCraftProductTemplate((ushort)TELNERIO.Common.CraftProductDef.ProductType.RAISE_RING_LEVEL, level, true);
			if(temp == null)
			{
				uint cause = 0;
				BitHelper.SetBit(ref cause, RingRemakeHelper.CAN_NOT_MAX_REMAKE_LEVEL);
				return cause;
			}
			return CantRemake(temp);
		}

		public static uint CantStarLevelUp(ushort level)
		{
			CraftProductTemplate temp = CraftProductData.Instance().GetCraftProductTemplate((ushort)TELNERIO.Common.CraftProductDef.ProductType.RAISE_RING_STAR, level, true);
			if (temp == null)
			{
				uint cause = 0;
				BitHelper.SetBit(ref cause, RingRemakeHelper.CAN_NOT_MAX_STAR_LEVEL_UP);
				return cause;
			}
			// Star raises share the level check, so they also test the couple level against
			// ReqStarLevel.
			return CantRemake(temp);
		}


		private static uint CantCraft(CraftProductTemplate temp)
		{
			uint cause = 0;
			if (temp == null)
			{
				BitHelper.SetBit(ref cause, RingRemakeHelper.CAN_NOT_MAX_QUALITY);
				return cause;
			}

			BitHelper.SetBit(ref cause, Game.GameLogic.CraftProductHelper.CantRemakeConsumeCause(temp));

			return (uint)cause;
		}

		private static uint CantRemake(CraftProductTemplate temp)
		{
			uint cause = 0;
			
			BitHelper.SetBit(ref cause, Game.GameLogic.CraftProductHelper.CantRemakeConsumeCause(temp));
			
			if (CoupleManager.Instance().GetSocialLevel() < temp.ReqStarLevel)
			{
				BitHelper.SetBit(ref cause, CAN_NOT_COUPLE_LEVEL);
			}

			return (uint)cause;
		}
	}
}
