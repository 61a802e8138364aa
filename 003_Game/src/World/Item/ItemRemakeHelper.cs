/*
 * Works out why the current item cannot be strengthened, levelled up, remade into orange or
 * legendary gear, gem-mounted or improved. The answer is a uint whose bits are the CANT_REMAKE_
 * causes, and 0 means nothing blocks the remake. Most entries pass a remake type and a cause mask
 * to CantRemake, which looks up the product template and runs one CantProductBy check per masked
 * bit. Those checks compare the template against the main player's money and level, the bag's
 * contents and the item's own levels. Gem mounting and improvement use their own checks without a
 * product template. The mask only narrows which checks run; callers test the returned bits.
 */
using System.Collections.Generic;
using UnityEngine;
using Data;

namespace World.Item
{
    public class ItemRemakeHelper
    {
        // 1.Money, 2.Material, 4.StarLevel, 8.ItemLevel, 16.RoleLevel, 32.NoData, 64.FullHole, 128.NoGem
        public const uint CANT_REMAKE_MONEY = 1;
        public const uint CANT_REMAKE_MATERIAL = 2;
        public const uint CANT_REMAKE_STRENGTHEN_LEVEL = 4;
        public const uint CANT_REMAKE_ITEM_LEVEL = 8;
        public const uint CANT_REMAKE_ROLE_LEVEL = 16;
        public const uint CANT_REMAKE_NO_DATA = 32;
        public const uint CANT_REMAKE_FULL_HOLE = 64;
        public const uint CANT_REMAKE_NO_GEM = 128;

        /// <summary>
        /// All eight cause bits, 255, and the default mask of CantRemake, so every product check
        /// runs when no mask is given.
        /// </summary>
        public const uint CANT_REMAKE_CAUSE_MASK = CANT_REMAKE_MONEY |
                                                    CANT_REMAKE_MATERIAL |
                                                    CANT_REMAKE_STRENGTHEN_LEVEL |
                                                    CANT_REMAKE_ITEM_LEVEL |
                                                    CANT_REMAKE_ROLE_LEVEL |
                                                    CANT_REMAKE_NO_DATA |
                                                    CANT_REMAKE_FULL_HOLE |
                                                    CANT_REMAKE_NO_GEM;

        // 基础制作: 钱, 材料, 角色等级, 无制作类型
        public const uint BASE_MASK = CANT_REMAKE_MONEY |
                                       CANT_REMAKE_MATERIAL |
                                       CANT_REMAKE_ROLE_LEVEL |
                                       CANT_REMAKE_NO_DATA;

        // 强化: 钱，材料，强化等级，物品等级，角色等级
        public const uint DEFAULT_STRENGTHEN_MASK = CANT_REMAKE_MONEY |
                                                    CANT_REMAKE_MATERIAL |
                                                    CANT_REMAKE_STRENGTHEN_LEVEL |
                                                    CANT_REMAKE_ITEM_LEVEL |
                                                    CANT_REMAKE_ROLE_LEVEL |
                                                    CANT_REMAKE_NO_DATA;

        // 进阶: 钱，材料，强化等级，物品等级，角色等级
        public const uint DEFAULT_LEVELUP_MASK = CANT_REMAKE_MONEY |
                                                    CANT_REMAKE_MATERIAL |
                                                    CANT_REMAKE_STRENGTHEN_LEVEL |
                                                    CANT_REMAKE_ITEM_LEVEL |
                                                    CANT_REMAKE_ROLE_LEVEL |
                                                    CANT_REMAKE_NO_DATA;

        // 宝石镶嵌: 钱，材料，角色等级，孔不足，无可镶嵌宝石
        public const uint DEFAULT_GEM_MOUNT_MASK = CANT_REMAKE_MONEY |
                                                    CANT_REMAKE_MATERIAL |
                                                    CANT_REMAKE_ROLE_LEVEL |
                                                    CANT_REMAKE_FULL_HOLE |
                                                    CANT_REMAKE_NO_GEM |
                                                    CANT_REMAKE_NO_DATA;

        // 传奇重铸: 钱，材料，强化等级，角色等级
        public const uint DEFAULT_LEGENCY_MASK = CANT_REMAKE_MONEY |
                                                    CANT_REMAKE_MATERIAL |
                                                    CANT_REMAKE_STRENGTHEN_LEVEL |
                                                    CANT_REMAKE_ROLE_LEVEL |
                                                    CANT_REMAKE_NO_DATA;

        // 提升: 材料，角色等级
        public const uint DEFAULT_IMPROVE_MASK = CANT_REMAKE_MATERIAL |
                                                 CANT_REMAKE_ROLE_LEVEL;

