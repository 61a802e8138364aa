/*
 * Connects the server's wing messages to WingManager and the UI. RequestWingData asks for the main
 * player's levels; the reply writes each level into WingManager, whose IWingListener callbacks
 * forward every change to WingRemakeLogic and RoleImprove_Wing and then have WingManager recheck
 * what can be upgraded. Wing level notices for any role in view go to that Player. The preview
 * dialog loads lazily and shows one avatar built for the selected wing level.
 */
using System.Collections.Generic;
using PKit;
using Data;
using World;
using World.AoI;
using Game.UI;
using Module;
using TELNERIO.Common.WingDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Wing of the main player: asks the server for the wing data and keeps WingManager up to
    /// date, passes WingManager's level changes on to the wing dialog, the wing combat value and
    /// the red points, shows other players' wing levels, and runs the wing preview dialog.
    /// </summary>
    public class WingLogic : LogicBase, IWingListener
    {
        private static WingLogic s_instance = null;
        public static WingLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new WingLogic();
            }
            return s_instance;
        }

        private WingPreviewDialog _previewDialog = null;
        /// <summary>
        /// One avatar object reused across opens; it is hidden on close and destroyed on dispose.
        /// </summary>
        private WingAvatarShow _previewAvatar = new WingAvatarShow();

        public WingLogic()
        {
            WingManager.Instance().SetListener(this);
            MessageCenter.Instance().Register<SS2C_Common.ReplyWingData>(OnNetReplyWingData);
            MessageCenter.Instance().Register<SS2C_Common.NotifyWingLvChange>(OnNetNotifyWingLvChange);
        }

        /// <summary>
        /// Only WingManager's data is reset; the preview dialog stays.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            WingManager.Instance().Clear();
        }

        public void RequestWingData()
        {
            // The answer arrives as ReplyWingData.
            CommManager.Instance().Send(new C2SS_Common.RequestWingData());
        }

        // level_list is indexed by WingLevelType.
        void OnNetReplyWingData(SS2C_Common.ReplyWingData msg)
        {
            WingManager wingMgr = WingManager.Instance();
            // Cleared before validating, so a bad reply still ends the pending request.
            wingMgr.SetHasRequest(false);
            List<ushort> levels = msg.wing_data == null ? null : msg.wing_data.level_list;
            // Guarantees every WingLevelType index read below exists.
            if (levels == null || levels.Count < WingLevelType.MAX)
            {
                Log.Error("WingLogic.OnNetReplyWingData bad level list");
                return;
            }
            wingMgr.SetWingLevel(levels[WingLevelType.WING_LEVEL_UP]);
            wingMgr.SetStrengthenLevel(levels[WingLevelType.WING_STRENGTHEN]);
            for (int i = 0; i < WingManager.MAX_WING_STONE; ++i)
            {
                // Stones read consecutive slots: stone i comes from STONE_STRENGTHEN_1 + i, so
                // stone 2 reads STONE_STRENGTHEN_1 + 2.
                wingMgr.UpdateStoneLevel(i, levels[WingLevelType.STONE_STRENGTHEN_1 + i]);
            }
            wingMgr.SetSoulLevel(levels[WingLevelType.ADD_SOUL]);
            wingMgr.SetGhostLevel(levels[WingLevelType.ADD_GHOST]);
            // Runs once after all levels are set, so the upgrade checks see the full state.
            wingMgr.RefreshAllRemake();
        }

        // A wing level of 0 means the player has taken the wing off.
        void OnNetNotifyWingLvChange(SS2C_Common.NotifyWingLvChange msg)
        {
            // Any role in view may be reported, not only the main player.
            AoIObject aoiObject = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(msg.role_aoi_id);
            if (aoiObject == null)
            {
                Log.Error("WingLogic.OnNetNotifyWingLvChange can't find the aoiObject:" + msg.role_aoi_id);
                return;
            }
            Player player = aoiObject as Player;
            if (player == null)
            {
                Log.Error("WingLogic.OnNetNotifyWingLvChange not a player:" + msg.role_aoi_id);
                return;
            }
            player.SetWingLevel(msg.wing_lv);
            // Only the main player's change reaches the wing dialog.
            if (player is MainPlayer)
            {
                WingRemakeLogic.Instance().OnWingEquipStatusChange();
            }
        }

        #region IWingListener
        /// <summary>
        /// Each level callback forwards to WingRemakeLogic, to RoleImprove_Wing only if it exists,
        /// then rechecks upgrades against the new level.
        /// </summary>
        public void OnWingStrengthenLevelChange(ushort level)
        {
            WingRemakeLogic.Instance().OnWingStrengthenLevelChange(level);
            if (RoleImprove_Wing.Instance() != null) RoleImprove_Wing.Instance().OnWingStrengthenLevelChange(level);
            WingManager.Instance().RefreshAllRemake();
        }

        public void OnWingLevelChange(ushort level)
        {
            WingRemakeLogic.Instance().OnWingLevelChange(level);
            if (RoleImprove_Wing.Instance() != null) RoleImprove_Wing.Instance().OnWingLevelChange(level);
            WingManager.Instance().RefreshAllRemake();
        }

        public void OnWingGhostLevelChange(ushort level)
        {
            WingRemakeLogic.Instance().OnWingGhostLevelChange(level);
            if (RoleImprove_Wing.Instance() != null) RoleImprove_Wing.Instance().OnWingGhostLevelChange(level);
            WingManager.Instance().RefreshAllRemake();
        }

        public void OnWingSoulLevelChange(ushort level)
        {
            WingRemakeLogic.Instance().OnWingSoulLevelChange(level);
            if (RoleImprove_Wing.Instance() != null) RoleImprove_Wing.Instance().OnWingSoulLevelChange(level);
            WingManager.Instance().RefreshAllRemake();
        }

        /// <summary>
        /// Unlike the level callbacks, no RefreshAllRemake follows here.
        /// </summary>
        public void OnStoneStrengthenLevelChange(int stoneIndex, WingStoneInst stoneInst)
        {
            WingRemakeLogic.Instance().OnStoneStrengthenLevelChange(stoneIndex, stoneInst);
            if (RoleImprove_Wing.Instance() != null) RoleImprove_Wing.Instance().OnStoneStrengthenLevelChange(stoneIndex, stoneInst);
        }
        #endregion

        #region 翅膀预览
        public void OpenWingPreviewDialog()
        {
            if (_previewDialog == null)
            {
                // Loading is asynchronous; OnLoadPreviewDialog shows the dialog when done.
                UIAssets.LoadUIPanel("WingPanel.dat", OnLoadPreviewDialog);
            }
            else
            {
                ShowPreviewDialog();
            }
        }

        void OnLoadPreviewDialog(float progress)
        {
            if (progress >= 1)
            {
                ShowPreviewDialog();
            }
        }

        void ShowPreviewDialog()
        {
            // Created and wired once; later opens only call Show.
            if (_previewDialog == null)
            {
                _previewDialog = UIAssets.CreateDialog<WingPreviewDialog>("WingPanel.dat", "WingPreviewDialog");
                AddDialog(_previewDialog);
                _previewDialog.openDialogHandle += OnOpenPreviewDialog;
                _previewDialog.closeDialogHandle += _previewAvatar.HideAvatar;
                _previewDialog.disposeHandle += OnDisposePreviewDialog;
            }
            _previewDialog.Show();
        }

        // Lists every wing of the player's job and starts on the current wing level.
        void OnOpenPreviewDialog()
        {
            GUIDialogManager.Instance().AddDialog(_previewDialog, false);
            _previewDialog.RemoveAllWing();
            List<WingDisplay> wingGroup = WingDisplayData.Instance().GetWingGroup(MainPlayer.Instance().GetJob());
            // With no wings for the job the list stays empty and nothing is selected.
            if (wingGroup == null || wingGroup.Count == 0)
            {
                return;
            }
            foreach (WingDisplay display in wingGroup)
            {
                WingPreviewListItemData data = WingPreviewListItemData.FromPool();
                data.wingLevel = display.WingLevel;
                data.wingName = display.WingName;
                _previewDialog.AddWing(data);
            }
            ushort level = WingManager.Instance().GetWingLevel();
            // Level 0 means no wing, so the first wing of the group is shown.
            if (level == 0)
            {
                level = wingGroup[0].WingLevel;
            }
            _previewDialog.SetSelectWing(level);
            OnSelectPreviewWing(level);
        }

        public void OnSelectPreviewWing(ushort level)
        {
            // Selections while the dialog is hidden are ignored.
            if (_previewDialog == null || !_previewDialog.IsShow())
            {
                return;
            }
            ushort job = MainPlayer.Instance().GetJob();
            WingDisplay display = WingDisplayData.Instance().GetWingDisplay(job, level, false);
            if (display == null)
            {
                return;
            }
            _previewDialog.SetWingName(display.WingName);
            _previewDialog.SetWingLevel(string.Format(GlobalStringData.ITEM_LEVEL_FORMAT, level));
            // The old model is destroyed first so only the selected wing's avatar exists.
            _previewAvatar.DestroyAvatar();
            _previewAvatar.UpdateWingLevel(job, MainPlayer.Instance().GetSex(), level);
            _previewAvatar.PlayAnimation(AvatarShow.DEFAULT_ANIMATION);
            _previewAvatar.SetTransformByUI(_previewDialog.avatarContainer, 1f);
        }

        void OnDisposePreviewDialog()
        {
            // The avatar is destroyed with the dialog, so reopening builds a new one.
            _previewAvatar.DestroyAvatar();
            _previewDialog = null;
        }
        #endregion
    }
}
