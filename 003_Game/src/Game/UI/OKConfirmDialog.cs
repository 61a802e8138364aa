using UnityEngine;
using Game.GameLogic;
using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// Confirm dialog with a text and an OK button; a modal one keeps the shared mask open until
    /// it is answered.
    /// </summary>
    public class OKConfirmDialog : Dialog
    {
        protected UIButton _okBtn;
        protected UILabel _content;
        protected UILabel _okBtnLabel;
        protected Callback _okCallback;
        protected bool _modal;
        private string _okDefaultText;

        protected override void Awake()
        {
            base.Awake();
            _content = GetChild<UILabel>("Content", true);
            _okBtn = GetChild<UIButton>("OKButton", true);
            _okBtnLabel = GetChild<UILabel>("OKButton/Label", false);
            if (_okBtnLabel != null)
                _okDefaultText = _okBtnLabel.text;
            if (_okBtn != null)
                EventDelegate.Add(_okBtn.onClick, OnOkBtnClick);
        }

        /// <summary>
        /// The dialog closes (a modal one also closes the shared mask) before the callback runs, so
        /// the callback may open the next notice in the same dialog.
        /// </summary>
        protected virtual void OnOkBtnClick()
        {
            Callback callback = _okCallback;
            Close();
            if (_modal)
            {
                ConfirmDialogManager.Instance().CloseMaskDialog();
            }
            if (callback != null)
            {
                callback();
            }
        }

        public void SetText(string text)
        {
            if (_content != null)
                _content.text = text;
        }

        /// <summary>
        /// An empty text puts back the button's own text.
        /// </summary>
        public void SetOKButtonText(string text)
        {
            if (_okBtnLabel != null)
                _okBtnLabel.text = string.IsNullOrEmpty(text) ? _okDefaultText : text;
        }

        public void SetModalDialog(bool modal)
        {
            _modal = modal;
            if (_modal && DialogManager.Instance().openMaskDialog != null)
                DialogManager.Instance().openMaskDialog();
        }

        public void SetOKCallback(Callback callback)
        {
            _okCallback = callback;
        }
    }
}
