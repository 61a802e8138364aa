/*
 * Base for a page inside a PageDialog: the dialog sets itself as owner in AddPage, and the page
 * forwards Close to that owner and reports itself shown only when it is visible and its owner is
 * shown.
 */
using Engine.UI;

namespace Game.UI
{
    public class UIPage : UIComponent
    {
        public virtual void Clear()
        {
        }

        Dialog m_pOwnDialog;
        public void SetOwnDialog(Dialog dialog)
        {
            m_pOwnDialog = dialog;
        }

        public Dialog getOwnDialog()
        {
            return m_pOwnDialog;
        }

        public void Close()
        {
            if (m_pOwnDialog != null)
            {
                m_pOwnDialog.Close();
            }
        }

        public bool IsShow()
        {
            if (!isVisible) return false;

            if (m_pOwnDialog == null) return false;

            return m_pOwnDialog.IsShow();
        }
    }
}
