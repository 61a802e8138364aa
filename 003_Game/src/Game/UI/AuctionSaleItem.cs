/*
 * Draws one auction row: an item icon from its template ID, the template's name, and the unit
 * price, total price and count strings from AuctionSaleItemData. The list control calls Assign
 * when it binds data to a row view.
 */
using UnityEngine;
using Data;
using Engine.Pool;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class AuctionSaleItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<AuctionSaleItemData>
    {
        private UIItemSlot _itemSlot = null;
        private UILabel _itemName = null;
        private UILabel _unitPrice = null;
        private UILabel _totalPrice = null;
        private UILabel _itemCount = null;

        protected override void Awake()
        {
            base.Awake();
            _itemSlot = AddComponentToChild<UIItemSlot>("ItemSlot", true);
            _itemName = GetChild<UILabel>("ItemName", true);
            _unitPrice = GetChild<UILabel>("UnitPrice", true);
            _totalPrice = GetChild<UILabel>("TotalPrice", true);
            _itemCount = GetChild<UILabel>("ItemCount", true);
        }

        #region IListItemListener;

        /// <summary>
        /// Looks up the item template first. If none is found, the method returns before any field
        /// is written, so the row keeps whatever it showed before.
        /// </summary>
        public void Assign(AuctionSaleItemData data)
        {
            ItemTemplate template = ItemTemplateData.Instance().GetItemTemplate(data.itemTemplateID, true);

            if(null == template)
            {
                return;
            }

            // UIItemSlot;
            UIAssets.UpdateItemIcon(_itemSlot, data.itemTemplateID);

            // Name;
            if (_itemName != null)
            {
                _itemName.text = template.Name;
            }

            // The prices and the count are strings already formatted by the caller and are shown
            // unchanged.
            if(_unitPrice != null)
            {
                _unitPrice.text = data.unitPrice;
            }

            if(_totalPrice != null)
            {
                _totalPrice.text = data.totalPrice;
            }

            if(_itemCount != null)
            {
                _itemCount.text = data.itemCount;
            }
        }

        #endregion;

        #region  IPool;

        /// <summary>
        /// Pool reset. It only defers to the base list item.
        /// </summary>
        public override IPool Reset()
        {
            return base.Reset();
        }

        #endregion;
    }
}
