/*
 * Shows targeted purchase offers in two linked lists. The type list (PushType) holds PushTypeData
 * rows drawn by PushTypeDataItem, and the offer list (PushList) holds AccuratePushData rows drawn
 * by AccuratePushDataItem. Awake must run before any list method, and each public list method does
 * nothing when its list control was not created. Selecting a type sends the chosen typeID to
 * GameLogic.AccuratePushLogic, and each offer row's pay, show and show-model buttons send that
 * row's user data to the same logic object. Both data classes derive from SimplePool and hand
 * themselves back through ToPool.
 */
using Engine;
using Engine.Sheath;
using Engine.Ext;
using Engine.Sheath.Window;
using Engine.Utility;
using EGmEx;
using Engine.UI;
using Engine.Event;
using System; 
using EData;
using EGame;
using UnityEngine;
using Engine.Pool;

namespace Game.UI
{
    public class AccuratePushDialog : Dialog
    {
 
        /// <summary>
        /// Upper list of push types. Each row's user data is a typeID, which OnPushTypeChange reads
        /// back as a uint.
        /// </summary>
        UIListCtrl PushType;

        /// <summary>
        /// Offer list. AddItem and UpdateItem key its rows by ruleID.
        /// </summary>
        UIListCtrl PushList;

        public AccuratePushDialog()
        { 
        }
 
        protected override void Awake()
        {
            base.Awake(); 
            // A UIListCtrl is added to the grid child here, and the ListItem child under the same
            // grid then serves as the row template for the type list.
            PushType = AddComponentToChild<UIListCtrl>("TypeSubPanel/Grid", true);

            {
                var itemPrefab = GetChildObject("TypeSubPanel/Grid/ListItem", true);
                if (null != PushType)
                {
                    // Rows are built from the template and bound as PushTypeDataItem views over
                    // PushTypeData.
                    PushType.SetListener(new ListCtrlListener<PushTypeDataItem, PushTypeData>(itemPrefab, PushType.gameObject));
                }
            }          
            if (null != PushType)
            {
                // This is registered only when the list exists, so selection changes on the type
                // list reach OnPushTypeChange.
                EventDelegate.Add(PushType.onChange, OnPushTypeChange);
            }

            // Same setup as the type list, but for the offer grid and the
            // AccuratePushDataItem/AccuratePushData pair.
            PushList = AddComponentToChild<UIListCtrl>("SubPanel/Grid", true);
            {
                var itemPrefab = GetChildObject("SubPanel/Grid/ListItem", true);
                if (null != PushList)
                {
                    // The listener is given PushList's own game object.
                    PushList.SetListener(new ListCtrlListener<AccuratePushDataItem, AccuratePushData>(itemPrefab, PushList.gameObject));
                }
            }      
        }

        void OnPushTypeChange()
        {
            // UIListCtrl.current is read inside the onChange callback to find the list that raised
            // it. If it is null, or the selected row has no user data, the method returns without
            // calling the logic.
            UIListCtrl listCtrl = UIListCtrl.current;
            if (null == listCtrl)
            {
                return;
            }
            object data = listCtrl.GetSelItemUserData();
            if (null == data)
            {
                return;
            }
            // Convert.ToUInt32 turns the boxed typeID that PushTypeDataItem.Assign stored with
            // SetUserData back into a uint (for example 3u gives 3) before handing it to the
            // logic.
            GameLogic.AccuratePushLogic.Instance().OnPushTypeChange(Convert.ToUInt32(data));
        }

        public void SetCurPushIndex(int index)
        {
            if (null != PushType)
            {
                // The index goes straight to the list, with no range check here.
                PushType.SetSelItem(index);
            }
        }

        public void SetCurPushByID(uint ruleID)
        {
            if (null == PushType)
            {
                return;
            }
            // This searches the type list, not the offer list, so the value must equal a typeID
            // given to AddTypeItem. A miss returns -1 and leaves the selection unchanged.
            int index = PushType.GetItemIndexByUserData(ruleID, true);
            if (-1 == index)
            {
                return;
            }
            PushType.SetSelItem(index);
        }

