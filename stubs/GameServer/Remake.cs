// Stands in for the game server's equipment remake and item compose: RequestProduct (strengthen,
// level up, gem mount, pick and compose, legend and orange remake, attach star, the compose
// recipes) and RequestItemImprove (moulds fed to an equipment), each taking the cost its
// Craft_Product row (or Item_Improve row) names and telling the client the changed item
// (NotifyUpdateItemInfo with the remake's event). The remake materials a new role has come from
// world.txt; a new equipment comes with its gem holes open.
using System;
using System.Collections.Generic;
using Data;
using TELNERIO.Common.CraftProductDef;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Proto.C2SS_Item;
using TELNERIO.Proto.C2SS_SkillCast;
using TELNERIO.Proto.SS2C_Item;
using World.Item;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The remake materials of world.txt (remake_item), each stack in the first empty bag cell.</summary>
        private void SeedRemake(WorldConfig world)
        {
            foreach (string[] v in world.All("remake_item")) {
                ushort g = BAG * 1000;
                while (items.ContainsKey(g)) {
                    g++;
                }
                items[g] = new ItemInstData { inst_id = NewItemId(), template_id = (ushort)Num(v[0]), global_index = g, stack_count = (ushort)Num(v[1]) };
            }
        }

        /// <summary>The advance_pro of a new item: an equipment's gem holes are open (empty), any other item's 0.</summary>
        public static ulong NewAdvancePro(ushort template)
        {
            ulong pro = 0;
            for (int i = 1; IsEquipment(template) && i <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; i++) {
                ItemAdvanceProHelper.SetHoleValue(ref pro, i, ItemAdvanceProHelper.EQUIP_OPEN_HOLE_MASK);
            }
            return pro;
        }
    }

    public sealed partial class Session
    {
        /// <summary>
        /// A remake of item1 (an equipment; a gem for a gem compose) or a compose recipe
        /// (common_param): the recipe is found as the client finds it, its cost taken, and the
        /// changed or new item sent with the remake's event. Anything missing or too few is refused.
        /// </summary>
        private void OnRequestProduct(RequestProduct msg)
        {
            ItemInstData item, gem = null;
            role.items.TryGetValue(msg.item1_global_idx, out item);
            ushort template = item == null ? (ushort)0 : item.template_id;
            int id = template, hole = 0;
            bool compose = false;
            switch (msg.product_type) {
                case ProductType.STRENGTHEN:
                    id = item == null ? -1 : item.strengthen_level;
                    break;
                case ProductType.MOUNT:
                    role.items.TryGetValue(msg.item2_global_idx, out gem);
                    id = gem == null ? -1 : Tables.Int("Item_Template", gem.template_id, "RequiredLevel");
                    for (hole = 1; item != null && hole <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT && !ItemAdvanceProHelper.CanMount(item.advance_pro, hole); hole++) {
                    }
                    break;
                case ProductType.GEM_COMPOSE:
                    id = Tables.Int("Item_Template", template, "RequiredLevel");
                    break;
                case ProductType.ATTACH_STAR:
                    id = Tables.Int("Item_Template", template, "SuitID");
                    break;
                case ProductType.PICK_GEM:
                    PickGem(item, msg.common_param);
                    return;
                case ProductType.ITEM_COMPOSE_MATERIAL:
                case ProductType.ITEM_COMPOSE_MARTIALART:
                case ProductType.KILL_DRAGON:
                case ProductType.OVER_SKY:
                    id = msg.common_param;
                    compose = true;
                    break;
            }
            Dictionary<string, string> recipe = RoleState.Recipe("Craft_Product", msg.product_type, id);
            var gems = new List<ushort>();
            if (msg.product_type == ProductType.GEM_COMPOSE) {
                gems.AddRange(new[] { msg.item1_global_idx, msg.item2_global_idx, msg.item3_global_idx });
                foreach (ushort g in gems) {
                    ItemInstData other;
                    if (!role.items.TryGetValue(g, out other) || other.template_id != template || role.CountItem(template) < 3) {
                        recipe = null;
                    }
                }
            }
            if (recipe == null || (item == null && !compose) || (msg.product_type == ProductType.MOUNT && (gem == null || hole > ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT))
                || (msg.product_type == ProductType.STRENGTHEN && Tables.Int(recipe, "ReqItemLevel") > Tables.Int("Item_Template", template, "ItemLevel"))
                || Tables.Int(recipe, "ReqStarLevel") > (item == null ? 0 : item.strengthen_level) || !role.PayRecipe(recipe)) {
                Refuse(ItemOpType.COMPOSE, msg.item1_global_idx, ReasonType.NO_ENOUGH_COUNT);
                return;
            }
            switch (msg.product_type) {
                case ProductType.STRENGTHEN:
                    item.strengthen_level++;
                    role.Notify(ItemOpType.COMPOSE, ItemDefine.ITEM_OPERATION_EVENT_TYPE_STRENGTHEN, item);
                    break;
                case ProductType.IDENTIFY:
                case ProductType.ITEM_ORANGE_REMAKE:
                case ProductType.REFORM:
                    item.template_id = (ushort)Tables.Int(recipe, "ResultID");
                    int lose = Tables.Int("Public_GlobalParameter", 493, "Parameter");
                    if (msg.product_type == ProductType.ITEM_ORANGE_REMAKE && item.strengthen_level >= lose) {
                        item.strengthen_level -= (ushort)lose;
                    }
                    role.Notify(ItemOpType.COMPOSE, msg.product_type == ProductType.REFORM ? ItemDefine.ITEM_OPERATION_EVENT_TYPE_WASH : ItemDefine.ITEM_OPERATION_EVENT_TYPE_FORGE_UP, item);
                    break;
                case ProductType.MOUNT:
                    ushort gemTemplate = gem.template_id;
                    role.TakeItem(gem.global_index, 1);
                    ItemAdvanceProHelper.SetHoleValue(ref item.advance_pro, hole, (ushort)(gemTemplate - Tables.Int("Public_GlobalParameter", 106, "Parameter")));
                    role.Notify(ItemOpType.MOUNT, ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY_GEM, item);
                    Send(new NotifyItemGemOperate { is_mount = true, hole_index = (ushort)hole });
                    break;
                case ProductType.GEM_COMPOSE:
                    foreach (ushort g in gems) {
                        role.TakeItem(g, 1);
                    }
                    role.AddItem((ushort)Tables.Int("Item_Template", template, "CommonField1"), 1, ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY);
                    break;
                case ProductType.ATTACH_STAR:
                    // a star more (bits 36-43) on the item's suit (bits 44-49, the template's SuitID)
                    ulong stars = (ulong)Math.Min(ItemAdvanceProHelper.GetAttachStartID(item.advance_pro) + 1, ItemAdvanceProHelper.MAX_ATTACH_STAR_COUNT);
                    item.advance_pro = (item.advance_pro & ~(0x3FFFUL << 36)) | stars << 36 | (ulong)id << 44;
                    role.Notify(ItemOpType.ATTACH_STAR, ItemDefine.ITEM_OPERATION_EVENT_TYPE_ATTACH_STAR, item);
                    break;
                default:
                    role.AddItem((ushort)Tables.Int(recipe, "ResultID"), 1);
                    break;
            }
        }

        /// <summary>Takes the gem out of a hole (counted from 1) of an equipment back into the bag.</summary>
        private void PickGem(ItemInstData item, int hole)
        {
            ushort value = item == null ? (ushort)0 : ItemAdvanceProHelper.GetMountID(item.advance_pro, hole);
            if (value == 0 || role.FreeSlot(RoleState.BAG) == 0xFFFF) {
                Refuse(ItemOpType.PICK, item == null ? (ushort)0xFFFF : item.global_index, ReasonType.BAD_INDEX);
                return;
            }
            ItemAdvanceProHelper.Pick(ref item.advance_pro, hole);
            role.Notify(ItemOpType.PICK, ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY_GEM, item);
            role.AddItem((ushort)(value + Tables.Int("Public_GlobalParameter", 106, "Parameter")), 1, ItemDefine.ITEM_OPERATION_EVENT_TYPE_INLAY);
            Send(new NotifyItemGemOperate { is_mount = false, hole_index = (ushort)hole });
        }

        /// <summary>
        /// Feeds a mould (or, automatic, every mould in the bag) to an equipment: its ImproveExp
        /// adds to the improve exp, which raises the improve level each time it reaches the level's
        /// UpperExp while a next Item_Improve level exists, and stops at the top one's UpperExp.
        /// </summary>
        private void OnRequestItemImprove(RequestItemImprove msg)
        {
            ItemInstData equip;
            if (!role.items.TryGetValue(msg.equip_global_idx, out equip) || msg.equip_global_idx / 1000 != RoleState.EQUIP) {
                Refuse(ItemOpType.COMPOSE, msg.equip_global_idx, ReasonType.BAD_INDEX);
                return;
            }
            var moulds = new List<ItemInstData>();
            foreach (ItemInstData inst in role.items.Values) {
                if ((msg.is_auto || inst.global_index == msg.mould_global_idx) && inst.global_index / 1000 == RoleState.BAG
                    && Tables.Int("Item_Template", inst.template_id, "ItemSubclass") == TELNERIO.Common.ItemDef.ItemSubClass.MOULD
                    && Tables.Int("Item_Template", inst.template_id, "ItemClass") == TELNERIO.Common.ItemDef.ItemClass.MATERIAL) {
                    moulds.Add(inst);
                }
            }
            int subclass = Tables.Int("Item_Template", equip.template_id, "ItemSubclass");
            Dictionary<string, string> level = ImproveLevel(subclass, equip.improve_level);
            if (moulds.Count == 0 || level == null || Tables.Int(level, "ReqLevel") > role.ws.level || equip.improve_exp >= Tables.Int(level, "UpperExp")) {
                Refuse(ItemOpType.COMPOSE, msg.mould_global_idx, ReasonType.BAD_ITEM);
                return;
            }
            foreach (ItemInstData mould in moulds) {
                while (mould.stack_count > 0 && equip.improve_exp < Tables.Int(level, "UpperExp")) {
                    equip.improve_exp += Tables.Int("Item_Template", mould.template_id, "ImproveExp");
                    role.TakeItem(mould.global_index, 1);
                    while (equip.improve_exp >= Tables.Int(level, "UpperExp") && ImproveLevel(subclass, equip.improve_level + 1) != null) {
                        equip.improve_exp -= Tables.Int(level, "UpperExp");
                        equip.improve_level++;
                        level = ImproveLevel(subclass, equip.improve_level);
                    }
                    if (!msg.is_auto) {
                        break;
                    }
                }
            }
            equip.improve_exp = Math.Min(equip.improve_exp, Tables.Int(level, "UpperExp"));
            role.Notify(ItemOpType.COMPOSE, ItemDefine.ITEM_OPERATION_EVENT_TYPE_IMPROVE, equip);
        }

        /// <summary>The Item_Improve row of an equipment subclass and improve level, or null.</summary>
        private static Dictionary<string, string> ImproveLevel(int subclass, int level)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("Item_Improve")) {
                if (Tables.Int(row, "Class") == subclass && Tables.Int(row, "Level") == level) {
                    return row;
                }
            }
            return null;
        }
    }
}
