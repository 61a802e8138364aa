/*
 * Drives the bag window: a scrolling list of inventory rows, twelve equipment slots, currency,
 * combat value and name labels, a two-page tab bar and a fashion toggle. Each inventory row is a
 * BagListItem filled from a pooled BagListItemData. Clicks on rows, equipment slots and the tidy
 * and repository buttons go to the matching logic singleton, by index where there is one. Outside
 * code pushes state in through the public setters and through the AddItem, UpdateItemAt and
 * RemoveAllItem list calls. Every list or equipment change sets a dirty flag, and
 * RestartEquipQualityFX reads that flag to restart the quality effects once per batch of changes.
 */
using System;
using System.Collections.Generic;
using Engine;
using Engine.Utility;
using Engine.UI;
using GameClient;
using Common;
using UnityEngine;
using Game.GameLogic;

using Data;
using Util;

namespace Game.UI
{
    /// <summary>
    /// One row of the bag list; a click on its item slot reports the global index stored at the
    /// last Assign.
    /// </summary>
    class BagListItem : UIListItem, IListItemListener<BagListItemData>
    {
        public BagListItem()
        {}

        protected override void Awake()
        {
            base.Awake();

            // Components
            mItemSlot = AddComponentToChild<BagItemSlot>("ItemSlot",true);

            // Events
            EventDelegate.Add(mItemSlot.onClick, new EventDelegate.Callback(OnItemSlotClick));
        }

        void OnItemSlotClick()
        {
            // Sends mGlobalIndex, copied from globalIndex at the last Assign, rather than
            // mSlotIndex.
            BagLogic.Instance().OnTriggerItem(mGlobalIndex);
        }

        public void RestartQualityFX()
        {
            if (mItemSlot != null)
            {
                mItemSlot.RestartQualityFX();
            }
        }

        public void Assign(BagListItemData data)
        {
            mSlotIndex = data.slotIndex;
            mGlobalIndex = data.globalIndex;
            // A zero itemID and a missing template both count as empty, so the slot is cleared
            // instead of drawing from a template that is not there.
            if (data.itemID == 0 || data.itemTemplate == null)
            {
                mItemSlot.DeleteItem();
            }
            else
            {
				mItemSlot.SetAtlas(UIAssets.GetItemAtlas(data.itemTemplate));
                mItemSlot.SetIcon(data.itemTemplate.Icon);
                mItemSlot.SetCount(data.itemCount);
                // Quality is cast to int and used as an index into both GlobalStringData tables,
                // so each quality value needs an entry in ITEM_QUALITY_SPRITE and in
                // ITEM_QUALITY_FX.
                mItemSlot.SetQuality(GlobalStringData.ITEM_QUALITY_SPRITE[(int)(data.itemTemplate.Quality)]);
                mItemSlot.SetQualityFX(GlobalStringData.ITEM_QUALITY_FX[(int)(data.itemTemplate.Quality)]);
                mItemSlot.ShowBindingLock(data.isBinding);
                mItemSlot.SetLevel(data.itemTemplate.GetLevelSpriteIndex());
            }
            // The open state is applied to empty and filled slots alike, so an empty slot still
            // shows whether it is unlocked.
            mItemSlot.SetOpen(data.slotOpen);
        }

        private BagItemSlot mItemSlot;
        private ushort mGlobalIndex;
        private int mSlotIndex;
    }

    /// <summary>
    /// Row data for the bag list, recycled through a static pool so refreshing the bag reuses
    /// objects instead of creating one per slot.
    /// </summary>
    public class BagListItemData : IListItemDataListener
    {

        public BagListItemData()
        {}

        /// <summary>
        /// Holds reset instances; FromPool takes from the end and ToPool appends, so the most
        /// recently returned object is the first one reused.
        /// </summary>
        private static List<BagListItemData> mPool = new List<BagListItemData>();

        public uint itemID = 0;
        public int slotIndex = 0;

        public ushort globalIndex = 0;      // Array Index

        public string itemCount;
        public bool slotOpen = false;

        public ItemTemplate itemTemplate = null;
        public bool isBinding = false;

        /// <summary>
        /// The list control matches rows by user data, and AddItem registers slotIndex as an int.
        /// userData must therefore be a boxed int, or the unboxing cast throws.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return this.slotIndex == (int)userData;
        }