        // 合成: 钱，材料，强化等级，物品等级，角色等级
        public const uint DEFAULT_ORANGE_MASK = CANT_REMAKE_MONEY |
                                                CANT_REMAKE_MATERIAL |
                                                CANT_REMAKE_STRENGTHEN_LEVEL |
                                                CANT_REMAKE_ITEM_LEVEL |
                                                CANT_REMAKE_ROLE_LEVEL |
                                                CANT_REMAKE_NO_DATA;

        /// <summary>
        /// Cause bits by name, the same bits as the CANT_REMAKE_ constants; the improve bits come
        /// above them. All covers every bit.
        /// </summary>
        public enum RemakeCause : uint
        {
            None = 0,
            Money = CANT_REMAKE_MONEY,
            Material = CANT_REMAKE_MATERIAL,
            StarLvl = CANT_REMAKE_STRENGTHEN_LEVEL,
            ItemLvl = CANT_REMAKE_ITEM_LEVEL,
            Lvl = CANT_REMAKE_ROLE_LEVEL,
            Other = CANT_REMAKE_NO_DATA,
            CanMount = CANT_REMAKE_FULL_HOLE,
            Gem = CANT_REMAKE_NO_GEM,
            ImproveStatus = 256,
            PositionLimit = 512,
            ImproveInventoryCount = 1024,
            ImproveSuitMaterial = 2048,
            All = uint.MaxValue,
        }

        #region remake
        /// <summary>
        /// The default mask, 63, runs all five product checks; GetProductTemplate keys the
        /// strengthen template by the item's current strengthen level.
        /// </summary>
        public static uint CantStrengthen(ItemInst itemInst, uint causeMask = DEFAULT_STRENGTHEN_MASK)
        {
            return CantRemake(ItemDefine.REMAKE_TYPE_STRENGTHEN, itemInst, causeMask);
        }

        public static uint CantLevelUp(ItemInst itemInst, uint causeMask = DEFAULT_LEVELUP_MASK)
        {
            return CantRemake(ItemDefine.REMAKE_TYPE_LEVEL, itemInst, causeMask);
        }

        /// <summary>
        /// Runs the product checks, then also sets the item-level bit when the item template's
        /// level is below GlobalValueData.ORANGE_MIN_LEVEL, even if the product template's own
        /// item-level requirement passed. The extra check obeys the same mask bit, so clearing
        /// CANT_REMAKE_ITEM_LEVEL skips both.
        /// </summary>
        public static uint CantOrangeRemake(ItemInst itemInst, uint causeMask = DEFAULT_ORANGE_MASK)
        {
            // 需要制作配方
            uint func = CantRemake(ItemDefine.REMAKE_TYPE_ORANGE_PRODUCT, itemInst, causeMask);
            // 物品等级不足
            if ((causeMask & CANT_REMAKE_ITEM_LEVEL) != 0 &&
                itemInst.itemTemplate.ItemLevel < GlobalValueData.ORANGE_MIN_LEVEL)
            {
                BitHelper.SetBit(ref func, CANT_REMAKE_ITEM_LEVEL);
            }
            return func;
        }

        /// <summary>
        /// Needs no product template, so it never sets CANT_REMAKE_NO_DATA, and only the hole and
        /// gem bits of the mask are read. Example: an item with no free hole and no fitting gem in
        /// the bag gives 64 | 128 = 192.
        /// </summary>
        public static uint CantGemMountCause(ItemInst itemInst, uint causeMask = DEFAULT_GEM_MOUNT_MASK)
        {
            uint cause = 0;
            // 孔已满
            if ((causeMask & CANT_REMAKE_FULL_HOLE) != 0)
            {
                if (!itemInst.CanMount())
                {
                    BitHelper.SetBit(ref cause, CANT_REMAKE_FULL_HOLE);
                }
            }
            // 没有可镶嵌的宝石
            if ((causeMask & CANT_REMAKE_NO_GEM) != 0)
            {
                bool haveGem = false;
                // Scans every stack the bag tracks and stops at the first gem that fits both the
                // item's equip position and one of its empty holes. Entries that are not
                // ItemCountHelper, or that have no template, are skipped.
                var belongBag = BagManager.Instance().ItemCountInfo;
                foreach(var iter in belongBag)
                {
                    // 如果装备可镶嵌且孔可镶嵌该宝石
                    ItemCountHelper itemCount = iter.Value as ItemCountHelper;
                    if (itemCount == null)
                        continue;
                    ItemTemplate template = itemCount.itemTemplate;
                    if (template == null)
                        continue;
                    if (!template.IsGem())
                        continue;
                    if (CanMountPos(itemInst.itemTemplate, template) && CanGemMountHole(itemInst, template))
                    {
                        haveGem = true;
                        break;
                    }
                }
                if (!haveGem)
                {
                    BitHelper.SetBit(ref cause, CANT_REMAKE_NO_GEM);
                }
            }
            return cause;
        }

