/*
 * Base page for item composition, shared by the four tabs of ItemComposeDialog. It holds a list of
 * composable products, up to three ingredient slots ("OpItem1"–"OpItem3"), a result slot and
 * labels for cost, success rate and consumed items. Clicks on ingredients, the result and the
 * remake button go to ItemComposeLogic, which then pushes display data back through the public
 * setters. Success-rate widgets show only when GameConfig.GOV_REVIEW is false and SystemParamLogic
 * has a success rate. Clear empties the product list and resets every slot and label through
 * ClearSelectContent.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.UI;

using Data;
using Game.GameLogic;

namespace Game.UI
{
    public class ItemComposeBasePage : UIPage
    {
        UIListCtrl mItemList;
        /// <summary>
        /// Ingredient slots in on-screen order. A slot's position in this list is the index handed
        /// to ItemComposeLogic and accepted by SetOpItemInfo and LockOpItem.
        /// </summary>
        List<BagItemSlot> mOpItemList;
        UIItemSlot mResultItem;
        UILabel mConsumeMoney;
        UILabel mSuccessRate;
        UILabel mSuccessText;
        UIButton mRemakeButton;
        UILabel mConsumeItem;

        protected override void Awake()
        {
            base.Awake();

            GameObject listItemGo = GetChildObject("ItemListPanel/ItemList/ListItem", false);
            if (listItemGo != null)
            {
                mItemList = this.AddComponentToChild<UIListCtrl>("ItemListPanel/ItemList", true);
                mItemList.SetListener(new ListCtrlListener<ItemComposeListItem, ItemComposeListItemData>(listItemGo, mItemList.gameObject));
            }

            mRemakeButton = this.GetChild<UIButton>("Remake", false);

            mConsumeItem = this.GetChild<UILabel>("ConsumeItem", true);

            mOpItemList = new List<BagItemSlot>();
            // Looks for OpItem1, OpItem2 and OpItem3 and stops at the first one missing. For
            // example, if only OpItem1 and OpItem2 exist, the list holds two slots and index 2 is
            // never used.
            for (int i = 0; i < 3; ++i)
            {
                BagItemSlot opItem = this.AddComponentToChild<BagItemSlot>("OpItem" + (i+1), false);
                if (opItem == null)
                    break;

                EventDelegate.Add(opItem.onClick, new EventDelegate.Callback(OnClickOItem));
                mOpItemList.Add(opItem);
            }

            mResultItem = this.AddComponentToChild<UIItemSlot>("ResultItem", false);

            mConsumeMoney = this.GetChild<UILabel>("ConsumeMoney", false);
            mSuccessRate = this.GetChild<UILabel>("SuccessRate", false);
            mSuccessText = this.GetChild<UILabel>("Success", false);

            if (mResultItem != null)
            {
                EventDelegate.Add(mResultItem.onClick, new EventDelegate.Callback(OnClickResultItem));
            }

            if (mRemakeButton != null)
            {
                EventDelegate.Add(mRemakeButton.onClick, new EventDelegate.Callback(OnRemake));
            }

            // Same gate as the gem compose page: success rate and its caption are visible only
            // when the flag is off and a success rate is available.
            bool displayOp = !GameConfig.GOV_REVIEW && SystemParamLogic.Instance().HasSuccessRate();
            ShowSuccessContent(displayOp);
        }

        void ShowSuccessContent(bool bShow)
        {
            if (mSuccessRate != null)
            {
                mSuccessRate.isVisible = bShow;
            }

            if (mSuccessText != null)
            {
                mSuccessText.isVisible = bShow;
            }
        }

        void OnClickOItem()
        {
            // Finds which ingredient slot was clicked through UIItemSlot.current. Anything that is
            // not a BagItemSlot in mOpItemList is ignored.
            BagItemSlot itemSlot = UIItemSlot.current as BagItemSlot;
            if (itemSlot == null)
                return;

            int index = mOpItemList.IndexOf(itemSlot);
            if (index == -1)
                return;

            ItemComposeLogic.Instance().OnTriggerOpItem(index);
        }

        void OnClickResultItem()
        {
            ItemComposeLogic.Instance().OnTriggerResultItem();
        }

        public void SetConsumeMoney(string strMoney)
        {
            if (mConsumeMoney != null)
            {
                mConsumeMoney.text = strMoney;
            }
        }

        public void SetSuccessRate(string success)
        {
            if (mSuccessRate != null)
            {
                mSuccessRate.text = success;
            }
        }

        #region UIItemList
        public void RemoveAllItem()
        {
            if (mItemList != null)
            {
                mItemList.RemoveAllItem();
            }
        }

        public void AddItem(ItemComposeListItemData data)
        {
            if (mItemList != null)
            {
                // The row's user data is the product's item template ID, and UpdateItem(data)
                // searches by that same value.
                mItemList.AddItem(data, data.itemTemplateID, false);
            }
        }

        /// <summary>
        /// Updates by list position and does no bounds or lookup check here, unlike the overload
        /// below, which finds the row by template ID.
        /// </summary>
        public void UpdateItem(int index, ItemComposeListItemData data)
        {
            if (mItemList != null)
            {
                mItemList.UpdateItemAt(index, data);
            }
        }

        public void UpdateItem(ItemComposeListItemData data)
        {
            if (mItemList != null)
            {
                // Skips the update when no row carries this template ID, so an unknown product is
                // never added here.
                int index = mItemList.GetItemIndexByUserData(data.itemTemplateID, false);
                if (index != -1)
                {
                    mItemList.UpdateItemAt(index, data);
                }
            }
        }

        public void RemoveItemAt(int index)
        {
            if (mItemList != null)
            {
                mItemList.RemoveItem(index);
            }
        }

        public void RemoveItemByUserData(ushort productID)
        {
            if (mItemList != null)
            {
                // Looks up the row by the product ID passed in, with the flag set to true. AddItem
                // stores the template ID as user data, so matching goes through the row data's
                // IsUserDataEqual.
                mItemList.RemoveItemByUserData(productID, true);
            }
        }

        public void SetSelItem(int index)
        {
            if (mItemList != null)
            {
                mItemList.SetSelItem(index);
            }
        }
        #endregion

        public override void Clear()
        {
            base.Clear();

                RemoveAllItem();
                ClearSelectContent();
        }

        /// <summary>
        /// Virtual, so a derived page can extend the reset. It closes and empties every ingredient
        /// slot, empties the result slot and blanks the money, success-rate and consumed-item
        /// labels.
        /// </summary>
        public virtual void ClearSelectContent()
        {
            foreach (BagItemSlot curSlot in mOpItemList)
            {
                curSlot.DeleteItem();
                curSlot.SetOpen(false);
            }

            if (mResultItem != null)
            {
                mResultItem.DeleteItem();
            }

            SetConsumeMoney(string.Empty);
            SetSuccessRate(string.Empty);
            SetConsumeItem(string.Empty);
        }

        public void SetConsumeItem(string consume)
        {
            if (mConsumeItem != null)
            {
                mConsumeItem.text = consume;
            }
        }

        void OnRemake()
        {
            ItemComposeLogic.Instance().OnTriggerRemake();
        }

        #region OpItemSlot

        /// <summary>
        /// Opens the slot before filling it, so the same slot can later be closed again by
        /// LockOpItem. An index past the last slot is ignored.
        /// </summary>
        public void SetOpItemInfo(int index, string icon, string count, string quality, string levelQualityfx, ushort level)
        {
            BagItemSlot itemSlot = GetOpItem(index);
            if (itemSlot == null)
                return;

            itemSlot.SetOpen(true);
            itemSlot.SetIcon(icon);
            itemSlot.SetCount(count);
            itemSlot.SetQuality(quality);
            itemSlot.SetQualityFX(levelQualityfx);
            itemSlot.SetLevel(level);
        }

        public void LockOpItem(int index)
        {
            BagItemSlot itemSlot = GetOpItem(index);
            if (itemSlot == null)
                return;

            itemSlot.DeleteItem();
            itemSlot.SetOpen(false);
        }

        /// <summary>
        /// Only the upper bound is checked. With three slots, indexes 0–2 return a slot and index 3
        /// or higher returns null.
        /// </summary>
        BagItemSlot GetOpItem(int index)
        {
            if (index >= mOpItemList.Count)
                return null;

            return mOpItemList[index];
        }

        #endregion

        #region Result

        /// <summary>
        /// Unlike the ingredient slots, the result slot has no open/closed state; it is only filled
        /// here and emptied in ClearSelectContent.
        /// </summary>
        public void SetResultItemInfo(string icon, string count, string quality, string levelQualityfx, ushort level)
        {
            if (mResultItem != null)
            {
                mResultItem.SetIcon(icon);
                mResultItem.SetCount(count);
                mResultItem.SetQuality(quality);
                mResultItem.SetQualityFX(levelQualityfx);
                mResultItem.SetLevel(level);
            }
        }

        #endregion
    }
}
