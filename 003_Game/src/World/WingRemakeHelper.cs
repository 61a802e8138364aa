/*
 * Decides whether each wing crafting action can be performed: strengthening, level up, ghost, soul
 * and the six stone slots. The result is a bit mask of the reasons it cannot. Each public entry
 * passes a craft product type and a check mask to Cant. Cant fetches the product template matching
 * the wing's current level in that track, then runs only the checks whose EnableCraftBit is set in
 * the mask and merges their reasons into one result. The star-level and wing-level checks are
 * defined here and read their current values from WingManager.
 */
using Data;
using Utils;

namespace World
{
    /// <summary>
    /// Shared validation between RemakeHelperBase-derived helpers and this class goes through the
    /// static Cant entry points below.
    /// </summary>
    public class WingRemakeHelper : RemakeHelperBase
    {
        /// <summary>
        /// The craft product types of the wing (CraftProductDef.ProductType).
        /// </summary>
        private enum ProductType
        {
            /// <summary>
            /// Values are the shared CraftProductDef types, so casting them to int or ushort gives
            /// the ids used for template lookup.
            /// </summary>
            StrengthenWing = TELNERIO.Common.CraftProductDef.ProductType.WING_STRENGTHEN,
            UpgradeWing = TELNERIO.Common.CraftProductDef.ProductType.WING_LEVEL_UP,
            StrengthenWingGhost = TELNERIO.Common.CraftProductDef.ProductType.WING_ADD_GHOST,
            StrengthenWingSoul = TELNERIO.Common.CraftProductDef.ProductType.WING_ADD_SOUL,
            ProductStone1Num = TELNERIO.Common.CraftProductDef.ProductType.STONE_STRENGTHEN_1,
            /// <summary>
            /// These follow STONE_STRENGTHEN_1 in order, so the stone for 0-based slot k has that
            /// value plus k.
            /// </summary>
            ProductStone2Num, ProductStone3Num, ProductStone4Num, ProductStone5Num, ProductStone6Num,
        }

        /// <summary>
        /// Bits 0, 1, 4 and 5 are checked for every action. Strengthen and level up add bits 2 and
        /// 3, ghost and soul add only bit 3, and stone strengthening uses the base set alone.
        /// </summary>
        public const uint BASE_MASK = 1 << 0 | 1 << 1 | 1 << 4 | 1 << 5;
        public const uint DEFAULT_STRENGTHEN_MASK = WingRemakeHelper.BASE_MASK | 1 << 2 | 1 << 3;
        public const uint DEFAULT_LEVELUP_MASK = WingRemakeHelper.BASE_MASK | 1 << 2 | 1 << 3;
        public const uint DEFAULT_GHOST_MASK = WingRemakeHelper.BASE_MASK | 1 << 3;
        public const uint DEFAULT_SOUL_MASK = WingRemakeHelper.BASE_MASK | 1 << 3;
        public const uint DEFAULT_STONE_STRENGTHEN_MASK = WingRemakeHelper.BASE_MASK;

        /// <summary>
        /// The defaults are constants, so a caller can pass a smaller mask to skip some checks.
        /// </summary>
        public static uint CantStrengthen(uint checkMask = WingRemakeHelper.DEFAULT_STRENGTHEN_MASK)
        {
            return WingRemakeHelper.Cant((int)ProductType.StrengthenWing, checkMask);
        }

        public static uint CantLevelUp(uint checkMask = WingRemakeHelper.DEFAULT_LEVELUP_MASK)
        {
            return WingRemakeHelper.Cant((int)ProductType.UpgradeWing, checkMask);
        }

        public static uint CantGhost(uint checkMask = WingRemakeHelper.DEFAULT_GHOST_MASK)
        {
            return WingRemakeHelper.Cant((int)ProductType.StrengthenWingGhost, checkMask);
        }

        public static uint CantSoul(uint checkMask = WingRemakeHelper.DEFAULT_SOUL_MASK)
        {
            return WingRemakeHelper.Cant((int)ProductType.StrengthenWingSoul, checkMask);
        }

        public static uint CantStoneStrengthen(int stoneSlot, uint checkMask = WingRemakeHelper.DEFAULT_STONE_STRENGTHEN_MASK)
        {
            // stoneSlot is 0-based, so slot 2 gives the third stone type. GetProductTemplate
            // subtracts the same base to get the slot back.
            ushort craftID = (ushort)((int)ProductType.ProductStone1Num + stoneSlot);
            return WingRemakeHelper.Cant(craftID, checkMask);
        }

