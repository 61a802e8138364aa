/*
 * Drives the equipment improve screen: the player selects an equipment item and feeds mould items
 * from the bag into it to raise its improve experience and level. The page is bound once through
 * SetImprovePage, and every other method writes to it, so it must be set before InitItem or any
 * refresh runs. RefreshMaterials fills the material list from the bag, and clicks or long presses
 * on a material go through OnClick or the repeat helper to OnTriggerItem. From there CanPutupItem
 * gates the RequestItemImprove message. UpdateOpItemInfo and UpdatePropertyInfo show the selected
 * item's level, experience and current and next combat properties.
 */
namespace Game.GameLogic
{
using System;
using System.Collections.Generic;
using Data;
using Engine.Pool;
using Game.UI;
using TELNERIO.Proto.C2SS_Item;
using UnityEngine;
using World;
using World.AoI;
using World.Item;

public class ItemRemakeImprove : ItemRemakeCoreBase, IRepeatButtonListener, IAutoRepeatListener<ushort>
{
    /// <summary>
    /// Holds the same object that is passed to base.SetPage, so this class can call
    /// improve-specific methods on it.
    /// </summary>
    private ItemImprovePage _improvePage;
    /// <summary>
    /// Scratch list used only inside AutoRemake; it is cleared before it is filled and again after
    /// each use.
    /// </summary>
    private List<ItemInst> _autoMoulds = new List<ItemInst>();
    /// <summary>
    /// Runs repeated mould feeding while a material is long pressed; it advances only when Update
    /// is called.
    /// </summary>
    private AutoRepeatHelper<ushort> _repeatHelper = new AutoRepeatHelper<ushort>();

    public ItemRemakeImprove() : base()
    {
    }

    public void SetImprovePage(ItemImprovePage page)
    {
        // Keep this field assignment together with base.SetPage, because both the base and this
        // class read the page.
        this._improvePage = page;
        base.SetPage(page);
    }

    public override void InitItem()
    {
        base.InitItem();
        this.RefreshMaterials();
    }

    protected override void UpdateListItemData(ItemRemakeListItemData listItemData, ItemInst item)
    {
        base.UpdateListItemData(listItemData, item);
        // The red point follows GetCanImprove on the item, on top of whatever the base filled in.
        listItemData.showRedPoint = item.GetCanImprove();
    }

    private void RefreshMaterials()
    {
        // The list is cleared first, so calling this again rebuilds it rather than duplicating
        // entries.
        this._improvePage.RemoveAllMaterial();
        List<ItemInst> list = BagManager.Instance().Container;
        using (List<ItemInst>.Enumerator enumerator = list.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                ItemInst current = enumerator.Current;
                if ((current != null) && current.itemTemplate.IsMould())
                {
                    // A mould that EquipLogic reports as needed for level up is left out of the
                    // improve list, which keeps it out of this screen's material choices.
                    if (EquipLogic.Instance().IsNeedForLevelUp(current))
                    {
                        continue;
                    }
                    this.SetMaterialItem(current, true);
                }
            }
        }
    }

    /// <summary>
    /// Builds one material row from a pooled data object; isAdd true appends a new row, and false
    /// updates the row that already shows this item.
    /// </summary>
    private void SetMaterialItem(ItemInst item, bool isAdd)
    {
        if (item != null)
        {
            ItemRepeatListItemData listItemData = SimplePool<ItemRepeatListItemData>.FromPool();
            listItemData.globalIndex = item.global_index;
            // The row text shows the improve experience one mould of this template gives, plus its
            // stack count below.
            listItemData.itemDesc = string.Format(GlobalStringData.IMPROVE_VALUE_FORMAT, item.itemTemplate.GetImproveExp());
            listItemData.itemCount = $"{item.stack_count}";
            // Registering this object as the repeat listener makes clicks and long presses on the
            // row call back into OnClick and OnLongPress.
            listItemData.repeatListener = this;
            if (isAdd)
            {
                this._improvePage.AddMaterial(listItemData);
                return;
            }
            this._improvePage.UpdateMaterial(listItemData);
        }
    }

