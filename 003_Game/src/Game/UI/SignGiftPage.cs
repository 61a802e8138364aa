/*
 * Builds a daily sign-in page made of a list of reward rows, sign-in and retroactive buttons,
 * count labels and a title. SignGiftPage owns a UIListCtrl whose listener creates SignGiftItem
 * rows and fills them from pooled SignGiftItemData records keyed by rewardID. Adding, updating or
 * clearing rows sets mPlayQualityFX, and RestartEquipQualityFX clears it and restarts the quality
 * effect on each row. Button clicks go to WelfareLogic, and a click on a row's item slot opens
 * ItemDetailLogic for that row's giftID.
 */
using UnityEngine;
using UInt32 = System.UInt32;
using Engine.UI;
using Engine.Pool;
using Game.GameLogic;

namespace Game.UI
{
	public class SignGiftPage : UIPage
	{
        private UIListCtrl mEveryDayGiftPanel;
        private UILabel mSignCount;
        private UILabel mRetroactiveCount;

        private UIButton mSignInButton;
        private UIButton mReactiveButton;

        private UILabel mTitle;

        private UILabel mSignInButtonLabel;

        /// <summary>
        /// Set to true whenever rows are added, updated or cleared, and set back to false in
        /// RestartEquipQualityFX.
        /// </summary>
        private bool mPlayQualityFX;

        public SignGiftPage()
		{}

        protected override void Awake()
        {
            base.Awake();

            this.mSignInButton = this.GetChild<UIButton>("SignInButton");
            this.mSignInButtonLabel = this.GetChild<UILabel>("SignInButton/Label");

            this.mReactiveButton = this.GetChild<UIButton>("RetroactiveButton");
            this.mSignCount = this.GetChild<UILabel>("SignInCount");
            this.mRetroactiveCount = this.GetChild<UILabel>("RetroactiveCount");
            this.mTitle = this.GetChild<UILabel>("Title");
            this.mEveryDayGiftPanel = this.AddComponentToChild<UIListCtrl>("EveryDayGiftPanel/Grid");

            GameObject gameObject = GetChildObject("EveryDayGiftPanel/Grid/ListItem");
            if (this.mEveryDayGiftPanel != null)
            {
                // The grid's ListItem child is passed to the listener together with the grid,
                // tying SignGiftItem rows to SignGiftItemData records.
                this.mEveryDayGiftPanel.SetListener(new ListCtrlListener<SignGiftItem, SignGiftItemData>(gameObject, this.mEveryDayGiftPanel.gameObject));
            }

            if (this.mSignInButton != null)
            {
                EventDelegate.Add(this.mSignInButton.onClick, OnSignInButtonClicked);
            }

            if (this.mReactiveButton != null)
            {
                EventDelegate.Add(this.mReactiveButton.onClick, OnRetroactiveButtonClicked);
            }
        }

        public void SetSignCount(string value)
        {
            if (null != this.mSignCount)
            {
                this.mSignCount.text = value;
            }
        }

        public void SetSignInButtonTitle(string title)
        {
            if (null != mSignInButtonLabel)
                mSignInButtonLabel.text = title;
        }

        public void SetSignInButton(bool enable)
        {
            if (null != this.mSignInButton)
            {
                this.mSignInButton.isEnabled = enable;
            }
        }

        public void SetRetroactiveCount(string value)
        {
            if (null != this.mRetroactiveCount)
            {
                this.mRetroactiveCount.text = value;
            }
        }

        void OnSignInButtonClicked()
        {
            WelfareLogic.Instance().OnRequestSignButton();
        }

        void OnRetroactiveButtonClicked()
        {
            WelfareLogic.Instance().OnRequestRetroactiveButton();
        }

        public void SetTitle(string title)
        {
            if (mTitle != null)
            {
                mTitle.text = title;
            }
        }
        
        public void AddSignGiftItem(SignGiftItemData item)
        {
            mPlayQualityFX = true;

            if (this.mEveryDayGiftPanel != null)
            {
                // rewardID is the row key that UpdateSignGiftItem later searches for.
                this.mEveryDayGiftPanel.AddItem(item, item.rewardID);
            }
        }

        public void RemoveAllSignGiftItem()
        {
            mPlayQualityFX = true;

            if (mEveryDayGiftPanel != null)
            {
                mEveryDayGiftPanel.RemoveAllItem();
            }
        }

