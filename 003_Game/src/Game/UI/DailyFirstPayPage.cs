/*
 * A web activity page for a daily first-payment offer. Awake finds the icon, reward text and pay
 * button, and a click on the button opens the pay dialog through GameLogic.PayLogic. The setters
 * fill these widgets from outside and do nothing when a child was not found.
 */
using Engine;
using Engine.Sheath;
using Engine.Ext;
using Engine.Sheath.Window;
using Engine.Utility;
using EGmEx;
using Engine.UI;
using Engine.Event;
using EData;
using EGame;
using UnityEngine;

namespace Game.UI
{
    public class DailyFirstPayPage : WebActivityBasePage
    {
        private UILabel RewardInfoLabel;
        private UILabel PayButtonText;
        private UISprite IconSprite;
        private UIButton PayButton;

        public DailyFirstPayPage()
        {

        }

        protected override void Awake()
        { 
            base.Awake();
            IconSprite = this.GetChild<UISprite>("Icon", true);
            RewardInfoLabel = this.GetChild<UILabel>("RewardInfo", true);
            PayButtonText = this.GetChild<UILabel>("PayButton/Label", true);
            PayButton = this.GetChild<UIButton>("PayButton", true);
            if (this.PayButton != null)
            {
                // Wired only when the button exists. The handler takes no data from the page.
                EventDelegate.Add(this.PayButton.onClick, new EventDelegate.Callback(this.OnPayButtonClick));
            }
        }

        private void OnPayButtonClick()
        {
            GameLogic.PayLogic.Instance().OpenPayDialog();
        }

        public void SetIcon(string iconName)
        {
            if (null != this.IconSprite)
            {
                // The string is used as a sprite name, not as label text.
                this.IconSprite.spriteName = iconName;
            }
        }
        public void SetRewardInfo(string info)
        {
            if (null != this.RewardInfoLabel)
            {
                this.RewardInfoLabel.text = info;
            }
        }

        public void SetPayButtonText(string text)
        {
            if (null != this.PayButtonText)
            {
                this.PayButtonText.text = text;
            }
        }

        public void SetPayButtonEnable(bool enable)
        {
            if (null != this.PayButton)
            {
                // Changes only the enabled flag. The click handler registered in Awake stays
                // attached either way.
                this.PayButton.enabled = enable;
            }
        }
    }
}