        public static BagListItemData FromPool()
        {
            BagListItemData data;
            // Pooled entries were already reset by ToPool, so only newly created ones call Reset
            // here.
            if (mPool.Count > 0)
            {                
                data = mPool[mPool.Count - 1];
                mPool.RemoveAt(mPool.Count - 1);
            }
            else
            {
                data = new BagListItemData();
                data.Reset();
            }
            return data;
        }

        public static void ToPool(BagListItemData data)
        {
            if (data == null)
            {
                return;
            }
            // Reset runs before the duplicate check, so returning an object that is already in the
            // pool still clears its fields.
            data.Reset();
            // Keeps one instance from entering the pool twice, which would let two FromPool calls
            // hand out the same object.
            if (mPool.IndexOf(data) != -1)
            {
                return;
            }
            mPool.Add(data);
        }

        /// <summary>
        /// Returns this so the call can be chained onto construction or retrieval.
        /// </summary>
        public BagListItemData Reset()
        {
            itemID = 0;

            slotIndex = 0;

            itemTemplate = null;
            itemCount = "";

            globalIndex = 0;
            slotOpen = false;

            isBinding = false;

            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }

    public class BagDialog : Dialog
    {
        public BagDialog()
        {}

        protected override void Awake()
        {
            base.Awake();

            // Components
            mEquipSlots = new List<UIItemSlot>();
            UIItemSlot itemSlot = null;
            // Children EquipPage/Equip1 through Equip12 are stored in order, so list positions 0
            // to 11 are the equipment indices that OnEquipSlotClick reports.
            for (int i = 0; i < 12; ++i)
            {
                itemSlot = AddComponentToChild<UIItemSlot>("EquipPage/Equip" + (i + 1), true);
                EventDelegate.Add(itemSlot.onClick, OnEquipSlotClick);
                mEquipSlots.Add(itemSlot);
            }

            mItemListCtrl = AddComponentToChild<UIListCtrl>("ItemPage/ItemListPanel/ItemList", true);

            GameObject template = GetChildObject("ItemPage/ItemListPanel/ItemList/ListItem", true);
            // The ListItem child is the row template; the listener builds BagListItem rows from it
            // under the list object.
            mListItemListener = new ListCtrlListener<BagListItem, BagListItemData>(template, mItemListCtrl.gameObject);
            mItemListCtrl.SetListener(mListItemListener);

            // Widgets
            mTidyButton = GetChild<UIButton>("ItemPage/TidyButton", true);
            if (mTidyButton != null)
            {
                EventDelegate.Add(mTidyButton.onClick, OnTidyButtonClick);
            }

            mRepositoryBtn = GetChild<UIButton>("ItemPage/RepositoryButton", true);
            if (mRepositoryBtn != null)
            {
                EventDelegate.Add(mRepositoryBtn.onClick, OnRepositoryButtonClick);
            }
            
            mAvatarRoot = GetChildObject("EquipPage/AvatarContainer", true);

            mMoney = GetChild<UILabel>("ItemPage/Money", true);
            mSMoney = GetChild<UILabel>("ItemPage/SMoney", true);
            //绑钻
            mBindSMoney = GetChild<UILabel>("ItemPage/BindSMoney", true);
            mCombatValue = GetChild<UILabel>("CombatValue", true);
            mPlayerNameLabel = GetChild<UILabel>("RoleName", true);

            mTitleButton = GetChild<UIButton>("TitleButton", true);
            
            // The repository button is shown only when this GameConfig flag is false.
            bool isActive = !GameConfig.REVIEW;

            ShowRepositoryButton(isActive);

            mButtomPages = new List<GameObject>();           
            mBottomTabBar = AddComponentToChild<UITabBar>("ButtonBar", true);
            if (mBottomTabBar != null)
            {
                mBottomTabBar.onTabChange = OnBottomTabChange;
            }

            // Pages are collected in tab order: ItemPage, then RoleInfoPage. If ItemPage is
            // missing, RoleInfoPage moves to index 0 and tab indices no longer line up with pages.
            GameObject curObj = GetChildObject("ItemPage", true);
            if (curObj != null)
            {
                mButtomPages.Add(curObj);
            }

            curObj = GetChildObject("RoleInfoPage", true);
            if (curObj != null)
            {
                mButtomPages.Add(curObj);
            }
            //默认显示物品栏
            DisplayBottomTabBar(0);

            // Kept separately so outside logic can reach the role page through the RoleInfoPage
            // property; the tab list holds only its GameObject.
            mRoleInfoPage = AddComponentToChild<RoleInfoPage>("RoleInfoPage", true);

            if (mTitleButton != null)
            {
                EventDelegate.Add(mTitleButton.onClick, OnTitleButtonClick);
            }
          
            mIsShowDress = GetChild<UIToggle>("IsShowDress", true);
            if (null != mIsShowDress)
            {
                EventDelegate.Add(mIsShowDress.onChange, OnIsShowDressChange);
            }       
        }

