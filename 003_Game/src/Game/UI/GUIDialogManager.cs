/*
 * Keeps a history of opened dialogs as a list whose last entry is the top, so closing the top
 * dialog shows the one before it again. AddDialog either closes and keeps the previous top, or
 * closes and forgets every other entry. Each entry's close is tracked by subscribing to the
 * dialog's closeDialogHandle and reading Dialog.current when it fires. Entries are pooled
 * DialogInfo objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using Engine;
using Engine.Utility;
using Game;
using Game.UI;
using DG.Tweening;
using Engine.Pool;
//通用UI管理类
namespace Game.UI
{
    public class GUIDialogManager
    {
        private static GUIDialogManager s_instance;

        /// <summary>
        /// An entry pairs a dialog with ignoreClose. That flag marks a dialog AddDialog closed to
        /// make room, so its close event leaves the entry in the list for showing again.
        /// </summary>
        private class DialogInfo : SimplePool<DialogInfo>, IPool<DialogInfo>
        {
            public Dialog dialog;
            // To new dialog, this dialog won't close next time
            public bool ignoreClose;

            public void Close()
            {
                if (dialog != null)
                {
                    dialog.Close();
                }
            }

            public DialogInfo Reset()
            {
                dialog = null;
                ignoreClose = false;
                return this;
            }
        }

        // 使用数组，造成注册界面会触发黑屏，所以使用list 进行存储
        private List<DialogInfo> _dialogInfos = new List<DialogInfo>();

        public static GUIDialogManager Instance()
        {
            if (s_instance == null)
                s_instance = new GUIDialogManager();
            return s_instance;
        }

        // if some new scene, need to close all
        public void CloseAllDialog()
        {
            foreach (var item in _dialogInfos)
            {
                item.dialog.closeDialogHandle -= OnDialogClose;
                item.Close();
            }

            _dialogInfos.Clear();
        }

        /// <summary>
        /// 设置强制保存上一个界面,该函数设置后仅在AddDialog中生效一次
        /// </summary>
        /// <param name="forceSave"></param>
        public void SetForceSavePreWindow(bool forceSave)
        {
            m_bForceSavePreWindow = forceSave;
        }

        /// <summary>
        /// 添加一个弹窗
        /// </summary>
        /// <param name="dialog">窗口</param>
        /// <param name="preWindowSave">默认存储上一窗口</param>
        public void AddDialog(Dialog dialog, bool preWindowSave = true)
        {
            // 已经顶层，不处理
            if (GetTopDialogInfo(dialog) != null)
                return;

            // Example: A is open and B is added with preWindowSave false. A is flagged and closed,
            // and the list becomes [A, B]. When B closes it is removed, and A is shown again with
            // its flag cleared. Any other call closes and pools every entry except B and then
            // clears the list.
            if (preWindowSave == false || m_bForceSavePreWindow)
            {
                // The forced flag is used once: the first AddDialog that reads it also clears it.
                m_bForceSavePreWindow = false;

                DialogInfo preDialogInfo = GetLastDialogInfo();
                if (preDialogInfo != null)
                {
                    preDialogInfo.ignoreClose = true;
                    //隐藏相关的ui也close 否则SetShow（false）的时候，uilable之类的还会飘动
                    preDialogInfo.Close();
                }
            }
            else
            {
                foreach (DialogInfo dialogInfo in _dialogInfos)
                {
                    if (dialogInfo.dialog == dialog)
                        continue;

                    // Unsubscribing before Close keeps these closes from running OnDialogClose,
                    // which would change the list being iterated.
                    dialogInfo.dialog.closeDialogHandle -= OnDialogClose;
                    dialogInfo.Close();

                    Engine.Pool.SimplePool<DialogInfo>.ToPool(dialogInfo);
                }

                _dialogInfos.Clear();
            }

            // Top is it self, don't add
            if (GetTopDialogInfo(dialog) != null)
                return;

            // Removing first keeps at most one subscription per dialog, however often it is added.
            dialog.closeDialogHandle -= OnDialogClose;
            dialog.closeDialogHandle += OnDialogClose;

            DialogInfo info = SimplePool<DialogInfo>.FromPool();
            info.dialog = dialog;
            _dialogInfos.Add(info);
        }
        private void OnDialogClose()
        {
            // Relies on Dialog.TriggerClose setting current to the closing dialog before it raises
            // the event.
            Dialog dialog = Dialog.current;
            if (dialog == null)
            {
                Module.Log.Error("GUIDialogManager.OnDialogClose empty dialog");
                return;
            }

            OnDialogClose(dialog);
        }

        private void OnDialogClose(Dialog dialog)
        {
            DialogInfo dialogInfo = GetTopDialogInfo(dialog);
            if (dialogInfo == null)
                return;

            bool doShowLastDialog = true;
            // Entries closed to make room stay listed. Only a real close removes the entry,
            // returns it to the pool and shows the new last entry.
            if (dialogInfo != null && dialogInfo.ignoreClose)
            {
                doShowLastDialog = false;
            }

            if (doShowLastDialog)
            {
                _dialogInfos.Remove(dialogInfo);
                SimplePool<DialogInfo>.ToPool(dialogInfo);

                ShowLastDialog();
            }
        }

        private void ShowLastDialog()
        {
            DialogInfo dialogInfo = GetLastDialogInfo();
            if (dialogInfo == null || dialogInfo.dialog == null)
                return;
            dialogInfo.ignoreClose = false;
            dialogInfo.dialog.Show();
        }

        private DialogInfo GetLastDialogInfo()
        {
            if (_dialogInfos.Count == 0)
                return null;

            return _dialogInfos[_dialogInfos.Count - 1];
        }

        /// <summary>
        /// Finds this dialog's entry anywhere in the list, not only at the end.
        /// </summary>
        private DialogInfo GetTopDialogInfo(Dialog dialog)
        {
            foreach (DialogInfo dialogInfo in _dialogInfos)
            {
                if (dialogInfo.dialog == dialog)
                    return dialogInfo;
            }

            return null;
        }


        private bool m_bForceSavePreWindow = false;
    }
}
