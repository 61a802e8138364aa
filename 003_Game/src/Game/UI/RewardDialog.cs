/*
 * A dialog built on GiftIconDialog that adds a condition label and a gain button whose click goes
 * to the WelfareRewardLogic singleton. ClearRewardItem delegates to the inherited Clear, and
 * SetGainButtonVisible sets the button's state and caption together.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
	public class RewardDialog : GiftIconDialog
	{
        UIButton mGainButton;
        UILabel mCondition;
        UILabel mGainButtonLabel;

        public RewardDialog()
		{}

        protected override void Awake()
        {
            base.Awake();

            this.mGainButton = this.GetChild<UIButton>("GainButton");
            this.mGainButtonLabel = this.GetChild<UILabel>("GainButton/Label");

            if (mGainButton != null)
            {
                EventDelegate.Add(mGainButton.onClick, OnGainButtonClicked);
            }

            this.mCondition = this.GetChild<UILabel>("Condition");
        }

        void OnGainButtonClicked()
        {
            WelfareRewardLogic.Instance().OnGainGiftButton();
        }

        public void ClearRewardItem()
        {
            Clear();
        }

        public void SetCondition(string text)
        {
            if (null != this.mCondition)
            {
                this.mCondition.text = text;
            }
        }

        /// <summary>
        /// visible is applied to isEnabled rather than to visibility, so false leaves the button on
        /// screen but unclickable; the label text is updated in both cases.
        /// </summary>
        public void SetGainButtonVisible(bool visible, string title)
        {
            if (null != mGainButton)
            {
                mGainButton.isEnabled = visible;
            }

            if (null != this.mGainButtonLabel)
            {
                mGainButtonLabel.text = title;
            }
        }
    }
}
