/*
 * Drives the legendary remake screen, where a selected legendary item is turned into the result of
 * a craft product template. The constructor sets the operation type to 13, and that value is used
 * as the key for craft product lookups in GetProductTemplate and CanPutupItem. CanPutupItem adds
 * legendary-specific checks with their own system messages on top of the base rules. The result
 * preview, the list rows, the success handling and the sounds are all specialised for this screen.
 */
namespace Game.GameLogic
{
using Data;
using Engine.Audio;
using Game.UI;
using UnityEngine;
using World;
using World.Item;

public class ItemRemakeLegencyRemake : ItemRemakeCoreBase
{
    /// <summary>
    /// The same object given to base.SetPage, kept typed so this class can call LegencyRemakePage
    /// methods.
    /// </summary>
    private LegencyRemakePage _legencyRemakePage;

    public ItemRemakeLegencyRemake()
    {
        this._opType = 13;
    }

    public void SetLegencyRemakePage(LegencyRemakePage page)
    {
        this._legencyRemakePage = page;
        base.SetPage(page);
        // A null page is still passed to the base, but the description text is only set on a real
        // page.
        if (this._legencyRemakePage != null)
        {
            this._legencyRemakePage.SetRemakeDesc(GlobalStringData.ITEMREMAKAE_LEGENCY_DESC);
        }
    }

    /// <summary>
    /// Looks up the craft product for the selected item's type ID under this screen's operation
    /// type; returns null when nothing is selected or the item cannot be found.
    /// </summary>
    protected override CraftProductTemplate GetProductTemplate(bool logError = true)
    {
        ushort opItem = base.GetOpItem(0);
        if (opItem == 0xffff)
        {
            return null;
        }
        ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
        if (itemInstByGlobalIndex != null)
        {
            return CraftProductData.Instance().GetCraftProductTemplate((ushort) this._opType, itemInstByGlobalIndex.itemTemplate.ItemTypeID, logError);
        }
        return null;
    }

    protected override bool CanRemake(ItemInst item)
    {
        if (item == null)
        {
            return false;
        }
        return item.GetCanLegencyRemake();
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: the base rules, then legendary status,
    /// then that a craft product exists for the item type.
    /// </summary>
    protected override bool CanPutupItem(ItemInst item)
    {
        if (!base.CanPutupItem(item))
        {
            return false;
        }
        if (!item.itemTemplate.IsLegency())
        {
            SystemInfoManager.Instance().ShowSystemInfo(0x1b6e, null, null, null);
            return false;
        }
        CraftProductTemplate craftProductTemplate = CraftProductData.Instance().GetCraftProductTemplate((ushort) this._opType, item.itemTemplate.ItemTypeID, false);
        if (craftProductTemplate == null)
        {
            SystemInfoManager.Instance().ShowSystemInfo(0x1b6f, null, null, null);
            return false;
        }
        // Only the cause tested with CheckBit(cause, 4u) blocks here, with a message carrying the
        // required star level. An item that fails CanRemake for any other cause still returns
        // true.
        if (!this.CanRemake(item))
        {
            uint cantLegencyRemakeCause = item.GetCantLegencyRemakeCause();
            if (BitHelper.CheckBit(cantLegencyRemakeCause, 4u) != 0)
            {
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, craftProductTemplate.GetReqStarLevel());
                SystemInfoManager.Instance().ShowSystemInfo(0x1b73, args, null, null);
                return false;
            }
        }
        return true;
    }

    protected override void UpdateResultItemInfo()
    {
        base.UpdateResultItemInfo();
        // With no product, the result slot is cleared. Otherwise it shows the icon of the
        // product's ResultID item, with a sprite and effect indexed by that item's quality.
        CraftProductTemplate craftProductTemplate = this.GetProductTemplate(true);
        if (craftProductTemplate == null)
        {
            this._legencyRemakePage.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
        }
        else
        {
            ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(craftProductTemplate.ResultID, true);
            if (itemTemplate != null)
            {
                this._legencyRemakePage.SetResultItemInfo(UIAssets.GetItemAtlas(itemTemplate), itemTemplate.Icon, string.Empty, GlobalStringData.ITEM_QUALITY_SPRITE[(int) itemTemplate.Quality], GlobalStringData.ITEM_QUALITY_FX[(int) itemTemplate.Quality], 0);
            }
        }
    }

    public override void OnRemakeSuccess(ushort globalIndex)
    {
        base.OnRemakeSuccess(globalIndex);
        // The success message and deselection apply only when the remade item is the one currently
        // selected.
        if (base.GetOpItem(0) == globalIndex)
        {
            ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
            if (itemInstByGlobalIndex != null)
            {
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, itemInstByGlobalIndex.itemTemplate.Name);
                SystemInfoManager.Instance().ShowSystemInfo(0x1b70, args, null, null);
                // An item already at max item level can go no further, so the selection is reset
                // to the empty value 0xffff.
                if (ItemRemakeLogic.IsMaxItemLevel(itemInstByGlobalIndex.itemTemplate))
                {
                    base.SetOpItem(0, 0xffff);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the improve screen, this override does not call the base; it fills the index, the
    /// item level text and the red point itself.
    /// </summary>
    protected override void UpdateListItemData(ItemRemakeListItemData listItemData, ItemInst item)
    {
        if ((listItemData != null) && (item != null))
        {
            listItemData.globalIndex = item.global_index;
            listItemData.itemDesc = string.Format(GlobalStringData.REMAKE_ITEM_LEVEL, item.itemTemplate.ItemLevel);
            listItemData.showRedPoint = item.GetCanLegencyRemake();
        }
    }

    protected override void PlaySucessSound()
    {
        AudioSystem.Instance().PlaySoundByID(0, 0x43, 1, 0f);
    }

    protected override void PlayFailedSound()
    {
        AudioSystem.Instance().PlaySoundByID(0, 70, 1, 0f);
    }
}
}
