/*
 * Runs the client side of gem composition: the player fills three slots with gems from the bag,
 * the page previews the product and its success rate, and a request goes to the server. The bag
 * list shows each gem's count minus the slots already holding it, and a secure amulet can
 * optionally be added as the fourth request item. Slot changes, bag events and server replies each
 * refresh the page through UpdateGem, UpdateResultItemInfo, UpdateAmuletCount and CheckGemCount.
 * When a request is sent, the slot contents are saved to _preOpItems and the slots are cleared.
 * Those saved gems' rows are refreshed only once OnRemakeSuccess or OnRemakeFailed arrives.
 */
namespace Game.GameLogic
{
    using System.Collections.Generic;
    using Data;
    using Game.UI;
    using Module;
    using World;
    using World.AoI;
    using World.Item;
    using UnityEngine;
    using Engine.Pool;

    public class ItemRemakeGemCompose : ItemRemakeGemBase
    {
        /// <summary>
        /// Slot count used by every loop in this class; it matches the _opItemCount set in the
        /// constructor and the three item indices written into the request.
        /// </summary>
        private const int GEM_COMPOSE_OPITEM_COUNT = 3;

        private GemComposePage m_page = null;
        /// <summary>
        /// Set only by OnTriggerUseAmulet; SendRemakeRequest reads it to decide whether to attach
        /// an amulet.
        /// </summary>
        private bool m_bUseSecureAmulet = false;
        /// <summary>
        /// Template code of the previewed product, or 0 when slots are incomplete or hold mixed gem
        /// types; OnTriggerResultItem uses it when there is no real result instance.
        /// </summary>
        private uint m_resultItemCode = 0;
        /// <summary>
        /// Raised only while SendRemakeRequest clears the slots, so OnRemovePreOpItem skips its
        /// per-gem refresh during that window.
        /// </summary>
        private bool m_bOnRemake = false;
        private ushort m_resultSecureAmuletGlobalIndex = InvalidGlobalIndex;
        /// <summary>
        /// Global index of the gem returned by the last successful compose; reset on leave and
        /// whenever the slots stop being full.
        /// </summary>
        private ushort m_resultItemGlobalIndex = InvalidGlobalIndex;
        /// <summary>
        /// Slot contents captured at send time, so their list rows can be refreshed when the server
        /// answers; emptied by UpdateOpItem.
        /// </summary>
        private List<ushort> _preOpItems = new List<ushort>();

        public ItemRemakeGemCompose() : base()
        {
            _opType = 11;
            _opItemCount = 3;
        }

        public override void OnLeave()
        {
            base.OnLeave();

            m_resultItemGlobalIndex = InvalidGlobalIndex;
            m_resultItemCode = 0;
        }

        public override void InitItem()
        {
            base.InitItem();

            // The amulet count and the toggle state are pushed after the base setup, so the page
            // reflects the current bag when it opens.
            UpdateAmuletCount();
            UpdateSecureAmuletUse();
        }

        #region func
        private void UpdateSecureAmuletUse()
        {
            if (null != m_page)
            {
                m_page.SelectUseSecure(m_bUseSecureAmulet);
            }
        }

        protected override void InitGemList()
        {
            // Rebuilds the list from scratch: null bag entries are skipped and every gem is added
            // regardless of whether it can be composed.
            m_page.RemoveAllGem();

            List<ItemInst> gemList = BagManager.Instance().Container;
            foreach (ItemInst item in gemList)
            {
                if (null == item)
                {
                    continue;
                }

                if (item.itemTemplate.IsGem())
                {
                    UpdateGem(item, true);
                }
            }
        }

        /// <summary>
        /// The row's count is the stack size minus the number of slots already holding this
        /// instance, clamped at zero. For example, a stack of 5 with two slots using it shows "3".
        /// isAdd picks between appending a new row and updating an existing one.
        /// </summary>
        protected override void UpdateGem(ItemInst item, bool isAdd)
        {
            int count = 0;
            string strCount;
            ItemRemakeListItemData data = SimplePool<ItemRemakeListItemData>.FromPool();
            data.globalIndex = item.global_index;
            data.itemDesc = item.itemTemplate.Introduction;
            data.isBinding = item.IsBinding();

            count = GetOpItemCount(item.global_index);
            // The clamp below covers a stack that has shrunk under the slots, for example after a
            // bag change, before CheckGemCount frees the surplus slots.
            count = item.stack_count - count;
            if (count < 0)
            {
                count = 0;
            }
            strCount = string.Format("{0}", count);
            data.itemCount = strCount;

            if (isAdd)
            {
                m_page.AddGem(data);
            }
            else
            {
                m_page.UpdateGem(data);
            }
        }

