/*
 * Lazy singleton that owns one instance each of several dialogs: OK, OK/Cancel, auto-buy notice,
 * relive and game status. It also owns two mask overlays. Each dialog is created from its UI panel
 * asset on first open and reused afterwards. The open methods show the dialog first and then set
 * its text, modal state and callbacks. Construction registers the mask open and close methods as
 * delegates on UI.DialogManager, which then drives the masks. Clear closes the dialogs and masks
 * but keeps the objects for reuse, and it leaves the game status dialog alone, which closes only
 * through CloseGameStatusDialog.
 */
using UnityEngine;
using Source;
using Data;
using Engine.Utility;
using State;

namespace Game.GameLogic
{
    class ConfirmDialogManager
    {
        /// <summary>
        /// Created by Instance() on first use. The constructor rebinds DialogManager's mask
        /// delegates, so every instance that gets constructed takes them over.
        /// </summary>
        private static ConfirmDialogManager instance = null;
        private UI.OKConfirmDialog m_OkConfirmDialog = null;
        private UI.OKCancelConfirmDialog m_OkCancelConfirmDialog = null;
        private UI.OKCancelConfirmDialog m_autoBuyNoticeDialog = null;
        private UI.Dialog m_maskDialog = null;
        private UI.Dialog m_lowLayerMask = null;
        /// <summary>
        /// Records whether the low-layer mask is currently wanted. The panel loads asynchronously,
        /// so a close that arrives before loading finishes clears this flag, and
        /// ShowLowLayerMaskDialog then creates the dialog without showing it.
        /// </summary>
        private bool isLoadLowLayerMask;
        private UI.ReliveDialog m_reliveDialog = null;
        private UI.GameStatusDialog m_GameStatusDiaglog = null;

        public ConfirmDialogManager()
        {
            // The mask handlers are private, so these delegates are the only way they get called
            // from outside this class.
            UI.DialogManager.Instance().closeMaskDialog = CloseMaskDialog;
            UI.DialogManager.Instance().openMaskDialog = OpenMaskDialog;
            UI.DialogManager.Instance().openLowLayerMaskDialog = OpenLowLayerMaskDialog;
            UI.DialogManager.Instance().closeLowLayerMaskDialog = CloseLowLayerMaskDialog;
        }

        static public ConfirmDialogManager Instance()
        {
            if (instance == null)
            {
                instance = new ConfirmDialogManager();
            }
            return instance;
        }

        public void Clear()
        {
            if (m_OkConfirmDialog != null)
            {
                m_OkConfirmDialog.Close();
            }

            if (m_OkCancelConfirmDialog != null)
            {
                m_OkCancelConfirmDialog.Close();
            }

            if (m_maskDialog != null)
            {
                m_maskDialog.Close();
            }

            if (m_reliveDialog != null)
            {
                m_reliveDialog.Close();
            }

            if (m_autoBuyNoticeDialog != null)
            {
                m_autoBuyNoticeDialog.Close();
            }

            CloseLowLayerMaskDialog();
        }

        /// <summary>
        /// 打开确认对话框
        /// </summary>
        /// <param name="isSticky">是否粘焊</param>
        /// <param name="msg">确认框的文字</param>
        public void OpenOKConfirmDialog(bool isSticky, string msg, Callback okCallback = null, string okText = "")
        {
            // If creation fails, the method returns silently and nothing is shown. On later calls
            // the cached dialog is shown again with the new text and callbacks replacing the old
            // ones.
            if (m_OkConfirmDialog == null)
            {
                m_OkConfirmDialog = UI.UIAssets.CreateDialog<UI.OKConfirmDialog>("ConfirmPanel.dat", "OKConfirmDialog");
                if (m_OkConfirmDialog == null)
                    return;
            }
            m_OkConfirmDialog.isSticky = isSticky;
            m_OkConfirmDialog.Show();
            m_OkConfirmDialog.SetText(msg);
            m_OkConfirmDialog.SetOKButtonText(okText);
            // isSticky sets both the dialog's sticky field and its modal mode.
            m_OkConfirmDialog.SetModalDialog(isSticky);
            m_OkConfirmDialog.SetOKCallback(okCallback);
        }

        /// <summary>
        /// 打开取消确认对话框
        /// </summary>
        /// <param name="isSticky">是否粘焊</param>
        /// <param name="msg">填充的内容</param>
        /// <param name="okCallback">点击'确定'按钮的回调函数</param>
        /// <param name="cancelCallback">点击'取消'按钮的回调函数</param>
        public void OpenOkCancelConfirmDialog(bool isSticky, string msg, Callback okCallback = null, Callback cancelCallback = null)
        {
            if (m_OkCancelConfirmDialog == null)
            {
                m_OkCancelConfirmDialog = UI.UIAssets.CreateDialog<UI.OKCancelConfirmDialog>("ConfirmPanel.dat", "OKCancelConfirmDialog");
                if (m_OkCancelConfirmDialog == null)
                    return;
            }
            m_OkCancelConfirmDialog.isSticky = isSticky;
            m_OkCancelConfirmDialog.Show();
            m_OkCancelConfirmDialog.SetText(msg);
            m_OkCancelConfirmDialog.SetModalDialog(isSticky);
            m_OkCancelConfirmDialog.SetOKCallback(okCallback);
            m_OkCancelConfirmDialog.SetCancelCallback(cancelCallback);

        }


