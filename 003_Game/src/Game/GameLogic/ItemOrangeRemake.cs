/*
 * Sets up the level-up flow for orange remaking. It fixes the operation type, turns on the orange
 * rules in ItemLevelUpBase, and supplies orange-specific eligibility, failure causes, messages and
 * list rows. Selection, checks and page refresh all run in the base classes, which call back into
 * these overrides.
 */
namespace Game.GameLogic
{
    using Data;
    using Game.UI;
    using TELNERIO.Proto;
    using UnityEngine;
    using World;
    using World.Item;

    public class ItemOrangeRemake : ItemLevelUpBase
    {
        public ItemOrangeRemake()
        {
            // Operation type sent with each request; it is also the key for product templates and
            // failed-count tracking.
            _opType = 0x1a;
        }

        /// <summary>
        /// A null item reports no cause flags, so no requirement line is coloured red.
        /// </summary>
        protected override uint GetCantLevelUpCause(World.Item.ItemInst itemInst)
        {
            if (itemInst == null)
            {
                return 0;
            }
            return itemInst.GetCantOrangeRemakeCause();
        }

        /// <summary>
        /// Returns the second combat template the helper produces, or null when the helper reports
        /// failure.
        /// </summary>
        protected override Data.CombatTemplate GetCombatTemplate(Data.ItemTemplate srcTemplate, ushort upLv)
        {
            Data.CombatTemplate template;
            Data.CombatTemplate template2;
            if (World.CombatValueManager.GetItemCombatProperty(srcTemplate, upLv, out template, out template2))
            {
                return template2;
            }
            return null;
        }

        protected override void UpdateListItemData(ItemRemakeListItemData data, World.Item.ItemInst itemInst)
        {
            if ((data != null) && (itemInst != null))
            {
                data.globalIndex = itemInst.global_index;
                // List rows show the item level as their description, and a red point marks items
                // that GetCanOrangeRemake currently accepts.
                data.itemDesc = string.Format(Data.GlobalStringData.REMAKE_ITEM_LEVEL, itemInst.itemTemplate.ItemLevel);
                data.showRedPoint = itemInst.GetCanOrangeRemake();
            }
        }

        public override void OnRemakeSuccess(ushort ItemInstId)
        {
            base.OnRemakeSuccess(ItemInstId);
            SystemInfoManager.Instance().ShowSystemInfo(0x1b85, null, null, null);
        }

        protected override int GetMaxLevelSystemID()
        {
            return 0x1b82;
        }

        protected override bool CanRemake(World.Item.ItemInst item)
        {
            if (item == null)
            {
                return false;
            }
            return item.GetCanOrangeRemake();
        }

        protected override bool IsOrangeRemake()
        {
            return true;
        }

        protected override string GetCantLevelUpText()
        {
            return Data.GlobalStringData.CANT_ORANGE_REMAKE;
        }
    }
}