        /// <summary>
        /// Every public entry passes its own mask, so the 0xFFF default applies only to a call that
        /// omits it.
        /// </summary>
        private static uint Cant(int craftID, uint checkMask = 0xFFF)
        {
            uint mask = 0;

            IProductTemplateListener productTemplate = GetProductTemplate((ushort)craftID);
            // A missing template returns at once with only the TemplateNotExist reason, skipping
            // every other check.
            if (productTemplate == null)
            {
                //模板不存在,则直接置为不可制造
                BitHelper.SetBit(ref mask, (uint)NotCraftCantReason.TemplateNotExist);
                return mask;
            }

            uint reason = 0;
            // Each check runs only when its EnableCraftBit is present in checkMask, and its reason
            // is folded into mask with BitHelper.SetBit.
            if ((checkMask & (uint)EnableCraftBit.Money) != 0)
            {
                reason = CantProductByMoney(craftID, productTemplate);
                BitHelper.SetBit(ref mask, reason);
            }

            reason = 0;
            if ((checkMask & (uint)EnableCraftBit.Material) != 0)
            {
                reason = CantProductByMaterial(craftID, productTemplate);
                BitHelper.SetBit(ref mask, reason);
            }

            reason = 0;
            if ((checkMask & (uint)EnableCraftBit.StarLevel) != 0)
            {
                reason = CantProductByStarLevel(craftID, productTemplate);
                BitHelper.SetBit(ref mask, reason);
            }

            reason = 0;
            if ((checkMask & (uint)EnableCraftBit.RoleLevel) != 0)
            {
                reason = CantProductByRoleLevel(craftID, productTemplate);
                BitHelper.SetBit(ref mask, reason);
            }

            reason = 0;
            if ((checkMask & (uint)EnableCraftBit.WingLevel) != 0)
            {
                reason = CantProductByWingLv(craftID, productTemplate);
                BitHelper.SetBit(ref mask, reason);
            }

            return mask;
        }

        /// <summary>
        /// Each track is looked up at the wing's current level in that track: strengthen, wing,
        /// ghost or soul level. A stone uses the strengthen level of the stone in its slot.
        /// </summary>
        private static IProductTemplateListener GetProductTemplate(ushort productType)
        {
            switch (productType)
            {
                case (ushort)ProductType.StrengthenWing:    //强化翅膀
                    return CraftProductData.Instance().GetCraftProductTemplate(productType, WingManager.Instance().GetStrengthenLevel(), false);
                case (ushort)ProductType.UpgradeWing:       //升级翅膀
                    return CraftProductData.Instance().GetCraftProductTemplate(productType, WingManager.Instance().GetWingLevel(), false);
                case (ushort)ProductType.StrengthenWingGhost:   //翅膀法魂
                    return CraftProductData.Instance().GetCraftProductTemplate(productType, WingManager.Instance().GetGhostLevel(), false);
                case (ushort)ProductType.StrengthenWingSoul:    //翅膀法灵
                    return CraftProductData.Instance().GetCraftProductTemplate(productType, WingManager.Instance().GetSoulLevel(), false);
                case (ushort)ProductType.ProductStone1Num:      //镶嵌骨骼石1
                case (ushort)ProductType.ProductStone2Num:      //镶嵌骨骼石2
                case (ushort)ProductType.ProductStone3Num:      //镶嵌骨骼石3
                case (ushort)ProductType.ProductStone4Num:      //镶嵌骨骼石4
                case (ushort)ProductType.ProductStone5Num:      //镶嵌骨骼石5
                case (ushort)ProductType.ProductStone6Num:      //镶嵌骨骼石6
                    // Turns the type back into a 0-based slot. An empty slot breaks out to return
                    // null, which Cant reports as TemplateNotExist.
                    int slot = productType - (ushort)ProductType.ProductStone1Num;
                    World.WingStoneInst inst = WingManager.Instance().GetWingStoneInst(slot);
                    if (inst != null)
                        return CraftProductData.Instance().GetCraftProductTemplate(productType, inst.strengthenLevel, false);
                    break;
                default:
                    // Any other type is logged and also yields null.
                    Module.Log.Error("WingRemakeHelper.GetProductTemplate unhandle type:" + productType);
                    break;
            }
            return null;
        }

        /// <summary>
        /// 星级不满足
        /// </summary>
        private static uint CantProductByStarLevel(int craftID, IProductTemplateListener productTemplate)
        {
            uint reason = 0;
            World.WingManager wingMgr = World.WingManager.Instance();
            // The star requirement is compared with the wing's strengthen level. At strengthen
            // level 5, a template needing 6 sets NotReachSatrLv and one needing 5 passes.
            int curStar = wingMgr.GetStrengthenLevel();
            int reqStar = productTemplate.GetReqStarLevel();
            if (reqStar > curStar)
            {
                BitHelper.SetBit(ref reason, (uint)NotCraftCantReason.NotReachSatrLv);
            }
            return reason;
        }

        /// <summary>
        /// 翅膀等级
        /// </summary>
        private static uint CantProductByWingLv(int craftID, IProductTemplateListener productTemplate)
        {
            uint reason = 0;
            World.WingManager wingMgr = World.WingManager.Instance();
            // The template's item-level requirement is compared with the wing level, and equal
            // values pass.
            int curLv = wingMgr.GetWingLevel();
            int reqLv = productTemplate.GetReqItemLevel();
            if (reqLv > curLv)
            {
                BitHelper.SetBit(ref reason, (uint)NotCraftCantReason.NotReachWingLv);
            }
            return reason;
        }
    }
}
