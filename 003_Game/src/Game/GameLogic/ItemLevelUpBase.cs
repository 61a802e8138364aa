/*
 * Builds the level-up kind of item remaking on top of the core remake flow. The equipment in slot
 * 0 is looked up by global index and matched to a craft product template, keyed by the operation
 * type and the item's type id. It is then checked against strengthen-level and orange-level rules.
 * The same lookups feed two page refreshes: one describes the current item and the other previews
 * the result item. Subclasses supply the failure cause flags, the blocked text and combat
 * templates, and switch on the orange-only rules through IsOrangeRemake. SetLevelUpPage must
 * attach the page before any refresh runs, because both refreshes write to it without a null test.
 */
namespace Game.GameLogic
{
    using Game.UI;
    using TELNERIO.Proto;
    using UnityEngine;
    using World;
    using World.Item;

    public abstract class ItemLevelUpBase : ItemRemakeCoreBase
    {
        /// <summary>
        /// Level-up page, kept alongside the base class's page reference; SetLevelUpPage sets both
        /// so they point at the same page.
        /// </summary>
        private ItemLevelUpPage _page;

        public ItemLevelUpBase()
        {
        }

        /// <summary>
        /// Adds a second gate after the base one. An item with no craft product for this operation
        /// type is refused, and OnCantFindProductTemplate shows the max-level message. The lookup
        /// passes false for its bLog flag.
        /// </summary>
        protected override bool CanPutupItem(World.Item.ItemInst itemInst)
        {
            if (!base.CanPutupItem(itemInst))
            {
                return false;
            }
            Data.CraftProductTemplate productTemplate = Data.CraftProductData.Instance().GetCraftProductTemplate((ushort) _opType, itemInst.itemTemplate.ItemTypeID, false);
            if (productTemplate == null)
            {
                OnCantFindProductTemplate();
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when the item has reached the orange minimum level and a product template
        /// exists. The template test reads slot 0 rather than the passed item, so the caller passes
        /// the slot-0 item.
        /// </summary>
        private bool CanShowAsHighestLevelItem(World.Item.ItemInst itemInst)
        {
            return ((itemInst.itemTemplate.ItemLevel >= Data.GlobalValueData.ORANGE_MIN_LEVEL) && (GetProductTemplate(false) != null));
        }

        protected abstract Data.CombatTemplate GetCombatTemplate(Data.ItemTemplate srcTemplate, ushort upLv);
        protected abstract uint GetCantLevelUpCause(World.Item.ItemInst itemInst);
        protected abstract string GetCantLevelUpText();
        /// <summary>
        /// With client pre-check off this returns true at once and skips the base checks too.
        /// Otherwise, after the base checks pass, the slot-0 item must exist and must meet the
        /// orange minimum level for an orange remake. It must also have a product template and be
        /// strengthened to at least the template's ReqStarLevel. Each failure shows its own system
        /// message, but only when bAlertTip is set. An empty slot 0 skips this block, but the base
        /// check has already refused it.
        /// </summary>
        protected override bool CheckOpItemCondition(bool bAlertTip = true)
        {
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }
            if (!base.CheckOpItemCondition(bAlertTip))
            {
                return false;
            }
            ushort opItem = GetOpItem(0);
            if (opItem != 0xffff)
            {
                World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
                if (itemInstByGlobalIndex == null)
                {
                    return false;
                }
                if (this.IsOrangeRemake() && (itemInstByGlobalIndex.itemTemplate.ItemLevel < Data.GlobalValueData.ORANGE_MIN_LEVEL))
                {
                    if (bAlertTip)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(0x1b83, null, null, null);
                    }
                    return false;
                }
                Data.CraftProductTemplate productTemplate = this.GetProductTemplate(true);
                if (productTemplate == null)
                {
                    if (bAlertTip)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(this.GetMaxLevelSystemID(), null, null, null);
                    }
                    return false;
                }
                // Example: a template with ReqStarLevel 5 against an item strengthened to 3 fails,
                // and the message gets 5 as its single argument.
                if (productTemplate.ReqStarLevel > itemInstByGlobalIndex.GetStrengthenLevel())
                {
                    if (bAlertTip)
                    {
                        SystemInfoArgs args = new SystemInfoArgs(1);
                        args.SetValue(0, productTemplate.ReqStarLevel);
                        SystemInfoManager.Instance().ShowSystemInfo(0x1b62, args, null, null);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the base hook first, then shows the max-level message; subclasses choose that
        /// message through GetMaxLevelSystemID.
        /// </summary>
        protected override void OnCantFindProductTemplate()
        {
            base.OnCantFindProductTemplate();
            SystemInfoManager.Instance().ShowSystemInfo(this.GetMaxLevelSystemID(), null, null, null);
        }

        /// <summary>
        /// Resolves slot 0 to an item instance, then to a template keyed by operation type and item
        /// type id. Returns null when the slot is empty or the item can no longer be found.
        /// </summary>
        protected override Data.CraftProductTemplate GetProductTemplate(bool bLog = true)
        {
            ushort opItem = GetOpItem(0);
            if (opItem == 0xffff)
            {
                return null;
            }
            ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
            if (itemInstByGlobalIndex == null)
            {
                return null;
            }
            return Data.CraftProductData.Instance().GetCraftProductTemplate((ushort) _opType, itemInstByGlobalIndex.itemTemplate.ItemTypeID, bLog);
        }

        /// <summary>
        /// System message shown when no further level-up product exists; ItemOrangeRemake overrides
        /// it.
        /// </summary>
        protected virtual int GetMaxLevelSystemID()
        {
            return 0x1b63;
        }

        /// <summary>
        /// Switch that turns on the orange-only branches in CheckOpItemCondition and
        /// UpdateResultItemInfo.
        /// </summary>
        protected virtual bool IsOrangeRemake()
        {
            return false;
        }

        protected override void PlaySucessSound()
        {
            Engine.Audio.AudioSystem.Instance().PlaySoundByID(0, 0x3f, 1, 0f);
        }

        /// <summary>
        /// Call this before any slot is filled, because the overridden refresh methods write to
        /// _page directly.
        /// </summary>
        public void SetLevelUpPage(ItemLevelUpPage page)
        {
            _page = page;
            SetPage(page);
        }

        /// <summary>
        /// The base InitItem uses this to pick its first selection, so only items whose
        /// GetCanLevelUp is true are auto-selected.
        /// </summary>
        protected override bool CanRemake(World.Item.ItemInst item)
        {
            if (item == null)
            {
                return false;
            }
            return item.GetCanLevelUp();
        }

        /// <summary>
        /// Runs after the base refresh and fills the current-item side of the page: name,
        /// strengthen properties, requirement lines, combat value and item level. An empty slot
        /// clears every field. A slot whose item can no longer be found leaves the fields as they
        /// were.
        /// </summary>
        protected override void UpdateOpItemInfo(int index)
        {
            base.UpdateOpItemInfo(index);
            ushort opItem = GetOpItem(index);
            if (opItem != 0xffff)
            {
                World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
                if (itemInstByGlobalIndex != null)
                {
                    string str;
                    this._page.SetOpItemName(0, itemInstByGlobalIndex.itemTemplate.Name);
                    string itemStrengthenPropertyText = ItemLogic.GetItemStrengthenPropertyText(itemInstByGlobalIndex.itemTemplate, itemInstByGlobalIndex.GetStrengthenLevel(), Data.GlobalStringData.COLOR_GREEN);
                    this._page.SetOpItemProperty(itemStrengthenPropertyText);
                    // Requirement lines are filled only when a product template exists; otherwise
                    // both are blanked, so lines from a previously selected item do not stay
                    // visible.
                    Data.CraftProductTemplate productTemplate = this.GetProductTemplate(false);
                    if (productTemplate != null)
                    {
                        string fmt;
                        // The subclass's cause flags decide which requirement is drawn in red. The
                        // flag tested with 4 colours the strengthen requirement, and the one
                        // tested with 0x10 colours the role-level requirement.
                        uint num2 = this.GetCantLevelUpCause(itemInstByGlobalIndex);
                        fmt = $"{productTemplate.ReqStarLevel}";
                        if (BitHelper.CheckBit(num2, 4) != 0)
                        {
                            fmt = Data.GlobalStringData.FormatColorText(fmt, Data.GlobalStringData.COLOR_RED);
                        }
                        str = string.Format(Data.GlobalStringData.REQUIRE_STRENGTHEN_LEVEL, fmt);
                        this._page.SetRequireStrengthenLevel(str);
                        fmt = $"{RoleDataLogic.GetLevelText(productTemplate.ReqLevel)}";
                        if (BitHelper.CheckBit(num2, 0x10) != 0)
                        {
                            fmt = Data.GlobalStringData.FormatColorText(fmt, Data.GlobalStringData.COLOR_RED);
                        }
                        str = string.Format(Data.GlobalStringData.REMAKE_REQUIRE_LEVEL, fmt);
                        this._page.SetRequireRoleLevel(str);
                    }
                    else
                    {
                        this._page.SetRequireStrengthenLevel(string.Empty);
                        this._page.SetRequireRoleLevel(string.Empty);
                    }
                    str = string.Format(Data.GlobalStringData.COMBAT_VALUE_FORMAT, itemInstByGlobalIndex.GetCombatValue());
                    this._page.SetCombatValue(str);
                    str = string.Format(Data.GlobalStringData.ITEM_LEVEL_FORMAT, itemInstByGlobalIndex.itemTemplate.ItemLevel);
                    this._page.SetItemLevel(str);
                }
            }
            else
            {
                this._page.SetOpItemName(0, string.Empty);
                this._page.SetOpItemProperty(string.Empty);
                this._page.SetCombatValue(string.Empty);
                this._page.SetItemLevel(string.Empty);
                this._page.SetRequireStrengthenLevel(string.Empty);
                this._page.SetRequireRoleLevel(string.Empty);
            }
        }

        /// <summary>
        /// Previews the result item for slot 0 by choosing one state in order. An empty slot clears
        /// everything. An item at or above LEGENCY_ITEM_LEVEL shows the max-level text. An orange
        /// remake on an item failing CanShowAsHighestLevelItem shows the subclass's blocked text.
        /// Otherwise the template's ResultID item is shown when CheckOpItemCondition passes
        /// silently, and the blocked text when it does not. If no template is found in that last
        /// state, the result side is left unchanged.
        /// </summary>
        protected override void UpdateResultItemInfo()
        {
            ushort opItem = GetOpItem(0);
            if (opItem != 0xffff)
            {
                World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
                if (itemInstByGlobalIndex != null)
                {
                    if (itemInstByGlobalIndex.itemTemplate.ItemLevel >= Data.GlobalValueData.LEGENCY_ITEM_LEVEL)
                    {
                        this._page.SetResultItemName(string.Empty);
                        this._page.SetResultItemProperty(Data.GlobalStringData.REMAKE_MAX_ITEM_LEVEL);
                        this._page.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
                        this._page.SetResultItemLevel(string.Empty);
                    }
                    else if (this.IsOrangeRemake() && !this.CanShowAsHighestLevelItem(itemInstByGlobalIndex))
                    {
                        this._page.SetResultItemName(string.Empty);
                        this._page.SetResultItemProperty(this.GetCantLevelUpText());
                        this._page.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
                        this._page.SetResultItemLevel(string.Empty);
                    }
                    else
                    {
                        Data.CraftProductTemplate productTemplate = this.GetProductTemplate(true);
                        if (productTemplate != null)
                        {
                            // Passing false runs the full condition check without showing any
                            // system message, since this is a display refresh.
                            if (CheckOpItemCondition(false))
                            {
                                uint resultID = productTemplate.ResultID;
                                // When the result template cannot be found, the result panel keeps
                                // its previous contents.
                                Data.ItemTemplate itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(resultID, true);
                                if (itemTemplate != null)
                                {
                                    this._page.SetResultItemInfo(global::Game.UI.UIAssets.GetItemAtlas(itemTemplate), itemTemplate.Icon, string.Empty, Data.GlobalStringData.ITEM_QUALITY_SPRITE[itemTemplate.Quality], Data.GlobalStringData.ITEM_QUALITY_FX[itemTemplate.Quality], itemTemplate.GetLevelSpriteIndex());
                                    this._page.SetResultItemName(itemTemplate.Name);
                                    string str = string.Empty;
                                    // The preview applies the source item's strengthen level to
                                    // the result template, so the shown properties use the current
                                    // strengthening.
                                    ushort strengthenLevel = itemInstByGlobalIndex.GetStrengthenLevel();
                                    // Orange remakes lose ORANGE_LOSE_LEVEL strengthen levels, but
                                    // only when the item has at least that many. For example, if
                                    // the constant were 3, level 7 previews as 4 and level 2 stays
                                    // 2, so the ushort subtraction never goes below zero.
                                    if (this.IsOrangeRemake() && (strengthenLevel >= Data.GlobalValueData.ORANGE_LOSE_LEVEL))
                                    {
                                        strengthenLevel = (ushort) (strengthenLevel - Data.GlobalValueData.ORANGE_LOSE_LEVEL);
                                    }
                                    string itemStrengthenPropertyText = ItemLogic.GetItemStrengthenPropertyText(itemTemplate, strengthenLevel, Data.GlobalStringData.COLOR_GREEN);
                                    this._page.SetResultItemProperty(itemStrengthenPropertyText);
                                    str = string.Format(Data.GlobalStringData.ITEM_LEVEL_FORMAT, itemTemplate.ItemLevel);
                                    this._page.SetResultItemLevel(str);
                                }
                            }
                            else
                            {
                                this._page.SetResultItemName(string.Empty);
                                this._page.SetResultItemProperty(this.GetCantLevelUpText());
                                this._page.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
                                this._page.SetResultItemLevel(string.Empty);
                            }
                        }
                    }
                }
            }
            else
            {
                this._page.SetResultItemName(string.Empty);
                this._page.SetResultItemProperty(string.Empty);
                this._page.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
                this._page.SetResultItemLevel(string.Empty);
            }
        }
    }
}