        public void AddItem(AccuratePushData data)
        {
            if (null != PushList)
            {
                // Keying the row by data.ruleID lets later UpdateItem and RemoveOneItem calls find
                // it.
                PushList.AddItem(data, data.ruleID);
            }
        }

        public void RemoveAllItem()  
        {
            if (null != PushList)
            {
                PushList.RemoveAllItem();
            }
        }

        public void UpdateItem(AccuratePushData data)
        {
            if (null != PushList)
            {
                // The key is cast to ushort before the search, and a miss (-1) adds the row, so
                // this method is add-or-replace. For example, ruleID 12 not yet listed gives -1
                // and a new row keyed 12.
                int index = PushList.GetItemIndexByUserData((ushort)data.ruleID, false);
                if (-1 == index)
                {
                    PushList.AddItem(data, data.ruleID);
                }
                else
                {
                    PushList.UpdateItemAt(index, data);
                }
            }
        }

        public void RemoveOneItem(ushort ruleID)
        {
            if (null != PushList)
            {
                // A ruleID that is not in the list gives -1, and the call does nothing.
                int index = PushList.GetItemIndexByUserData(ruleID, true);
                if (-1 == index)
                {
                    return;
                }
                PushList.RemoveItem(index);
            }
        }  
            
        public void AddTypeItem(PushTypeData data)
        {
            if (null != PushType)
            {
                // Keyed by typeID, the same value that SetCurPushByID, UpdateTypeItem and
                // RemoveOneType search for.
                PushType.AddItem(data, data.typeID);
            }
        }

        public void RemoveAllTypeItem() 
        {
            if (null != PushType)
            {
                PushType.RemoveAllItem();
            }
        }

        public void UpdateTypeItem(PushTypeData data)
        {
            if (null == PushType)
            {
                return;
            }
            // Add-or-replace: a typeID not yet listed is appended; otherwise the row at its index
            // is redrawn with the new data.
            int index = PushType.GetItemIndexByUserData(data.typeID, true);
            if (-1 == index)
            {
                PushType.AddItem(data, data.typeID);
            }
            else
            {
                PushType.UpdateItemAt(index, data);
            }
        }

        public void RemoveOneType(uint typeID)
        {
            if (null != PushType)
            {
                int index = PushType.GetItemIndexByUserData(typeID, true);
                if (-1 == index)
                {
                    return;
                }
                PushType.RemoveItem(index);
            }
        }
    }

    /// <summary>
    /// Row view for one offer. Awake finds or adds its child widgets, Assign copies an
    /// AccuratePushData into them, and its three buttons pass the row's user data to
    /// AccuratePushLogic.
    /// </summary>
    public class AccuratePushDataItem : UIListItem, IListItemListener<AccuratePushData>
    {
        public UILabel _rewardText;// 奖励文本
        public UILabel _gainSmoney;
        public UILabel _limitCount;// 限购次数
        public UILabel _useLimitCount;
        public UILabel _limitCountOfDaily;
        public UILabel _useLimitCountOfDaily;
        public UILabel _originalCost;// 原价
        public UILabel _payPrice;// 花费

        public UIImage _itemIcon;// 道具图片

        public UIButton _payButton;// 购买按钮
        public UIButton _showButton;

        public UIButton _showModelButton;

        /// <summary>
        /// A second countdown, shown only while isShowCD is true. Its remaining time comes from
        /// payCD.
        /// </summary>
        public UIDigitCountDown _payCD;
        public UIDigitCountDown _timeDown;// 倒计时

