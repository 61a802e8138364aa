/*
 * Shared base for gem pages. It adds a scrollable gem list and a source button on top of
 * ItemRemakeBasePage. Awake builds the list only when a "ListItem" template child exists, and
 * wires the button to open the item-source view for the gem source item. Callers then fill and
 * edit the list through AddGem, UpdateGem and RemoveGemByUserData. Every row is keyed by the
 * item's globalIndex, and each list method does nothing when the list was not built.
 */
using UnityEngine;

using Engine;
using Engine.UI;

using Data;
using Game.GameLogic;

namespace Game.UI
{
    public class GemBasePage : ItemRemakeBasePage
    {
        UIListCtrl mGemList;
        UIButton mGemSourceButton;

        protected override void Awake()
        {
            base.Awake();

            // The template row is looked up first: without it no UIListCtrl is added, mGemList
            // stays null, and every list method below becomes a no-op.
            GameObject listItemGo = GetChildObject("GemListPanel/ItemList/ListItem", false);
            if (listItemGo != null)
            {
                mGemList = this.AddComponentToChild<UIListCtrl>("GemListPanel/ItemList", true);
                mGemList.SetListener(new ListCtrlListener<ItemRemakeListItem, ItemRemakeListItemData>(listItemGo, mGemList.gameObject));
            }

            mGemSourceButton = this.GetChild<UIButton>("GemSourceButton", false);
            if (mGemSourceButton != null)
            {
                EventDelegate.Add(mGemSourceButton.onClick, OnTriggerSource);
            }
        }

        void OnTriggerSource()
        {
            GameLogic.ItemSourceLogic.Instance().ShowItemSource(GlobalValueData.GEM_SOURCE_ITEM);
        }

        #region GemItemList

        public void RemoveAllGem()
        {
            if (mGemList != null)
            {
                mGemList.RemoveAllItem();
            }
        }

        public void AddGem(ItemRemakeListItemData data)
        {
            if (mGemList != null)
            {
                // The row's user data is its globalIndex. UpdateGem and RemoveGemByUserData later
                // find rows by this same value.
                mGemList.AddItem(data, data.globalIndex, false);
            }
        }

        public void UpdateGem(ItemRemakeListItemData data)
        {
            if (mGemList != null)
            {
                // An index of -1 means no row holds this globalIndex, so nothing is updated and no
                // row is added.
                int index = mGemList.GetItemIndexByUserData(data.globalIndex, true);
                if (index != -1)
                {
                    mGemList.UpdateItemAt(index, data);
                }
            }
        }

        public void RemoveGemByUserData(ushort global)
        {
            if (mGemList != null)
            {
                mGemList.RemoveItemByUserData(global, true);
            }
        }
        #endregion

        /// <summary>
        /// Runs the base reset first, then empties the gem list.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            RemoveAllGem();
        }
    }
}
