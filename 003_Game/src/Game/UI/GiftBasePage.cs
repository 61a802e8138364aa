/*
 * Shows a list of gift rows, each with an info text, a gain button and up to four reward item
 * slots, plus an optional pay button and status label. GiftBasePage owns a UIListCtrl whose
 * listener builds GiftBaseItem rows and fills them from pooled GiftBaseItemData records keyed by
 * templateID. Callers add, update or clear records through the page, and UpdateGiftItem falls back
 * to adding when no row has the key. Button and slot clicks on a row go to WelfareLogic or
 * ItemDetailLogic, using the ids stored as user data during Assign.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;
using Engine.Pool;
using Game.GameLogic;
using Data;
using Engine;

namespace Game.UI
{
	public class GiftBasePage : UIPage
	{
        private UILabel mGiftTypeTitle;
        private UIListCtrl mGiftInfoList;
        private UIButton mPayButton;
        private UILabel mGiftSatus;

        public GiftBasePage()
		{}

        protected override void Awake()
        {
            base.Awake();

            this.mGiftTypeTitle = this.GetChild<UILabel>("WelfareTypeTitle");
            // The grid's ListItem child is handed to the listener together with the grid object,
            // which ties rows of type GiftBaseItem to data of type GiftBaseItemData.
            this.mGiftInfoList = this.AddComponentToChild<UIListCtrl>("WelfareGiftInfoPanel/Grid");

            GameObject gameObject = GetChildObject("WelfareGiftInfoPanel/Grid/ListItem");
            if (mGiftInfoList != null)
            {
                mGiftInfoList.SetListener(new ListCtrlListener<GiftBaseItem, GiftBaseItemData>(gameObject, mGiftInfoList.gameObject));
            }

            // The pay button and status label are looked up with an extra false argument, and
            // every later use checks them for null, so the page works whether or not they exist.
            this.mPayButton = this.GetChild<UIButton>("PayButton", false);
            if (mPayButton != null)
            {
                EventDelegate.Add(mPayButton.onClick, OnPayButtonClicked);
            }

            this.mGiftSatus = this.GetChild<UILabel>("GiftStatus", false);
        }

        void OnPayButtonClicked()
        {
            WelfareLogic.Instance().OnTriggerPay();
        }

        public void ShowPayButton(bool visble)
        {
            if (mPayButton != null)
            {
                mPayButton.isVisible = visble;
            }
        }

        public void SetGiftStatus(string status)
        {
            if (null != this.mGiftSatus)
                this.mGiftSatus.text = status;
        }

        public void SetWelfareTypeTitle(string title)
        {
            if (null != this.mGiftTypeTitle)
            {
                this.mGiftTypeTitle.text = title;
            }
        }

        public void ScrollToItem(int index)
        {
            if (mGiftInfoList != null)
            {
                mGiftInfoList.ScrollToItem(index);
            }
        }

        public void AddGiftItem(GiftBaseItemData data)
        {
            if (mGiftInfoList != null)
            {
                // templateID is the row key; UpdateGiftItem finds rows by it, and the match goes
                // through GiftBaseItemData.IsUserDataEqual.
                mGiftInfoList.AddItem(data, data.templateID);
            }
        }

        public void RemoveAllGiftItem()
        {
            if (mGiftInfoList != null)
            {
                mGiftInfoList.RemoveAllItem();
            }
        }

        public void UpdateGiftItem(GiftBaseItemData data)
        {
            // A negative index means no row carries this templateID, so the record is appended
            // instead; otherwise the existing row is refreshed in place.
            int index = mGiftInfoList.GetItemIndexByUserData(data.templateID);
            if (index < 0)
            {
                AddGiftItem(data);
                return;
            }

            if (mGiftInfoList != null)
            {
                mGiftInfoList.UpdateItemAt(index, data);
            }
        }
    }

    /// <summary>
    /// One gift row; its own user data is the gift's templateID, while each reward slot carries an
    /// item template id.
    /// </summary>
    public class GiftBaseItem : UIListItem, IListItemListener<GiftBaseItemData>
    {
        UILabel mInfo;
        
        UIButton mGainButton;
        UILabel mGainButtonTitle;

        List<UIItemSlot> mRewardItemList;

        public GiftBaseItem()
		{}

        protected override void Awake()
        {
            base.Awake();

            this.mInfo = this.GetChild<UILabel>("Info");
            this.mGainButton = this.GetChild<UIButton>("GainButton");
            this.mGainButtonTitle = this.GetChild<UILabel>("GainButtonTitle");

            if (mGainButton != null)
            {
                EventDelegate.Add(mGainButton.onClick, OnGainButtonClicked);
            }

            // Slots are looked up as RewardItem1 to RewardItem4 in order, and a missing child
            // still adds null, so list position i always matches allRewardItemInfo[i].
            mRewardItemList = new List<UIItemSlot>();
            UIItemSlot slot;
            for (int i = 0; i < GiftBaseItemData.MAX_REWARD_ITEM_COUNT; i++)
            {
                slot = this.AddComponentToChild<UIItemSlot>("RewardItem" + (i + 1));
                if (slot != null)
                {
                    EventDelegate.Add(slot.onClick, OnItemSlotClicked);
                }

                this.mRewardItemList.Add(slot);
            }
        }

        public void Assign(GiftBaseItemData data)
        {
            // Fills the row from a record; the row's user data becomes templateID, which
            // OnGainButtonClicked later unboxes as uint.
            SeGifBasetInfo(data.info);

            EnableGainButton(data.canGainReward);
            SetGainButtonTitle(data.gainButtonTitle);

            SetUserData(data.templateID);

            // 设置奖励物品信息
            for (int i = 0; i < GiftBaseItemData.MAX_REWARD_ITEM_COUNT; i++)
            {
                UIItemSlot itemSlot = this.mRewardItemList[i];
                // Null entries left by missing slot children are skipped, so that data entry is
                // simply not shown.
                if (itemSlot == null)
                {
                    continue;
                }

                GiftBaseItemData.RewardItemInfo itemInfo = data.allRewardItemInfo[i];
                if (itemInfo == null)
                {
                    continue;
                }

                itemSlot.SetCount(itemInfo.count);
                itemSlot.SetAtlas(itemInfo.atlas);
                itemSlot.SetIcon(itemInfo.icon);
                itemSlot.SetQuality(itemInfo.quality);
                itemSlot.SetQualityFX(itemInfo.qualityFX);
                itemSlot.SetUserData(itemInfo.itemTemplateID);
                // An id of 0 means no item, so level 0 is shown. For a positive id the level
                // sprite index comes from the item template. If the template is not found, the
                // slot keeps whatever level it had before.
                if (itemInfo.itemTemplateID > 0)
                {
                    ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(itemInfo.itemTemplateID);
                    if (itemTemplate != null)
                    {
                        itemSlot.SetLevel(itemTemplate.GetLevelSpriteIndex());
                    }
                }
                else
                {
                    itemSlot.SetLevel(0);
                }
            }
        }

        void OnGainButtonClicked()
        {
            WelfareLogic.Instance().OnTriggerGainLoginGift((uint)GetUserData());
        }

        void OnItemSlotClicked()
        {
            // UIItemSlot.current identifies the slot that raised the click; IndexOf returns -1 for
            // a slot that does not belong to this row, and the click is ignored.
            UIItemSlot itemSlot = UIItemSlot.current;
            int index = mRewardItemList.IndexOf(itemSlot);
            if (index == -1)
            {
                return;
            }

            // The slot's user data was set to itemTemplateID in Assign and is unboxed as uint for
            // the detail view.
            object userData = itemSlot.GetUserData();
            if (userData == null)
            {
                return;
            }

            ItemDetailLogic.Instance().ShowItemDetail((uint)itemSlot.GetUserData());
        }

        public void SeGifBasetInfo(string info)
        {
            if (null != this.mInfo)
            {
                this.mInfo.text = info;
            }
        }

        public void EnableGainButton(bool enbale)
        {
            if (this.mGainButton != null)
            {
                this.mGainButton.isEnabled = enbale;
            }
        }

        public void SetGainButtonTitle(string title)
        {
            if (this.mGainButtonTitle != null)
            {
                this.mGainButtonTitle.text = title;
            }
        }
    }

    public class GiftBaseItemData : SimplePool<GiftBaseItemData>, IListItemDataListener, IPool<GiftBaseItemData>
    {
        /// <summary>
        /// GiftBaseItem creates this many slots, and Assign and the constructor walk this many
        /// entries of allRewardItemInfo.
        /// </summary>
        public const int MAX_REWARD_ITEM_COUNT = 4;
        public class RewardItemInfo
        {
            public string icon;
            public string count;
            public string quality;
            public string qualityFX;
            public UInt32 itemTemplateID;

            public UIAtlas atlas;

            public RewardItemInfo() {}

            /// <summary>
            /// A reward counts as empty when its icon is null or empty, which is the state Reset
            /// leaves it in.
            /// </summary>
            public bool IsEmpty()
            {
                return string.IsNullOrEmpty(icon);
            }

            public RewardItemInfo Reset()
            {
                this.itemTemplateID = 0;
                this.count = string.Empty;
                this.icon = string.Empty;
                this.quality = string.Empty;
                this.qualityFX = string.Empty;
                // Reset restores the item atlas from UIAssets rather than clearing it, so Assign's
                // SetAtlas call receives that atlas for a cleared reward.
                this.atlas = UIAssets.GetItemAtlas();

                return this;
            }
        }
        

        public string info;
        public bool canGainReward;
        public string gainButtonTitle;
        public UInt32 templateID;
        public RewardItemInfo[] allRewardItemInfo = new RewardItemInfo[4];

        /// <summary>
        /// All four entries are created up front, so Assign and SetReward can index the array
        /// without null checks on the entries.
        /// </summary>
        public GiftBaseItemData()
        {
            for (int i = 0; i < MAX_REWARD_ITEM_COUNT; i++)
            {
                allRewardItemInfo[i] = new RewardItemInfo();
            }
        }

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed uint, which is how templateID is passed as the key in
            // AddGiftItem; unboxing a different boxed numeric type throws InvalidCastException.
            return templateID == (uint)userData;
        }

        public void SetReward(int index, string icon, string count, string quality, string qualityFX, UInt32 itemTemplateID)
        {
            // An index of four or more is ignored. The atlas is not touched here, so it keeps
            // whatever Reset last set.
            if (index >= MAX_REWARD_ITEM_COUNT)
                return;

            RewardItemInfo boxItemInfo = allRewardItemInfo[index];

            boxItemInfo.count = count;
            boxItemInfo.icon = icon;
            boxItemInfo.quality = quality;
            boxItemInfo.qualityFX = qualityFX;
            boxItemInfo.itemTemplateID = itemTemplateID;
        }

        /// <summary>
        /// Clears the text, the gain state and all four rewards, and returns the instance so the
        /// call can be chained.
        /// </summary>
        public GiftBaseItemData Reset()
        {
            this.info = string.Empty;
            this.canGainReward = false;
            this.gainButtonTitle = string.Empty;
            for (int i = 0; i < MAX_REWARD_ITEM_COUNT; i ++)
            {
                this.allRewardItemInfo[i].Reset();
            }

            return this;
        }

        /// <summary>
        /// Hands this record back to the shared SimplePool through the static ToPool.
        /// </summary>
        public void ToPool()
        {
            GiftBaseItemData.ToPool(this);
        }
    }
}