        protected override void Awake()
        {
            base.Awake();
            // The two countdowns are added as components to their children, while the labels and
            // buttons are only looked up with GetChild.
            this._timeDown = this.AddComponentToChild<UIDigitCountDown>("Time", true);
            this._itemIcon = this.AddComponentToChild<UIImage>("Item", true);
            this._rewardText = this.GetChild<UILabel>("Reward/Label", true);
            this._gainSmoney = this.GetChild<UILabel>("RewardMomey/Label", true);
            this._limitCount = this.GetChild<UILabel>("LimitCount", true);
            this._limitCountOfDaily = this.GetChild<UILabel>("LimitCountOfDaily", true);
            this._originalCost = this.GetChild<UILabel>("OriginalCost", true);
            this._payPrice = this.GetChild<UILabel>("PayButton/Label", true);
            this._payButton = this.GetChild<UIButton>("PayButton", true);

            this._payCD = this.AddComponentToChild<UIDigitCountDown>("TimeCD", true);

            if (this._payButton != null)
            {
                EventDelegate.Add(this._payButton.onClick, new EventDelegate.Callback(this.OnTriggerPayButton));
            }

            _showButton = this.GetChild<UIButton>("ShowButton", true);
            if (_showButton != null)
            {
                EventDelegate.Add(this._showButton.onClick, new EventDelegate.Callback(this.OnTriggerShowButton));
            }

            _showModelButton = this.GetChild<UIButton>("ShowModelButton", true);
            if (_showModelButton != null)
            {
                EventDelegate.Add(this._showModelButton.onClick, new EventDelegate.Callback(this.OnTriggerShowModelButton));
            }
        }

        public void Assign(AccuratePushData data)
        {
            // Each setter skips its widget when Awake did not find it, so a missing child leaves
            // only that part blank.
            SetRemainTime(data.time);
            SetRewardText(data.rewardText);
            SetPayPrice(data.payPrice);
            SetOriginalCost(data.originalCost);
            SetCountShow(data.limitCount);
            SetItemIcon(data.itemIcon);
            SetGainText(data.gainSmoney);
            SetPayCD(data.payCD);

            // isShowCD drives two opposite settings. True makes _payCD visible and sets the pay
            // button's enabled flag to false; false hides the countdown and sets the flag back to
            // true.
            SetCDShow(data.isShowCD);
            SeteButtonShow(!data.isShowCD);

            SetLimitCountOfDailyShow(data.limitCountOfDaily);

            ShowModelButton(data.isShowModel);
        }

        private void OnTriggerPayButton()
        {
            // The cast unboxes userData as uint, so it must hold a boxed uint, such as the ruleID
            // passed to AddItem. A boxed value of another type throws InvalidCastException.
            GameLogic.AccuratePushLogic.Instance().OnTriggerPayButton((uint)userData);
        }
        private void OnTriggerShowButton()
        {
            // Same unboxing rule as the pay button.
            GameLogic.AccuratePushLogic.Instance().OnTriggerShowGiftButton((uint)userData);
        }
        public void OnTriggerShowModelButton() 
        {
            GameLogic.AccuratePushLogic.Instance().OnTriggerShowModelBtn((uint)userData);
        }

        void SetRemainTime(int time)
        {
            if (null != this._timeDown)
            {
                this._timeDown.SetRemainTime(time);
            }
        }

        void ShowModelButton(bool show)
        {
            if(null != this._showModelButton)
            {
                this._showModelButton.isVisible = show;
            }
        }

        void SetPayCD(int cd)
        {
            if (null != this._payCD)
            {
                this._payCD.SetRemainTime(cd);
            }
        }

        void SetCDShow(bool show)
        {
            if (null != this._payCD)
            {
                this._payCD.isVisible = show;
            }
        }

        void SetItemIcon(string iconName)
        {
            if (null != this._itemIcon)
            {
                this._itemIcon.SetTexture(iconName, 500);
            }
        }

        void SetRewardText(string rewardText)
        {
            if (null != this._rewardText)
            {
                this._rewardText.text = rewardText;
            }
        }

