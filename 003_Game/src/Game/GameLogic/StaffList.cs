/*
 * Shows the credits text in a dialog, loading the dialog and the text lazily and caching both for
 * later opens. The dialog is made on first open and forgotten when it is disposed. The text is
 * read from a file once, and every later open reuses it. show_text runs only while the dialog
 * exists and is shown, because the text may arrive by callback after the dialog has been closed.
 */
using UnityEngine;
using Game.UI;
using VFS;
using World;
using Module;


namespace Game.GameLogic
{
    public class StaffList
    {

        static StaffList st;
        StaffListDialog m_list;
        /// <summary>
        /// null means the text has not been loaded yet; a failed load stores an empty string, so it
        /// is not retried.
        /// </summary>
        string m_data;

        public StaffList()
        {

        }

        static public StaffList Instance()
        {
            if (st == null)
            {
                st = new StaffList();
            }
            return st;
        }

        public void OpenStaffListDialog()
        {

            if (m_list == null)
            {
                m_list = UIAssets.CreateDialog<StaffListDialog>("LoginPanel.dat", "StaffListDialog");
                if (m_list == null)
                    return;

                // Clearing the reference on dispose makes the next open create a new dialog
                // instead of using a disposed one.
                m_list.disposeHandle += () =>
                {
                    m_list = null;
                };
            }

            m_list.Show();

            if (m_data == null)
            {
                AssetLoadManager.Instance().LoadText("media/Credits.bin", (asset1, asset2, asset3) =>
                {
                    // The second callback argument carries the text; any other value causes an
                    // invalid-cast error here.
                    m_data = asset2 != null ? (string)asset2 : string.Empty;

                    show_text();

                }, null, null, 500);
            }
            else
            {
                show_text();
            }
        }

        private void show_text()
        {
            if (!IsInited())
                return;

            m_list.SetText(m_data);
            m_list.SetTweenProgressBarToBegin();
        }

        // 是否已经初始化了
        private bool IsInited()
        {
            return m_list != null && m_list.IsShow();
        }


        /// <summary>
        /// m_list is not set to null here; only the disposeHandle callback resets it.
        /// </summary>
        public void Close()
        {
            if (m_list != null)
            {
                m_list.Clear();
                m_list.Close();
            }
        }


    }

}