        protected override void SetOpItem(int index, ushort globalIndex)
        {
            // Passing InvalidGlobalIndex clears the slot, and that case skips the refresh here.
            // Otherwise the gem's row is redrawn, so its shown count drops by one per slot it
            // fills.
            base.SetOpItem(index, globalIndex);

            if (globalIndex != InvalidGlobalIndex)
            {
                ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
                if (null != inst)
                {
                    UpdateGem(inst, false);
                }
            }
        }

        protected override void UpdateRemakeConsume()
        {
            base.UpdateRemakeConsume();

            // The cost comes from the craft template chosen by the first filled slot's gem level;
            // with no gem placed, the cost shows "0".
            CraftProductTemplate template = GetProductTemplate();
            if (null != template)
            {
                string strMoney = string.Format("{0}", template.GetReqMoney());
                // Shown in red when the required money exceeds the player's total; the value
                // itself is unchanged.
                if (template.GetReqMoney() > MainPlayer.Instance().GetTotalMoney())
                {
                    strMoney = GlobalStringData.FormatColorText(strMoney, GlobalStringData.COLOR_RED);
                }
                m_page.SetConsumeMoney(strMoney);
            }
            else
            {
                m_page.SetConsumeMoney("0");
            }
        }

        public override void OnBagItemAdd(ItemInst inst)
        {
            base.OnBagItemAdd(inst);

            // New bag entries that are gems get a new list row, while changed ones
            // (OnBagItemUpdate below) update their existing row.
            if (inst.itemTemplate.IsGem())
            {
                UpdateGem(inst, true);
            }
        }

        public override void OnBagItemUpdate(ItemInst inst)
        {
            base.OnBagItemUpdate(inst);

            if (inst.itemTemplate.IsGem())
            {
                UpdateGem(inst, false);
            }
        }

        protected override void OnRemovePreOpItem(ushort globalIndex)
        {
            base.OnRemovePreOpItem(globalIndex);

            ItemInst bagInst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
            // The suppression during m_bOnRemake keeps the rows unchanged while the slots are
            // cleared after sending; UpdateOpItem refreshes them once the result arrives.
            if (null != bagInst && !m_bOnRemake)
            {
                UpdateGem(bagInst, false);
            }
        }
        #endregion func

        #region method
        public void SetGemComposePage(GemComposePage page)
        {
            m_page = page;
            // The same page is registered with both base-class setters, so base and derived logic
            // share one view.
            SetGemBasePage(m_page);
            SetPage(page);
            if (null != m_page)
            {

                m_page.SetRemakeDesc(GlobalStringData.ITEMREMAKE_GEM_COMPOSE_DESC);
            }
        }

        /// <summary>
        /// Fills the first empty slot only; when all three are full, or CanPutupItem rejects the
        /// gem, nothing changes.
        /// </summary>
        protected override void SetGemItem(ItemInst bagInst)
        {
            int index = GetFirstEmptyOpItem();
            if (index < 0)
            {
                return;
            }

            if (!CanPutupItem(bagInst))
            {
                return;
            }

            SetOpItem(index, bagInst.global_index);
        }

