/*
 * Manages the couple game-level dialog and entry into a couple level. OpenGameLevelDialog stores
 * the level template and shows a dialog that is created once and reused. The dialog's open handler
 * fills in the base info, the required social level (in red when the player's social level is too
 * low) and the remaining entry count. The enter handler runs the couple checks, then requests a
 * normal team instance for the level's MapID. _gameLevelData must be set by OpenGameLevelDialog
 * first; until then, every refresh does nothing and every check fails.
 */
using UnityEngine;

using Game.GUI;
using Game.UI;
using World;
using World.Social;
using Data;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    public class CoupleGameLevelLogic : GameLevelDetailCore
    {
        /// <summary>
        /// Created on the first Instance() call and returned on every later call.
        /// </summary>
        static CoupleGameLevelLogic _instance;

        /// <summary>
        /// Set by OpenGameLevelDialog. Each refresh method returns early while it is null, and
        /// PreCheckCouple fails when it is null and client pre-checks are on.
        /// </summary>
        Data.GameLevelTemplate _gameLevelData;

        /// <summary>
        /// Created on the first open and reused afterwards. OnDisposeDialog sets it back to null,
        /// so the next open builds a new dialog and hooks its handlers again.
        /// </summary>
        GameLevelBaseDialog _coupleDialog;

        public CoupleGameLevelLogic()
        {
        }

        public static CoupleGameLevelLogic Instance()
        {
            return _instance ?? (_instance = new CoupleGameLevelLogic());
        }

        public void OpenGameLevelDialog(Data.GameLevelTemplate temp)
        {
            // Stored before Show so that the refresh run by the open handler reads this template,
            // not the one from an earlier open.
            this._gameLevelData = temp;
            if (this._coupleDialog == null)
            {
                this._coupleDialog = UIAssets.CreateDialog<GameLevelBaseDialog>("GameLevelPanel.dat", "CoupleGameLevelDialog");
                // When creation fails, nothing is shown or hooked and the field stays null, so the
                // next call tries again.
                if (this._coupleDialog == null)
                {
                    return;
                }
                // Handlers are attached only when the dialog is created, so reopening an existing
                // dialog does not add duplicate subscriptions.
                this.AddDialog(this._coupleDialog);
                this.SetBaseDialog(this._coupleDialog);
                this._coupleDialog.openDialogHandle += this.OnOpenDialog;
                this._coupleDialog.disposeHandle += this.OnDisposeDialog;
                this._coupleDialog.enterHandle += this.OnTriggerEnter;
            }
            _coupleDialog.Show();
        }

        private void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(this._coupleDialog, false);
            this.UpdateDialog();
        }

        private void OnDisposeDialog()
        {
            this._coupleDialog = null;
        }

        private void UpdateDialog()
        {
            if (this._gameLevelData == null || this.IsShowDialog() == false)
            {
                return;
            }
            // The dialog is cleared first, and then the base info, request level and remain count
            // are written into it in turn.
            this._coupleDialog.Clear();
            this.UpdateBaseInfo(this._gameLevelData);
            this.UpdateReqestLevel();
            this.UpdateRemainCount();
        }

        private void UpdateReqestLevel()
        {
            if (this._gameLevelData == null || this.IsShowDialog() == false)
            {
                return;
            }
            string requestLevel = string.Format(GlobalStringData.COUPLE_GAMELEVEL_LEVEL, this._gameLevelData.ReqLevel);
            // The level text turns red when the social level is below the requirement. For
            // example, with ReqLevel 5 and social level 3 it is red; at level 5 or above it stays
            // plain.
            if (CoupleManager.Instance().GetSocialLevel() < this._gameLevelData.ReqLevel)
            {
                requestLevel = GlobalStringData.FormatColorText(requestLevel, GlobalStringData.COLOR_RED);
            }
            this._coupleDialog.SetOpenCondition(requestLevel);
        }

        /// <summary>
        /// Public so the count alone can be refreshed. It does nothing while no template is set or
        /// the dialog is hidden.
        /// </summary>
        public void UpdateRemainCount()
        {
            if (this._gameLevelData == null || this.IsShowDialog() == false)
            {
                return;
            }
            // The count comes from TeamGameLevelManager and is keyed by the level's MapID.
            int remainCount = WorldSingleton<TeamGameLevelManager>.Instance().GetRemainCount(this._gameLevelData.MapID);
            string remainCountText = string.Format(GlobalStringData.REMAIN_COUNT, remainCount);
            this._coupleDialog.SetRemainCount(remainCountText);
        }

        //进入副本
        public void OnTriggerEnter()
        {
            if (this.PreCheckCouple() == false)
            {
                return;
            }
            // Entry goes through the team instance request using MapID. Then a level-start
            // statistic is recorded with the arguments 1, MapID and 0.
            TeamGameLevelLogic.Instance().RequestEnterTeamInstNormal(this._gameLevelData.MapID);
            AoILogic.Instance().GetStatisticsLevelData().StartLevel(1, _gameLevelData.MapID, 0);
        }

        private bool PreCheckCouple()
        {
            // When client pre-checks are off, this returns true at once and skips every check
            // below.
            if (DebugLogic.Instance().GetClientPreCheck() == false)
            {
                return true;
            }
            if (this._gameLevelData == null)
            {
                return false;
            }

            // Three conditions show the same message and fail: the player has a social partner, is
            // in a team, and the team has exactly two members. A team of three therefore fails
            // here.
            if (CoupleManager.Instance().HasSocial() == false)
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.SOCIAL_GAMELEVEL_ONLY_COUPLE);
                return false;
            }
            if (WorldSingleton<TeamDataManager>.Instance().HasTeam() == false)
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.SOCIAL_GAMELEVEL_ONLY_COUPLE);
                return false;
            }
            if (WorldSingleton<TeamDataManager>.Instance().GetTeamMemberCount() != 2)
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.SOCIAL_GAMELEVEL_ONLY_COUPLE);
                return false;
            }
            // Level checks come last and always show their messages.
            if (this.PreCheckGameLevel(this._gameLevelData, true) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The checks run in order: social level against ReqLevel, then the required quest, then
        /// the transfer condition for an INST_NORMAL map. The first failure returns false. showInfo
        /// controls the first two messages and is passed on to the transfer check.
        /// </summary>
        private bool PreCheckGameLevel(Data.GameLevelTemplate temp, bool showInfo = true)
        {
            if (CoupleManager.Instance().GetSocialLevel() < temp.ReqLevel)
            {
                if (showInfo)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2027);
                }
                return false;
            }
            if (GameLevelLogic.Instance().IsFinishReqQuest(temp) == false)
            {
                if (showInfo)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2026);
                }
                return false;
            }
            if (MapLogic.Instance().CheckTransferCondition(TELNERIO.Common.MapLogicDef.MapType.INST_NORMAL, showInfo) == false)
            {
                return false;
            }
            return true;
        }
    }
}
