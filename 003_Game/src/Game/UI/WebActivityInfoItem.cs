/*
 * One reward row of the web activity gift list. Awake finds labels and two buttons, hooks their
 * clicks, and attaches a UIItemSlot to each of RewardItem1 to RewardItem4. Assign remembers the
 * row's conditionIndex, fills the labels, chooses between the pay button and the gain button, and
 * copies the four reward entries into the slots by position. Button clicks send the remembered
 * conditionIndex to WebActivityLogic. Slot clicks open item details for the slot's stored template
 * ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class WebActivityInfoItem : UIListItem, IListItemListener<WebActivityInfoItemData>
    {
        // GiftBasePanel界面，单个礼包条目
        UILabel mConditionLabel;
        UILabel mPayLabel;
        UILabel mGainGiftCountLabel;
        UILabel mButtonText;
        UILabel mPayButtonText;
        List<UIItemSlot> mRewardItemSlotList;
        UIButton mPayButton;
        UIButton mGainBtn;
        /// <summary>
        /// Set in Assign and used by both button requests to identify this row's condition. It
        /// stays 0 until the first Assign.
        /// </summary>
        int mConditionIndex;


        public WebActivityInfoItem()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            mConditionLabel = GetChild<UILabel>("Info");
            mPayLabel = GetChild<UILabel>("PayValue");
            mGainBtn = GetChild<UIButton>("GainButton");
            mButtonText = GetChild<UILabel>("GainButtonTitle");
            mPayButton = GetChild<UIButton>("PayButton");
            mPayButtonText = GetChild<UILabel>("PayButton/Label");
            mGainGiftCountLabel = GetChild<UILabel>("CanGainGiftCount");

            if (mPayButton != null)
            {
                EventDelegate.Add(mPayButton.onClick, OnClickOpenSystemBtn);
            }

            if (mGainBtn != null)
            {
                EventDelegate.Add(mGainBtn.onClick, OnClickGainButton);
            }

            mRewardItemSlotList = new List<UIItemSlot>();

            for (int i = 0; i < WebActivityInfoItemData.MAX_REWARD_ITEM_COUNT; i++)
            {
                var slot = AddComponentToChild<UIItemSlot>("RewardItem" + (i + 1));
                if (slot != null)
                {
                    EventDelegate.Add(slot.onClick, OnClickReward);
                }
                // The slot is added even when null, so list position i always matches child
                // RewardItem(i+1) and data entry allRewardItemInfo[i].
                mRewardItemSlotList.Add(slot);
            }
        }

        private void OnClickGainButton()
        {
            WebActivityLogic.Instance().RequestGainGiftButton(mConditionIndex);
        }

        private void OnClickOpenSystemBtn()
        {
            WebActivityLogic.Instance().OnTriggerOpenSystemBtn(mConditionIndex);
        }

        private void SetPayButtonTitle(string title)
        {
            if (mPayButtonText != null)
            {
                mPayButtonText.text = title;
            }
        }

        private void OnClickReward()
        {
            UIItemSlot slot = UIItemSlot.current;
            // A slot not found in this row's list yields -1 and is ignored. A slot with no user
            // data is ignored as well.
            int index = mRewardItemSlotList.IndexOf(slot);
            if (index == -1)
            {
                return;
            }

            object templateObj = slot.GetUserData();
            if (templateObj == null)
            {
                return;
            }

            // The cast needs a boxed uint, which Assign stores from itemTemplateID.
            ItemDetailLogic.Instance().ShowItemDetail((uint)slot.GetUserData(), 0);
        }

        public void Assign(WebActivityInfoItemData data)
        {
            mConditionIndex = data.conditionIndex;
            SetCondition(data.condition);
            SetProgress(data.progress);
            // When the maximum reward has been gained, the gain button's isEnabled is set to false
            // rather than hiding it.
            DisableGainBtn(data.hasGainMaxReward);
            SetButtonName(data.buttonTitle);
            // If canGainGift and hasGainMaxReward are both false, the pay button is shown and the
            // gain button and its title are hidden. If either flag is true, the gain button shows
            // instead. For example, with hasGainMaxReward true the gain button is visible but not
            // enabled.
            DisableButton(!(data.canGainGift) && !(data.hasGainMaxReward));
            this.SetPayButtonTitle(data.payButtonText);
            SetCanGainCount(data.canGainGiftCount);


            // All four slots are overwritten, empty entries included, so nothing from an earlier
            // Assign remains on the row.
            for (int i = 0; i < WebActivityInfoItemData.MAX_REWARD_ITEM_COUNT; i++)
            {
                UIItemSlot slot = mRewardItemSlotList[i];
                WebActivityInfoItemData.RewardItemInfo rewardItemInfo = data.allRewardItemInfo[i];
                slot.SetCount(rewardItemInfo.count);
                slot.SetIcon(rewardItemInfo.icon);
                slot.SetQuality(rewardItemInfo.quality);
                slot.SetQualityFX(rewardItemInfo.qualityFX);
                slot.SetUserData(rewardItemInfo.itemTemplateID);
                slot.SetAtlas(rewardItemInfo.atlas);
            }
        }

        private void SetCondition(string condition)
        {
            if (mConditionLabel != null)
            {
                mConditionLabel.text = condition;
            }
        }

        private void SetProgress(string progress)
        {
            if (mPayLabel != null)
            {
                mPayLabel.text = progress;
            }
        }

        private void SetButtonName(string name)
        {
            if (mButtonText != null)
            {
                mButtonText.text = name;
            }
        }

        private void DisableGainBtn(bool disable)
        {
            if (mGainBtn != null)
            {
                mGainBtn.isEnabled = !disable;
            }
        }

        /// <summary>
        /// Passing true shows the pay button and hides the gain button with its title. Passing
        /// false does the reverse.
        /// </summary>
        private void DisableButton(bool disable)
        {
            if (mPayButton != null)
            {
                mPayButton.isVisible = disable;
            }

            if (mGainBtn != null)
            {
                mGainBtn.isVisible = !disable;
            }

            if (mButtonText != null)
            {
                mButtonText.isVisible = !disable;
            }
        }

        /// <summary>
        /// Shows or hides the gain button and its title together, leaving the pay button as it is.
        /// </summary>
        public void ShowGainGiftButton(bool visible)
        {
            if (mGainBtn != null)
            {
                mGainBtn.isVisible = visible;
            }

            if (mButtonText != null)
            {
                mButtonText.isVisible = visible;
            }
        }

        private void SetCanGainCount(string count)
        {
            if (mGainGiftCountLabel != null)
            {
                mGainGiftCountLabel.text = count;
            }
        }
    }
}