        /// <summary>
        /// Whether the fashion display toggle is on.
        /// </summary>
        public bool FashionOn { get { return mIsShowDress != null && mIsShowDress.value; } }

        /// <summary>
        /// Whether the main player is on a mount.
        /// </summary>
        public bool RoleMountOn { get { return World.AoI.MainPlayer.Instance().IsRide(); } }

        public RoleInfoPage RoleInfoPage
        {
            get
            {
                return mRoleInfoPage;
            }
        }

        private void OnTitleButtonClick()
        {
            TitleLogic.Instance().OpenTitleDialog(0);
        }
        public void SetCombatValue(string value)
        {
            if (mCombatValue != null)
            {
                mCombatValue.text = value;
            }
        }

        public void SetRoleName(string value)
        {
            if (mPlayerNameLabel != null)
            {
                mPlayerNameLabel.text = value;
            }
        }

        private void OnBottomTabChange(int index)
        {
            DisplayBottomTabBar(index);
        }

	    public void SetCurSelPage(int index)
	    {
		    if(mBottomTabBar != null)
		    {
			    mBottomTabBar.SetCurSelPage(index);
		    }
	    }

        /// <summary>
        /// Activates the page at index and deactivates every other page. An out-of-range index, for
        /// example 2 when two pages exist, returns early and leaves the current page showing.
        /// </summary>
        private void DisplayBottomTabBar(int index)
        {
            if (index < 0 || index >= mButtomPages.Count)
            {               
                return;
            }

            for (int i=0;i<mButtomPages.Count;++i)
            {
                GameObject curObj = mButtomPages[i];
                curObj.SetActive(i==index);
            }
        }
        
        private void ShowRepositoryButton(bool visible)
        {
            if (mRepositoryBtn != null)
            {
                mRepositoryBtn.isVisible = visible;
            }
        }

        private void OnRepositoryButtonClick()
        {
            BagLogic.Instance().OnOpenRepositoryDialog();
        }

        public void SetBindSMoney(string value)
        {
            if (mBindSMoney != null)
            {
                mBindSMoney.text = value;
            }
        }

        public void SetMoney(string value)  
        {
            if (mMoney != null)
            {
                mMoney.text = value;
            }
        }

        public void SetSMoney(string value) //钻
        {
            if (mSMoney != null)
            {
                mSMoney.text = value;
            }
        }

        public GameObject ItemAvatarContainer
        {
            get
            {
                return mAvatarRoot;
            }

        }

        // Events

        private void OnEquipSlotClick()
        {
            // All twelve slots share this handler, so the clicked slot is found by looking up
            // UIItemSlot.current in mEquipSlots; Equip5 gives index 4. A sender that is not in the
            // list is ignored.
            int index = this.mEquipSlots.IndexOf(UIItemSlot.current);
            if (index == -1)
            {
                return;
            }
            EquipLogic.Instance().OnTriggerEquip(index);
            
        }

        private void OnTidyButtonClick()
        {
            ItemLogic.Instance().OnTriggerTidyBag();
        }

        public void RemoveAllItem()
        {
            // Each list or equipment change marks the quality effects as stale for the next
            // RestartEquipQualityFX call, even when the list control is absent.
            mBeInvalidItemBeforeChanged = true;
            if (mItemListCtrl != null)
            {
                mItemListCtrl.RemoveAllItem();
            }
        }

