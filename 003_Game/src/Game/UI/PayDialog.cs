/*
 * Top-up dialog. Awake looks up the VIP level, experience and pay-amount widgets, wires the pay
 * button to open the VIP info dialog, and binds a list of PayItem rows over PayItemData. When the
 * GameConfig flag tested at the end of Awake is set, OnReviewHeadle hides the level, experience,
 * pay-button and pay-info widgets. Callers fill the dialog through the setters and keep the list
 * current with AddPayTypeItem, UpdatePayTypeItem and RemoveAllPayTypeItem.
 */
using Game.Gfx;
using Engine;
using Engine.Utility;
using Engine.Ext;
using Engine.Network;
using EData;
using EGame;
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class PayDialog : Dialog
    {
        private UISprite CurLevelSprite;
        private UISprite CurLevelCountSprite;
        private UILabel PayMomeyLabel;
        private UILabel NextLevelLabel;
        private UILabel ExpLEVELTitle;
        private UISlider ExpBar;
        private UIButton PayButton;

        private UILabel MaxLevel;
        private UIWidget PayInfoContainer;

        /// <summary>
        /// List of payment options, with each row keyed by payID.
        /// </summary>
        private UIListCtrl PayTypeList;
        public PayDialog()
        { 
        }
 
        protected override void Awake()
        {
            base.Awake();
            // All lookups happen before the flag check below, so the hiding method called there
            // sees the widgets that were found.
            CurLevelCountSprite = this.GetChild<UISprite>("CurLevelCount", true);
            PayMomeyLabel       = this.GetChild<UILabel>("PayInfoContainer/PayMoney", true);
            NextLevelLabel      = this.GetChild<UILabel>("PayInfoContainer/NextLevel", true);
            PayInfoContainer    = this.GetChild<UIWidget>("PayInfoContainer", true);
            ExpLEVELTitle       = this.GetChild<UILabel>("VIPExpBarTitle", true);
            ExpBar              = this.GetChild<UISlider>("VIPEXPBar", true);
            PayButton           = this.GetChild<UIButton>("PayButton", true);
            MaxLevel            = this.GetChild<UILabel>("MaxLevel", true);
            CurLevelSprite      = this.GetChild<UISprite>("CurLevel", true);
            if (PayButton != null)
            {
                EventDelegate.Add(PayButton.onClick, new EventDelegate.Callback(this.OnPayButtonClick));
            }

            PayTypeList = AddComponentToChild<UIListCtrl>("PayTypePanel/Grid", true);
            var itemPrefab = GetChildObject("PayTypePanel/Grid/ListItem", true);
            if (null != PayTypeList)
            {
                // Rows are built from the ListItem template and bound as PayItem views over
                // PayItemData.
                PayTypeList.SetListener(new ListCtrlListener<PayItem, PayItemData>(itemPrefab, PayTypeList.gameObject));
            }
            if (GameConfig.REVIEW)
            {
                OnReviewHeadle();
            }
        }

        /// <summary>
        /// Hides seven widgets. In this class, only SetMaxLevel and SetHidePayInfo set visibility
        /// again, and each does so only for its own widget.
        /// </summary>
        public void OnReviewHeadle()
        {
            if (CurLevelCountSprite != null)
            {
                CurLevelCountSprite.isVisible = false;
            }
            if (ExpLEVELTitle != null)
            {
                ExpLEVELTitle.isVisible = false;
            }
            if (ExpBar != null)
            {
                ExpBar.isVisible = false;
            }
            if (PayButton != null)
            {
                PayButton.isVisible = false;
            }
            if (MaxLevel != null)
            {
                MaxLevel.isVisible = false;
            }
            if (CurLevelSprite != null)
            {
                CurLevelSprite.isVisible = false;
            }
            if (PayInfoContainer != null)
            {
                PayInfoContainer.isVisible = false;
            }
        }

        private void OnPayButtonClick()
        {
            // The pay button opens the VIP info dialog rather than starting a payment.
            GameLogic.VIPLogic.Instance().OpenVIPInfoDialog();
        }

        public void SetCurLevel(string levelStr)
        {
            // The string is used as a sprite name on CurLevelCountSprite, not as label text.
            if (null != CurLevelCountSprite)
                CurLevelCountSprite.spriteName = levelStr;
        }


        public void SetNextLevel(string labelStr)
        {
            if (null != NextLevelLabel)
                NextLevelLabel.text = labelStr;
        }

        public void SetVipExpBarTitle(string labelStr)
        {
            if (null != ExpLEVELTitle)
                ExpLEVELTitle.text = labelStr;
        }

        public void SetVipBar(float expValue)
        {
            // The value reaches the slider unchanged; this method does no clamping.
            if (null != ExpBar)
                ExpBar.value = expValue;

        }

        public void SetRechargeValue(string rechargeValue)
        {
            if (null != PayMomeyLabel)
                PayMomeyLabel.text = rechargeValue;
        }

        public void SetMaxLevel(string strValue, bool show)
        {
            if (null != MaxLevel)
            {
                // Visibility and text are always set together, so hiding the label also overwrites
                // its text.
                MaxLevel.isVisible = show;
                MaxLevel.text = strValue;
            }
        }

        public void SetHidePayInfo(bool hide)
        {
            if (null != PayInfoContainer)
            {
                // The flag is inverted: true hides the pay-info container and false shows it.
                PayInfoContainer.isVisible = !hide;
            }
        }

        public void AddPayTypeItem(PayItemData data)
        { 
            if (null != PayTypeList)
            {
                PayTypeList.AddItem(data, data.payID);
            }
        }
        public void RemoveAllPayTypeItem()
        {
            if (null != PayTypeList)
            {
                PayTypeList.RemoveAllItem();
            }
        }
        /// <summary>
        /// Add-or-replace by payID. A negative index, such as -1 when payID 7 has no row, goes to
        /// AddPayTypeItem; otherwise the row at that index is redrawn.
        /// </summary>
        public void UpdatePayTypeItem(PayItemData data)
        { 
            int index = PayTypeList.GetItemIndexByUserData(data.payID, false);
            if (index < 0)
            {
                AddPayTypeItem(data);
                return;
            }
            if (null != PayTypeList)
            {
                PayTypeList.UpdateItemAt(index, data);
            }
        }
    }
}
