/*
 * Provides the shared item-remake screen and a level-up variant of it. In Awake,
 * ItemRemakeBasePage finds an item list, up to three operated and three consumed item slots, a
 * result slot and several labels. Every click becomes a call on the ItemRemakeLogic singleton with
 * a slot position or an item global index, and the logic pushes display data back through the Set
 * and Update methods. List rows are ItemRemakeListItem components filled from pooled
 * ItemRemakeListItemData, keyed by the item's ushort global index. Clear runs ClearSelItemInfo
 * before emptying the list, so ItemLevelUpPage blanks its extra labels by overriding
 * ClearSelItemInfo.
 */
using Engine.Utility;
using System.Collections.Generic;
using Game.GameLogic;
using Data;
using Engine.UI;
using UnityEngine;
using World.Item;

namespace Game.UI
{
    /// <summary>
    /// Level-up variant that adds labels for required levels, combat value, before-and-after
    /// properties and item levels. Each setter ignores a label that was not found.
    /// </summary>
    public class ItemLevelUpPage : ItemRemakeBasePage
    {
        UILabel _requireStrengthenLevel;

        UILabel _combatValue;

        UILabel _opItemProperty;
        UILabel _resultItemProperty;

        UILabel _resultItemLevel;
        UILabel _itemLevel;

        UILabel _requireRoleLeve;

        protected override void Awake()
        {
            base.Awake();

            _requireStrengthenLevel = GetChild<UILabel>("RequireStrengthenLevel");

            _combatValue = GetChild<UILabel>("CombatValue");

            _opItemProperty = GetChild<UILabel>("OpItemProperty");
            _resultItemProperty = GetChild<UILabel>("ResultItemProperty");

            _itemLevel = GetChild<UILabel>("ItemLevel");
            _resultItemLevel = GetChild<UILabel>("ResultItemLevel");

            _requireRoleLeve = GetChild<UILabel>("RoleLevel");
        }

        public void SetRequireRoleLevel(string content)
        {
            if (_requireRoleLeve != null)
                _requireRoleLeve.text = content;
        }

        public void SetResultItemLevel(string content)
        {
            if (_resultItemLevel != null)
                _resultItemLevel.text = content;
        }

        public void SetItemLevel(string content)
        {
            if (_itemLevel != null)
                _itemLevel.text = content;
        }

        public void SetRequireStrengthenLevel(string content)
        {
            if (_requireStrengthenLevel != null)
                _requireStrengthenLevel.text = content;
        }

        public void SetCombatValue(string content)
        {
            if (_combatValue != null)
                _combatValue.text = content;
        }

        public void SetOpItemProperty(string content)
        {
            if (_opItemProperty != null)
                _opItemProperty.text = content;
        }

        public void SetResultItemProperty(string content)
        {
            if (_resultItemProperty != null)
                _resultItemProperty.text = content;
        }

        /// <summary>
        /// Runs the base reset of slots, money and rate first, then blanks the level-up labels.
        /// ItemRemakeBasePage.Clear reaches this override before it removes the list rows.
        /// </summary>
        public override void ClearSelItemInfo()
        {
            base.ClearSelItemInfo();

            SetRequireRoleLevel(string.Empty);
            SetRequireStrengthenLevel(string.Empty);

            SetCombatValue(string.Empty);

            SetOpItemProperty(string.Empty);
            SetResultItemProperty(string.Empty);

            SetResultItemLevel(string.Empty);

            SetItemLevel(string.Empty);
        }
    }

    /// <summary>
    /// Base for remake pages: owns the item list, slots and buttons, and forwards each user action
    /// to ItemRemakeLogic.
    /// </summary>
    public class ItemRemakeBasePage : UIPage, ICraftProductUIListener
    {
        ListCtrlListener<ItemRemakeListItem, ItemRemakeListItemData> _listener = null;

        UIListCtrl _itemList = null;
        UIButton _button;

