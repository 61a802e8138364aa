/*
 * Extends the fate list page with a second list, the fate bag grid, whose FateBagListItem rows are
 * keyed by globalIndex. Awake creates the grid only when its template child exists; otherwise
 * itemListCtrl stays null and every method here does nothing. Rows can be added, refreshed or
 * removed by key, or overwritten by row position.
 */
using UnityEngine;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class FateBagPage : FateBasePage
    {
        UIListCtrl itemListCtrl;

        protected override void Awake()
        {
            // Builds the inherited fate list before the bag grid is set up.
            base.Awake();

            GameObject listItemObj = GetChildObject("FateBagListPanel/ItemList/ListItem");
            if (listItemObj != null)
            {
                itemListCtrl = AddComponentToChild<UIListCtrl>("FateBagListPanel/ItemList");
                ListCtrlListener<FateBagListItem, FateBagListItemData> listener = new ListCtrlListener<FateBagListItem, FateBagListItemData>(listItemObj, itemListCtrl.gameObject);
                itemListCtrl.SetListener(listener);
            }
        }

        public void RemoveAllFateBag()
        {
            if (itemListCtrl != null)
                itemListCtrl.RemoveAllItem();
        }

        /// <summary>
        /// Overwrites the row at a list position, not the row with a given key.
        /// </summary>
        public void UpdateFateBagAt(int index, FateBagListItemData itemData)
        {
            if (itemListCtrl != null)
                itemListCtrl.UpdateItemAt(index, itemData);
        }

        public void UpdateFateBagItem(FateBagListItemData itemData)
        {
            if (itemListCtrl != null)
            {
                // Looks the row up by globalIndex, the key it was added with.
                int index = itemListCtrl.GetItemIndexByUserData(itemData.globalIndex, false);
                // -1 means no row carries this key yet, so the slot is appended with globalIndex
                // as its key.
                if (index == -1)
                {
                    itemListCtrl.AddItem(itemData, itemData.globalIndex);
                }
                else
                {
                    itemListCtrl.UpdateItemAt(index, itemData);
                }
            }
        }

        public void AddFateBag(FateBagListItemData itemData)
        {
            if (itemListCtrl != null)
                itemListCtrl.AddItem(itemData, itemData.globalIndex);
        }

        /// <summary>
        /// Removes by key, matching the globalIndex used when the row was added.
        /// </summary>
        public void RemoveFateBag(ushort globalIndex)
        {
            if (itemListCtrl != null)
                itemListCtrl.RemoveItemByUserData(globalIndex);
        }
    }
}
