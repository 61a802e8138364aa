/*
 * Dialog for a special pay offer. Awake finds the pay button and its label, then attaches an image
 * to Bg and a digit countdown to CD. Setters fill these, and a pay click goes to SpecialPushLogic.
 * isPurchaseEnd records whether a pay click happened since the last Show.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class SpecialPushDialog : Dialog
    {
        UIButton mPayButton;
        UILabel mPayButtonText;
        UIImage mImage;
        UIDigitCountDown mCountDown;

        public SpecialPushDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mPayButton = GetChild<UIButton>("PayButton");
            mPayButtonText = GetChild<UILabel>("PayButton/Label");

            if (mPayButton != null)
            {
                EventDelegate.Add(mPayButton.onClick, OnClickPayButton);
            }

            mImage = AddComponentToChild<UIImage>("Bg");
            mCountDown = AddComponentToChild<UIDigitCountDown>("CD");
        }

        /// <summary>
        /// Set by a pay click, so the next show asks for the offer's rule details again; cleared
        /// once that show has run.
        /// </summary>
        public bool isPurchaseEnd;

        public override void Show()
        {
            base.Show();
            // Cleared after base.Show, so any code that base.Show runs still sees the flag a pay
            // click set.
            isPurchaseEnd = false;
        }

        private void OnClickPayButton()
        {
            // Set before the logic call, so SpecialPushLogic already sees true while it handles
            // the click.
            isPurchaseEnd = true;
            SpecialPushLogic.Instance().OnTriggerSpecialPayButton();
        }

        public void SetImagePath(string path)
        {
            if (mImage != null)
            {
                mImage.SetTexture(path, 500);
            }
        }

        public void SetCDCountDown(int cdcountdown)
        {
            if (mCountDown != null)
            {
                mCountDown.SetRemainTime(cdcountdown);
            }
        }

        public void SetPayButtonEnabled(bool enabled)
        {
            if (mPayButton != null)
            {
                // Changes the UIButton component's enabled flag, not its visibility property.
                mPayButton.enabled = enabled;
            }
        }

        public void SetPaySprice(string title)
        {
            if (mPayButtonText != null)
            {
                mPayButtonText.text = title;
            }
        }
    }
}
