/*
 * Declares callbacks for item changes: per-instance state such as cooldown, expiry and lock,
 * inventory-level adds, removals and count changes, whether an item qualifies for each remake
 * operation, and changes to parts of its combat value.
 */
namespace World.Item
{
    public interface IItemInstListener
    {
        void OnItemCDChange(ItemInst itemInst);
        void OnItemCDEnd(ItemInst itemInst);
        void OnItemExpired(ItemInst itemInst);
        void OnItemLockChange(ItemInst itemInst);
        void OItemCombatValueChange(ItemInst itemInst);
    }
    public interface IItemManagerListener
    {
        void OnItemAdd(ItemInst itemInst);
        /// <summary>
        /// Removal passes the global index and template ID instead of an ItemInst.
        /// </summary>
        void OnItemRemove(ushort globalIndex,ushort templateID);
        void OnItemUpdate(ItemInst itemInst);
        /// <summary>
        /// Gives both the old and new open-slot counts, so a handler can work out how many slots
        /// changed.
        /// </summary>
        void OnOpenSlotCountChange(int oldCount, int newCount);
        /// <summary>
        /// 物品数量改变
        /// </summary>
        /// <param name="itemID">物品TempleteID</param>
        /// <param name="count">改变的数量</param>
        /// <param name="opType">操作类型</param>
        /// <param name="eventType">事件类型</param>
        void OnItemCountChange(ushort itemID,int count, ushort opType, ushort eventType);
    }
    public interface IItemRemakeListener
    {
        /// <summary>
        /// Each remake callback pairs the item with a bool saying whether that operation is
        /// currently available for it.
        /// </summary>
        void OnItemCanStrengthen(ItemInst itemInst,bool canStrengthen);
        void OnItemCanLevelUp(ItemInst itemInst, bool canLevelUp);
        void OnItemCanOrangeRemake(ItemInst itemInst, bool canOrangeRemake);
        void OnItemCanMount(ItemInst itemInst, bool canMount);
        void OnItemCanLegencyRemake(ItemInst itemInst,bool canReform);
        void OnItemCanImprove(ItemInst itemInst, bool canImprove);
    }
    public interface IItemCombatValueListener
    {
        void OnStrengthenChange(ItemInst itemInst);
        void OnGemValueChange(ItemInst itemInst);
        void OnImporveChange(ItemInst itemInst);
    }
}
