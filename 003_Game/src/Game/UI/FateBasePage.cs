/*
 * A base page that shows a list of fates as FateListItem rows keyed by
 * FateListItemData.globalIndex. Awake builds the list from ItemListPanel/ItemList only when its
 * template child is present; FateBagPage and FateComposePage run this Awake first and then add
 * their own widgets. Clear empties the list after the base page clear. Clicking a row sends that
 * row's index to FateLogic through FateListItem.
 */
using UnityEngine;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class FateBasePage : UIPage
    {
        /// <summary>
        /// The listener is kept as a field, but nothing else in this page reads it after Awake.
        /// </summary>
        ListCtrlListener<FateListItem, FateListItemData> lc_listener;
        UIListCtrl item_list;

        protected override void Awake()
        {
            base.Awake();

            GameObject listItemObj = GetChildObject("ItemListPanel/ItemList/ListItem", false);
            if (listItemObj != null)
            {
                item_list = AddComponentToChild<UIListCtrl>("ItemListPanel/ItemList");
                lc_listener = new ListCtrlListener<FateListItem, FateListItemData>(listItemObj, item_list.gameObject);
                item_list.SetListener(lc_listener);
            }
        }

        public void RemoveAllFate()
        {
            if (item_list != null)
                item_list.RemoveAllItem();
        }

        public void AddFateItem(FateListItemData itemData)
        {
            if (item_list != null)
                item_list.AddItem(itemData, itemData.globalIndex);
        }

        /// <summary>
        /// The argument is matched against the row key, which is the globalIndex given to
        /// AddFateItem.
        /// </summary>
        public void RemoveFateItem(ushort instanceID)
        {
            if (item_list != null)
                item_list.RemoveItemByUserData(instanceID);
        }

        public void UpdateFateItem(FateListItemData itemData)
        {
            if (item_list != null)
            {
                // An existing row with this globalIndex is overwritten in place; -1 means none was
                // found, so the item is appended instead.
                int index = item_list.GetItemIndexByUserData(itemData.globalIndex, true);
                if (index == -1)
                {
                    AddFateItem(itemData);
                }
                else
                {
                    item_list.UpdateItemAt(index, itemData);
                }
            }
        }

        /// <summary>
        /// Takes a row position in the list, not a globalIndex.
        /// </summary>
        public void SetSelectFate(int index)
        {
            if (item_list != null)
                item_list.SetSelItem(index);
        }
       
        /// <summary>
        /// Runs the base clear, then removes every fate row; FateComposePage builds on this in its
        /// own Clear.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            RemoveAllFate();
        }
    }

    /// <summary>
    /// One fate row: an item slot whose count shows the level, plus name and property labels;
    /// clicks report the fate's index.
    /// </summary>
    class FateListItem : UIListItem, IListItemListener<FateListItemData>
    {
        UIItemSlot fate_icon;
		UILabel fate_name;
        UILabel fate_property;
        ushort instID;

        protected override void Awake()
        {
            base.Awake();

            fate_icon = AddComponentToChild<UIItemSlot>("FateIcon");
            fate_name = GetChild<UILabel>("FateName");
            fate_property = GetChild<UILabel>("FateProperty");
        }

        public void Assign(FateListItemData itemData)
        {
            instID = itemData.globalIndex;
            // The slot's count area shows the level string rather than a quantity.
            fate_icon.SetCount(itemData.fateLevel);
            // Icon and quality are set only when a template is present, because both are read from
            // it.
            if (itemData.fateTemplate != null)
            {
                fate_icon.SetIcon(itemData.fateTemplate.Icon);
                fate_icon.SetQuality(Data.GlobalStringData.ITEM_QUALITY_SPRITE[itemData.fateTemplate.Quality]);
            }
            fate_name.text = itemData.fateName;
            fate_property.text = itemData.fateProperty;
        }

        /// <summary>
        /// Calls the base handler first, then reports the index stored by the last Assign.
        /// </summary>
        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            GameLogic.FateLogic.Instance().OnTriggerFateItem(instID);
        }
    }
}