        /// <summary>
        /// These lists hold only non-null children found in Awake, in child-number order.
        /// </summary>
        List<UIItemSlot> _consumeItems;
        List<UILabel> _opItemNames;
        List<UIItemSlot> _opItems;
        UIItemSlot _resultItem;

        UILabel _resultItemName;
        UILabel _consumeMoney;

        UILabel _successRate;
        UILabel _success;

        ParticleSystem[] _successFX;

        UIButton _autoRemakeBtn;

        protected override void Awake()
        {
            base.Awake();

            // The list control exists only when the row template is present. Without it _itemList
            // stays null and every list method below does nothing.
            GameObject template = GetChildObject("ItemListPanel/ItemList/ListItem", false);
            if (template != null)
            {
                _itemList = AddComponentToChild<UIListCtrl>("ItemListPanel/ItemList");

                _listener = new ListCtrlListener<ItemRemakeListItem, ItemRemakeListItemData>(template, _itemList.gameObject);
                _itemList.SetListener(_listener);
            }

            _button = GetChild<UIButton>("Remake", false);

            _consumeItems = new List<UIItemSlot>();
            // Up to three ConsumeItem children are looked up, and the loop stops at the first
            // missing one. ConsumeItem3 is therefore ignored when ConsumeItem2 is absent, and a
            // list position always equals child number minus one.
            for (int i = 0; i < 3; ++i)
            {
                UIItemSlot item = AddComponentToChild<UIItemSlot>("ConsumeItem" + (i + 1).ToString(), false);
                if (item == null) break;

                EventDelegate.Add(item.onClick, _OnConsumeItem);
                _consumeItems.Add(item);
            }

            _opItems = new List<UIItemSlot>();
            // The operated-item slots use the same stop-at-first-gap lookup, so their positions
            // line up with the name labels found below.
            for (int i = 0; i < 3; ++i)
            {
                UIItemSlot item = AddComponentToChild<UIItemSlot>("OpItem" + (i + 1).ToString(), false);
                if (item == null) break;

                EventDelegate.Add(item.onClick, _OnOpItem);
                _opItems.Add(item);
            }

            _opItemNames = new List<UILabel>();
            for (int i = 0; i < 3; ++i)
            {
                UILabel label = GetChild<UILabel>("OpItemName" + (i + 1).ToString(), false);
                if (label == null) break;

                _opItemNames.Add(label);
            }

            _resultItem = AddComponentToChild<UIItemSlot>("ResultItem", false);

            _resultItemName = GetChild<UILabel>("ResultItemName", false);
            _consumeMoney = GetChild<UILabel>("ConsumeMoney", false);

            _successRate = GetChild<UILabel>("SuccessRate", false);
            _success = GetChild<UILabel>("Success", false);

            _autoRemakeBtn = GetChild<UIButton>("AutoRemake", false);

            if (_resultItem != null)
            {
                EventDelegate.Add(_resultItem.onClick, _OnResultItem);
            }

            if (_button != null)
            {
                EventDelegate.Add(_button.onClick, _OnRemake);
            }

            if (_autoRemakeBtn != null)
            {
                EventDelegate.Add(_autoRemakeBtn.onClick, _OnAutoRemake);
            }

            GameObject fx = GetChildObject("SuccessFX", false);
            if (fx != null)
            {
                // The particles are stopped right after lookup so they stay idle until
                // ShowSuccessFX plays them.
                _successFX = fx.GetComponentsInChildren<ParticleSystem>();
                foreach (var elem in _successFX)
                    elem.Stop();
            }

            // The rate labels are visible only when GameConfig.GOV_REVIEW is off and
            // SystemParamLogic reports a success rate.
            bool showRate = !GameConfig.GOV_REVIEW && SystemParamLogic.Instance().HasSuccessRate();
            ShowSuccessRate(showRate);

            bool showButton = !GameConfig.REVIEW; // 屏蔽审核包

            _SetAutoRemakeVisibility(showButton);
        }

        void _SetAutoRemakeVisibility(bool value)
        {
            if (_autoRemakeBtn != null)
            {
                _autoRemakeBtn.isVisible = value;
            }
        }

