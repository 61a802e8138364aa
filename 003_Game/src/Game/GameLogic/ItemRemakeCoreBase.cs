/*
 * Drives the shared item-remake flow. A page lists the player's equipment, and selecting an item
 * puts its global index into an operation slot. Each slot change locks the item and refreshes
 * consumption, slot UI, current-item info and the result preview; a remake then sends one product
 * request to the server. Slots hold global indices, 0xFFFF means empty, and only the first
 * _opItemCount of the three slots are active. Templates are looked up from slot 0 and the
 * operation type, so most checks depend on slot 0. Bag and money callbacks and the failed-count
 * listener re-run the consumption refresh, and a finished purchase retries the remake.
 */
namespace Game.GameLogic
{
    using Data;
    using Engine.Pool;
    using Game.UI;
    using System;
    using System.Collections.Generic;
    using TELNERIO.Proto;
    using UnityEngine;
    using World;
    using World.Item;

    public class ItemRemakeCoreBase : IAutoBuyListener
    {
        /// <summary>
        /// Operation type. It keys product templates and failed counts, is sent in each request,
        /// and selects special cases in CheckOpItemCondition and InitItem.
        /// </summary>
        protected int _opType;
        /// <summary>
        /// Global indices of the items in the operation slots. Every entry starts at
        /// InvalidGlobalIndex, and each request sends all three.
        /// </summary>
        protected ushort[] _opItem = new ushort[3];
        /// <summary>
        /// Number of active slots. GetOpItem treats higher indices as empty and SetOpItem rejects
        /// them, so with the default of 1 only slot 0 can be filled.
        /// </summary>
        protected int _opItemCount = 1;
        /// <summary>
        /// Last item placed into any slot. SetOpItem sets it, and the UpdateOpItemInfo overload
        /// that takes an item unlocks it.
        /// </summary>
        protected World.Item.ItemInst _preItemInst;
        private ItemRemakeBasePage _page;
        protected const ushort InvalidGlobalIndex = 0xFFFF;
        protected const int MAX_OPITEM_COUNT = 3;

        public ItemRemakeCoreBase()
        {
            for (int i = 0; i < 3; i++)
            {
                this._opItem[i] = 0xffff;
            }
        }

        /// <summary>
        /// OnTriggerItem calls this only when client pre-check is on; returning false stops the
        /// item from being placed.
        /// </summary>
        protected virtual bool CanPutupItem(World.Item.ItemInst itemInst)
        {
            return true;
        }

