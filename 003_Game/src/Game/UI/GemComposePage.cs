/*
 * Gem composition page built on GemBasePage. It adds a secure-item slot, a toggle for using it, a
 * reset button and its own description label. User actions are forwarded to ItemRemakeLogic:
 * clicking the slot, flipping the toggle and pressing reset each call a separate handler there.
 * The secure widgets are shown only when GameConfig.GOV_REVIEW is false and SystemParamLogic
 * reports a success rate. Clear empties the secure slot after the base page and gem list are
 * reset.
 */
using UnityEngine;

using Engine;
using Engine.UI;

using Data;
using Game.GameLogic;

namespace Game.UI
{
    public class GemComposePage : GemBasePage
    {
        UIItemSlot mSecureItem;
        UIToggle mUseSecureButton;
        UIButton mResetButton;
        UILabel mRemakeDesc;
        UILabel mSecureText;

        protected override void Awake()
        {
            base.Awake();

            mSecureItem = this.AddComponentToChild<UIItemSlot>("SecureItem", true);
            mUseSecureButton = this.GetChild<UIToggle>("UseSecureButton", true);
            mResetButton = this.GetChild<UIButton>("ResetButton", true);
            mRemakeDesc = this.GetChild<UILabel>("RemakeDesc", true);
            mSecureText = this.GetChild<UILabel>("SecureText", false);

            if (mUseSecureButton != null)
            {
                // The toggle is set on before its onChange handler is added, so this starting
                // value is not forwarded through OnTriggerUseSecure.
                mUseSecureButton.value = true;
                EventDelegate.Add(mUseSecureButton.onChange, new EventDelegate.Callback(OnTriggerUseSecure));
            }

            if (mResetButton != null)
            {
                EventDelegate.Add(mResetButton.onClick, OnReset);
            }

            if (mSecureItem != null)
            {
                EventDelegate.Add(mSecureItem.onClick, OnSecureAmulet);
            }

            // Both conditions must hold. For example, with GOV_REVIEW false and HasSuccessRate()
            // true, bShow is true; if either one fails, the secure text, the slot content and the
            // toggle are hidden.
            bool bShow = !GameConfig.GOV_REVIEW && SystemParamLogic.Instance().HasSuccessRate();
            ShowSecureItem(bShow);
        }

        public void ShowSecureItem(bool bShow)
        {

            if (mSecureText != null)
            {
                mSecureText.isVisible = bShow;
            }

            if (mSecureItem != null)
            {
                // The slot itself stays active; only its content visibility follows bShow. The
                // text and toggle are hidden outright.
                mSecureItem.showContent = bShow;
            }

            if (mUseSecureButton != null)
            {
                mUseSecureButton.isVisible = bShow;
            }
        }

        public override void Clear()
        {
            base.Clear();
            SetSecureItem(string.Empty, string.Empty, string.Empty);
        }

        void OnSecureAmulet()
        {
            ItemRemakeLogic.Instance().OnTriggerSecureAmulet();
        }

        public void SelectUseSecure(bool bSelect)
        {
            if (mUseSecureButton != null)
            {
                mUseSecureButton.value = bSelect;
            }
        }

        void OnTriggerUseSecure()
        {
            // Sends the toggle's current value, so the logic receives the state after the change.
            ItemRemakeLogic.Instance().OnTriggerUseSecureAmulet(mUseSecureButton.value);
        }

        void OnReset()
        {
            ItemRemakeLogic.Instance().OnTriggerGemComposeReset();
        }

        #region SecureItemSlot

        /// <summary>
        /// All three fields are set together. Clear passes empty strings to blank the slot.
        /// </summary>
        public void SetSecureItem(string icon, string quality, string count)
        {
            if (mSecureItem != null)
            {
                mSecureItem.SetIcon(icon);
                mSecureItem.SetQuality(quality);
                mSecureItem.SetCount(count);
            }
        }

        #endregion

        public void SetRemakeDesc(string desc)
        {
            if (mRemakeDesc != null)
            {
                mRemakeDesc.text = desc;
            }
        }
    }
}
