/*
 * Activity page for repeated payment rewards, built on WebActivityBasePage's title, info and time
 * labels. Awake finds labels, a progress slider, a reward slot and three buttons by child path and
 * hooks their clicks. Outside logic then fills them through the setters, each of which does
 * nothing when its child is missing. Clicks go to singletons: the pay button opens PayLogic's pay
 * dialog, and the gain and quick-gain buttons send requests to WebActivityLogic. The reward slot
 * opens item details for the item template stored in it.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class RepetitionPayPage : WebActivityBasePage, IItemGiftIconListener
    {
        UISprite mIconSprite;
        UIButton mPayButton;
        UIButton mGainGiftButton;
        UISlider mProgressBar;
        UILabel mTotalPayCountTitle;
        UILabel mLimitCount;
        UILabel mPayCount;
        UILabel mConditionValue;
        UILabel mGainGiftCount;
        UILabel mPayButtonText;
        UIButton mQuickGainGiftBtn;
        UIItemSlot mReward;  //领取奖励的显示

        public RepetitionPayPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mPayButtonText = GetChild<UILabel>("PayButton/Label");
            mIconSprite = GetChild<UISprite>("Icon");
            mProgressBar = GetChild<UISlider>("EXPBar");
            mTotalPayCountTitle = GetChild<UILabel>("TotalPayCount");
            mLimitCount = GetChild<UILabel>("LimitCount");
            mPayCount = GetChild<UILabel>("PayCount");
            mConditionValue = GetChild<UILabel>("ComditionValue");
            mGainGiftCount = GetChild<UILabel>("GainGiftCount");
            mQuickGainGiftBtn = GetChild<UIButton>("QucikGainGiftBtn");
            if (mQuickGainGiftBtn != null)
            {
                EventDelegate.Add(mQuickGainGiftBtn.onClick, OnClickQuickGainGiftBtn);
            }

            // The reward slot is attached with AddComponentToChild rather than fetched with
            // GetChild. Its onClick is then hooked the same way as the buttons'.
            mReward = AddComponentToChild<UIItemSlot>("RewardItem");
            if (mReward != null)
            {
                EventDelegate.Add(mReward.onClick, OnClickReward);
            }

            mPayButton = GetChild<UIButton>("PayButton");
            if (mPayButton != null)
            {
                EventDelegate.Add(mPayButton.onClick, OnClickPayButton);
            }

            mGainGiftButton = GetChild<UIButton>("GainGiftButton");
            if (mGainGiftButton != null)
            {
                EventDelegate.Add(mGainGiftButton.onClick, OnClickGainGiftButton);
            }
        }

        private void OnClickReward()
        {
            // UIItemSlot.current gives the clicked slot. A slot with no user data, meaning no
            // reward has been set through SetReward, is ignored.
            UIItemSlot slot = UIItemSlot.current;

            object templateObj = slot.GetUserData();
            if (templateObj == null)
            {
                return;
            }

            // The cast needs a boxed uint, which SetReward stores from itemTempateID.
            ItemDetailLogic.Instance().ShowItemDetail((uint)slot.GetUserData(), 0);
        }


        private void OnClickQuickGainGiftBtn()
        {

            WebActivityLogic.Instance().RequestQuickGainGiftBtn();
        }

        public void SetQuickGainGiftBtnVisible(bool visible)
        {
            if (mQuickGainGiftBtn != null)
            {
                mQuickGainGiftBtn.isVisible = visible;
            }
        }


        private void OnClickPayButton()
        {

            PayLogic.Instance().OpenPayDialog();
        }

        private void OnClickGainGiftButton()
        {
            // Always requests with condition index 0, whereas each WebActivityInfoItem row passes
            // its own conditionIndex.
            WebActivityLogic.Instance().RequestGainGiftButton(0);
        }

        public void SetProgressBar(float value)
        {
            if (mProgressBar != null)
            {
                // The value is handed to the slider as given, with no clamping here.
                mProgressBar.value = value;
            }
        }

        public void SetTotalPayCount(string count)
        {
            if (mTotalPayCountTitle != null)
            {
                mTotalPayCountTitle.text = count;
            }
        }

        public void SetConditionValue(string condition)
        {
            if (mConditionValue != null)
            {
                mConditionValue.text = condition;
            }
        }

        /// <summary>
        /// The progress text goes into the PayCount label.
        /// </summary>
        public void SetProgressValue(string progress)
        {
            if (mPayCount != null)
            {
                mPayCount.text = progress;
            }
        }

        public void SetGainGiftCount(string count)
        {
            if (mGainGiftCount != null)
            {
                mGainGiftCount.text = count;
            }
        }

        public void SetIcon(string icon)
        {
            if (mIconSprite != null)
            {
                mIconSprite.spriteName = icon;
            }
        }

        public void SetPayButtonVisible(bool visible)
        {
            if (mPayButton != null)
            {
                mPayButton.isVisible = visible;
            }
        }

        public void SetPayButtonText(string text)
        {
            if (mPayButtonText != null)
            {
                mPayButtonText.text = text;
            }
        }

        /// <summary>
        /// Changes the pay button's enabled flag, which is separate from the isVisible flag set by
        /// SetPayButtonVisible. Callers can set the two independently.
        /// </summary>
        public void SetPayButtonEnabled(bool enabled)
        {
            if (mPayButton != null)
            {
                mPayButton.enabled = enabled;
            }
        }

        public void SetGainGiftVisible(bool visible)
        {
            if (mGainGiftButton != null)
            {
                mGainGiftButton.isVisible = visible;
            }
        }

        public void SetLimitCount(string count)
        {
            if (mLimitCount != null)
            {
                mLimitCount.text = count;
            }
        }

        /// <summary>
        /// Fills the single reward slot. The template ID stored as user data is what OnClickReward
        /// later passes to ItemDetailLogic.
        /// </summary>
        public void SetReward(UIAtlas atlas, string iconName, string count, string quality, string qualityFX, uint itemTempateID)
        {
            if (mReward != null)
            {
                mReward.SetAtlas(atlas);
                mReward.SetIcon(iconName);
                mReward.SetCount(count);
                mReward.SetQuality(quality);
                mReward.SetQualityFX(qualityFX);
                mReward.SetUserData(itemTempateID);
            }
        }

        /// <summary>
        /// Implements IItemGiftIconListener by sending the gift to the one reward slot through
        /// SetReward, with icon as the sprite name.
        /// </summary>
        public void SetItemGiftContent(int id, UIAtlas atlas, string icon, string iconName, string count, string quality, string qualityFX, uint templateID, uint arg)
        {
            SetReward(atlas, icon, count, quality, qualityFX, templateID);
        }
    }
}