        protected override void SendRemakeRequest(bool isAuto)
        {
            // Slots 0 to 2 map directly to item1 to item3; item4 carries the optional amulet and
            // stays InvalidGlobalIndex otherwise.
            TELNERIO.Proto.C2SS_SkillCast.RequestProduct request = new TELNERIO.Proto.C2SS_SkillCast.RequestProduct();
            request.product_type = (ushort)_opType;
            request.item1_global_idx = _opItem[0];
            request.item2_global_idx = _opItem[1];
            request.item3_global_idx = _opItem[2];
            ushort item4_global_idx = InvalidGlobalIndex;

            // The amulet is attached only when the toggle is on and the system reports a success
            // rate. The first bag instance of the amulet template is used, and if none exists the
            // request goes out without one.
            if (m_bUseSecureAmulet && SystemParamLogic.Instance().HasSuccessRate())
            {
                ItemInst amulet = BagManager.Instance().GetItemInstByTemplateID(GlobalValueData.ITEMID_SECURE_AMULET);
                if (null != amulet)
                {
                    item4_global_idx = amulet.global_index;
                }
            }

            request.item4_global_idx = item4_global_idx;
            request.is_money_consume = true;
            request.is_auto = isAuto;
            CommManager.Instance().Send(request);

            // Order matters: the slots are saved before they are cleared so that UpdateOpItem can
            // later refresh those rows. The flag is held only around the clear.
            m_bOnRemake = true;
            SaveOpItem();
            ClearOpItem();
            m_bOnRemake = false;
        }

        /// <summary>
        /// Records every filled slot, including repeats when one stacked instance fills several
        /// slots; each repeat only causes a redundant row refresh later.
        /// </summary>
        private void SaveOpItem()
        {
            for (int i = 0; i < GEM_COMPOSE_OPITEM_COUNT; i++)
            {
                if (_opItem[i] != InvalidGlobalIndex)
                {
                    _preOpItems.Add(_opItem[i]);
                }
            }
        }

        /// <summary>
        /// Refreshes each saved gem's row by looking it up in the bag; gems consumed completely are
        /// no longer found and are skipped. The list is emptied so the next send starts fresh.
        /// </summary>
        private void UpdateOpItem()
        {
            if (_preOpItems.Count == 0)
            {
                return;
            }

            int count = _preOpItems.Count;
            ushort globalIndex = 0;
            for (int i = 0; i < count; ++i)
            {
                globalIndex = _preOpItems[i];
                if (globalIndex != InvalidGlobalIndex)
                {
                    ItemInst inst = BagManager.Instance().GetItemInstByGlobalIndex(globalIndex);
                    if (null != inst)
                    {
                        UpdateGem(inst, false);
                    }
                }
            }

            _preOpItems.Clear();
        }

        public override void OnRemakeFailed()
        {
            base.OnRemakeFailed();
            UpdateOpItem();
        }

        /// <summary>
        /// Clears the previous amulet display before showing the new one. Passing
        /// InvalidGlobalIndex leaves the secure slot blank; that is how OnTriggerReset uses it.
        /// </summary>
        void SetSecureAmulet(ushort secureAmuletIndex)
        {
            if (m_resultSecureAmuletGlobalIndex != InvalidGlobalIndex)
            {
                m_page.SetSecureItem(string.Empty, string.Empty, string.Empty);
                m_resultSecureAmuletGlobalIndex = InvalidGlobalIndex;
            }
            m_resultSecureAmuletGlobalIndex = secureAmuletIndex;
            if (m_resultSecureAmuletGlobalIndex != InvalidGlobalIndex)
            {
                ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(m_resultSecureAmuletGlobalIndex);
                if (null != inst)
                {
                    m_page.SetSecureItem(inst.itemTemplate.Icon, string.Empty, string.Empty);
                }
            }
        }
        #endregion method

        #region req_def
        /// <summary>
        /// Only the first filled slot is consulted; the craft template is looked up by the product
        /// type and that gem's RequiredLevel. CanPutupItem keeps all placed gems at one
        /// RequiredLevel when client pre-checks are on. Returns null when every slot is empty or
        /// the gem cannot be resolved.
        /// </summary>
        protected override CraftProductTemplate GetProductTemplate(bool checkRight = true)
        {
            ushort gemGlobalIndex = InvalidGlobalIndex;
            for (int i = 0; i < GEM_COMPOSE_OPITEM_COUNT; ++i)
            {
                gemGlobalIndex = GetOpItem(i);
                if (gemGlobalIndex != InvalidGlobalIndex)
                {
                    break;
                }
            }
            if (gemGlobalIndex == InvalidGlobalIndex)
            {
                return null;
            }
            ItemInst gemInst = ItemLogic.Instance().GetItemInstByGlobalIndex(gemGlobalIndex);
            if (null == gemInst)
            {
                return null;
            }
            return CraftProductData.Instance().GetCraftProductTemplate((ushort)_opType, gemInst.itemTemplate.RequiredLevel, checkRight);
        }

