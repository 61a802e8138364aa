using UnityEngine;
using Game.UI;
using Data;
using World;
using World.AoI;
using PKit;
using Module;
using TELNERIO.Common.PVP;

namespace Game.GameLogic
{
    /// <summary>
    /// The player's PvP (PK) mode: the mode choice popup, the change request and the server's
    /// mode change notice. A mode is sent and kept as its flag, 1 shifted left by its index.
    /// </summary>
    public class PvPLogic : LogicBase
    {
        // The index the mode control shows as disabled (a mode with no button of its own).
        private const int MODE_INDEX_NONE = 9;
        private const int MODE_BUTTON_COUNT = 5;
        private static PvPLogic mInstance;
        private PvPModeChoiceDialog mChoiceDialog;
        private bool isClicked;

        public PvPLogic()
        {
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_PVP.NotifyChangePVPMode>(OnNetNotifyChangePVPMode);
        }

        public static PvPLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new PvPLogic();
            }
            return mInstance;
        }

        public int GetPvPModeIndex()
        {
            int mode = MainPlayer.Instance().GetPvPMode();
            for (int i = 0; i < MODE_BUTTON_COUNT; i++)
            {
                if (mode == (1 << i))
                {
                    return i;
                }
            }
            return MODE_INDEX_NONE;
        }

        public void OpenPvPModeChoiceDialog()
        {
            if (mChoiceDialog != null)
            {
                OnLoadChoiceDialog(1f);
            }
            else
            {
                UIAssets.LoadUIPanel("MainUITopPanel.dat", OnLoadChoiceDialog);
            }
        }

        private void OnLoadChoiceDialog(float progress)
        {
            if (progress < 1f)
            {
                return;
            }
            if (mChoiceDialog == null)
            {
                mChoiceDialog = UIAssets.CreateDialog<PvPModeChoiceDialog>("MainUITopPanel.dat", "PvPModeChoiceDialog");
                AddDialog(mChoiceDialog);
            }
            mChoiceDialog.Show();
            // The release of the click that opened the popup must not close it at once.
            isClicked = true;
        }

        /// <summary>
        /// Closes the mode popup on any touch release but the one that opened it.
        /// </summary>
        public void CheckClick()
        {
            if (isClicked)
            {
                isClicked = false;
                return;
            }
            if (mChoiceDialog != null && mChoiceDialog.IsShow())
            {
                mChoiceDialog.Close();
            }
        }

        public void OnTriggerPvPMode(int modeIndex)
        {
            if (mChoiceDialog != null)
            {
                mChoiceDialog.Close();
            }
            if (modeIndex == PVPModeIndex.PUNISH_MODE && MainPlayer.Instance().GetFactionLevel() == 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NO_CHANGE_MODE_NO_FACTION);
                return;
            }
            if (modeIndex == PVPModeIndex.TEAM_MODE && !TeamDataManager.Instance().HasTeam())
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NO_CHANGE_MODE_NO_TEAM);
                return;
            }
            if (modeIndex == PVPModeIndex.MEDIUMGUILD_MODE && !World.Guild.GuildDataManager.Instance().HasGulid())
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NO_CHNAGE_MODE_NO_MEDIUM_GUILD);
                return;
            }
            RequestUpdatePKMode(1 << modeIndex);
        }

        public void RequestUpdatePKMode(int mode)
        {
            TELNERIO.Proto.C2SS_PVP.RequestChangePVPMode a = new TELNERIO.Proto.C2SS_PVP.RequestChangePVPMode();
            a.new_mode = (ushort)mode;
            CommManager.Instance().Send(a);
        }

        /// <summary>
        /// Index is the place of the PK punish buff in GlobalValueData.PK_PUNISH_BUFFID; the
        /// punish messages follow each other from PK_PUNISH_1.
        /// </summary>
        public void ShowPKPunishSystemInfo(int index)
        {
            SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.PK_PUNISH_1 + index);
        }

        private void OnNetNotifyChangePVPMode(TELNERIO.Proto.SS2C_PVP.NotifyChangePVPMode a)
        {
            Player p = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(a.aoi_id) as Player;
            if (p == null)
            {
                Log.Error("PvPLogic.OnNetNotifyChangePVPMode not a player:" + a.aoi_id);
                return;
            }
            p.SetPvPMode((short)a.new_mode);
            if (p.IsMainPlayer())
            {
                RoleDataLogic.Instance().UpdateRolePvPMode();
                // Name colours of the others follow the main player's mode.
                WorldSingleton<AoIObjectManager>.Instance().UpdateHudTextInfo(0);
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.CHANGE_MODE_SUCCESS);
            }
        }
    }
}
