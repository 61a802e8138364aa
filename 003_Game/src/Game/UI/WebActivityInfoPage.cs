/*
 * Gift list page of a web activity. On top of the base page's labels, Awake builds a UIListCtrl
 * whose WebActivityInfoItem rows come from the ListItem template. Callers add, update or clear
 * rows keyed by conditionIndex.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class WebActivityInfoPage : WebActivityBasePage
    {
        UIListCtrl mListCtrl;

        public WebActivityInfoPage()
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
                mListCtrl.SetListener(new ListCtrlListener<WebActivityInfoItem, WebActivityInfoItemData>(item, mListCtrl.gameObject));
            }
        }

        public void AddGiftItem(WebActivityInfoItemData data)
        {
            if (mListCtrl != null)
            {
                mListCtrl.AddItem(data, data.conditionIndex, false);
            }
        }

        public void RemoveAllGiftItem()
        {
            if (mListCtrl != null)
            {
                mListCtrl.RemoveAllItem();
            }
        }

        public void UpdateGiftItem(WebActivityInfoItemData data)
        {
            // Update-or-insert. If no row has this conditionIndex, the index is negative and a new
            // row is added; otherwise that row is refilled.
            int oldIdx = mListCtrl.GetItemIndexByUserData(data.conditionIndex, false);
            if (oldIdx < 0)
            {
                AddGiftItem(data);
            }
            else
            {
                if (mListCtrl != null)
                {
                    mListCtrl.UpdateItemAt(oldIdx, data);
                }
            }
        }

        public override void Clear()
        {
            // The base page blanks the shared labels first, then every gift row is dropped.
            base.Clear();

            RemoveAllGiftItem();
        }
    }
}