        void _OnAutoRemake()
        {
            ItemRemakeLogic.Instance().OnTriggerAutoRemake();
        }

        /// <summary>
        /// The rate value label and the Success label are always shown or hidden together.
        /// </summary>
        public void ShowSuccessRate(bool bVisible)
        {
            if (_successRate != null)
            {
                _successRate.isVisible = bVisible;
            }

            if (_success != null)
            {
                _success.isVisible = bVisible;
            }
        }

        void _OnResultItem()
        {
            ItemRemakeLogic.Instance().OnTriggerResultItem();
        }

        public virtual void ShowSuccessFX()
        {
            if (_successFX != null)
            {
                // Plays every particle found under SuccessFX, and does nothing when that child was
                // missing.
                foreach (var fx in _successFX)
                    fx.Play();
            }
        }

        void _OnConsumeItem()
        {
            // All consume slots share this handler; UIItemSlot.current tells which one fired, and
            // its list position is what the logic receives.
            UIItemSlot selItem = UIItemSlot.current;
            if (selItem == null) return;

            int index = _consumeItems.IndexOf(selItem);
            if (index == -1) return;

            ItemRemakeLogic.Instance().OnTriggerConsumeItem(index);
        }

        void _OnOpItem()
        {
            UIItemSlot selItem = UIItemSlot.current;
            if (selItem == null) return;

            int index = _opItems.IndexOf(selItem);
            if (index == -1) return;

            ItemRemakeLogic.Instance().OnTriggerOpItem(index);
        }

        public void SetConsumeMoney(string money)
        {
            if (_consumeMoney != null)
            {
                _consumeMoney.text = money;
            }
        }

        public void SetSuccessRate(string rate)
        {
            if (_successRate != null)
            {
                _successRate.text = rate;
            }
        }

        /// <summary>
        /// Empties the consumed-item slots only; ClearConsume also blanks the money and rate
        /// labels.
        /// </summary>
        public void ClearConsumeItem()
        {
            foreach (UIItemSlot consumeItem in _consumeItems)
            {
                if (consumeItem != null)
                {
                    consumeItem.DeleteItem();
                }
            }
        }

        public void ClearConsume()
        {
            ClearConsumeItem();

            SetConsumeMoney(string.Empty);

            SetSuccessRate(string.Empty);
        }

        /// <summary>
        /// Resets everything tied to the selected item: consumed slots, money, rate, operated
        /// slots, result slot and operated-item names. The list rows stay, and Clear removes them
        /// afterwards.
        /// </summary>
        public virtual void ClearSelItemInfo()
        {
            ClearConsumeItem();

            SetConsumeMoney(string.Empty);

            SetSuccessRate(string.Empty);

            // No null checks are needed here because Awake only adds slots and labels that were
            // found.
            foreach (UIItemSlot opItem in _opItems)
                opItem.DeleteItem();

            foreach (UIItemSlot consumeItem in _consumeItems)
                consumeItem.DeleteItem();

            if (_resultItem != null) { _resultItem.DeleteItem(); }

            foreach (UILabel _opItemName in _opItemNames)
                _opItemName.text = string.Empty;
        }

        public void RemoveAllItem()
        {
            if (_itemList != null)
            {
                _itemList.RemoveAllItem();
            }
        }

        public void AddItem(ItemRemakeListItemData data)
        {
            if (_itemList != null)
            {
                _itemList.AddItem(data, data.globalIndex);
            }
        }

        public void UpdateItem(int pos, ItemRemakeListItemData data)
        {
            if (_itemList != null)
            {
                _itemList.UpdateItemAt(pos, data);
            }
        }

        public void UpdateItem(ItemRemakeListItemData data)
        {
            if (_itemList != null)
            {
                // Looks the row up by the boxed ushort global index. Unlike
                // ItemImprovePage.UpdateMaterial, a missing row is ignored rather than appended.
                int pos = _itemList.GetItemIndexByUserData(data.globalIndex);
                if (pos != -1)
                {
                    _itemList.UpdateItemAt(pos, data);
                }
            }
        }

