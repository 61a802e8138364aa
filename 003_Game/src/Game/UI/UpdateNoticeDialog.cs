/*
 * A notice popup with a text and one or two buttons. Show chooses the layout: with two buttons the
 * exit button stays at its designed place, and with one it moves to x = 0 while the action button
 * is hidden. On each click, the popup first closes if autoClose was set, then runs the callback
 * stored for that button.
 */
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    internal class UpdateNoticeDialog : UIComponent
    {
        private UILabel _noticeLabel = null;
        private UILabel _exitButtonLabel = null;
        private UILabel _actButtonLabel = null;
        private UIButton _exitButton = null;
        private UIButton _actButton = null;
        private Vector3 _exitPositionNormal;
        private Vector3 _exitPositionMiddle;
        private Callback _exitCallback = null;
        private Callback _actCallback = null;
        /// <summary>
        /// Set by every Show call and read by both click handlers.
        /// </summary>
        private bool _autoClose = true;

        protected override void Awake()
        {
            base.Awake();

            _exitButton = GetChild<UIButton>("ExitButton", true);
            _actButton = GetChild<UIButton>("ActButton", true);
            _exitButtonLabel = GetChild<UILabel>("ExitButton/Label", true);
            _actButtonLabel = GetChild<UILabel>("ActButton/Label", true);
            _noticeLabel = GetChild<UILabel>("NoticeLabel", true);

            // All five children are used without null checks, so each must exist.
            _exitPositionNormal = _exitButton.transform.localPosition;
            _exitPositionMiddle = _exitPositionNormal;
            // Keeps y and z and only centres x: a designed position of (-120, -80, 0) gives (0,
            // -80, 0).
            _exitPositionMiddle.x = 0;

            EventDelegate.Add(_exitButton.onClick, new EventDelegate.Callback(OnExitClick));
            EventDelegate.Add(_actButton.onClick, new EventDelegate.Callback(OnActClick));
        }

        public void Close()
        {
            this.isVisible = false;
        }

        public void Show(bool twoButton, bool autoClose = true)
        {
            this.isVisible = true;
            _autoClose = autoClose;
            if (twoButton)
            {
                _exitButton.transform.localPosition = _exitPositionNormal;
                _exitButton.gameObject.SetActive(true);
                _actButton.gameObject.SetActive(true);
            }
            else
            {
                _exitButton.transform.localPosition = _exitPositionMiddle;
                _exitButton.gameObject.SetActive(true);
                _actButton.gameObject.SetActive(false);
            }
        }

        public void SetNoticeText(string text)
        {
            _noticeLabel.text = text;
        }

        public void SetExitText(string text)
        {
            _exitButtonLabel.text = text;
        }

        public void SetActText(string text)
        {
            _actButtonLabel.text = text;
        }

        public void SetExitCallback(Callback callback)
        {
            _exitCallback = callback;
        }

        public void SetActCallback(Callback callback)
        {
            _actCallback = callback;
        }

        private void OnExitClick()
        {
            if (_autoClose)
            {
                // Closing before the callback lets the callback call Show again without the popup
                // being hidden afterwards.
                Close();
            }
            if (_exitCallback != null)
            {
                _exitCallback();
            }
        }

        private void OnActClick()
        {
            if (_autoClose)
            {
                Close();
            }
            // A missing callback is skipped, and the popup still closes when autoClose is true.
            if (_actCallback != null)
            {
                _actCallback();
            }
        }
    }
}//namespace