        /// <summary>
        /// 自动银元宝购买通知对话框
        /// </summary>
        public void OpenAutoBuyNoticeDialog(bool isSticky, string msg, Callback okCallback = null, Callback cancelCallback = null)
        {
            // Built from the OK/Cancel dialog class but kept as a separate object from the regular
            // OK/Cancel dialog. Opening one therefore does not change the other's text or
            // callbacks.
            if (m_autoBuyNoticeDialog == null)
            {
                m_autoBuyNoticeDialog = UI.UIAssets.CreateDialog<UI.OKCancelConfirmDialog>("ConfirmPanel.dat", "AutoBuyNoticeDialog");
                if (m_autoBuyNoticeDialog == null)
                    return;
            }
            m_autoBuyNoticeDialog.isSticky = isSticky;
            m_autoBuyNoticeDialog.Show();
            m_autoBuyNoticeDialog.SetText(msg);
            m_autoBuyNoticeDialog.SetModalDialog(isSticky);
            m_autoBuyNoticeDialog.SetOKCallback(okCallback);
            m_autoBuyNoticeDialog.SetCancelCallback(cancelCallback);
        }

        private void OpenMaskDialog()
        {
            if (!m_maskDialog)
            {
                m_maskDialog = UI.UIAssets.CreateDialog<UI.Dialog>("ConfirmPanel.dat", "MaskDialog");
                if (!m_maskDialog)
                    return;
            }
            m_maskDialog.Show();
        }

        public void CloseMaskDialog()
        {
            if (m_maskDialog)
            {
                m_maskDialog.Close();
            }
        }

        private void OpenLowLayerMaskDialog()
        {
            // Set before loading starts so that the show at the end of the asynchronous load knows
            // the mask is still wanted.
            isLoadLowLayerMask = true;
            if (m_lowLayerMask == null)
            {
                // On first open, MaskPanel.dat is loaded, and LoadLowLayerMaskDialog receives the
                // progress updates. It creates and shows the dialog once progress reaches 1. After
                // that the cached dialog is shown directly.
                UI.UIAssets.LoadUIPanel("MaskPanel.dat", LoadLowLayerMaskDialog);
            }
            else
            {
                ShowLowLayerMaskDialog();
            }
        }

        private void LoadLowLayerMaskDialog(float progress)
        {
            if (progress >= 1)
            {
                ShowLowLayerMaskDialog();
            }
        }

        private void ShowLowLayerMaskDialog()
        {
            if (m_lowLayerMask == null)
            {
                m_lowLayerMask = UI.UIAssets.CreateDialog<UI.Dialog>("MaskPanel.dat",
                    "LowLayerMaskDialog");
                if (m_lowLayerMask == null)
                    return;
            }
            if (isLoadLowLayerMask)
                m_lowLayerMask.Show();
        }

        /// <summary>
        /// 关闭底层遮罩
        /// </summary>
        private void CloseLowLayerMaskDialog()
        {
            isLoadLowLayerMask = false;
            if (m_lowLayerMask != null)
            {
                m_lowLayerMask.Close();
            }
        }

        /// <summary>
        /// 打开复活框
        /// </summary>
        public void OpenReliveDialog(string msg)
        {
            if (!m_reliveDialog)
            {
                m_reliveDialog = UI.UIAssets.CreateDialog<UI.ReliveDialog>("ConfirmPanel.dat", "ReliveDialog");
                if (m_reliveDialog == null)
                    return;
            }
            m_reliveDialog.Show();
            m_reliveDialog.SetReliveText(msg);
        }
        /// <summary>
        /// 更新复活框
        /// </summary>
        public void UpdateReliveDialogCountDown(string msg, int counttime)
        {
            if (m_reliveDialog == null)
                return;
            // A positive count shows the relive countdown. At zero or below, the countdown is
            // replaced by text: GlobalStringData.EXIT_ACTIVITY when MapManager.IsLightMoutain()
            // returns true, and msg otherwise.
            if (counttime > 0)
            {
                m_reliveDialog.SetCampReliveCountDown(msg, counttime);
            }
            else 
            {
                if (World.WorldSingleton<World.MapManager>.Instance().IsLightMoutain())
                {
                    m_reliveDialog.SetCampReliveText(GlobalStringData.EXIT_ACTIVITY);
                
                }
                else
                {
                    m_reliveDialog.SetCampReliveText(msg);
                }
            }
        }

        public void CloseReliveDialog()
        {
            if (m_reliveDialog != null)
            {
                m_reliveDialog.Close();
                // After closing, the countdown is reset by passing a zero count with a plain "{0}"
                // format.
                m_reliveDialog.SetCampReliveCountDown("{0}", 0);
            }
        }

        /// <summary>
        /// 显示状态
        /// </summary>
        public void ShowGameStatus(string status)
        {
            // A null or empty status is ignored, which leaves an open status dialog showing its
            // old text.
            if (string.IsNullOrEmpty(status))
                return;
            if (m_GameStatusDiaglog == null)
            {
                m_GameStatusDiaglog = UI.UIAssets.CreateDialog<UI.GameStatusDialog>("ConfirmPanel.dat", "GameStatusDialog");
                if (m_GameStatusDiaglog == null)
                    return;
                // Sticky is set only once, when the dialog is first created.
                m_GameStatusDiaglog.isSticky = true;
            }
            m_GameStatusDiaglog.Show();
            m_GameStatusDiaglog.SetText(status);

        }
        public void CloseGameStatusDialog()
        {
            if (m_GameStatusDiaglog != null)
                m_GameStatusDiaglog.Close();
        }

    }


}
