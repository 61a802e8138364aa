/*
 * Lists auction sale entries in a list control. Each row is an AuctionSaleItem bound to an
 * AuctionSaleItemData, and the row's auctionID is stored as its user data. Items are added,
 * updated or removed by that ID, and selecting a row sends the ID to AuctionLogic. A no-item
 * background can be toggled by callers, and Awake starts with it shown.
 */
using UnityEngine;

using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class AuctionBasePage : UIComponent
    {
        /// <summary>
        /// Creates the row views from the ListItem template object for the list control.
        /// </summary>
        private ListCtrlListener<AuctionSaleItem, AuctionSaleItemData> _saleItemListener = null;
        private UIListCtrl _saleItemList = null;

        private UISprite _noItemBackground = null;

        protected override void Awake()
        {
            base.Awake();

            // The list is created first because the listener needs the list's gameObject.
            _saleItemList = AddComponentToChild<UIListCtrl>("SaleItemListPanel/ItemList", true);

            GameObject item = GetChildObject("SaleItemListPanel/ItemList/ListItem", true);

            _saleItemListener = new ListCtrlListener<AuctionSaleItem, AuctionSaleItemData>(item, _saleItemList.gameObject);
            _saleItemList.SetListener(_saleItemListener);

            if (_saleItemList != null)
            {
                // onChange on the list reports a selection, which is handled by OnTriggerSaleItem.
                EventDelegate.Add(_saleItemList.onChange, OnTriggerSaleItem);
            }

            _noItemBackground = GetChild<UISprite>("NoItemBackground", true);

            ShowNoItemBackground(true);
        }
        
        /// <summary>
        /// Reads the selected row's user data. It returns when nothing is selected, and otherwise
        /// casts the data to the auction ID string set by AddSaleItem.
        /// </summary>
        private void OnTriggerSaleItem()
        {
            object userData = _saleItemList.GetSelItemUserData();
            if(null == userData)
            {
                return;
            }

            string auctionID = (string)userData;

            AuctionLogic.Instance().OnTriggerSaleItem(auctionID);
        }

        public void ShowSaleItem(bool visible)
        {
            if(_saleItemList != null)
            {
                _saleItemList.visible = visible;
            }
        }

        public void ShowNoItemBackground(bool visible)
        {
            if (_noItemBackground != null)
            {
                _noItemBackground.isVisible = visible;
            }
        }

        public void RemoveAllSaleItem()
        {
            if (_saleItemList != null)
            {
                _saleItemList.RemoveAllItem();
            }
        }

        /// <summary>
        /// Uses saleItem.auctionID as the row's user data, which is what the lookups and removals
        /// below match against.
        /// </summary>
        public void AddSaleItem(AuctionSaleItemData saleItem)
        {
            if (_saleItemList != null)
            {
                _saleItemList.AddItem(saleItem, saleItem.auctionID);
            }
        }

        public void RemoveSaleItem(object auctionID)
        {
            if(_saleItemList != null)
            {
                _saleItemList.RemoveItemByUserData(auctionID);
            }
        }

        /// <summary>
        /// Adds the entry or updates it in place: the row is located by auctionID, a missing row
        /// (-1) leads to an add, and an existing one is overwritten at its index.
        /// </summary>
        public void UpdateSaleItem(AuctionSaleItemData saleItem)
        {
            if (_saleItemList != null)
            {
                int index = _saleItemList.GetItemIndexByUserData(saleItem.auctionID);
                if (index == -1)
                {
                    AddSaleItem(saleItem);
                }
                else
                {
                    _saleItemList.UpdateItemAt(index, saleItem);
                }
            }
        }

        /// <summary>
        /// Virtual, so a page can extend the reset. The base version removes all rows.
        /// </summary>
        public virtual void Clear()
        {
            RemoveAllSaleItem();
        }
    };
};
