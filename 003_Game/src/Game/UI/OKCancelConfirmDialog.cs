using UnityEngine;
using Game.GameLogic;
using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// Adds a Cancel button to the OK confirm dialog.
    /// </summary>
    public class OKCancelConfirmDialog : OKConfirmDialog
    {

        #region 
        protected UIButton _cancelBtn;
        protected Callback _cancelCallback;

        #endregion

        #region unity call back

        protected override void Awake()
        {
            base.Awake();
            _cancelBtn = GetChild<UIButton>("CancelButton", true);
            // There is no null check here, so the layout must contain CancelButton.
            EventDelegate.Add(_cancelBtn.onClick, OnCancelBtnClick);
        }

        /// <summary>
        /// The dialog closes (a modal one also closes the shared mask, which would otherwise keep
        /// blocking input) before the callback runs, so the callback may open the next notice.
        /// </summary>
        protected virtual void OnCancelBtnClick()
        {
            Callback callback = _cancelCallback;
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

        #endregion

        #region message function

        public void SetCancelCallback(Callback callback)
        {
            _cancelCallback = callback;
        }

        #endregion
    }
}