        public void RemoveItemAt(int pos)
        {
            if (_itemList != null)
            {
                _itemList.RemoveItem(pos);
            }
        }

        /// <summary>
        /// The parameter is a ushort so the boxed value matches the ushort cast in
        /// ItemRemakeListItemData.IsUserDataEqual.
        /// </summary>
        public void RemoveItemByUserData(ushort globalIndex)
        {
            if (_itemList != null)
            {
                _itemList.RemoveItemByUserData(globalIndex);
            }
        }

        public void SetSelItem(int pos)
        {
            if (_itemList != null)
            {
                _itemList.SetSelItem(pos);
            }
        }

        public void ScrollToItem(int pos)
        {
            if (_itemList != null)
            {
                _itemList.ScrollToItem(pos);
            }
        }

        /// <summary>
        /// Because ClearSelItemInfo is virtual, this also blanks labels that overrides add, such as
        /// ItemLevelUpPage's.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            ClearSelItemInfo();
            RemoveAllItem();
        }

        void _OnRemake()
        {
            ItemRemakeLogic.Instance().OnTriggerRemake();
        }

        /// <summary>
        /// Fills one operated-item slot in place; an index at or past the number of found slots
        /// makes it a no-op.
        /// </summary>
        public void SetOpItemInfo(int index, UIAtlas atlas, string icon, string count, string quality, string qualityFX, ushort level)
        {
            UIItemSlot item = GetOpItem(index);
            if (item == null) return;

            item.SetAtlas(atlas);
            item.SetIcon(icon);
            item.SetCount(count);
            item.SetQuality(quality);
            item.SetQualityFX(qualityFX);
            item.SetLevel(level);

        }

        UIItemSlot GetOpItem(int index)
        {
            // An index at or beyond the found slot count returns null, which the callers treat as
            // nothing to draw.
            if (index >= _opItems.Count) return null;

            return _opItems[index];
        }

        /// <summary>
        /// Same as SetOpItemInfo but for a consumed-item slot; level defaults to 0 when omitted.
        /// </summary>
        public void SetConsumeItemInfo(int index, UIAtlas atlas, string icon, string count, string quality, string qualityFX, ushort level = 0)
        {
            UIItemSlot item = GetConsumeItem(index);
            if (item == null) return;

            item.SetAtlas(atlas);
            item.SetIcon(icon);
            item.SetCount(count);
            item.SetQuality(quality);
            item.SetQualityFX(qualityFX);
            item.SetLevel(level);

        }

        UIItemSlot GetConsumeItem(int index)
        {
            if (index >= _consumeItems.Count) return null;

            return _consumeItems[index];
        }

        public void SetResultItemInfo(UIAtlas atlas, string icon, string count, string quality, string qualityFX, ushort level = 0)
        {
            // Does nothing when the page has no ResultItem child.
            if (_resultItem == null) return;

            _resultItem.SetAtlas(atlas);
            _resultItem.SetIcon(icon);
            _resultItem.SetCount(count);
            _resultItem.SetQuality(quality);
            _resultItem.SetQualityFX(qualityFX);
            _resultItem.SetLevel(level);
        }

        public void SetResultItemName(string content)
        {
            if (_resultItemName == null) return;

            _resultItemName.text = content;
        }

        public void SetOpItemName(int index, string content)
        {
            UILabel label = GetOpItemName(index);
            if (label == null) return;

            label.text = content;
        }

