/*
 * Shows the equipment-advancement screen: improve level, experience text and bar, required role
 * level, and two list controls. One list holds material items and the other property rows, and
 * Awake builds both from ListItem templates. Materials are keyed in their list by the item's
 * ushort global index, so callers can add, upsert and remove them by that index; property rows are
 * keyed by propertyIndex. Each material row is an ItemRepeatListItem that fills itself from
 * ItemLogic's item instance. It reports clicks and press transitions to the IRepeatButtonListener
 * carried in its pooled ItemRepeatListItemData.
 */
using Engine.Utility;
using Game.GameLogic;
using Engine.UI;
using Data;
using UnityEngine;
using World.Item;

namespace Game.UI
{
    //装备进阶
    public class ItemImprovePage : ItemRemakeBasePage, IPropertyPageListener
    {
        UILabel _improvel;

        UILabel _improveExp;

        UIProgressBar _improveExpBar;

        UIListCtrl _propertyList;

        UIListCtrl _materialList;

        UILabel _requireRoleLevel;

        protected override void Awake()
        {
            base.Awake();

            _improvel = GetChild<UILabel>("ImproveLevel");

            _improveExp = GetChild<UILabel>("ImproveExp");
            _improveExpBar = GetChild<UIProgressBar>("ImproveExpBar");

            _requireRoleLevel = GetChild<UILabel>("ImproveRoleLevel");

            // The material list control is created only when its row template exists. Otherwise
            // _materialList stays null and every material method below returns without effect; the
            // property list follows the same rule.
            GameObject materialTemplate = GetChildObject("MaterialListPanel/ItemList/ListItem");
            if (materialTemplate != null)
            {
                _materialList = AddComponentToChild<UIListCtrl>("MaterialListPanel/ItemList");
                _materialList.SetListener(new ListCtrlListener<ItemRepeatListItem, ItemRepeatListItemData>(materialTemplate, _materialList.gameObject));
            }

            GameObject propertyTemplate = GetChildObject("PropertyListPanel/PropertyList/ListItem");
            if (propertyTemplate != null)
            {
                _propertyList = AddComponentToChild<UIListCtrl>("PropertyListPanel/PropertyList");
                _propertyList.SetListener(new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(propertyTemplate, _propertyList.gameObject));
            }
        }

        public void SetRequireLevel(string content)
        {
            if (_requireRoleLevel == null) return;

            _requireRoleLevel.text = content;
        }

        public void RemoveAllMaterial()
        {
            if (_materialList != null) _materialList.RemoveAllItem();
        }

        public void AddMaterial(ItemRepeatListItemData data)
        {
            // The global index is boxed as a ushort user data value.
            // ItemRepeatListItemData.IsUserDataEqual unboxes it as ushort, so lookups must also
            // pass a ushort.
            if (_materialList != null) _materialList.AddItem(data, data.globalIndex);
        }

        public void UpdateMaterial(ItemRepeatListItemData data)
        {
            if (_materialList == null) return;

            // Upsert: a row whose user data matches data.globalIndex is updated in place. When the
            // lookup returns -1, the data is appended as a new row instead.
            int index = _materialList.GetItemIndexByUserData(data.globalIndex);
            if (index == -1)
            {
                AddMaterial(data);
                return;
            }

            _materialList.UpdateItemAt(index, data);
        }

        public void RemoveMaterial(ushort globalIndex)
        {
            if (_materialList == null) return;

            int index = _materialList.GetItemIndexByUserData(globalIndex);
            // A global index with no matching row is ignored.
            if (index == -1) return;

            _materialList.RemoveItem(index);
        }

        public void SetImproveLevel(string content)
        {
            if (_improvel == null) return;

            _improvel.text = content;
        }

        public void SetImproveExp(string content)
        {
            if (_improveExp == null) return;

            _improveExp.text = content;
        }

        public void SetImproveExpBar(float value)
        {
            if (_improveExpBar == null) return;

            _improveExpBar.value = value;
        }

        public void RemoveAllProperty()
        {
            if (_propertyList != null)
            {
                _propertyList.RemoveAllItem();
            }
        }

        public void AddProperty(WingPropertyListItemData data)
        {
            if (_propertyList != null)
            {
                _propertyList.AddItem(data, data.propertyIndex);
            }
        }

        public override void Clear()
        {
            // The base clear empties the selected-item slots and the item list; the improve labels
            // and bar are reset after it. Material and property rows are left to RemoveAllMaterial
            // and RemoveAllProperty.
            base.Clear();

            SetImproveExp(string.Empty);
            SetImproveExpBar(0);
            SetImproveLevel(string.Empty);
            SetRequireLevel(string.Empty);
        }
    }

