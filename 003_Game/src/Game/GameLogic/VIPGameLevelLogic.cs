/*
 * Drives the VIP challenge dialog for two VIP levels. Opening loads the panel asynchronously when
 * the dialog does not exist yet, creates it once loading completes, and fills in introduction,
 * entry cost and VIP condition. Entering runs client pre-checks when DebugLogic's flag is on, then
 * sends the transfer request for the level's GameLevelID and logs consumption and statistics.
 * GameLevelID 1 and 2 map to VIP levels 3 and 6 and to transfer condition types 13 and 14, and
 * they index the per-level tables as GameLevelID - 1.
 */
using TELNERIO.Proto;
using UnityEngine;
using Data;
using World;
using Game.UI;

// VIP挑战逻辑
namespace Game.GameLogic
{
    public class VIPGameLevelLogic : GameLevelDetailCore
    {
        static VIPGameLevelLogic instance_ = null;


        /// <summary>
        /// GameLevelID values; subtracting 1 gives the index into GAMELEVEL_VIP_INTRODUCE and
        /// GAMELEVEL_VIP_ENTER_CONSUME.
        /// </summary>
        public const ushort GAMELEVEL_ID_VIP3 = 1;
        public const ushort GAMELEVEL_ID_VIP6 = 2;

        /// <summary>
        /// Set on open, then read by the refresh methods and by OnClickEnterButton.
        /// </summary>
        GameLevelTemplate openingGameLevelTemplate_;

        VIPGameLevelDialog dialog_;

        public VIPGameLevelLogic()
        {
        }

        public static VIPGameLevelLogic Instance()
        {
            if (instance_ == null)
                instance_ = new VIPGameLevelLogic();

            return instance_;
        }

        void RequestTransferToVIP3()
        {
            CommManager.Instance().Send(new TELNERIO.Proto.C2SS_Common.RequestTransferVIP3());
        }

        void RequestTransferToVIP6()
        {
            CommManager.Instance().Send(new TELNERIO.Proto.C2SS_Common.RequestTransferVIP6());
        }

        public void OnVipLevelChange()
        {
            if (IsActive())
                OnChangeOpenCondition();
        }

        /// <summary>
        /// Without a dialog, loading is started and finishing is left to the progress callback; an
        /// existing dialog is shown at once.
        /// </summary>
        public void OpenVIPGameLevelDialog(GameLevelTemplate tempGLTemplate)
        {
            openingGameLevelTemplate_ = tempGLTemplate;

            if (dialog_ == null)
            {
                UIAssets.LoadUIPanel("GameLevelPanel.dat", OnLoadingDialogProgress);
                return;
            }

            OnLoadedDialogOver();
        }

        void OnLoadingDialogProgress(float progress)
        {
            // Progress below 1.0 is ignored, so the dialog is built only once on completion.
            if (progress >= 1.0f)
            {
                OnLoadedDialogOver();
            }
        }

        void OnLoadedDialogOver()
        {
            // Handlers are subscribed only when the dialog is created, so reopening does not add
            // duplicates.
            if (dialog_ == null)
            {
                dialog_ = UIAssets.CreateDialog<VIPGameLevelDialog>("GameLevelPanel.dat", "VipGameLevelDialog");
                if (dialog_ == null)
                    return;

                AddDialog(dialog_);
                SetBaseDialog(dialog_);
                dialog_.openDialogHandle += OnOpenDialogHanlde;
                dialog_.disposeHandle += OnDisposeDialogHanlde;
            }
            dialog_.Show();
        }

        void OnOpenDialogHanlde()
        {
            GUIDialogManager.Instance().AddDialog(dialog_);

            OnChangeData();
        }

        void OnDisposeDialogHanlde()
        {
            dialog_ = null;
        }

        bool IsActive()
        {
            if (dialog_ != null && dialog_.IsShow())
                return true;

            return false;
        }

