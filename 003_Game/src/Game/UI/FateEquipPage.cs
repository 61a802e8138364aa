/*
 * Builds the fate equipment page: five FateEquipItem rows, each tagged with its row number, and a
 * list of property text rows. Calls from the logic name a row and a fate position, and the page
 * passes them on to the matching FateEquipItem. Property rows come from pooled
 * FatePropertyListItemData keyed by propertyIndex. Clear empties the property list after the base
 * reset.
 */
using Engine.Pool;
using Engine.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI
{
    public class FateEquipPage : FateBasePage
    {
        UIListCtrl _upFateListCtrl = null;
        List<FateEquipItem> _fateEquipList = null;

        public FateEquipPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            // The property list is only created when the template exists; otherwise
            // _upFateListCtrl stays null and the property methods do nothing.
            GameObject listItemTemplate = GetChildObject("PropertyListPanel/PropertyList/ListItem");
            if(listItemTemplate != null)
            {
                _upFateListCtrl = AddComponentToChild<UIListCtrl>("PropertyListPanel/PropertyList");

                ListCtrlListener<FatePropertyListItem, FatePropertyListItemData> listener =
                    new ListCtrlListener<FatePropertyListItem, FatePropertyListItemData>(listItemTemplate, _upFateListCtrl.gameObject);
                _upFateListCtrl.SetListener(listener);
            }
            _fateEquipList = new List<FateEquipItem>();
            for(int i = 0;i < 5; i++)
            {
                FateEquipItem fateEquip = AddComponentToChild<FateEquipItem>("FateEquipItem" + (i + 1));
                if(fateEquip != null)
                {
                    // The UInt16 type matters because FateEquipItem unboxes this value with a
                    // (ushort) cast when an icon is clicked.
                    fateEquip.SetUserData((UInt16)i);
                    _fateEquipList.Add(fateEquip);
                }
            }
        }

        FateEquipItem GetFateEquipItem(int idx)
        {
            // Returns null at or past the number of rows found, so ShowFateLine and SetFateInfo
            // ignore unknown slot indices.
            if(idx >= _fateEquipList.Count)
            {
                return null;
            }
            return _fateEquipList[idx];
        }

        public void ShowFateLine(int slotIndex, int fateIndex, bool active)
        {
            FateEquipItem equipItem = GetFateEquipItem(slotIndex);
            if(equipItem == null)
            {
                return;
            }
            equipItem.ShowFateLine(fateIndex, active);
        }

        public void SetFateInfo(int slotIndex, int fateIndex, bool open, string icon, string quality)
        {
            FateEquipItem equipItem = GetFateEquipItem(slotIndex);
            if(equipItem == null)
            {
                return;
            }
            equipItem.SetFateInfo(fateIndex, open, icon, quality);
        }

        public void RemoveAllProperty()
        {
            if(_upFateListCtrl != null)
            {
                _upFateListCtrl.RemoveAllItem();
            }
        }

        public void AddFateProperty(FatePropertyListItemData data)
        {
            if(_upFateListCtrl != null)
            {
                // propertyIndex is the row's key, and IsUserDataEqual compares lookups against it.
                _upFateListCtrl.AddItem(data, data.propertyIndex, false);
            }
        }

        public override void Clear()
        {
            base.Clear();
            RemoveAllProperty();
        }
    }

    /// <summary>
    /// List row that shows one property string; Assign copies propertyInfo into the PropertyInfo
    /// label.
    /// </summary>
    class FatePropertyListItem : UIListItem, IListItemListener<FatePropertyListItemData>
    {
        UILabel _fateLabel = null;

        public FatePropertyListItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _fateLabel = GetChild<UILabel>("PropertyInfo");
        }

        public void Assign(FatePropertyListItemData data)
        {
            _fateLabel.text = data.propertyInfo;
        }
    }

    /// <summary>
    /// Pooled data for one property row: Reset clears it for reuse and ToPool returns it to
    /// SimplePool.
    /// </summary>
    public class FatePropertyListItemData : SimplePool<FatePropertyListItemData>, IListItemDataListener
    {
        public UInt16 propertyIndex = 0;

        public string propertyInfo;

        public FatePropertyListItemData()
        {

        }

        public bool IsUserDataEqual(object data)
        {
            // The key is unboxed as UInt16, so a lookup with a boxed int, even one of equal value,
            // throws InvalidCastException.
            return propertyIndex == (UInt16)data;
        }

        /// <summary>
        /// Returns this so a reused instance can be reset and filled in one expression.
        /// </summary>
        public FatePropertyListItemData Reset()
        {
            propertyIndex = 0;
            propertyInfo = string.Empty;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
