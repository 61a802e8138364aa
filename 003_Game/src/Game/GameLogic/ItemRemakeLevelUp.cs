/*
 * Configures the shared item level-up flow for plain level up, with operation type 3. It supplies
 * the item's block cause, the combat template to preview, the list row text and red point, and the
 * success and failure messages.
 */
namespace Game.GameLogic
{
using Data;
using Game.UI;
using World;
using World.Item;

public class ItemRemakeLevelUp : ItemLevelUpBase
{
    public ItemRemakeLevelUp()
    {
        this._opType = 3;
    }

    /// <summary>
    /// A null item reports cause 0.
    /// </summary>
    protected override uint GetCantLevelUpCause(ItemInst item)
    {
        if (item == null)
        {
            return 0;
        }
        return item.GetCantLevelUpCause();
    }

    /// <summary>
    /// GetItemCombatProperty yields two templates, and only the second is returned; a failed lookup
    /// returns null.
    /// </summary>
    protected override CombatTemplate GetCombatTemplate(ItemTemplate itemTemplate, ushort level)
    {
        CombatTemplate template;
        CombatTemplate template2;
        if (!CombatValueManager.GetItemCombatProperty(itemTemplate, level, out template, out template2))
        {
            return null;
        }
        return template2;
    }

    protected override void UpdateListItemData(ItemRemakeListItemData listItemData, ItemInst item)
    {
        if ((listItemData != null) && (item != null))
        {
            listItemData.globalIndex = item.global_index;
            listItemData.itemDesc = string.Format(GlobalStringData.REMAKE_ITEM_LEVEL, item.itemTemplate.ItemLevel);
            listItemData.showRedPoint = item.GetCanLevelUp();
        }
    }

    public override void OnRemakeSuccess(ushort globalIndex)
    {
        base.OnRemakeSuccess(globalIndex);
        // Shows system message 0x1b64 after the base success handling, whichever item was
        // levelled.
        SystemInfoManager.Instance().ShowSystemInfo(0x1b64, null, null, null);
    }

    protected override string GetCantLevelUpText()
    {
        return GlobalStringData.ITEM_CANT_LEVELUP;
    }
}
}