        public void UpdateItemAt(int index, BagListItemData data)
        {
            mBeInvalidItemBeforeChanged = true;
            if (mItemListCtrl != null)
            {
                mItemListCtrl.UpdateItemAt(index, data);
            }
        }

        public void AddItem(BagListItemData data)
        {
            mBeInvalidItemBeforeChanged = true;
            if (mItemListCtrl != null)
            {
                // slotIndex becomes this row's user data, the key that IsUserDataEqual later
                // compares against.
                mItemListCtrl.AddItem(data, data.slotIndex);
            }
        }

        public void SetEquipInfo(int index, uint itemId, UIAtlas itemAtlas, string icon, string quality, string qualityFX)
        {
            // The effects are marked stale before the index check, so even an out-of-range call
            // forces the next restart.
            mBeInvalidItemBeforeChanged = true;
            var item = GetEquip(index);
            if (item == null)
            {
                return;
            }
            // An itemId of 0 clears the slot. Otherwise only the atlas, icon and quality visuals
            // are set; no count is shown for equipment.
            if (itemId == 0)
            {
                item.DeleteItem();
            }
            else
            {
                item.SetAtlas(itemAtlas);
                item.SetIcon(icon);
                item.SetQuality(quality);
                item.SetQualityFX(qualityFX);
            }
        }

        public void RestartEquipQualityFX()
        {
            // Does nothing unless a list or equipment change happened since the last call, so
            // repeated calls cost little; the flag is cleared before the restart loops run.
            if (mBeInvalidItemBeforeChanged)
            {
                mBeInvalidItemBeforeChanged = false;
                foreach (var slot in mEquipSlots)
                {
                    if (slot != null)
                    {
                        slot.RestartQualityFX();
                    }
                }

                var items = mItemListCtrl.items;
                foreach (var item in items)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    // Null rows and rows that are not BagListItem are skipped.
                    BagListItem fitem = item as BagListItem;
                    if (fitem == null)
                    {
                        continue;
                    }
                    fitem.RestartQualityFX();
                }
            }
        }
        
        

        private UIItemSlot GetEquip(int index)
        {
            // An index at or past the slot count, such as 12, logs an error and returns null, and
            // SetEquipInfo then returns without changes.
            if (index >= mEquipSlots.Count)
            {
                Module.Log.Error("BagDialog.GetEquip Index out of range:"+index);
                return null;
            }
            return mEquipSlots[index];
        }


        /// <summary>
        /// 选择显示或不显示时装（本地 ）
        /// </summary>
        public void SelectShowDress(bool isShowDress)
        {
            if(null != mIsShowDress)
            {
                mIsShowDress.value = isShowDress;
            }
        }
        /// <summary>
        /// 显示或不显示时装事件
        /// </summary>
        public void OnIsShowDressChange()
        {
            if (null != mIsShowDress)
            {
                // Sends the toggle's state as it stands after the change.
                EquipLogic.Instance().RequestShowDress(mIsShowDress.value);
            }                                     
        }
        /// <summary>
        /// 是否隐藏显示时装的按钮
        /// </summary>
        public void ShowDressButton(bool btn)
        {
            if(null != mIsShowDress)
            {
                // Shows or hides only the toggle; its checked state stays as it is.
                mIsShowDress.isVisible = btn;
            }
        }

        /// <summary>
        /// Dirty flag set by the list and equipment setters and cleared by RestartEquipQualityFX.
        /// </summary>
        private bool mBeInvalidItemBeforeChanged = false;


        private List<UIItemSlot> mEquipSlots;
        private UIListCtrl mItemListCtrl;
        private ListCtrlListener<BagListItem, BagListItemData> mListItemListener;

        private UIButton mTidyButton;
        private UIButton mRepositoryBtn;

        private GameObject mAvatarRoot;     // Avatar

        private UILabel mMoney;
        private UILabel mSMoney;
        private UILabel mBindSMoney;
        private UILabel mCombatValue;
        private UILabel mPlayerNameLabel;

        private RoleInfoPage mRoleInfoPage;

        private UITabBar mBottomTabBar;
        /// <summary>
        /// Tab pages in tab-bar order; index 0 is ItemPage when that child exists.
        /// </summary>
        private List<GameObject> mButtomPages;


        private UIToggle mIsShowDress;
        private UIButton mTitleButton;

    }

}
