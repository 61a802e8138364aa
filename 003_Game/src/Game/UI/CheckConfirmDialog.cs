/*
 * Adds an optional check toggle, found under the child "Check", to the OK/Cancel confirm dialog.
 * Show clears the toggle every time the dialog opens. On OK the base OK handling runs first, and
 * then checkHandle receives the toggle state, or false when the toggle child is absent.
 */
using UnityEngine;

namespace Game.UI
{
    public class CheckConfirmDialog : OKCancelConfirmDialog
    {
        public delegate void CheckDelegate(bool check);
        private UIToggle m_toggleCheck;
        /// <summary>
        /// Invoked only from the OK path, after the base OK handling. Cancel is not overridden
        /// here, so it never reports the check state.
        /// </summary>
        public CheckDelegate checkHandle;
        protected override void Awake()
        {
            base.Awake();
            m_toggleCheck = GetChild<UIToggle>("Check", true);
            if (m_toggleCheck != null)
            {
                m_toggleCheck.value = false;
            }
        }

        public override void Show()
        {
            base.Show();
            SetCheck(false);
        }

        public void SetCheck(bool check)
        {
            if (m_toggleCheck != null)
            {
                m_toggleCheck.value = check;
            }
        }

        public void ShowCheck(bool visible)
        {
            if (m_toggleCheck != null)
            {
                m_toggleCheck.isVisible = visible;
            }
        }

        protected override void OnOkBtnClick()
        {
            base.OnOkBtnClick();
            bool check = false;
            if (m_toggleCheck != null)
            {
                check = m_toggleCheck.value;
            }
            if (checkHandle != null)
            {
                checkHandle(check);
            }
        }
    }
}