        void OnChangeData()
        {
            if (!IsActive())
                return;

            dialog_.Clear();

            UpdateBaseInfo(openingGameLevelTemplate_);

            // Example: GameLevelID 2 reads index 1 of the introduction and cost tables.
            dialog_.SetIntroduce(GlobalStringData.GAMELEVEL_VIP_INTRODUCE[openingGameLevelTemplate_.GameLevelID-1]);

            int consume = GlobalValueData.GAMELEVEL_VIP_ENTER_CONSUME[openingGameLevelTemplate_.GameLevelID - 1];
            dialog_.SetConsume(string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_ENTER_CONSUME, consume));

            OnChangeOpenCondition();
        }

        void OnChangeOpenCondition()
        {
            if (IsActive() && openingGameLevelTemplate_ != null)
            {
                string conditionLabelForVip = string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_VIP_CONDITION, GetVIPLevel(openingGameLevelTemplate_.GameLevelID));

                // Example: required VIP 6 with the player at VIP 4 colours the condition red.
                if (WorldSingleton<VIPDataManager>.Instance().GetVIPLevel() < GetVIPLevel(openingGameLevelTemplate_.GameLevelID))
                    conditionLabelForVip = GlobalStringData.FormatColorText(conditionLabelForVip, GlobalStringData.COLOR_RED);

                dialog_.SetOpenCondition(conditionLabelForVip);
            }
        }

        /// <summary>
        /// Unknown IDs give 0, which any VIP level satisfies.
        /// </summary>
        ushort GetVIPLevel(ushort gameLevelID)
        {
            switch (gameLevelID)
            {
                case GAMELEVEL_ID_VIP3:
                    return 3;
                case GAMELEVEL_ID_VIP6:
                    return 6;
                default:
                    return 0;
            }
        }
        ushort GetTransferConditionType(ushort typeLevel)
        {
            switch (typeLevel)
            {
                case GAMELEVEL_ID_VIP3:
                    return 13;
                case GAMELEVEL_ID_VIP6:
                    return 14;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// consume stays 0 when pre-checks are off, so the logged consumption is then 0. Checks run
        /// in order: role level (logged only), VIP level (message with required level), money, then
        /// transfer condition.
        /// </summary>
        public void OnClickEnterButton()
        {
            if (openingGameLevelTemplate_ == null)
                return;

            int consume = 0;
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (World.AoI.MainPlayer.Instance().GetLevel() < openingGameLevelTemplate_.ReqLevel)
                {
                    Module.Log.Error("VIPGameLevelLogic.OnClickEnterButton() no enough role level" + openingGameLevelTemplate_.ReqLevel);
                    return;
                }

                ushort reqVipLevel = GetVIPLevel(openingGameLevelTemplate_.GameLevelID);
                if (WorldSingleton<VIPDataManager>.Instance().GetVIPLevel() < reqVipLevel)
                {
                    SystemInfoArgs tempSystemArgs1 = new SystemInfoArgs(1);
                    tempSystemArgs1.SetValue(0, reqVipLevel);
                    SystemInfoManager.Instance().ShowSystemInfo(2061, tempSystemArgs1);
                    return;
                }

                consume = GlobalValueData.GAMELEVEL_VIP_ENTER_CONSUME[openingGameLevelTemplate_.GameLevelID-1];
                if(World.AoI.MainPlayer.Instance().GetTotalSMoney() < consume)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return;
                }

                ushort transferConditionType = GetTransferConditionType(openingGameLevelTemplate_.GameLevelID);
                if (!MapLogic.Instance().CheckTransferCondition(transferConditionType))
                    return;
            }
            switch (openingGameLevelTemplate_.GameLevelID)
            {
                case GAMELEVEL_ID_VIP3:
                    RequestTransferToVIP3();
                    CommercialLogic.Instance().LogConsumeEvent(65016, consume, 3);
                    break;
                case GAMELEVEL_ID_VIP6:
                    RequestTransferToVIP6();
                    CommercialLogic.Instance().LogConsumeEvent(65017, consume, 3);
                    break;
            }

            // Statistics use type 3 with GameLevelID, where the team logic uses type 1 with MapID.
            AoILogic.Instance().GetStatisticsLevelData().StartLevel(3, openingGameLevelTemplate_.GameLevelID);
        }
    }
}
