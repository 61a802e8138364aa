/*
 * VIP detail dialog built on GiftIconDialog. Awake sets the reward-item asset path, looks up the
 * level, experience, privilege, description and reward widgets, and wires four buttons to
 * GameLogic.VIPLogic. The setters let callers fill each widget, and SetVipInfo and
 * SetLevelPrivilege also reset the info scroll view. Reward items are cleared through the base
 * class's Clear.
 */
using Game.Gfx;
using Engine;
using Engine.Utility;
using Engine.Ext;
using Engine.Network;
using EData;
using EGame;
using UnityEngine;

namespace Game.UI
{
    public class VIPInfoDialog : GiftIconDialog
    {
        #region MyRegion
        private UISprite CurLevelSprite;
        private UILabel PayMomeyLabel;
        private UILabel NextLevelLabel;
        private UILabel ExpLEVELTitle;
        private UILabel VipInfoLabel;
        private UISlider ExpBar;
        private UIButton PayButton;
        private UIButton RightButton;
        private UIButton LeftButton;

        private UIButton GainRewardButton;
        private UILabel GainRewardButtonTitle;
        private UILabel LevelPrivilegeLabel;
        private UIScrollView VIpInfoPanel;

        private UILabel MaxLevel;
        private UIWidget PayInfoContainer;
        private UIWidget rewardItemContainer;
        private UILabel Desc;
        #endregion
   
                
        public VIPInfoDialog()
        { 
        }
 
        protected override void Awake()
        {
            // assetName is assigned before base.Awake(), so it already holds this child path while
            // the base class's Awake runs.
            assetName = "RewardItemContainer/RewardItem";
            base.Awake();
            // Here CurLevelSprite is bound to the CurLevelCount child; PayDialog binds that child
            // to CurLevelCountSprite instead.
            CurLevelSprite = this.GetChild<UISprite>("CurLevelCount", true);
            PayMomeyLabel = this.GetChild<UILabel>("PayInfoContainer/PayMoney", true);
            NextLevelLabel = this.GetChild<UILabel>("PayInfoContainer/NextLevel", true);
            ExpLEVELTitle = this.GetChild<UILabel>("VIPExpBarTitle", true);
            ExpBar = this.GetChild<UISlider>("VIPEXPBar", true);

            // The info label sits inside VipInfoPanel, the scroll view that SetVipInfo and
            // SetLevelPrivilege reset.
            VipInfoLabel = this.GetChild<UILabel>("VipInfoPanel/VipInfo", true);
            PayButton = this.GetChild<UIButton>("PayButton", true);
            RightButton = this.GetChild<UIButton>("Right", true);
            LeftButton = this.GetChild<UIButton>("Left", true);
            GainRewardButton = this.GetChild<UIButton>("GainRewardButton", true);
            GainRewardButtonTitle = this.GetChild<UILabel>("GainRewardButtonTitle", true);
            PayInfoContainer = this.GetChild<UIWidget>("PayInfoContainer", true);
            MaxLevel = this.GetChild<UILabel>("MaxLevel", true);
            LevelPrivilegeLabel = this.GetChild<UILabel>("VIPLevelTitle", true);
            VIpInfoPanel = this.GetChild<UIScrollView>("VipInfoPanel", true);
            rewardItemContainer = this.GetChild<UIWidget>("RewardItemContainer", true);
            Desc = this.GetChild<UILabel>("Desc", true);
            if (this.PayButton != null)
            {
                EventDelegate.Add(this.PayButton.onClick, new EventDelegate.Callback(this.OnPayButtonClick));
            }

            if (this.GainRewardButton != null)
            {
                EventDelegate.Add(this.GainRewardButton.onClick, new EventDelegate.Callback(this.OnGainRewardClick));
            }

            if (this.RightButton != null)
            {
                EventDelegate.Add(this.RightButton.onClick, new EventDelegate.Callback(this.OnRightButtonClick));
            }
            if (this.LeftButton != null)
            {
                EventDelegate.Add(this.LeftButton.onClick, new EventDelegate.Callback(this.OnLeftButtonClick));
            }
        }

