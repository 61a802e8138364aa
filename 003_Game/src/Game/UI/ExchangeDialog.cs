/*
 * A dialog holding a list of exchange entries, one row per exchange type. Awake binds the
 * ExchangeTypePanel/Grid list to ExchangeItem rows built from its ListItem template. Entries are
 * keyed by exchangeType, so an update can refresh the matching row or append a new one. Every
 * method does nothing if the grid was not found.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;

namespace Game.UI
{
    public class ExchangeDialog : Dialog
    {
        UIListCtrl exchangeList;

        protected override void Awake()
        {
            base.Awake();
            exchangeList = AddComponentToChild<UIListCtrl>("ExchangeTypePanel/Grid");

            GameObject listItemObj = GetChildObject("ExchangeTypePanel/Grid/ListItem");

            if (exchangeList != null)
            {
                exchangeList.SetListener(new ListCtrlListener<ExchangeItem, ExchangeItemData>(listItemObj, exchangeList.gameObject));
            }
        }

        public void AddExchangeItem(ExchangeItemData exchangeItemData)
        {
            if (this.exchangeList != null)
            {
                this.exchangeList.AddItem(exchangeItemData, exchangeItemData.exchangeType);
            }
        }

        /// <summary>
        /// Looks up the row whose key equals exchangeType; -1 means there is none and the entry is
        /// appended, so repeated calls for one type refresh a single row instead of adding
        /// duplicates.
        /// </summary>
        public void UpdateExchangeItem(ExchangeItemData exchangeData)
        {
            if (this.exchangeList != null)
            {
                int index = this.exchangeList.GetItemIndexByUserData(exchangeData.exchangeType, true);
                if (index != -1)
                {
                    this.exchangeList.UpdateItemAt(index, exchangeData);
                }
                else
                {
                    this.AddExchangeItem(exchangeData);
                }
            }
        }

        /// <summary>
        /// Takes a row position, not an exchange type.
        /// </summary>
        public void RemoveExchangeItem(int index)
        {
            if (this.exchangeList != null)
            {
                this.exchangeList.RemoveItem(index);
            }
        }

        public void RemoveAllExchangeItem()
        {
            if (this.exchangeList != null)
            {
                this.exchangeList.RemoveAllItem();
            }
        }
    }
}
