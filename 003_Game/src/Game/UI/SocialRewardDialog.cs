/*
 * Extends the item gift detail dialog with a social level label and a get-reward button. Clicks on
 * that button go to the ISocialRewardUIListener set through SetListener and are ignored while none
 * is set.
 */
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    public class SocialRewardDialog : ItemGiftDetailDialog
    {
        private UILabel _socialLv = null;
        private UIButton _getReward = null;
        private ISocialRewardUIListener _listener = null;

        protected override void Awake()
        {
            base.Awake();

            _socialLv = GetChild<UILabel>("SocialLevel");
            _getReward = GetChild<UIButton>("GetButton");

            if (_getReward != null)
                EventDelegate.Add(_getReward.onClick, OnClickGetReward);
        }

        public void SetListener(ISocialRewardUIListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Sets the button component's enabled flag; the button's visibility is not changed.
        /// </summary>
        public void EnableGetButton(bool enable)
        {
            if (_getReward != null)
                _getReward.enabled = enable;
        }

        void OnClickGetReward()
        {
            if (_listener != null)
                _listener.OnTriggerGetReward();
        }

        public void SetSocialLevel(string level)
        {
            if (_socialLv != null)
                _socialLv.text = level;
        }
    }
}
