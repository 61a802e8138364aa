/*
 * Manages the daily game-level dialog and sends the request to enter a daily map. The dialog is
 * created once, reused, and set back to null on dispose. Its open handler clears it and fills in
 * the base info and remaining count from GameLevelDetailCore.GetRemainCount. Entry sends
 * RequestEnterDailyMap with the level's GameLevelID straight through CommManager. Only the open
 * and dispose handlers are hooked here.
 */
using UnityEngine;

using Game.GUI;
using Game.UI;
using World;
using Data;
using TELNERIO.Proto;
using TELNERIO.Proto.C2SS_Common;

namespace Game.GameLogic
{
    public class DailyGameLevelLogic : GameLevelDetailCore
    {
        static DailyGameLevelLogic _instance;

        /// <summary>
        /// Created on the first open, reused on later opens, and set to null by OnDisposeDialog.
        /// </summary>
        private DailyGameLevelDialog _dailyDialog;

        /// <summary>
        /// Set by OpenGameLevelDialog. The refresh and entry methods do nothing while it is null.
        /// </summary>
        private Data.GameLevelTemplate _gameLevelData;

        public DailyGameLevelLogic()
        {
        }

        public static DailyGameLevelLogic Instance()
        {
            return _instance ?? (_instance = new DailyGameLevelLogic());
        }

        public void OpenGameLevelDialog(Data.GameLevelTemplate temp)
        {
            // Stored before Show so that the open handler's refresh reads the new template.
            this._gameLevelData = temp;
            if (this._dailyDialog == null)
            {
                this._dailyDialog = UIAssets.CreateDialog<DailyGameLevelDialog>("GameLevelPanel.dat", "DailyGameLevelDialog");
                // When creation fails, the method returns without showing anything and the field
                // stays null, so the next open retries.
                if (this._dailyDialog == null)
                {
                    return;
                }
                this.AddDialog(this._dailyDialog);
                this.SetBaseDialog(this._dailyDialog);
                // Handlers are attached only when the dialog is created, so reopening does not
                // subscribe them twice.
                this._dailyDialog.openDialogHandle += this.OnOpenDialog;
                this._dailyDialog.disposeHandle += this.OnDisposeDialog;
            }
            _dailyDialog.Show();
        }

        private void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(this._dailyDialog, false);
            this.UpdateDialog();
        }

        private void OnDisposeDialog()
        {
            this._dailyDialog = null;
        }

        private void UpdateDialog()
        {
            if (this._gameLevelData == null || this.IsShowDialog() == false)
            {
                return;
            }
            this._dailyDialog.Clear();
            this.UpdateBaseInfo(this._gameLevelData);            
            this.UpdateRemainCount();            
        }

        public void UpdateRemainCount()
        {
            if (this._gameLevelData == null || this.IsShowDialog() == false)
            {
                return;
            }
            // The count is computed from the whole template by GameLevelDetailCore, not looked up
            // by MapID.
            int remainCount = GameLevelDetailCore.GetRemainCount(this._gameLevelData);
            string remainCountText = string.Format(GlobalStringData.REMAIN_COUNT, remainCount);
            this._dailyDialog.SetRemainCount(remainCountText);
        }

        //进入副本
        public void OnTriggerEnter()
        {
            if (this._gameLevelData == null)
            {
                return;
            }
            // The entry is refused with message 2002 only when client pre-checks are on and the
            // count is 0 or less. With pre-checks off, the request is sent whatever the count.
            if (DebugLogic.Instance().GetClientPreCheck() &&
                GameLevelDetailCore.GetRemainCount(this._gameLevelData) <= 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(2002);
                return;
            }
            this.RequestEnter();
        }

        private void RequestEnter()
        {
            if (this._gameLevelData == null)
            {
                return;
            }
            RequestEnterDailyMap msg = new RequestEnterDailyMap();
            // The daily request carries GameLevelID, not MapID.
            msg.daily_id = this._gameLevelData.GameLevelID;
            CommManager.Instance().Send(msg);
            // A level-start statistic is recorded with the arguments 6, GameLevelID and
            // GameLevelMode.
            AoILogic.Instance().GetStatisticsLevelData().StartLevel(6, _gameLevelData.GameLevelID, this._gameLevelData.GameLevelMode);
        }
    }
}