    protected override void UpdateOpItemInfo(int index)
    {
        string text;
        base.UpdateOpItemInfo(index);
        // Properties are refreshed for slot 0 whatever index was passed, since this screen works
        // with a single selected item.
        this.UpdatePropertyInfo();
        ushort opItem = base.GetOpItem(index);
        // The value 0xffff marks an empty slot; the else branch blanks every field and clears the
        // property list.
        if (opItem != 0xffff)
        {
            ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
            if (itemInstByGlobalIndex != null)
            {
                this._improvePage.SetOpItemName(0, itemInstByGlobalIndex.itemTemplate.Name);
                text = string.Format(GlobalStringData.IMPROVE_LEVEL_FORMAT, itemInstByGlobalIndex.GetImproveLevel());
                this._improvePage.SetImproveLevel(text);
                // The improve template is looked up by the item's subclass and current improve
                // level; it supplies the experience cap, the combat ID and the required player
                // level.
                ItemImproveTemplate improveTemplate = ItemImproveData.Instance().GetImproveTemplate(itemInstByGlobalIndex.itemTemplate.ItemSubclass, itemInstByGlobalIndex.GetImproveLevel(), true);
                if (improveTemplate != null)
                {
                    text = string.Format(GlobalStringData.IMPROVE_EXP_TWO, itemInstByGlobalIndex.improve_exp, improveTemplate.UpperExp);
                    this._improvePage.SetImproveExp(text);
                    // The bar fill is current experience over the cap, so 30 of 120 gives 0.25.
                    float num = ((float) itemInstByGlobalIndex.improve_exp) / ((float) improveTemplate.UpperExp);
                    this._improvePage.SetImproveExpBar(num);
                    text = string.Format("{0}", RoleDataLogic.GetLevelText(improveTemplate.ReqLevel));
                    // The required level text turns red when it is above the player's level,
                    // matching the check in CanPutupItem that blocks feeding.
                    if (improveTemplate.ReqLevel > MainPlayer.Instance().GetLevel())
                    {
                        text = GlobalStringData.FormatColorText(text, GlobalStringData.COLOR_RED);
                    }
                    text = string.Format(GlobalStringData.REMAKE_REQUIRE_LEVEL, text);
                    this._improvePage.SetRequireLevel(text);
                }
            }
        }
        else
        {
            this._improvePage.SetOpItemName(0, string.Empty);
            this._improvePage.SetImproveExp(string.Empty);
            this._improvePage.SetImproveExpBar(0f);
            this._improvePage.SetImproveLevel(string.Empty);
            this._improvePage.RemoveAllProperty();
        }
    }

    /// <summary>
    /// Clears the property list, then, only when a valid item is selected, hands the current-level
    /// and next-level combat templates to CombatPropertyHelper to rebuild it.
    /// </summary>
    private void UpdatePropertyInfo()
    {
        this._improvePage.RemoveAllProperty();
        ushort opItem = base.GetOpItem(0);
        ItemInst item = null;
        if (opItem != 0xffff)
        {
            item = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
        }
        if (item != null)
        {
            CombatTemplate currentTemplate = this.GetCurrentCombatTemplate(item);
            CombatTemplate nextTemplate = this.GetNextCombatTemplate(item);
            CombatPropertyHelper.UpdatePropertyList(MainPlayer.Instance().GetJob(), (IPropertyPageListener) this._improvePage, currentTemplate, nextTemplate);
        }
    }

    /// <summary>
    /// Improving produces no crafted item, so this screen has no product template.
    /// </summary>
    protected override CraftProductTemplate GetProductTemplate(bool logError = true)
    {
        return null;
    }

    protected override void SendAutoRemakeRequest()
    {
        // Sends the improve request in auto mode for the selected equipment without naming a
        // mould; with no selection nothing is sent.
        ushort opItem = base.GetOpItem(0);
        if (opItem != 0xffff)
        {
            RequestItemImprove protocol = new RequestItemImprove();
            protocol.equip_global_idx = opItem;
            protocol.is_auto = true;
            CommManager.Instance().Send(protocol);
        }
    }

    /// <summary>
    /// Routes a clicked item: equipment becomes the selected item in slot 0, and a mould is fed
    /// into the current selection; any other item, or one with no template, is ignored.
    /// </summary>
    public override void OnTriggerItem(ushort globalIndex)
    {
        ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
        if ((itemInstByGlobalIndex != null) && (itemInstByGlobalIndex.itemTemplate != null))
        {
            if (itemInstByGlobalIndex.IsEquipItem())
            {
                base.SetOpItem(0, globalIndex);
            }
            else if (itemInstByGlobalIndex.itemTemplate.IsMould())
            {
                this.PutupMould(itemInstByGlobalIndex);
            }
        }
    }