        public void UpdateSignGiftItem(SignGiftItemData item)
        {
            mPlayQualityFX = true;

            // A negative index means no row has this rewardID yet, so the item goes through
            // AddSignGiftItem instead of being updated.
            int index = mEveryDayGiftPanel.GetItemIndexByUserData(item.rewardID);
            if (index < 0)
            {
                AddSignGiftItem(item);
                return;
            }

            if (this.mEveryDayGiftPanel != null)
            {
                this.mEveryDayGiftPanel.UpdateItemAt(index, item);
            }
        }

        public void RestartEquipQualityFX()
        {
            if (mPlayQualityFX)
            {
                mPlayQualityFX = false;
            }

            // Walks the list's current rows; null entries and rows that are not SignGiftItem are
            // skipped.
            foreach (UIListItem item in this.mEveryDayGiftPanel.items)
            {
                if (item != null)
                {
                    SignGiftItem signItem = item as SignGiftItem;
                    if (signItem == null)
                        continue;

                    signItem.RestartQualityFX();
                }
            }
        }
    }


    /// <summary>
    /// One day's reward row: the row's user data is rewardID, while its item slot's user data is
    /// giftID.
    /// </summary>
    public class SignGiftItem : UIListItem
        , IListItemListener<SignGiftItemData>
    {
        UILabel mInfo;
        UISprite mRewardBg;
        UIItemSlot mRewardItem;

        public SignGiftItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this.mInfo = this.GetChild<UILabel>("Info");
            this.mRewardBg = this.GetChild<UISprite>("RewardBg");
            this.mRewardItem = this.AddComponentToChild<UIItemSlot>("RewardItem");
            if (mRewardItem != null)
            {
                EventDelegate.Add(mRewardItem.onClick, OnItemSlotClicked);
            }
        }

        public void Assign(SignGiftItemData data)
        {
            SetInfo(data.time);
            // The reward background sprite is visible only when hasTaken is true.
            ShowRewardBg(data.hasTaken);

            UpdateItemSlot(data.icon, data.count, data.quality, data.qualityFX, data.giftID);

            // The row's key becomes rewardID, which SignGiftItemData.IsUserDataEqual compares
            // against during lookups.
            SetUserData(data.rewardID);
        }

        public void RestartQualityFX()
        {
            if (null != mRewardItem)
            {
                mRewardItem.RestartQualityFX();
            }
        }

        void SetInfo(string info)
        {
            if (null != this.mInfo)
            {
                this.mInfo.text = info;
            }
        }

        void ShowRewardBg(bool visble)
        {
            if (null != this.mRewardBg)
            {
                this.mRewardBg.isVisible = visble;
            }
        }

        void UpdateItemSlot(string icon, string count, string quality, string qualityFX, UInt32 giftID)
        {
            if (this.mRewardItem == null)
            {
                return;
            }

            mRewardItem.SetIcon(icon);
            mRewardItem.SetCount(count);
            // giftID is stored on the slot so OnItemSlotClicked can unbox it as uint and open its
            // detail. Unlike GiftBaseItem, this row sets no atlas or level.
            mRewardItem.SetUserData(giftID);
            mRewardItem.SetQualityFX(qualityFX);
            mRewardItem.SetQuality(quality);
        }

        void OnItemSlotClicked()
        {
            // UIItemSlot.current is the slot that raised the click; each row has a single slot, so
            // it is used directly.
            UIItemSlot itemSlot = UIItemSlot.current;
            object userData = itemSlot.GetUserData();
            if (userData == null)
            {
                return;
            }

            ItemDetailLogic.Instance().ShowItemDetail((uint)itemSlot.GetUserData());
        }
    }

    public class SignGiftItemData : SimplePool<SignGiftItemData>, IListItemDataListener, IPool<SignGiftItemData>
    {
        public UInt32 rewardID;
        public string time;
        public UInt32 giftID;
        public bool hasTaken;
        public string icon;
        public string count;
        public string quality;
        public string qualityFX;

        public SignGiftItemData()
        {
        }

        public bool IsUserDataEqual(object obj)
        {
            // obj must be a boxed UInt32, as rewardID is when passed as the key in
            // AddSignGiftItem; another boxed numeric type throws InvalidCastException.
            return rewardID == (UInt32)obj;
        }

        /// <summary>
        /// Clears the display fields and giftID, and returns the instance for chaining.
        /// </summary>
        public SignGiftItemData Reset()
        {
            this.time = string.Empty;
            this.giftID = 0;
            this.hasTaken = false;
            this.count = string.Empty;
            this.icon = string.Empty;
            this.quality = string.Empty;
            this.qualityFX = string.Empty;
            return this;
        }

        /// <summary>
        /// Returns this record to the SimplePool through the static ToPool.
        /// </summary>
        public void ToPool()
        {
            SignGiftItemData.ToPool(this);
        }
    }
}
