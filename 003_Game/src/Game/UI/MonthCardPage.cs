/*
 * Page holding the month-card list. Awake builds a UIListCtrl on the GiftBasePanel grid, using the
 * ListItem child as the row template. Callers then add, replace or clear rows by passing
 * MonthCardItemDate records keyed by typeID.
 */
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class MonthCardPage : UIPage
    {
        UIListCtrl mListCtrl;

        public MonthCardPage()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mListCtrl = AddComponentToChild<UIListCtrl>("GiftBasePanel/Grid", true);

            GameObject item = GetChildObject("GiftBasePanel/Grid/ListItem", true);
            if (mListCtrl != null)
            {
                // The listener pairs the row component MonthCardItem with its data type, so every
                // added row is filled through MonthCardItem.Assign.
                mListCtrl.SetListener(new ListCtrlListener<MonthCardItem, MonthCardItemDate>(item, mListCtrl.gameObject));
            }
        }

        public void AddMonthCardItem(MonthCardItemDate data)
        {
            if (mListCtrl != null)
            {
                mListCtrl.AddItem(data, data.typeID, false);
            }
        }

        public void RemoveAllItem()
        {
            if (mListCtrl != null)
            {
                mListCtrl.RemoveAllItem();
            }
        }

        public void UpdateMonthCardItem(MonthCardItemDate data)
        {
            // Update-or-insert. -1 means no row carries this typeID yet, so a new row is added;
            // otherwise the existing row is refilled in place.
            int index = mListCtrl.GetItemIndexByUserData(data.typeID, true);
            if (index == -1)
            {
                mListCtrl.AddItem(data, data.typeID, false);
            }
            else
            {
                mListCtrl.UpdateItemAt(index, data);
            }
        }
    }
}