    /// <summary>
    /// Feeds one mould into the selected equipment by sending RequestItemImprove with both global
    /// indexes, after CanPutupItem passes.
    /// </summary>
    private void PutupMould(ItemInst mould)
    {
        if (mould != null)
        {
            if (this.CanPutupItem(mould))
            {
                RequestItemImprove protocol = new RequestItemImprove();
                protocol.equip_global_idx = base.GetOpItem(0);
                protocol.mould_global_idx = mould.global_index;
                CommManager.Instance().Send(protocol);
            }
        }
    }

    protected override bool CanPutupItem(ItemInst item)
    {
        // When the client pre-check setting is off, every item is accepted and validation is left
        // to the other side of the request.
        if (!DebugLogic.Instance().GetClientPreCheck())
        {
            return true;
        }
        ushort opItem = base.GetOpItem(0);
        if (opItem == 0xffff)
        {
            Module.Log.Error("ItemRemakeImprove.CanPutupItem no select equip");
            return false;
        }
        // The selected equipment is resolved through EquipManager here, while the display code
        // uses ItemLogic.
        ItemInst itemInstByGlobalIndex = EquipManager.Instance().GetItemInstByGlobalIndex(opItem);
        if (itemInstByGlobalIndex == null)
        {
            Module.Log.Error("ItemRemakeImprove.CanPutupItem can't find equip:" + opItem);
            return false;
        }
        // A mould cannot be fed into itself; this compares object references, not indexes.
        if (item == itemInstByGlobalIndex)
        {
            Module.Log.Error("ItemRemakeImprove.CanPutupItem same item:" + opItem);
            return false;
        }
        ItemImproveTemplate improveTemplate = ItemImproveData.Instance().GetImproveTemplate(itemInstByGlobalIndex.itemTemplate.ItemSubclass, itemInstByGlobalIndex.GetImproveLevel(), true);
        if (improveTemplate == null)
        {
            return false;
        }
        // Player level below the template's required level shows a system message carrying the
        // level text and rejects the item.
        if (improveTemplate.ReqLevel > MainPlayer.Instance().GetLevel())
        {
            string str = RoleDataLogic.GetLevelText(improveTemplate.ReqLevel);
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, str);
            SystemInfoManager.Instance().ShowSystemInfo(0x1b59, args, null, null);
            return false;
        }
        // Once experience reaches the cap for the current level, no more moulds are accepted.
        if (itemInstByGlobalIndex.improve_exp >= improveTemplate.UpperExp)
        {
            Module.Log.Error("ItemRemakeImprove.CanPutupItem exp full");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the combat template for the item's current improve level, or null if that level has
    /// no improve template.
    /// </summary>
    private CombatTemplate GetCurrentCombatTemplate(ItemInst item)
    {
        ushort key = item.GetImproveLevel();
        ItemImproveTemplate improveTemplate = ItemImproveData.Instance().GetImproveTemplate(item.itemTemplate.ItemSubclass, key, true);
        if (improveTemplate == null)
        {
            return null;
        }
        // The improve template's CombatID and the improve level are used as keys into
        // CombatTemplateData, together with the constant 13.
        return CombatTemplateData.Instance().GetCombatTemplate(13, improveTemplate.CombatID, key, true);
    }

    private CombatTemplate GetNextCombatTemplate(ItemInst item)
    {
        // At max improve level there is no next level, so the property list shows only current
        // values.
        if (ItemRemakeLogic.IsMaxImproveLevel(item))
        {
            return null;
        }
        // The next level is the current level plus one; for level 4 the lookup uses key 5.
        ushort key = (ushort) (item.GetImproveLevel() + 1);
        ItemImproveTemplate improveTemplate = ItemImproveData.Instance().GetImproveTemplate(item.itemTemplate.ItemSubclass, key, true);
        if (improveTemplate == null)
        {
            return null;
        }
        return CombatTemplateData.Instance().GetCombatTemplate(13, improveTemplate.CombatID, key, true);
    }

    protected override bool CanRemake(ItemInst item)
    {
        return item.GetCanImprove();
    }

    /// <summary>
    /// A removed item is also taken out of the material list, on top of the base handling.
    /// </summary>
    public override void OnItemRemove(ushort globalIndex, ushort count)
    {
        base.OnItemRemove(globalIndex, count);
        this._improvePage.RemoveMaterial(globalIndex);
    }

    /// <summary>
    /// Rebuilds the material list from scratch after the bag changes.
    /// </summary>
    public void OnBagMaterialChange()
    {
        this.RefreshMaterials();
    }

    /// <summary>
    /// Refreshes one mould's existing row in place, skipping moulds kept for level up, as
    /// RefreshMaterials does.
    /// </summary>
    public void OnMouldChange(ItemInst mould)
    {
        if (!EquipLogic.Instance().IsNeedForLevelUp(mould))
        {
            this.SetMaterialItem(mould, false);
        }
    }

    protected override int GetCantAutoRemakeSystemID()
    {
        return 0x1a94;
    }

    protected override bool HasAutoRemakePrivilege()
    {
        // Auto improve is allowed either by VIP privilege 0x3e or, without it, once the player
        // reaches GlobalValueData.AUTO_HUNT_FREE_LEVEL.
        if (!WorldSingleton<VIPDataManager>.Instance().HasPrivilege(0x3e))
        {
            return (MainPlayer.Instance().GetLevel() >= GlobalValueData.AUTO_HUNT_FREE_LEVEL);
        }
        return true;
    }

    /// <summary>
    /// Collects every mould in the bag, checks only the first one with CanPutupItem, and on success
    /// sends the auto request, which names no mould.
    /// </summary>
    protected override void AutoRemake()
    {
        this._autoMoulds.Clear();
        List<ItemInst> list = BagManager.Instance().Container;
        using (List<ItemInst>.Enumerator enumerator = list.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                ItemInst current = enumerator.Current;
                if ((current != null) && current.itemTemplate.IsMould())
                {
                    this._autoMoulds.Add(current);
                }
            }
        }
        if (this._autoMoulds.Count == 0)
        {
            // With no mould in the bag, an error is logged and no request is sent.
            Module.Log.Error("ItemRemakeImprove.AutoRemake no mould");
        }
        else
        {
            ItemInst item = this._autoMoulds[0];
            if (item == null)
            {
                return;
            }
            if (this.CanPutupItem(item))
            {
                this.SendAutoRemakeRequest();
                this._autoMoulds.Clear();
            }
            else
            {
                this._autoMoulds.Clear();
            }
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // The repeat helper is ticked from here, so long-press repeating stops advancing if this
        // Update is not called.
        this._repeatHelper.Update(deltaTime);
    }

    /// <summary>
    /// Pressing starts auto repeat for the row's global index, and releasing stops it.
    /// </summary>
    public void OnLongPress(bool isRelease, object data)
    {
        if (isRelease)
        {
            this._repeatHelper.Stop();
        }
        else
        {
            // The row data is the item's global index; Convert.ToUInt16 turns a null value into 0.
            ushort globalIndex = Convert.ToUInt16(data);
            this._repeatHelper.AutoRepeat(this, globalIndex);
        }
    }

    public void OnClick(object data)
    {
        ushort globalIndex = Convert.ToUInt16(data);
        this.OnTriggerItem(globalIndex);
    }

    /// <summary>
    /// Repeat helper callback: repeating continues only while the item is still in the bag and can
    /// still be fed.
    /// </summary>
    public bool CheckContinue(ushort globalIndex)
    {
        ItemInst itemInstByGlobalIndex = BagManager.Instance().GetItemInstByGlobalIndex(globalIndex);
        if (itemInstByGlobalIndex == null)
        {
            return false;
        }
        if (this.CanPutupItem(itemInstByGlobalIndex) == false)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Repeat helper callback: returns true whenever the item is still found in the bag, and false
    /// once it is gone.
    /// </summary>
    public bool DoRepeat(ushort globalIndex, int count)
    {
        ItemInst itemInstByGlobalIndex = BagManager.Instance().GetItemInstByGlobalIndex(globalIndex);
        if (itemInstByGlobalIndex == null)
        {
            return false;
        }
        ushort num = (itemInstByGlobalIndex.stack_count < count) ? ((ushort) itemInstByGlobalIndex.stack_count) : ((ushort) count);
        return true;
    }
}
}
