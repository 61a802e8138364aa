/*
 * Fetches a login notice as JSON through EventHelper, keeps the raw string and its parsed
 * NotificationPushData in a singleton, and shows them in a lazily created NotificationDialog.
 * FetchInfo requests the data once; its callback, OnFetchInfoComplete, parses the reply and lets
 * TryShowDialog open the dialog automatically at most once. OpenNotificationDialog fills the
 * dialog only from a successfully parsed reply, and closes it again at once outside the login
 * step.
 */
using Game.External;
using Game.UI;
using Game.GameStep;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Game.GameLogic
{
    public class LoginNotification
    {
        public LoginNotification()
        {

        }

        public static LoginNotification Instance()
        {
            if (mInstance == null)
            {
                mInstance = new LoginNotification();
            }
            return mInstance;
        }

        public void FetchInfo()
        {
            // A reply that has already arrived is never requested again, including the empty
            // string stored for a failed fetch.
            if (mInfoStr != null)
            {
                TryShowDialog();
                return;
            }
            EventHelper.DoEvent(501, null, new ExtHelper.GetURLResult(OnFetchInfoComplete), 3, 0.5f);
        }

        public void GovFetchInfo()
        {
            OpenNotificationDialog();
        }

        /// <summary>
        /// A non-string or null result stores an empty string. A parse failure keeps the raw string
        /// but leaves mPushData unset, so the dialog can still open, just without filled content.
        /// </summary>
        private void OnFetchInfoComplete(object str)
        {
            if (str != null && str is string)
            {
                mInfoStr = (string)str;
                try
                {
                    mPushData = JsonMapper.ToObject<NotificationPushData>(mInfoStr);
                    if (mPushData != null && !mPushData.IsSuccess())
                    {
                        Module.Log.Error("LoginNotification.OnFetchInfoComplete invalid code:" + mPushData.code);
                    }
                }
                catch (Exception ex)
                {
                    Module.Log.Error("LoginNotification.OnFetchInfoComplete parse failed:" + ex.Message);
                }
            }
            else
            {
                mInfoStr = string.Empty;
            }
            TryShowDialog();
        }

        private void TryShowDialog()
        {
            // mIsWaitFetching starts true and is cleared on the first call, so later FetchInfo
            // calls never reopen the dialog automatically.
            if (!mIsWaitFetching)
            {
                return;
            }
            mIsWaitFetching = false;
            if (string.IsNullOrEmpty(mInfoStr))
            {
                return;
            }
            OpenNotificationDialog();
        }

        public void OpenNotificationDialog()
        {
            // The dispose handler nulls the cached dialog, so a disposed dialog is rebuilt on the
            // next call instead of being reused.
            if (mNotificationDialog == null)
            {
                mNotificationDialog = UIAssets.CreateDialog<NotificationDialog>("LoginPanel.dat", "NotificationDialog");
                if (mNotificationDialog == null)
                {
                    return;
                }
                mNotificationDialog.disposeHandle += OnNotificationDialogDispose;
            }
            mNotificationDialog.Show();
            LoginLogic.Instance().CloseServerListDialog();

            // HideAllImage runs before SetAdImage, so images from an earlier fill are hidden and
            // only slots 0 to img.Count-1 get new content.
            if (!string.IsNullOrEmpty(mInfoStr) && mPushData != null && mPushData.IsSuccess())
            {
                mNotificationDialog.HideAllImage();
                if (mPushData.img != null)
                {
                    for (int i = 0; i < mPushData.img.Count; ++i)
                    {
                        mNotificationDialog.SetAdImage(i, mPushData.img[i].img, mPushData.img[i].url);
                    }
                }
                mNotificationDialog.SetNotificationInfo(mPushData.msg);
                mNotificationDialog.ShowJoinGroupButton(mPushData.HasQQGroup());
            }
            // The dialog is still built and filled outside the login step but closed right away,
            // so it never stays open there.
            if (GameStepManager.Instance().IsLoginStep() == false)
            {
                mNotificationDialog.Close();
            }
        }

        private void OnNotificationDialogDispose()
        {
            mNotificationDialog = null;
        }

        public void Close()
        {
            // The reference is not cleared here; that happens only through
            // OnNotificationDialogDispose.
            if (mNotificationDialog != null)
            {
                mNotificationDialog.Clear();
                mNotificationDialog.Close();
            }
        }
        public void OnTriggerJoinGroup()
        {
            // This needs qqgroup itself, while HasQQGroup, which controls whether the button
            // shows, also accepts ioskey or androidkey alone.
            if (mPushData != null && mPushData.IsSuccess() && string.IsNullOrEmpty(mPushData.qqgroup) == false)
            {
                bool result = false;
                result = ExtHelper.JoinQQGroup(mPushData.qqgroup, mPushData.androidkey);
                if (result == false)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(478, null, null, null);
                }
            }
        }
        private static LoginNotification mInstance;
        private NotificationDialog mNotificationDialog;
        private String mInfoStr;
        private NotificationPushData mPushData;
        private bool mIsWaitFetching = true;
    }

    /// <summary>
    /// JsonMapper fills these fields by matching JSON keys to field names.
    /// </summary>
    class NotificationPushData
    {
        public int code;
        public string msg;
        public List<NotificationImageData> img;
        public string qqgroup;
        public string ioskey;
        public string androidkey;
        public NotificationPushData()
        {

        }

        public bool IsSuccess()
        {
            // A code of 0 means success; any other value is logged by OnFetchInfoComplete and
            // leaves the dialog content untouched.
            return code == 0;
        }

        public bool HasQQGroup()
        {
            return !string.IsNullOrEmpty(qqgroup) || !string.IsNullOrEmpty(ioskey) || !string.IsNullOrEmpty(androidkey);
        }
    }

    class NotificationImageData
    {
        public string img;
        public string url;
        public NotificationImageData()
        {
        }
    }
}