        void SetGainText(string text)
        {
            if (null != this._gainSmoney)
            {
                this._gainSmoney.text = text;
            }
        }

        void SetCountShow(string countStr)
        {
            if (null != this._limitCount)
            {
                this._limitCount.text = countStr;
            }
        }

        void SetOriginalCost(string oCost)
        {
            if (null != this._originalCost)
            {
                this._originalCost.text = oCost;
            }
        }

        void SetPayPrice(string payPrice)
        {
            if (null != this._payPrice)
            {
                this._payPrice.text = payPrice;
            }
        }

        void SeteButtonShow(bool show)
        {
            if (null != this._payButton)
            {
                // This sets the component's enabled flag, not isVisible as the other show methods
                // do.
                this._payButton.enabled = show;
            }
        }

        void SetLimitCountOfDailyShow(string limitCount)
        {
            if (null != this._limitCountOfDaily)
            {
                this._limitCountOfDaily.text = limitCount;
            }
        }
    }

    /// <summary>
    /// Plain data for one offer row. Display values are kept as ready-made strings, while time and
    /// payCD go to the two countdown widgets as remaining time.
    /// </summary>
    public class AccuratePushData : SimplePool<AccuratePushData>, IListItemDataListener
    {
        public int time;
        public string itemIcon;
        public string rewardText;
        public string gainSmoney;
        public string limitCount;
        public string useLimitCount;
        public string limitCountOfDaily;
        public string useLimitCountofDaily;
        public string originalCost;
        public string payPrice;

        public uint ruleID;

        public int payCD;
        public bool isShowCD;

        public bool isShowModel;
        
        public bool IsUserDataEqual(object rhsUid)
        {
            // Convert.ToUInt16 throws OverflowException for keys above 65535, for example a boxed
            // 70000u. Matching therefore only works for ruleIDs in ushort range.
            return (ruleID == Convert.ToUInt16(rhsUid));
        }

        public AccuratePushData Reset()
        {
            // Clears the display fields and the cooldown, then returns this so the call can sit in
            // the same expression that takes the object from the pool.
            time = 0;
            itemIcon = "";
            rewardText = "";
            gainSmoney = "";
            limitCount = "";
            useLimitCount = "";
            limitCountOfDaily = "";
            useLimitCountofDaily = "";
            originalCost = "";
            payPrice = "";

            isShowCD = false;
            payCD = 0;
            return this;
        }

        public void ToPool()
        {
            // Hands this object to the static SimplePool<AccuratePushData>.ToPool.
            AccuratePushData.ToPool(this);
        }
    }

    /// <summary>
    /// Row view for one push type. It shows the name and stores typeID as the row's user data.
    /// </summary>
    public class PushTypeDataItem : UIListItem, IListItemListener<PushTypeData>
    {
        public UILabel _name;

        protected override void Awake()
        {
            base.Awake();

            this._name = this.GetChild<UILabel>("Name", true);
        }

        public void Assign(PushTypeData data)
        {
            SetTypeName(data.name);
            // Stores typeID as a boxed uint, which OnPushTypeChange reads back with
            // Convert.ToUInt32.
            SetUserData(data.typeID);
        }

        public void SetTypeName(string name)
        {
            if (null != this._name)
            {
                this._name.text = name;
            }
        }
    }

    public class PushTypeData : SimplePool<PushTypeData>, IListItemDataListener
    {
        public string name;
        public uint typeID;

        public bool IsUserDataEqual(object rhsUid)
        {
            // Convert.ToUInt32 accepts any convertible key: a boxed int 4 matches typeID 4, while
            // a negative key throws OverflowException.
            return (typeID == Convert.ToUInt32(rhsUid));
        }
        public PushTypeData Reset()
        {
            name = "";
            typeID = 0;
            return this;
        }

        public void ToPool()
        {
            PushTypeData.ToPool(this);
        }
    }
}
