/*
 * A page where the player types a code into an input field and presses an exchange button. The
 * click is forwarded to the WelfareLogic singleton. GetInputInfo, ClearInputInfo and
 * SetWelfareTitle let callers read or reset the field and set the heading.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
	public class ExchangeGiftPage : UIPage
	{
        private UIInput mInputInfoTitle;
        private UIButton mExchangeButton;
        private UILabel mTitle;

        public ExchangeGiftPage()
		{}

        protected override void Awake()
        {
            base.Awake();

            this.mInputInfoTitle = this.GetChild<UIInput>("InputInfoTitle");
            this.mExchangeButton = this.GetChild<UIButton>("ExchangeButton");
            this.mTitle = this.GetChild<UILabel>("Title");

            // The click handler is registered only when the ExchangeButton child was found.
            if (mExchangeButton != null)
            {
                EventDelegate.Add(mExchangeButton.onClick, OnExchangeButtonClicked);
            }
        }

        public string GetInputInfo()
        {
            if (null != mInputInfoTitle)
                return this.mInputInfoTitle.value;

            // Returns null when the input child was not found, so callers reading the code must
            // handle null as well as an empty string.
            return null;
        }

        public void ClearInputInfo()
        {
            if (null != mInputInfoTitle)
                mInputInfoTitle.value = null;
        }

        private void OnExchangeButtonClicked()
        {
            WelfareLogic.Instance().OnTriggerExchangeCodeButton();
        }

        public void SetWelfareTitle(string welfareTitle)
        {
            if (null != mTitle)
                mTitle.text = welfareTitle;
        }
    }
}