    /// <summary>
    /// List row for one material. It remembers the shown item's global index so press and click
    /// events can report it.
    /// </summary>
    class ItemRepeatListItem : UIListItem, IListItemListener<ItemRepeatListItemData>
    {
        UIItemSlot _itemSlot;

        UILabel _itemName;

        UILabel _itemDesc;

        ushort _itemGlobalIndex;

        IRepeatButtonListener _listener;

        protected override void Awake()
        {
            base.Awake();

            _itemSlot = AddComponentToChild<UIItemSlot>("ItemSlot");
            _itemName = GetChild<UILabel>("ItemName");
            _itemDesc = GetChild<UILabel>("ItemDesc");

            // Setting stateChangeHandle routes the button's state changes to _OnButtonState, which
            // derives press start and release from them.
            if (_button != null)
            {
                _button.stateChangeHandle = _OnButtonState;
            }
        }

        void _OnButtonState(UIButtonColor.State lastState, UIButtonColor.State state)
        {
            // Entering Pressed from any other state calls OnLongPress(false, index), and leaving
            // Pressed calls OnLongPress(true, index). Changes between two non-pressed states
            // report nothing.
            if (lastState != UIButtonColor.State.Pressed && state == UIButtonColor.State.Pressed)
            {
                if (_listener != null) _listener.OnLongPress(false, _itemGlobalIndex);
            }
            else if (lastState == UIButtonColor.State.Pressed && state != UIButtonColor.State.Pressed)
            {
                if (_listener != null) _listener.OnLongPress(true, _itemGlobalIndex);
            }
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            if (_listener != null) _listener.OnClick(_itemGlobalIndex);
        }

        public void Assign(ItemRepeatListItemData data)
        {
            // The listener is stored before the item lookup, so it is replaced even when the item
            // no longer resolves. In that case the visuals and _itemGlobalIndex keep their
            // previous values.
            _listener = data.repeatListener;

            ItemInst itemInst = ItemLogic.Instance().GetItemInstByGlobalIndex(data.globalIndex);
            if (itemInst == null)
                return;

            _itemSlot.SetAtlas(UIAssets.GetItemAtlas(itemInst.itemTemplate));
            _itemSlot.SetIcon(itemInst.itemTemplate.Icon);
            // The Quality enum value is used directly as an index into both lookup tables.
            _itemSlot.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemInst.itemTemplate.Quality]);
            _itemSlot.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)itemInst.itemTemplate.Quality]);
            _itemSlot.SetLevel(itemInst.itemTemplate.GetLevelSpriteIndex());

            // An explicit itemCount wins. Otherwise the stack size shows only for stacks above
            // one: an empty itemCount with stack_count 5 shows "5", while with stack_count 1 the
            // empty count is passed through.
            string count = data.itemCount;
            if (string.IsNullOrEmpty(data.itemCount) && itemInst.stack_count > 1)
            {
                count = string.Format("{0}", itemInst.stack_count);
            }
            _itemSlot.SetCount(count);

            _itemName.text = itemInst.itemTemplate.Name;
            _itemDesc.text = data.itemDesc;
            _itemGlobalIndex = data.globalIndex;
        }

        public override Engine.Pool.IPool Reset()
        {
            // Blanks the row before it returns to the pool, so a reused row does not show the
            // previous item.
            if (_itemSlot != null) _itemSlot.DeleteItem();
            if (_itemName != null) _itemName.text = string.Empty;
            if (_itemDesc != null) _itemDesc.text = string.Empty;
            _itemGlobalIndex = 0;

            return base.Reset();
        }
    }

    /// <summary>
    /// Pooled data for one material row; Reset prepares a reused instance and ToPool hands it back.
    /// </summary>
    public class ItemRepeatListItemData : Engine.Pool.SimplePool<ItemRepeatListItemData>, IListItemDataListener
    {
        public ushort globalIndex;

        public string itemDesc;
        public string itemCount;

        public IRepeatButtonListener repeatListener;

        public bool IsUserDataEqual(object userData)
        {
            // The cast unboxes, so userData must be a boxed ushort; a boxed int would throw
            // InvalidCastException.
            return globalIndex == (ushort)userData;
        }

        /// <summary>
        /// Hides the pool's Reset with a version that blanks every field and returns the same
        /// instance for chaining.
        /// </summary>
        public new ItemRepeatListItemData Reset()
        {
            globalIndex = 0;
            itemDesc = string.Empty;
            itemCount = string.Empty;
            repeatListener = null;

            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
