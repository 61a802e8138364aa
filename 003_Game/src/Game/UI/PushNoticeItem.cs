/*
 * Component on one notice button. It remembers the notice ID given by PushNoticeDialog, toggles
 * its red-point sprite and light-effect object, and on click passes the ID to PushNoticeLogic.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    class PushNoticeItem : UIComponent
    {
        /// <summary>
        /// Stays 0 until SetNoticeID runs, so a click before then reports notice 0.
        /// </summary>
        private ushort mNoticeID;

        private UISprite mRedPointSprite;
        private UIButton mButton;
        private GameObject mLightFxGo;

        public PushNoticeItem()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mRedPointSprite = GetChild<UISprite>("RedPoint");
            mButton = GetChild<UIButton>("Button");
            mLightFxGo = GetChildObject("LightFX");

            if (mButton != null)
            {
                EventDelegate.Add(mButton.onClick, OnClickButton);
            }
        }

        public void SetNoticeID(ushort noticeID)
        {
            mNoticeID = noticeID;
        }

        public ushort GetNoticeID()
        {
            return mNoticeID;
        }

        public void ShowRedPoint(bool isShow)
        {
            if (mRedPointSprite != null)
            {
                mRedPointSprite.isVisible = isShow;
            }
        }

        public void ShowFx(bool isPlay)
        {
            if (mLightFxGo != null)
            {
                // Activates or deactivates the LightFX GameObject together with all of its
                // children.
                mLightFxGo.SetActive(isPlay);
            }
        }

        private void OnClickButton()
        {
            PushNoticeLogic.Instance().OnTriggerPushNotice(mNoticeID);
        }
    }
}