        /// <summary>
        /// Clears only the active slots. Each clear goes through SetOpItem, so the item is unlocked
        /// and the page refreshed.
        /// </summary>
        protected void ClearOpItem()
        {
            for (int i = 0; i < this._opItemCount; i++)
            {
                this.SetOpItem(i, 0xffff);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. An empty slot 0 always fails, even
        /// with client pre-check off; with pre-check off, everything after that passes. Next, the
        /// bag needs a free slot unless the operation type is 4, and the player level must reach
        /// the template's ReqLevel. A missing template skips the level check instead of failing it.
        /// Messages and the log line appear only when bAlertTip is set.
        /// </summary>
        protected virtual bool CheckOpItemCondition(bool bAlertTip = true)
        {
            if (this.GetOpItem(0) == 0xffff)
            {
                if (bAlertTip)
                {
                    Module.Log.Info("ItemRemakeCoreBase.CheckOpItemCondition no item");
                }
                return false;
            }
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }
            if ((this._opType != 4) && (BagManager.Instance().GetFirstEmptyItemSlot() < 0))
            {
                if (bAlertTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(0x1b5b, null, null, null);
                }
                return false;
            }
            Data.CraftProductTemplate productTemplate = this.GetProductTemplate(true);
            if ((productTemplate != null) && (productTemplate.ReqLevel > World.AoI.MainPlayer.Instance().GetLevel()))
            {
                if (bAlertTip)
                {
                    RoleDataLogic.ShowLevelLimit(productTemplate.ReqLevel);
                }
                return false;
            }
            return true;
        }

        protected bool CheckRemakeConsume(Data.CraftProductTemplate templateData)
        {
            return CraftProductHelper.CheckRemakeConsume(templateData, true);
        }

        protected virtual bool CheckAutoRemakeOpItemCondition(bool bAlertTip = true)
        {
            return true;
        }

        /// <summary>
        /// Static, so every remake logic shares one parameter object; GetProductParam overwrites it
        /// on each call and returns the same instance.
        /// </summary>
        private static CraftProductParam _productParam = new CraftProductParam();
        public virtual void Update(float delta)
        {
        }

        /// <summary>
        /// Looks up the template first. If the consumption helper reports a non-zero cause, this
        /// falls back to the ordinary Remake path, which runs the full checks with messages. Only a
        /// zero cause sends the request with the auto flag set.
        /// </summary>
        protected virtual void AutoRemake()
        {
            Data.CraftProductTemplate productTemplate = this.GetProductTemplate(true);
            if (productTemplate == null)
            {
                this.OnCantFindProductTemplate();
            }
            else if (this.CheckAutoRemakeOpItemCondition(true))
            {
                uint cause = CraftProductHelper.CantRemakeConsumeCause(productTemplate);
                if (cause != 0)
                {
                    this.Remake();
                }
                else
                {
                    this.SendAutoRemakeRequest();
                }
            }
        }

        protected virtual int GetCantAutoRemakeSystemID()
        {
            return 0;
        }

        /// <summary>
        /// Maps a consume-list entry to a bag item through its required template id and returns
        /// that item's global index. A null list, an index past the end, or no matching bag item
        /// all give InvalidGlobalIndex.
        /// </summary>
        protected ushort GetConsumeItem(int index, List<Data.CraftProductConsume> lstConsume)
        {
            if (lstConsume == null)
            {
                return 0xffff;
            }
            if (index >= lstConsume.Count)
            {
                return 0xffff;
            }
            uint reqItemID = lstConsume[index].ReqItemID;
            World.Item.ItemInst itemInstByTemplateID = BagManager.Instance().GetItemInstByTemplateID(reqItemID);
            if (itemInstByTemplateID == null)
            {
                return 0xffff;
            }
            return itemInstByTemplateID.global_index;
        }

        /// <summary>
        /// Scans all three slots, not only the active ones, and returns -1 when none is empty.
        /// </summary>
        protected int GetFirstEmptyOpItem()
        {
            for (int i = 0; i < 3; i++)
            {
                if (this._opItem[i] == 0xffff)
                {
                    return i;
                }
            }
            return -1;
        }

        protected int GetFirstNotEmptyOpItem()
        {
            for (int i = 0; i < 3; i++)
            {
                if (this._opItem[i] != 0xffff)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Indices at or beyond _opItemCount read as empty, so loops over all three slots ignore
        /// inactive ones.
        /// </summary>
        protected ushort GetOpItem(int index)
        {
            if (index >= this._opItemCount)
            {
                return 0xffff;
            }
            return this._opItem[index];
        }

        /// <summary>
        /// Counts the active slots that hold the given item, so an item placed in two slots counts
        /// 2. The empty sentinel always counts 0.
        /// </summary>
        protected int GetOpItemCount(ushort itemIndex)
        {
            int num = 0;
            if (itemIndex == 0xffff)
            {
                return 0;
            }
            for (int i = 0; i < 3; i++)
            {
                if (this.GetOpItem(i) == itemIndex)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Returns null when slot 0 is empty or its item can no longer be found. bLog is passed
        /// through to the template lookup.
        /// </summary>
        protected virtual Data.CraftProductTemplate GetProductTemplate(bool bLog = true)
        {
            ushort opItem = this.GetOpItem(0);
            if (opItem == 0xffff)
            {
                return null;
            }
            World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
            if (itemInstByGlobalIndex == null)
            {
                return null;
            }
            return Data.CraftProductData.Instance().GetCraftProductTemplate((ushort) this._opType, itemInstByGlobalIndex.itemTemplate.ItemTypeID, bLog);
        }

        /// <summary>
        /// Records the failed count for this operation type and the slot-0 item's instance id in
        /// the shared parameter object. Returns null when slot 0 is empty or its item cannot be
        /// found.
        /// </summary>
        protected virtual CraftProductParam GetProductParam()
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
            _productParam.SetFailedCount(_opType, itemInstByGlobalIndex.inst_id);
            return _productParam;
        }

        /// <summary>
        /// The base list row carries only the global index and an empty description; subclasses add
        /// their own text.
        /// </summary>
        protected virtual void UpdateListItemData(ItemRemakeListItemData listItemData, World.Item.ItemInst itemInst)
        {
            listItemData.globalIndex = itemInst.global_index;
            listItemData.itemDesc = string.Empty;
        }

        public virtual void OnBagItemAdd(World.Item.ItemInst itemInst)
        {
        }

        public virtual void OnBagItemChange()
        {
            UpdateRemakeConsume();
        }

        public virtual void OnBagItemUpdate(World.Item.ItemInst itemInst)
        {
        }

        /// <summary>
        /// Called when an auto-buy purchase finishes, so the remake is retried once the purchase is
        /// done.
        /// </summary>
        public void OnBuyFinish()
        {
            Remake();
        }

        public void OnEnter()
        {
            InitItem();
        }

        /// <summary>
        /// Empties every active slot that holds the removed item; bagIndex is not used here.
        /// </summary>
        public virtual void OnItemRemove(ushort itemIndex, ushort bagIndex)
        {
            for (int i = 0; i < _opItemCount; i++)
            {
                if (_opItem[i] == itemIndex)
                {
                    SetOpItem(i, 0xffff);
                }
            }
        }

        /// <summary>
        /// Clears the slots before the page, which unlocks their items; the page is cleared only
        /// when one is attached.
        /// </summary>
        public virtual void OnLeave()
        {
            ClearOpItem();
            if (_page != null)
            {
                _page.Clear();
            }
        }

        public virtual void OnRemakeFailed()
        {
            PlayFailedSound();
        }

        /// <summary>
        /// The effect and sound play first. If slot 0 holds the returned index, it is set again,
        /// which re-runs the lock and every refresh for that item. The list row for the returned
        /// item is rebuilt in all cases.
        /// </summary>
        public virtual void OnRemakeSuccess(ushort newItemInstId)
        {
            _page.ShowSuccessFX();
            PlaySucessSound();
            ushort opItem = GetOpItem(0);
            if (opItem == newItemInstId)
            {
                SetOpItem(0, newItemInstId);
            }
            UpdateEquipItem(newItemInstId);
        }

        public virtual void OnRoleMoneyChange()
        {
            UpdateRemakeConsume();
        }

        public virtual void OnTriggerConsumeItem(int index)
        {
            Data.CraftProductTemplate productTemplate = this.GetProductTemplate(false);
            if (productTemplate != null)
            {
                CraftProductHelper.ShowConsumeItemDetail(productTemplate, index);
            }
        }

        protected virtual void OnRemovePreOpItem(ushort ItemInstId)
        {
        }

        protected virtual void OnCantFindProductTemplate()
        {
        }

        /// <summary>
        /// Without the privilege, the message id comes from GetCantAutoRemakeSystemID, which is 0
        /// unless a subclass overrides it.
        /// </summary>
        public void OnTriggerAutoRemake()
        {
            if (!this.HasAutoRemakePrivilege())
            {
                SystemInfoManager.Instance().ShowSystemInfo(this.GetCantAutoRemakeSystemID(), null, null, null);
            }
            else
            {
                this.AutoRemake();
            }
        }

        /// <summary>
        /// Only equipment is placed, always into slot 0. Other items and unknown indices are
        /// ignored, and with client pre-check on, CanPutupItem can veto the placement.
        /// </summary>
        public virtual void OnTriggerItem(ushort ItemInstIndex)
        {
            World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(ItemInstIndex);
            if (itemInstByGlobalIndex != null)
            {
                if (DebugLogic.Instance().GetClientPreCheck() && !CanPutupItem(itemInstByGlobalIndex))
                {
                    return;
                }
                if (itemInstByGlobalIndex.IsEquipItem())
                {
                    SetOpItem(0, ItemInstIndex);
                }
            }
        }

        public virtual void OnTriggerOpItem(int index)
        {
        }

        public void OnTriggerRemake()
        {
            this.Remake();
        }

        public virtual void OnTriggerResultItem()
        {
        }

        protected virtual void PlayFailedSound()
        {
        }

        protected virtual void PlaySucessSound()
        {
        }

        /// <summary>
        /// A missing template calls the OnCantFindProductTemplate hook. With client pre-check off
        /// the request is sent without local checks. Otherwise the slot conditions and the
        /// consumption check must both pass, and each may show its message.
        /// </summary>
        protected virtual void Remake()
        {
            Data.CraftProductTemplate productTemplate = this.GetProductTemplate(true);
            if (productTemplate == null)
            {
                this.OnCantFindProductTemplate();
            }
            else if (!DebugLogic.Instance().GetClientPreCheck() ||
                (this.CheckOpItemCondition(true) && this.CheckRemakeConsume(productTemplate)))
            {
                this.SendRemakeRequest(false);
            }
        }

        protected virtual bool CanRemake(World.Item.ItemInst item)
        {
            return false;
        }

        /// <summary>
        /// Rebuilds the list from the equipment container, skips dress items, and picks the first
        /// row that CanRemake accepts. Operation type 11 never auto-selects, and type 13 selects
        /// only when such a row exists. Other types fall back to highlighting row 0 and triggering
        /// the first non-null item, whose index is taken before the dress filter. Example: a dress,
        /// then a sword CanRemake refuses, then a helmet it accepts give rows sword 0 and helmet 1,
        /// and row 1 with the helmet is selected.
        /// </summary>
        public virtual void InitItem()
        {
            this._page.RemoveAllItem();
            List<World.Item.ItemInst> allEquip = EquipManager.Instance().Container;
            int index = -1;
            int newSelItemIndex = -1;
            ushort itemIndex = 0xffff;
            foreach (World.Item.ItemInst inst2 in allEquip)
            {
                if (inst2 != null)
                {
                    if (itemIndex == 0xffff)
                    {
                        itemIndex = inst2.global_index;
                    }
                    if (inst2.itemTemplate.IsDress())
                    {
                        continue;
                    }
                    // Counts only the rows actually added, so it matches the page's row positions.
                    index++;
                    ItemRemakeListItemData listItemData = SimplePool<ItemRemakeListItemData>.FromPool();
                    this.UpdateListItemData(listItemData, inst2);
                    this._page.AddItem(listItemData);
                    if ((newSelItemIndex == -1) && this.CanRemake(inst2))
                    {
                        newSelItemIndex = index;
                        itemIndex = inst2.global_index;
                    }
                }
            }
            if (this._opType != 11)
            {
                if (newSelItemIndex != -1)
                {
                    this._page.SetSelItem(newSelItemIndex);
                    this._page.ScrollToItem(newSelItemIndex);
                    this.OnTriggerItem(itemIndex);
                }
                else if ((itemIndex != 0xffff) && (this._opType != 13))
                {
                    this._page.SetSelItem(0);
                    this.OnTriggerItem(itemIndex);
                }
            }
        }

        protected virtual void SendAutoRemakeRequest()
        {
            this.SendRemakeRequest(true);
        }

        /// <summary>
        /// Sends nothing when no template is found. All three slots are sent as they stand,
        /// inactive ones included, and the fourth index is always ushort.MaxValue, the same value
        /// as the empty sentinel.
        /// </summary>
        protected virtual void SendRemakeRequest(bool bAutoBuy)
        {
            Data.CraftProductTemplate productTemplate = this.GetProductTemplate(true);
            if (productTemplate != null)
            {
                C2SS_SkillCast.RequestProduct product = new C2SS_SkillCast.RequestProduct();
                product.product_type = (ushort) this._opType;
                product.item1_global_idx = this._opItem[0];
                product.item2_global_idx = this._opItem[1];
                product.item3_global_idx = this._opItem[2];
                product.item4_global_idx = ushort.MaxValue;
                product.is_money_consume = true;
                product.is_auto = bAutoBuy;
                World.CommManager.Instance().Send(product);
            }
        }

        public bool IsCurLogic()
        {
            return ItemRemakeLogic.Instance().IsCurLogic(this);
        }

        protected virtual bool HasAutoRemakePrivilege()
        {
            return true;
        }

        /// <summary>
        /// Registers for failed-count updates of this operation type. The callback refreshes
        /// consumption only while ItemRemakeLogic reports this instance as current.
        /// </summary>
        public virtual void SetFailedCountListener()
        {
            World.CraftProductInfoManager.Instance().SetFailedCountListener(_opType, new World.CraftProductInfoManager.Listener(OnRemakeFailCountResponse));
        }

        private void OnRemakeFailCountResponse()
        {
            if (IsCurLogic())
            {
                UpdateRemakeConsume();
            }
        }

        public void SetPage(ItemRemakeBasePage page)
        {
            this._page = page;
        }

        /// <summary>
        /// An out-of-range index is only logged. Replacing a slot unlocks the old item, empties the
        /// slot and calls OnRemovePreOpItem before the new index is stored; a found new item is
        /// then locked. The refreshes run afterwards in a fixed order (consumption, slot icon,
        /// current-item info, result preview) and each reads the slot contents just written.
        /// </summary>
        protected virtual void SetOpItem(int index, ushort itemIndex)
        {
            if (index >= this._opItemCount)
            {
                Module.Log.Error("ItemRemakeCoreBase.SetOpItem index out of range:" + index);
            }
            else
            {
                if (this._opItem[index] != 0xffff)
                {
                    World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(this._opItem[index]);
                    if (itemInstByGlobalIndex != null)
                    {
                        itemInstByGlobalIndex.SetLock(false);
                    }
                    this._opItem[index] = 0xffff;
                    if (itemInstByGlobalIndex != null)
                    {
                        this.OnRemovePreOpItem(itemInstByGlobalIndex.global_index);
                    }
                }
                this._opItem[index] = itemIndex;
                if (this._opItem[index] != 0xffff)
                {
                    World.Item.ItemInst item = ItemLogic.Instance().GetItemInstByGlobalIndex(itemIndex);
                    if (item != null)
                    {
                        item.SetLock(true);
                    }
                    // Set even when the lookup fails, in which case _preItemInst becomes null.
                    this._preItemInst = item;
                }
                this.UpdateRemakeConsume();
                this.UpdateOpItemUI(index);
                this.UpdateOpItemInfo(index);
                this.UpdateResultItemInfo();
            }
        }

        protected virtual void UpdateOpItemInfo(int index)
        {
        }

        /// <summary>
        /// Unlocks the previously placed item, clears the consumption display and shows the given
        /// item's icon and name in slot 0, without changing the slot array.
        /// </summary>
        protected void UpdateOpItemInfo(World.Item.ItemInst itemInst)
        {
            if (this._preItemInst != null)
            {
                this._preItemInst.SetLock(false);
            }
            this._page.ClearConsume();
            Data.ItemTemplate itemTemplate = itemInst.itemTemplate;
            UIAtlas opItemAtlas = Game.UI.UIAssets.GetItemAtlas(itemTemplate);
            this._page.SetOpItemInfo(0, opItemAtlas, itemTemplate.Icon, string.Empty, Data.GlobalStringData.ITEM_QUALITY_SPRITE[itemTemplate.Quality], Data.GlobalStringData.ITEM_QUALITY_FX[itemTemplate.Quality], itemTemplate.GetLevelSpriteIndex());
            this._page.SetOpItemName(0, itemTemplate.Name);
        }

        /// <summary>
        /// An empty slot clears its icon and name; an index whose item cannot be found leaves the
        /// previous display.
        /// </summary>
        private void UpdateOpItemUI(int index)
        {
            if (index >= this._opItemCount)
            {
                Module.Log.Error("ItemRemakeCoreBase.UpdateOpItemUI index out of range:" + index);
            }
            else
            {
                UIAtlas atlas;
                ushort opItem = this.GetOpItem(index);
                if (opItem == 0xffff)
                {
                    this._page.SetOpItemInfo(index, null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
                    this._page.SetOpItemName(index, string.Empty);
                }
                else
                {
                    World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(opItem);
                    if (itemInstByGlobalIndex != null)
                    {
                        ItemTemplate itemTemplate = itemInstByGlobalIndex.itemTemplate;
                        atlas = Game.UI.UIAssets.GetItemAtlas(itemTemplate);
                        this._page.SetOpItemInfo(index, atlas, itemTemplate.Icon, string.Empty, Data.GlobalStringData.ITEM_QUALITY_SPRITE[itemTemplate.Quality], Data.GlobalStringData.ITEM_QUALITY_FX[itemTemplate.Quality], itemTemplate.GetLevelSpriteIndex());
                        this._page.SetOpItemName(index, itemTemplate.Name);
                    }
                }
            }
        }

        protected virtual void UpdateResultItemInfo()
        {
        }

        /// <summary>
        /// Rebuilds one list row from a pooled data object. Nothing happens when the item cannot be
        /// found, and the page update is skipped when no page is attached.
        /// </summary>
        public virtual void UpdateEquipItem(ushort ItemInstId)
        {
            World.Item.ItemInst itemInstByGlobalIndex = ItemLogic.Instance().GetItemInstByGlobalIndex(ItemInstId);
            if (itemInstByGlobalIndex != null)
            {
                ItemRemakeListItemData listItemData = SimplePool<ItemRemakeListItemData>.FromPool();
                this.UpdateListItemData(listItemData, itemInstByGlobalIndex);
                if (this._page != null)
                {
                    this._page.UpdateItem(listItemData);
                }
            }
        }

        /// <summary>
        /// Without a template, the money, success rate and consumption items are blanked (only when
        /// a page is attached). Otherwise the helper draws them from the template and the
        /// failed-count parameter.
        /// </summary>
        protected virtual void UpdateRemakeConsume()
        {
            Data.CraftProductTemplate productTemplate = this.GetProductTemplate(false);
            if (productTemplate == null)
            {
                if (_page != null)
                {
                    _page.SetConsumeMoney(string.Empty);
                    _page.SetSuccessRate(string.Empty);
                    _page.ClearConsumeItem();
                }
            }
            else
            {
                CraftProductParam productParam = GetProductParam();
                CraftProductHelper.UpdateRemakeConsume(_page, productTemplate, productParam);
            }
        }
    }
}