        /// <summary>
        /// Looks up the improve template for the item's subclass at its current improve level. It
        /// sets the role-level bit when that template's ReqLevel is above the main player's level.
        /// A missing template sets nothing, so the result is 0 rather than a no-data cause.
        /// </summary>
        public static uint CantImproveCause(ItemInst itemInst, uint causeMask = DEFAULT_IMPROVE_MASK)
        {
            uint cause = 0;
            if ((causeMask & CANT_REMAKE_ROLE_LEVEL) != 0)
            {
                ItemImproveTemplate improve = ItemImproveData.Instance().GetImproveTemplate(itemInst.itemTemplate.ItemSubclass, itemInst.GetImproveLevel(), false);
                if (improve != null && improve.ReqLevel > World.AoI.MainPlayer.Instance().GetRoleData().level)
                {
                    BitHelper.SetBit(ref cause, CANT_REMAKE_ROLE_LEVEL);
                }
            }
            return cause;
        }

        /// <summary>
        /// Null templates give false. A gem subclass with no GemEquipTemplate fits any equipment;
        /// otherwise that template decides from the item's equip position.
        /// </summary>
        public static bool CanMountPos(ItemTemplate itemTemplate, ItemTemplate gemTemplate)
        {
            if (null == itemTemplate || null == gemTemplate)
            {
                return false;
            }
            GemEquipTemplate equipTemplate = GemEquipData.Instance().GetGemEquipTemplate(gemTemplate.ItemSubclass);
            if (null == equipTemplate)
            {
                return true;
            }
            int equipPos = itemTemplate.GetEquipPos();
            if (!equipTemplate.CanMount(equipPos))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A gem subclass with no GemHoleTemplate fits any item. Otherwise holes are numbered 1 to
        /// MAX_EQUIP_HOLE_COUNT. The gem fits only if some hole holds no gem (template ID 0) and
        /// GemHoleData allows that subclass in that hole.
        /// </summary>
        public static bool CanGemMountHole(ItemInst itemInst, ItemTemplate gemTemplate)
        {
            GemHoleTemplate gemHoleTemplate = GemHoleData.Instance().GetGemHoleTemplate(gemTemplate.ItemSubclass);
            if (null != gemHoleTemplate)
            {
                bool canMount = false;
                for (int i = 1; i <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; ++i)
                {
                    if ((0 == itemInst.GetHoleGemTemplateID(i))
                            && GemHoleData.Instance().CanGemMount(gemTemplate.ItemSubclass, i))
                    {
                        canMount = true;
                        break;
                    }
                }
                if (!canMount)
                {
                    return false;
                }
            }
            return true;
        }

        public static uint CantLegencyRemake(ItemInst itemInst, uint causeMask = DEFAULT_LEGENCY_MASK)
        {
            return CantRemake(ItemDefine.REMAKE_TYPE_LEGENCY_PRODUCT, itemInst, causeMask);
        }

        /// <summary>
        /// Product-style remakes are keyed by the item's type ID and strengthening by its current
        /// strengthen level. Any other type logs an error and returns null, which CantRemake turns
        /// into CANT_REMAKE_NO_DATA.
        /// </summary>
        public static IProductTemplateListener GetProductTemplate(ushort remakeType, ItemInst itemInst)
        {
            switch (remakeType)
            {
                case ItemDefine.REMAKE_TYPE_ORANGE_PRODUCT:
                case ItemDefine.REMAKE_TYPE_LEGENCY_PRODUCT:
                case ItemDefine.REMAKE_TYPE_PRODUCT:
                    return CraftProductData.Instance().GetCraftProductTemplate(remakeType, itemInst.itemTemplate.ItemTypeID);
                case ItemDefine.REMAKE_TYPE_STRENGTHEN:
                    return CraftProductData.Instance().GetCraftProductTemplate(remakeType, itemInst.GetStrengthenLevel());
                default:
                    Module.Log.Error("ItemRemakeHelper.GetProductTemplate unhandle type:" + remakeType);
                    break;
            }
            return null;
        }

        /// <summary>
        /// Remake type 4 returns 0 at once, with no template lookup. With no template, only
        /// CANT_REMAKE_NO_DATA is set, whatever the mask holds. With a template, each masked check
        /// adds its bit when it fails, so the result holds every failing cause together. Example:
        /// mask 63, the player short of money and the item below the required item level give 1 | 8
        /// = 9.
        /// </summary>
        public static uint CantRemake(int remakeType, ItemInst itemInst, uint causeMask = CANT_REMAKE_CAUSE_MASK)
        {
            uint func = 0;
            if (4 == remakeType)
            {
                return 0;
            }

            IProductTemplateListener template = GetProductTemplate((ushort)(remakeType), itemInst);
            if (null == template)
            {
                BitHelper.SetBit(ref func, CANT_REMAKE_NO_DATA);
            }
            else
            {
                uint cause = 0;
                if ((causeMask & CANT_REMAKE_MONEY) != 0)
                {
                    cause = CantProductByMoney(remakeType, template);
                    BitHelper.SetBit(ref func, cause);
                }
                cause = 0;
                if ((causeMask & CANT_REMAKE_MATERIAL) != 0)
                {
                    cause = CantProductByMaterial(remakeType, template);
                    BitHelper.SetBit(ref func, cause);
                }
                cause = 0;
                if ((causeMask & CANT_REMAKE_STRENGTHEN_LEVEL) != 0)
                {
                    cause = CantProductByStrengthenLevel(remakeType, template, itemInst);
                    BitHelper.SetBit(ref func, cause);
                }
                cause = 0;
                if ((causeMask & CANT_REMAKE_ROLE_LEVEL) != 0)
                {
                    cause = CantProductByRoleLevel(remakeType, template, itemInst);
                    BitHelper.SetBit(ref func, cause);
                }
                cause = 0;
                if ((causeMask & CANT_REMAKE_ITEM_LEVEL) != 0)
                {
                    cause = CantProductByReqItemLevel(remakeType, template, itemInst);
                    BitHelper.SetBit(ref func, cause);
                }
            }
            return func;
        }

        /// <summary>
        /// Compares the template's required money with the main player's total money; equal amounts
        /// pass.
        /// </summary>
        public static uint CantProductByMoney(int remakeType, IProductTemplateListener template)
        {
            uint cause = 0;
            if (template.GetReqMoney() > World.AoI.MainPlayer.Instance().GetTotalMoney())
            {
                BitHelper.SetBit(ref cause, CANT_REMAKE_MONEY);
            }

            return cause;
        }

        /// <summary>
        /// Consume entries with a zero item ID or a zero count are ignored. The first entry whose
        /// required count exceeds the bag's count for that template ID sets the material bit and
        /// ends the scan. For example, needing 5 with 4 in the bag fails, while 5 with 5 passes.
        /// </summary>
        public static uint CantProductByMaterial(int remakeType, IProductTemplateListener template)
        {
            uint cause = 0;
            List<CraftProductConsume> consumes = template.GetConsume();
            foreach(var iter in consumes)
            {
                if (0 == iter.ReqItemID || 0 == iter.ReqItemCount)
                {
                    continue;
                }
                if (iter.ReqItemCount > BagManager.Instance().GetItemCountByTemplateID(iter.ReqItemID))
                {
                    BitHelper.SetBit(ref cause, CANT_REMAKE_MATERIAL);
                    break;
                }
            }
            return cause;
        }

        /// <summary>
        /// Fails only when the template's required item level is strictly above the item template's
        /// ItemLevel.
        /// </summary>
        public static uint CantProductByReqItemLevel(int remakeType, IProductTemplateListener template, ItemInst itemInst)
        {
            uint cause = 0;
            if (template.GetReqItemLevel() > itemInst.itemTemplate.ItemLevel)
            {
                BitHelper.SetBit(ref cause, CANT_REMAKE_ITEM_LEVEL);
            }
            return cause;
        }

        public static uint CantProductByRoleLevel(int remakeType, IProductTemplateListener template, ItemInst itemInst)
        {
            uint cause = 0;
            if (template.GetReqLevel() > World.AoI.MainPlayer.Instance().GetLevel())
            {
                BitHelper.SetBit(ref cause, CANT_REMAKE_ROLE_LEVEL);
            }
            return cause;
        }

        /// <summary>
        /// Compares against the item instance's current strengthen level, not a value from its
        /// template.
        /// </summary>
        public static uint CantProductByStrengthenLevel(int remakeType, IProductTemplateListener template, ItemInst itemInst)
        {
            uint cause = 0;
            if (template.GetReqStarLevel() > itemInst.GetStrengthenLevel())
            {
                BitHelper.SetBit(ref cause, CANT_REMAKE_STRENGTHEN_LEVEL);
            }
            return cause;
        }

        #endregion
    }
}