        public void SetDesc(string desc)
        {
          if (null != Desc)
            Desc.text = desc;
        }

        public void SetLevelPrivilege(string privilege)
        {
            if (null != LevelPrivilegeLabel)
                LevelPrivilegeLabel.text = privilege;
            // The reset comes after the text change, so the scroll view restarts for the new
            // content.
            if (null != VIpInfoPanel)
                VIpInfoPanel.ResetPosition();
        
        }

        public void SetMaxLevel(string strValue, bool Flag)
        {
            if (null != MaxLevel)
            {
                // Visibility and text are set together, so hiding the label also overwrites its
                // text.
                MaxLevel.isVisible = Flag;
                MaxLevel.text = strValue;
            }
        }

        public void SetHidePayInfo(bool Flag)
        {
            if (null != PayInfoContainer)
            {
                // Inverted flag: true hides the pay-info container.
                PayInfoContainer.isVisible = !Flag;
            }
        }

        public void SetRewardItemContainer(bool Flag)
        {
            if (null != rewardItemContainer)
            {
                rewardItemContainer.isVisible = Flag;
            }
        }

        public void SetGainButtonVisible(bool Flag)
        {
            // The button and its title label are shown or hidden together, because the title is a
            // separate child rather than the button's own label.
            if (null != this.GainRewardButton)
            {
                this.GainRewardButton.isVisible = Flag;
            }
            if (null != this.GainRewardButtonTitle)
            {
                this.GainRewardButtonTitle.isVisible = Flag;
            }
        }

        private void OnPayButtonClick()
        {
            GameLogic.VIPLogic.Instance().OnTriggerPayButton();
        }

        private void OnGainRewardClick()
        {
            // The check only guards the button field; the call passes no data from the dialog.
            if (null != this.GainRewardButton)
            {
                GameLogic.VIPLogic.Instance().OnTriggerGainGift();
            }
        }

        public void SetGainRewardButtonTitle(string str)
        {
            if (null != GainRewardButtonTitle)
                GainRewardButtonTitle.text = str;
        }

        public void SetGainRewardButtonVisible(bool Flag)
        {
            // Changes isEnabled and does not touch isVisible. SetGainButtonVisible is the method
            // that changes visibility.
            if (null != GainRewardButton)
                GainRewardButton.isEnabled = Flag;
        }


        private void OnRightButtonClick()
        {
            // The left and right clicks pass no arguments, and the dialog keeps no page state of
            // its own.
            GameLogic.VIPLogic.Instance().OnTriggerRightButton();
        }

        public void SetRightButtonVisible(bool Flag)
        {
            if (null != RightButton)
                RightButton.isVisible = Flag;
        }

        private void OnLeftButtonClick()
        {
            GameLogic.VIPLogic.Instance().OnTriggerLeftButton();
        }

        public void SetLefeButtonVisible(bool Flag)
        {
            if (null != LeftButton)
                LeftButton.isVisible = Flag;
        }

        #region
        public void SetRechargeValue(string rechargeValue)
        {
            if (null != PayMomeyLabel)
                PayMomeyLabel.text = rechargeValue;
        }

        public void SetCurLevel(string levelStr)
        {
            // The level is set as a sprite name on the CurLevelCount sprite, not as text.
            if (null != CurLevelSprite)
                CurLevelSprite.spriteName = levelStr;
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
            if (null != ExpBar)
                ExpBar.value = expValue;
        }

        public void SetVipInfo(string lableStr)
        {
            if (null != VipInfoLabel)
                VipInfoLabel.text = lableStr;
            // Same reset as in SetLevelPrivilege, done after the info text changes.
            if (null != VIpInfoPanel)
                VIpInfoPanel.ResetPosition();
        }

        public void ClearRewardItem()
        {
            // Calls the inherited Clear; this dialog keeps no reward-item list of its own.
            Clear();
        }
        #endregion
    }
}