        UILabel GetOpItemName(int index)
        {
            if (index >= _opItemNames.Count) return null;

            return _opItemNames[index];
        }
    }

    /// <summary>
    /// List row for one remakeable item. It keeps the item's global index so click and detail
    /// events can report which item was chosen.
    /// </summary>
    class ItemRemakeListItem : UIListItem, IListItemListener<ItemRemakeListItemData>
    {
        BagItemSlot _itemSlot;

        UILabel _itemName;

        UILabel _itemDesc;

        UISprite _redPoint;

        ushort _itemGlobalIndex;

        UIButton _detailBtn;

        protected override void Awake()
        {
            base.Awake();

            _itemSlot = AddComponentToChild<BagItemSlot>("ItemSlot");
            _itemName = GetChild<UILabel>("ItemName");
            _itemDesc = GetChild<UILabel>("ItemDesc");

            _redPoint = GetChild<UISprite>("RedPoint", false);
            _detailBtn = GetChild<UIButton>("Detail", false);
            // The detail button is optional. When present it reports the row's item through
            // OnTriggerItemDetail, while a click on the row itself calls OnTriggerItem.
            if (_detailBtn != null)
            {
                EventDelegate.Add(_detailBtn.onClick, _OnDetailButton);
            }
        }

        void _OnDetailButton()
        {
            ItemRemakeLogic.Instance().OnTriggerItemDetail(_itemGlobalIndex);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            ItemRemakeLogic.Instance().OnTriggerItem(_itemGlobalIndex);
        }

        public void Assign(ItemRemakeListItemData data)
        {
            // Nothing is drawn when the global index no longer resolves to an item. The row then
            // keeps what it showed before, and its stored index is unchanged.
            ItemInst itemInst = ItemLogic.Instance().GetItemInstByGlobalIndex(data.globalIndex);
            if (itemInst == null)
                return;

            _itemSlot.SetAtlas(UIAssets.GetItemAtlas(itemInst.itemTemplate));
            _itemSlot.SetIcon(itemInst.itemTemplate.Icon);
            _itemSlot.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemInst.itemTemplate.Quality]);
            _itemSlot.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)itemInst.itemTemplate.Quality]);
            _itemSlot.ShowBindingLock(data.isBinding);
            _itemSlot.SetLevel(itemInst.itemTemplate.GetLevelSpriteIndex());

            // Same count rule as ItemRepeatListItem: an explicit itemCount comes first, otherwise
            // stack_count shows when above one, so a stack of 3 shows "3".
            string count = data.itemCount;
            if (string.IsNullOrEmpty(data.itemCount) && itemInst.stack_count > 1)
            {
                count = string.Format("{0}", itemInst.stack_count);
            }
            _itemSlot.SetCount(count);

            _itemName.text = itemInst.itemTemplate.Name;

            _itemDesc.text = data.itemDesc;

            _itemGlobalIndex = data.globalIndex;

            // The red point is optional; when found, its visibility follows data.showRedPoint.
            if (_redPoint != null)
            {
                _redPoint.isVisible = data.showRedPoint;
            }
        }

        public override Engine.Pool.IPool Reset()
        {
            // Blanks the slot, texts and stored index before pooling; the next Assign sets the red
            // point again.
            if (_itemSlot != null) _itemSlot.DeleteItem();
            if (_itemName != null) _itemName.text = string.Empty;
            if (_itemDesc != null) _itemDesc.text = string.Empty;
            _itemGlobalIndex = 0;

            return base.Reset();
        }
    }

    /// <summary>
    /// Pooled row data; globalIndex is both the item lookup key and the list's user data.
    /// </summary>
    public class ItemRemakeListItemData : Engine.Pool.SimplePool<ItemRemakeListItemData>, IListItemDataListener
    {
        public ushort globalIndex;

        public string itemDesc;
        public string itemCount;
        public bool showRedPoint;

        public bool isBinding;

        public bool IsUserDataEqual(object userData)
        {
            // Unboxing cast: userData must be a boxed ushort, as AddItem and RemoveItemByUserData
            // pass it.
            return globalIndex == (ushort)userData;
        }

        /// <summary>
        /// Hides the pool's Reset: blanks all fields, including the red-point and binding flags,
        /// and returns this.
        /// </summary>
        public new ItemRemakeListItemData Reset()
        {
            globalIndex = 0;
            itemDesc = string.Empty;
            itemCount = string.Empty;
            showRedPoint = false;
            isBinding = false;

            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