        public override void OnTriggerOpItem(int index)
        {
            base.OnTriggerOpItem(index);

            // Tapping a filled slot empties it; SetOpItem then skips its row refresh because the
            // index is invalid.
            SetOpItem(index, InvalidGlobalIndex);
        }

        protected override void PlaySucessSound()
        {
            Engine.Audio.AudioSystem.Instance().PlaySoundByID(0, 65, 1, 0.0f);
        }

        protected override void PlayFailedSound()
        {
            Engine.Audio.AudioSystem.Instance().PlaySoundByID(0, 69, 1, 0.0f);
        }

        /// <summary>
        /// With client pre-checks disabled every item is accepted, leaving validation to the
        /// server. Otherwise dress gems and max-level gems are refused. A new gem must match the
        /// first placed gem's RequiredLevel and ItemLevel, and also its template when same-template
        /// mode is on.
        /// </summary>
        protected override bool CanPutupItem(ItemInst bagItem)
        {
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            if (bagItem.itemTemplate.IsDressGem())
            {
                Log.Error("ItemRemakeGemCompose.CanPutupItem dress gem ");
                return false;
            }

            if (bagItem.itemTemplate.IsMaxLevelGem())
            {
                SystemInfoManager.Instance().ShowSystemInfo(7016, null, null, null);
                return false;
            }

            int index = GetFirstNotEmptyOpItem();
            if (index != -1)
            {
                ItemInst removeItemInst = ItemLogic.Instance().GetItemInstByGlobalIndex(GetOpItem(index));
                if (null == removeItemInst)
                {
                    return false;
                }

                if (SystemParamLogic.Instance().IsGemSameTemplate() && removeItemInst.itemTemplate != bagItem.itemTemplate)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7039, null, null, null);
                    return false;
                }
                if (removeItemInst.itemTemplate.RequiredLevel != bagItem.itemTemplate.RequiredLevel)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7015, null, null, null);
                    return false;
                }
                if (removeItemInst.itemTemplate.ItemLevel != bagItem.itemTemplate.ItemLevel)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7015, null, null, null);
                    return false;
                }
            }
            // Refuses a slot the stack cannot cover: with a stack of 2 already in two slots, 2 + 1
            // > 2 rejects a third placement.
            if (GetOpItemCount(bagItem.global_index) + 1 > bagItem.stack_count)
            {
                SystemInfoManager.Instance().ShowSystemInfo(1009, null, null, null);
                return false;
            }
            return true;
        }
        #endregion req_def

        #region trigger
        /// <summary>
        /// Empties all slots and blanks the amulet display; the toggle in m_bUseSecureAmulet is
        /// left as it was.
        /// </summary>
        public void OnTriggerReset()
        {
            ClearOpItem();
            SetSecureAmulet(InvalidGlobalIndex);
        }

        public void OnTriggerUseAmulet(bool use)
        {
            m_bUseSecureAmulet = use;
        }

        /// <summary>
        /// Shows the bag's amulet count against a requirement of 1. With none, the count is a red
        /// "0" paired with "1"; otherwise the raw count is paired with 1. Nothing is drawn if the
        /// amulet template is missing.
        /// </summary>
        public void UpdateAmuletCount()
        {
            ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate(GlobalValueData.ITEMID_SECURE_AMULET, true);
            if (null == template)
            {
                return;
            }
            string strCountText;
            int count = BagManager.Instance().GetItemCountByTemplateID(GlobalValueData.ITEMID_SECURE_AMULET);
            if (count < 1)
            {
                strCountText = GlobalStringData.FormatColorText("0", GlobalStringData.COLOR_RED);
                strCountText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, strCountText, "1");
            }
            else
            {
                strCountText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, count, 1);
            }
            m_page.SetSecureItem(template.Icon, GlobalStringData.ITEM_QUALITY_SPRITE[(int)template.Quality], strCountText);
        }

        /// <summary>
        /// Refreshes the rows saved at send time, then shows the real resulting gem. Its global
        /// index is kept so that OnTriggerResultItem opens that instance's details.
        /// </summary>
        public override void OnRemakeSuccess(ushort gemGlobalIndex)
        {
            base.OnRemakeSuccess(gemGlobalIndex);
            UpdateOpItem();
            ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(gemGlobalIndex);
            if (null != inst)
            {
                m_resultItemGlobalIndex = gemGlobalIndex;
                m_page.SetResultItemInfo(UIAssets.GetItemAtlas(inst.itemTemplate), inst.itemTemplate.Icon, string.Empty,
                    GlobalStringData.ITEM_QUALITY_SPRITE[(int)inst.itemTemplate.Quality],
                    GlobalStringData.ITEM_QUALITY_FX[(int)inst.itemTemplate.Quality],
                    inst.itemTemplate.GetLevelSpriteIndex());
                m_page.SetResultItemName(inst.itemTemplate.Name);
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, inst.itemTemplate.Name);
                SystemInfoManager.Instance().ShowSystemInfo(7017, args, null, null);
            }
        }
        #endregion trigger

        /// <summary>
        /// isFull needs all three slots set and isSame needs every resolved gem to share an
        /// ItemTypeID. Slots whose instance is not found are skipped without clearing isFull.
        /// </summary>
        protected override void UpdateResultItemInfo()
        {
            base.UpdateResultItemInfo();

            bool isFull = true;
            bool isSame = true;
            uint prefixType = 0;
            ushort gemGlobalIndex = InvalidGlobalIndex;
            ItemInst gemInst = null;
            for (int i = 0; i < GEM_COMPOSE_OPITEM_COUNT; ++i)
            {
                gemGlobalIndex = GetOpItem(i);
                if (gemGlobalIndex == InvalidGlobalIndex)
                {
                    isFull = false;
                    continue;
                }
                ItemInst foundInst = ItemLogic.Instance().GetItemInstByGlobalIndex(gemGlobalIndex);
                if (null == foundInst)
                {
                    continue;
                }
                gemInst = foundInst;

                if (prefixType == 0)
                {
                    prefixType = gemInst.itemTemplate.ItemTypeID;
                }
                else if (prefixType != gemInst.itemTemplate.ItemTypeID)
                {
                    isSame = false;
                }
            }

            if (isFull && null != gemInst)
            {
                // For matching gems, CommonField1 of the source template gives the product
                // template and CommonField2 the success rate; for example, 30 renders as "30%".
                // Mixed types show the random-gem icon with the last gem's quality, and no product
                // code.
                if (isSame)
                {
                    ItemTemplate productTemplate = ItemTemplateData.Instance().GetItemTemplate(gemInst.itemTemplate.CommonField1, true);
                    if (null != productTemplate)
                    {
                        m_page.SetResultItemInfo(UIAssets.GetItemAtlas(productTemplate), productTemplate.Icon, string.Empty,
                        GlobalStringData.ITEM_QUALITY_SPRITE[(int)productTemplate.Quality],
                        GlobalStringData.ITEM_QUALITY_FX[(int)productTemplate.Quality],
                        productTemplate.GetLevelSpriteIndex());
                    }
                    string successText = string.Format("{0}%", gemInst.itemTemplate.CommonField2);
                    m_page.SetSuccessRate(successText);
                    m_resultItemCode = gemInst.itemTemplate.CommonField1;
                }
                else
                {
                    m_page.SetResultItemInfo(UIAssets.GetItemAtlas(), GlobalStringData.GEM_RANDOM, string.Empty,
                    GlobalStringData.ITEM_QUALITY_SPRITE[(int)gemInst.itemTemplate.Quality],
                    GlobalStringData.ITEM_QUALITY_FX[(int)gemInst.itemTemplate.Quality],
                    0);
                    m_resultItemCode = 0;
                }
            }
            else
            {
                m_resultItemCode = 0;
                m_resultItemGlobalIndex = InvalidGlobalIndex;
                // When the slots are incomplete, both the preview and any earlier real result are
                // cleared, so the detail trigger shows nothing.
                m_page.SetResultItemInfo(null, string.Empty, string.Empty, string.Empty, string.Empty, 0);
            }
        }

        protected override bool CheckOpItemCondition(bool showInfo = true)
        {
            if (!base.CheckOpItemCondition(showInfo))
            {
                return false;
            }

            // Manual compose requires all three slots filled.
            for (int i = 0; i < GEM_COMPOSE_OPITEM_COUNT; ++i)
            {
                if (GetOpItem(i) == InvalidGlobalIndex)
                {
                    Log.Error("ItemRemakeGemCompose.CheckOpItemCondition no all item:" + i);
                    return false;
                }
            }
            return true;
        }

        protected override bool CheckAutoRemakeOpItemCondition(bool showInfo = true)
        {
            if (!base.CheckAutoRemakeOpItemCondition(showInfo))
            {
                return false;
            }

            // Auto compose only requires the first slot.
            if (GetOpItem(0) == InvalidGlobalIndex)
            {
                Log.Error("ItemRemakeGemCompose.CheckAutoRemakeOpItemCondition no all item");
                return false;
            }
            return true;
        }

        public override void OnBagItemChange()
        {
            base.OnBagItemChange();

            // Freeing surplus slots comes first, so counts and previews then reflect only
            // placements the bag can still cover.
            CheckGemCount();
            UpdateAmuletCount();
        }

        public override void OnItemRemove(ushort slot, ushort itemTypeID)
        {
            base.OnItemRemove(slot, itemTypeID);
            if (itemTypeID == GlobalValueData.ITEMID_SECURE_AMULET)
            {
                UpdateAmuletCount();
            }
        }

        /// <summary>
        /// Scratch buffer reused by CheckGemCount, one entry per slot; an entry other than
        /// InvalidGlobalIndex marks that slot for clearing.
        /// </summary>
        private ushort[] _tempIndexs = new ushort[GEM_COMPOSE_OPITEM_COUNT];

        /// <summary>
        /// When a slot's gem now has fewer units in the bag than slots referencing it, slots are
        /// marked by walking backward from the last slot. Marked slots are skipped by the outer
        /// loop. Clearing is deferred to the final loop, so SetOpItem's refreshes do not disturb
        /// the scan.
        /// </summary>
        private void CheckGemCount()
        {
            for (int i = 0; i < GEM_COMPOSE_OPITEM_COUNT; ++i)
            {
                _tempIndexs[i] = InvalidGlobalIndex;
            }
            ushort globalIndex = 0;
            int count = 0;
            for (int i = 0; i < GEM_COMPOSE_OPITEM_COUNT; ++i)
            {
                if (_tempIndexs[i] != InvalidGlobalIndex)
                {
                    continue;
                }

                globalIndex = GetOpItem(i);
                if (globalIndex != InvalidGlobalIndex)
                {
                    ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
                    int opCount = GetOpItemCount(globalIndex);
                    if (null != inst && inst.stack_count < opCount)
                    {
                        count = opCount - inst.stack_count;
                        for (int j = GEM_COMPOSE_OPITEM_COUNT - 1; j >= 0 && count > 0; j--)
                        {
                            count--;
                            if (GetOpItem(j) == globalIndex)
                            {
                                _tempIndexs[j] = globalIndex;
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < GEM_COMPOSE_OPITEM_COUNT; ++i)
            {
                globalIndex = _tempIndexs[i];
                if (globalIndex != InvalidGlobalIndex)
                {
                    SetOpItem(i, InvalidGlobalIndex);
                }
            }
        }
        #region result_item_detail
        /// <summary>
        /// Prefers the real instance from the last success; otherwise it falls back to the
        /// template-based preview code. When both are unset, the tap does nothing.
        /// </summary>
        public override void OnTriggerResultItem()
        {
            if (m_resultItemGlobalIndex != InvalidGlobalIndex)
            {
                ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(m_resultItemGlobalIndex);
                ItemDetailLogic.Instance().ShowItemDetail(inst, 0, 0);
            }
            else if (m_resultItemCode != 0)
            {
                ItemDetailLogic.Instance().ShowItemDetail(m_resultItemCode, 0);
            }
        }
        #endregion result_item_detail

        protected override int GetCantAutoRemakeSystemID()
        {
            return 6803;
        }
        protected override bool HasAutoRemakePrivilege()
        {
            return WorldSingleton<VIPDataManager>.Instance().HasPrivilege(61);
        }
    }
}
