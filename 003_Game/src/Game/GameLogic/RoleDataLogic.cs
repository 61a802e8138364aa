/*
 * Keeps the main player's on-screen role panel, experience bar and the role-info page inside the
 * bag dialog in step with the player's data, and passes property changes on to many other logic
 * singletons. A single lazily created instance receives main-player property, experience,
 * combat-value, title and appearance events, and acts only when the event concerns the main
 * player. OnPropertyChange switches on the property ID, refreshes this class's own widgets, then
 * calls the other logic objects. The role-info and exp-bar dialogs are created only after their
 * shared panel asset finishes loading. The bag's role-info page is borrowed between the bag
 * dialog's open and dispose events, so each widget update first checks that its target exists.
 * Red-point refreshes are deferred to Update so that several requests in one frame lead to a
 * single recompute.
 */
using System;

using UnityEngine;
using Ari;
using Game.GameLogic;
using Game.UI;
using Game.External;

using World;
using World.AoI;
using Module;
using Engine.Audio;
using Engine.Utility;
using Data;
using VFS;

using TELNERIO.Common.RoleDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Only events about the main player do anything; calls about other players fall through the
    /// IsMainPlayer checks. Most handlers write straight into dialogs, and each one returns quietly
    /// when its dialog or page has not been created yet.
    /// </summary>
    public class RoleDataLogic : LogicBase, World.AoI.IPropertyChangeListener, World.AoI.IMainPlayerListener, World.AoI.IPlayerListener
    {
        /// <summary>
        /// Shared instance created on the first Instance() call; the public constructor also allows
        /// separate instances, but only this one is handed out.
        /// </summary>
        private static RoleDataLogic s_instance;

        /// <summary>
        /// Becomes true once MainUIPanel.dat reports full progress. Until then, each open request
        /// starts a load instead of creating a dialog.
        /// </summary>
        private bool m_bPreLoadAssets = false;
        /// <summary>
        /// Last red-point state pushed to the head icon; UpdateRoleHeadRedPointImp compares against
        /// it and skips the UI call when nothing changed.
        /// </summary>
        private bool m_bShowRedPoint = false;

        /// <summary>
        /// Dirty flag set by UpdateRoleHeadRedPoint and consumed by the next Update, which merges
        /// any number of requests in one frame into one query.
        /// </summary>
        private bool m_bUpdateRoleHeadRedPoint = false;

        private RoleInfoDialog m_RoleInfoDialog;
        /// <summary>
        /// When true, the compact layout is shown: system buttons visible, stat bars and target
        /// info hidden. ShowRoleFaceImp applies it.
        /// </summary>
        private bool m_bOnlyShowSimpleFace = false;

        private BagDialog m_BagDialog;

        /// <summary>
        /// Taken from the bag dialog when that dialog opens and cleared when it is disposed; while
        /// null, every bag-page update is skipped.
        /// </summary>
        private RoleInfoPage m_pageRoleInfo;

        private RoleExpBarDialog m_RoleExpBarDialog;

        private AutoCloseDialog m_LevelUpDialog;
        private CombatValueDialog m_CombatValueDialog;

        private TextParser m_textParser = new TextParser();

        private RoleExpHelper m_RoleExpHelper = new RoleExpHelper();

        private MainPlayerAvatarShow m_MainPlayerAvatarShow = new MainPlayerAvatarShow();

        /// <summary>
        /// Direction of the last combat-value change, set by OnCombatValueChange before the popup
        /// opens, because OpenCombatValueDialogImp reads it to choose the arrow and digit style.
        /// </summary>
        private bool m_CombatValueUp = false;
        private int m_ChangeValue = 0;

        public RoleDataLogic()
        {
        }

        /// <summary>
        /// Lazy accessor: the first call builds the instance and later calls return that same
        /// object.
        /// </summary>
        public static RoleDataLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new RoleDataLogic();
            }

            return s_instance;
        }

        /// <summary>
        /// Runs the base setup first, then marks the red point dirty so the next Update computes
        /// it, then requests both main dialogs. If the panel asset is not loaded yet, both open
        /// calls start a load, and the load callback creates both dialogs.
        /// </summary>
        public override void Init()
        {
            base.Init();
            UpdateRoleHeadRedPoint();
            OpenRoleInfoDialog();
            OpenRoleExpBarDialog();
        }

        /// <summary>
        /// Resetting the flag and reapplying it returns the UI to the full layout: system buttons
        /// hidden, stat bars shown and target info reopened if a target is set.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            m_bOnlyShowSimpleFace = false;

            ShowRoleFaceImp();
        }

        /// <summary>
        /// Both the role-info and exp-bar dialogs come from MainUIPanel.dat, so one load serves
        /// both. The callback receives progress values and acts only on completion.
        /// </summary>
        private void PreLoadRoleInfoDialogAssets()
        {
            UIAssets.LoadUIPanel("MainUIPanel.dat", OnLoadRoleInfoDialogAssets);
        }

        //------------------------------------------------------------------------------
        public void RegisterMainPlayerPropChange()
        {
            // Hands this instance to MainPlayer as its property listener. OnPropertyChange depends
            // on this registration.
            MainPlayer.Instance().SetPropListener(this);
        }

        /// <summary>
        /// Seeds the experience helper with the current level and exp. OnExpChange and the level
        /// case in OnPropertyChange then keep it current, so this must run once the role data is
        /// available.
        /// </summary>
        public void InitRoleExpHelper()
        {
            m_RoleExpHelper.Init(MainPlayer.Instance().GetLevel(), MainPlayer.Instance().GetRoleData().exp);
        }

        /// <summary>
        /// Central dispatcher for main-player property changes. Each case refreshes the affected
        /// widgets and notifies the other logic singletons that depend on that value. Several cases
        /// also show a system message built from oldData; its sign decides which message appears.
        /// IDs not listed here are ignored.
        /// </summary>
        public void OnPropertyChange(ulong timeStamp, World.AoI.AoIObject who, int propID, int oldData)
        {
            if (who.IsMainPlayer())
            {
                // Several IDs share a handler (6/7, 12/13, 18/19, 24/25, 27/28, 59/60), so both
                // members of a pair refresh the same widgets.
                switch (propID)
                {
                    // Updates both the bar on the role panel and the value text on the bag page.
                    // Each one returns early if its target is absent.
                    case 6:
                        {
                            UpdateRoleHP();
                            UpdateHPValue();
                        }
                        break;
                    case 7:
                        {
                            UpdateRoleHP();
                            UpdateHPValue();
                        }
                        break;
                    // Level change: the new level is read back from MainPlayer because the
                    // callback passes only oldData. oldData is forwarded to the handlers that take
                    // both old and new level.
                    case 41:
                        {
                            ushort newLevel = MainPlayer.Instance().GetLevel();
                            // The exp helper's level is updated before any display refresh, so the
                            // exp bar measures progress against the new level's range.
                            m_RoleExpHelper.UpdateLevel(newLevel);
                            UpdateRoleLevel();
                            UpdateLevelValue();
                            QuestLogic.Instance().OnRoleLevelChange();
                            EquipLogic.Instance().OnRoleLevelChange();
                            RoleImproveLogic.Instance().OnRoleLevelChange();
                            FactionLogic.Instance().OnRoleLevelChange();
                            WingRemakeCheckLogic.Instance().OnRoleLevelChange();
                            ExchangeLogic.Instance().OnRoleLevelChange();
                            PetRemakeLogic.Instance().OnPetRedPointFactorChange();
                            JobLogic.Instance().OnRoleLevelChange();
                            // Level-up effects on the player model, a sound and the level-up
                            // popup. The popup may first load MainUITopPanel.dat, so it can appear
                            // a little later than the other updates.
                            MainPlayer.Instance().PlayAttachFX(GlobalStringData.FX_LEVELUP,true);
                            AudioSystem.Instance().PlaySoundByID(0, 61, 1, 0f);
                            OpenLevelUpDialog();
                            ShortCutLogic.Instance().OnRoleLevelChange(newLevel, oldData);
                            SpellLogic.Instance().OnRoleLevelChange(newLevel, oldData);
                            MainUILogic.Instance().OnRoleLevelChange(newLevel, oldData);
                            PulseLogic.Instance().OnMainPlayerLevelChange(oldData);
                            PetRemakeLogic.Instance().OnRoleLevelChange();
                            PetEggRewardLogic.Instance().OnRoleLevelChange();
                            DramaGameLevelLogic.Instance().OnRoleLevelChange();                         
                            TeamGameLevelLogic.Instance().OnRoleLevelChange();                         
                            TeamLogic.Instance().OnRoleLevelChange(newLevel);
                            ActivityGameLevelLogic.Instance().OnRoleLevelChange(newLevel, oldData);
                            WelfareLogic.Instance().OnRoleLevelChange();
                            VIPLogic.Instance().OnRoleLevelChange();
                            // Reincarnation eligibility is checked again here because crossing a
                            // level threshold can change it. The dialog is refreshed separately
                            // further down.
                            RoleReincarnateLogic.Instance().CheckRoleReincarnate();
                            TutorialLogic.Instance().OnTriggerLevelChange();
                            FunctionOpenLogic.Instance().RefreshAllTab();
                            SystemPredictLogic.Instance().OnRoleLevelChange();
                            GameContentLogic.Instance().OnRoleLevelChange();
                            RideRemakeCheckLogic.Instance().OnRoleLevelChange();
                            SealLogic.Instance().RefreshRedPoint();
                            GodWeaponLogic.Instance().UpdateShowRedPoint();
                            GodWeaponLogic.Instance().OnBagItemChange();
                            GodWeaponLogic.Instance().UpdateGodWeaponActivateInfo();
                            GameLevelLogic.Instance().UpdateAllRedPoint();
                            SpellLogic.Instance().UpdateBagChange();
                            FactionLogic.Instance().UpdateWeakFactionTab(false);
                            RemakeCheckBaseLogic.NotifyRoleLevelChange();
                            RoleReincarnateLogic.Instance().UpdateRoleReincarnateDialog();
                            ActivityNoticeLogic.Instance().UpdateAllNoticeButton();
                            SystemButtonLogic.Instance().UpdateAllSystemButton();

                            // External SDK notifications come after all in-game updates, so a slow
                            // or failing SDK call does not hold up the UI refresh above.
                            ExtSDK.User().submitRoleInfo(3);
                            ExtSDK.AdTrack().onLevelUp();
                        }
                        break;
                    // Refreshes the power bar on the role panel and the power text on the bag
                    // page.
                    case 12:
                        {
                            UpdateRolePower();
                            UpdatePowerValue();
                        }
                        break;
                    case 13:
                        {
                            UpdateRolePower();
                            UpdatePowerValue();
                        }
                        break;
                    // Each stat case below refreshes one line on the bag's role-info page. Nothing
                    // happens when the bag page is not open.
                    case 22:
                        {
                            UpdateRolePhysicsDefense();
                        }
                        break;
                    case 18:
                        {
                            UpdateRolePhysicsAttack();
                        }
                        break;
                    case 19:
                        {
                            UpdateRolePhysicsAttack();
                        }
                        break;
                    case 24:
                        {
                            UpdateRolePhysicsHit();
                        }
                        break;
                    case 25:
                        {
                            UpdateRolePhysicsHit();
                        }
                        break;
                    case 23:
                        {
                            UpdateRoleMagicDefense();
                        }
                        break;
                    case 26:
                        {
                            UpdateRoleDodge();
                        }
                        break;
                    case 27:
                        {
                            UpdateRoleCritical();
                        }
                        break;
                    case 28:
                        {
                            UpdateRoleCritical();
                        }
                        break;
                    case 33:
                        {
                            UpdateRoleMoveSpeed();
                        }
                        break;
                    case 29:
                        {
                            UpdateCriticalReduce();
                        }
                        break;
                    case 14:
                        {
                            UpdateRoleMpRegen();
                        }
                        break;
                    case 52:
                        {
                            UpdateCrimeValue();
                        }
                        break;
                    case 8:
                        {
                            UpdateRoleHealthRegen();
                        }
                        break;
                    case 42:
                        {
                            UpdateInjureValue();
                        }
                        break;
                    // Both IDs refresh the job info page and shop prices that depend on job
                    // credit.
                    case 59:
                        {
                            JobLogic.Instance().UpdateJobInfoPage();
                            ShopLogic.Instance().OnJobCreditChange();
                        }
                        break;
                    case 60:
                        {
                            JobLogic.Instance().UpdateJobInfoPage();
                            ShopLogic.Instance().OnJobCreditChange();
                        }
                        break;
                    // Refreshes faction displays and red points, then may show a message built
                    // from oldData.
                    case 43:
                        {
                            FactionLogic.Instance().UpdateFactionValue();
                            FactionLogic.Instance().RefreshShowFactionRedPoint();
                            SealLogic.Instance().RefreshRedPoint();

                            int justice = MainPlayer.Instance().GetRoleData().justice_value;
                            // A message appears only when the current justice value and oldData
                            // have the same sign, and the message always shows a positive number.
                            // For example, justice 10 with oldData 5 shows 5, and justice -10 with
                            // oldData -5 also shows 5. Justice 10 with oldData -5, or either value
                            // zero, shows nothing.
                            int showValue = 0;
                            if (justice > 0)
                            {
                                if (oldData > 0)
                                {
                                    showValue = oldData;
                                }
                            }
                            else if (justice < 0 && oldData < 0)
                            {
                                showValue = -oldData;
                            }

                            if (showValue > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, showValue);
                                SystemInfoManager.Instance().ShowSystemInfo(3003, args);
                            }
                        }
                        break;
                    // Money change: every money-dependent system is notified first. The notice
                    // after that only appears for a positive oldData.
                    case 49:
                        {
                            BagLogic.Instance().OnRoleMoneyChange();
                            EquipLogic.Instance().OnRoleMoneyChange();
                            SpellLogic.Instance().OnRoleMoneyChange();
                            ItemRemakeLogic.Instance().OnRoleMoneyChange();
                            AuctionLogic.Instance().OnRoleMoneyChange();
                            WingRemakeLogic.Instance().OnRoleMoneyChange();
                            FateBagLogic.Instance().OnRoleMoneyChange();
                            WingRemakeCheckLogic.Instance().OnRoleMoneyChange();
                            PulseLogic.Instance().OnMoneyChange();
                            ItemComposeLogic.Instance().OnRoleMoneyChange();
                            PetRemakeLogic.Instance().OnRoleMoneyChange();
                            RideRemakeLogic.Instance().OnRoleMoneyChange();
                            CoupleLogic.Instance().OnRoleMoneyChange();
                            BrotherhoodLogic.Instance().OnRoleMoneyChange();
                            RideRemakeCheckLogic.Instance().OnRoleMoneyChange();
                            GodWeaponLogic.Instance().UpdateShowRedPoint();
                            GodWeaponLogic.Instance().OnBagItemChange();
                            RemakeCheckBaseLogic.NotifyMoneyChange();
                            SpellLogic.Instance().UpdateBagChange();
                            RoleReincarnateLogic.Instance().UpdateRoleReincarnateDialog();
                            MultiShopLogic.Instance().UpdateMoney();
                            if (oldData > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(6008, args);
                            }
                        }
                        break;
                    // SMoney change: systems that show or spend it are refreshed, including this
                    // class's own counter through UpdateSmoney.
                    case 50:
                        {
                            BagLogic.Instance().UpdateRoleSMoney();
                            GuildLogic.Instance().OnRoleSMoneyChange();
                            AuctionLogic.Instance().UpdateRoleSMoney();
                            MallLogic.Instance().UpdateMallSmoney();
                            FateBagLogic.Instance().UpdateRoleSMoney();
                            CoupleLogic.Instance().OnRoleSMoneyChange();
                            BrotherhoodLogic.Instance().OnRoleSMoneyChange();
                            RedPacketLogic.Instance().UpdateOwnSMoney();
                            SealLogic.Instance().RefreshRedPoint();
                            PetEggRewardLogic.Instance().OnSmoneyChange();
                            RandomShopLogic.Instance().OnSmoneyChange();
                            PetRemakeLogic.Instance().OnRoleSMoneyChange();
                            UpdateSmoney();
                            // The message ID follows the sign of oldData and the value passed is
                            // always its magnitude. For example, 50 shows message 25 with 50, and
                            // -30 shows message 24 with 30. Zero shows nothing.
                            if (oldData > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(25, args);
                            }
                            else if (oldData < 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, -oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(24, args);
                            }
                        }
                        break;
                    // Bound SMoney change; the role-panel counter is refreshed through
                    // UpdateBindSmond.
                    case 56:
                        {
                            BagLogic.Instance().UpdateRoleBindSMoney();
                            MallLogic.Instance().UpdateMallBindSmoney();
                            PetEggRewardLogic.Instance().OnSmoneyChange();
                            RandomShopLogic.Instance().OnBindSmoneyChange();
                            GuildLogic.Instance().OnBindSmoneyChnage();
                            PetRemakeLogic.Instance().OnRoleBindSMoneyChange();
                            UpdateBindSmond();
                            // Only strictly positive values take the first message. Any other
                            // value, zero included, takes the second message with the negated
                            // value, so 0 shows message 28 with 0.
                            if (oldData > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(6011, args);
                            }
                            else
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, -oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(28, args);
                            }
                        }
                        break;
                    // The cases for 54, 53, 51 and 57 each show a notice only for a positive
                    // oldData, and each refreshes the views of its own currency.
                    case 54:
                        {
                            if (oldData > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(6020, args);
                            }

                            FactionLogic.Instance().UpdateFactionContributionValue();
                        }
                        break;
                    case 53:
                        {
                            if (oldData > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(6021, args);
                            }

                            FactionLogic.Instance().UpdateFactionCreditValue();
                            MultiShopLogic.Instance().UpdateFactionCredit();
                            ShopLogic.Instance().FactionCreditValueChange();
                            SealLogic.Instance().RefreshRedPoint();
                        }
                        break;
                    case 51:
                        {
                            if (oldData > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(6013, args);
                            }

                            ShopLogic.Instance().OnGuildContributionChange();
                        }
                        break;
                    case 57:
                        {
                            ShopLogic.Instance().LadderCreditValueChange();

                            if (oldData > 0)
                            {
                                SystemInfoArgs args = new SystemInfoArgs(1);
                                args.SetValue(0, oldData);
                                SystemInfoManager.Instance().ShowSystemInfo(6012, args);
                            }
                        }
                        break;
                    // Only refreshes the god weapon red point; no widget of this class changes.
                    case 40:
                        {
                            GodWeaponLogic.Instance().UpdateShowRedPoint();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Any experience event for the main player counts as activity and resets the
        /// auto-disconnect timer. The exp helper then takes the new total from role data rather
        /// than adding incValue.
        /// </summary>
        public void OnExpChange(ulong timeStamp, World.AoI.AoIObject who, long incValue)
        {
            if (who.IsMainPlayer())
            {
                AoILogic.Instance().ResetAutoDisconnectTimer();
                m_RoleExpHelper.UpdateExp(MainPlayer.Instance().GetRoleData().exp);

                // Only gains produce the HUD text; a zero or negative incValue updates the bar
                // silently.
                if (incValue > 0)
                {
                    SystemInfoArgs args = new SystemInfoArgs(1);
                    args.SetValue(0, incValue);
                    string msg = m_textParser.ParseText(6001, args);
                    MainPlayer.Instance().AddHudSystemInfo(msg);
                }
                // Reincarnation is rechecked on each exp change because eligibility can depend on
                // reaching the exp cap, not only the level.
                RoleReincarnateLogic.Instance().CheckRoleReincarnate();
            }
        }

        /// <summary>
        /// Returns the cached state, which is at most one frame behind a pending
        /// UpdateRoleHeadRedPoint request.
        /// </summary>
        public bool GetRoleHeadRedPoint()
        {
            return m_bShowRedPoint;
        }

        /// <summary>
        /// Runs each frame. It advances the exp helper so its bar animation uses dt, and processes
        /// a pending red-point request at most once.
        /// </summary>
        public override void Update(float dt)
        {
            base.Update(dt);

            m_RoleExpHelper.Update(dt);

            if (m_bUpdateRoleHeadRedPoint)
            {
                // The flag is cleared before the recompute, so a request made during the recompute
                // is kept for the next frame.
                m_bUpdateRoleHeadRedPoint = false;

                UpdateRoleHeadRedPointImp();
            }
        }

        /// <summary>
        /// The head red point mirrors whether SystemButtonLogic shows any red point. The dialog is
        /// only touched when that answer flips.
        /// </summary>
        private void UpdateRoleHeadRedPointImp()
        {
            bool bShow = SystemButtonLogic.Instance().IsShowAnyRedPoint();
            if (bShow != m_bShowRedPoint)
            {
                m_bShowRedPoint = bShow;
                UpdateRoleHeadRedPointVisible();
            }
        }

        /// <summary>
        /// Only marks the state dirty; callers can invoke this freely, since the real check runs in
        /// Update.
        /// </summary>
        public void UpdateRoleHeadRedPoint()
        {
            m_bUpdateRoleHeadRedPoint = true;
        }

        /// <summary>
        /// Before the panel asset is loaded, this only starts the load, and the load callback opens
        /// the dialog; afterwards it opens the dialog directly.
        /// </summary>
        public void OpenRoleInfoDialog()
        {
            if (!m_bPreLoadAssets)
            {
                PreLoadRoleInfoDialogAssets();
            }
            else
            {
                OpenRoleInfoDialogImp();
            }
        }

        /// <summary>
        /// Creates the dialog once and registers it with AddDialog. Later calls reuse it, show it
        /// again and fully refresh its contents.
        /// </summary>
        private void OpenRoleInfoDialogImp()
        {
            if (m_RoleInfoDialog == null)
            {
                m_RoleInfoDialog = UIAssets.CreateDialog<RoleInfoDialog>("MainUIPanel.dat", "RoleInfoDialog");
                // If the panel has no such dialog, the method returns and m_RoleInfoDialog stays
                // null, so a later call tries to create it again.
                if (m_RoleInfoDialog == null)
                {
                    return;
                }

                AddDialog(m_RoleInfoDialog);
            }

            m_RoleInfoDialog.Show();

            UpdateRoleInfoDialog();
        }

        /// <summary>
        /// The PvP mode index selects the sprite from GlobalStringData.PVP_MODE_SPRITE, so it must
        /// be within that array. Index 9 disables the PvP mode control.
        /// </summary>
        public void UpdateRolePvPMode()
        {
            if (m_RoleInfoDialog == null)
            {
                return;
            }

            int iPvPModeIndex = PvPLogic.Instance().GetPvPModeIndex();
            m_RoleInfoDialog.SetPvPMode(GlobalStringData.PVP_MODE_SPRITE[iPvPModeIndex]);
            m_RoleInfoDialog.EnablePvPMode(iPvPModeIndex != 9);
        }

        public bool IsOnlyShowSimpleFace()
        {
            return m_bOnlyShowSimpleFace;
        }

        /// <summary>
        /// Toggles between the compact and full layouts and applies the result at once.
        /// </summary>
        public void OnTriggerRoleFace()
        {
            m_bOnlyShowSimpleFace = !m_bOnlyShowSimpleFace;

            ShowRoleFaceImp();
        }

        /// <summary>
        /// Sets the layout explicitly, for callers that need a known state instead of a toggle.
        /// </summary>
        public void ForceShowSimpleRoleFace(bool bForceSimple)
        {
            m_bOnlyShowSimpleFace = bForceSimple;

            ShowRoleFaceImp();
        }

        /// <summary>
        /// In the compact layout the target info dialog is hidden. In the full layout it is
        /// reopened only when AoILogic reports a target id above zero.
        /// </summary>
        private void ShowRoleFaceImp()
        {
            if (m_bOnlyShowSimpleFace)
            {
                SystemButtonLogic.Instance().ShowSystemButtonDialog();
                if (m_RoleInfoDialog != null)
                {
                    m_RoleInfoDialog.HideBarContainer();
                }
                MainUILogic.Instance().HideTargetInfoDialog();
            }
            else
            {
                SystemButtonLogic.Instance().HideSystemButtonDialog();
                if (m_RoleInfoDialog != null)
                {
                    m_RoleInfoDialog.ShowBarContainer();
                }

                if (AoILogic.Instance().GetTarget() > 0)
                {
                    MainUILogic.Instance().OpenTargetInfoDialog();
                }
            }
        }

        public void SetShowRoleImproveFX(bool bShowFx)
        {
            if (m_RoleInfoDialog != null)
            {
                m_RoleInfoDialog.ShowFx(bShowFx);
            }
        }

        public void OnTriggerPromote()
        {
            RoleImproveLogic.Instance().OpenRoleImproveDialog();
        }

        /// <summary>
        /// Shows the full layout without touching the target info dialog, unlike ShowRoleFaceImp
        /// with the flag false.
        /// </summary>
        public void ShowRoleFace()
        {
            m_bOnlyShowSimpleFace = false;
            SystemButtonLogic.Instance().HideSystemButtonDialog();
            if (m_RoleInfoDialog != null)
            {
                m_RoleInfoDialog.ShowBarContainer();
            }
        }

        /// <summary>
        /// Shared load callback for both main dialogs. It ignores partial progress and, on
        /// completion, creates and shows both the role-info and the exp-bar dialog, whichever one
        /// was requested.
        /// </summary>
        private void OnLoadRoleInfoDialogAssets(float progress)
        {
            if (progress >= 1.0f)
            {
                m_bPreLoadAssets = true;

                OpenRoleInfoDialogImp();
                OpenRoleExpBarDialogImp();
            }
        }

        /// <summary>
        /// Full refresh of the role panel. It does nothing if there is no valid main player or the
        /// dialog is not created. SetShowRoleImproveFX(false) resets the effect on every full
        /// refresh.
        /// </summary>
        private void UpdateRoleInfoDialog()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (!m_RoleInfoDialog)
            {
                return;
            }

            UpdateRoleName();

            UpdateRoleLevel();

            UpdateRoleHP();

            UpdateRoleEXP();

            UpdateRolePower();

            UpdateRoleHeadImage();

            UpdateCombatValue();

            UpdateRolePvPMode();

            UpdateRoleHeadRedPointVisible();

            UpdateVIPLevel();

            UpdateSmoney();
            UpdateBindSmond();

            SetShowRoleImproveFX(false);

            bool bHideRoleImprove = SystemParamLogic.Instance().IsHideRoleImprove();
            m_RoleInfoDialog.SetRoleImproveBtnVisible(bHideRoleImprove);

            // buff
            m_RoleInfoDialog.RemoveAllBuff();
            // Rebuilding from the player's current buff list after RemoveAllBuff keeps repeated
            // refreshes from adding duplicate entries.
            foreach (BuffInstEx buff in MainPlayer.Instance().GetAllBuffInst())
            {
                AddBuff(buff);
            }
        }

        /// <summary>
        /// Called when fresh role data arrives, so the whole panel is redrawn from it.
        /// </summary>
        public void OnReceiveRoleData()
        {
            UpdateRoleInfoDialog();
        }

        /// <summary>
        /// While the GameConfig switch tested here is set, the VIP button opens the pay dialog
        /// instead of the VIP info dialog.
        /// </summary>
        public void OnVIPButton()
        {
            if (GameConfig.REVIEW)
            {
                PayLogic.Instance().OpenPayDialog();
                return;
            }
            VIPLogic.Instance().OpenVIPInfoDialog();
        }

        public void UpdateRoleName()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                m_RoleInfoDialog.SetRoleName(MainPlayer.Instance().GetRoleData().name);
            }
        }

        /// <summary>
        /// The VIP icon path is taken from the current VIP level, and the GameConfig switch
        /// replaces it with the pay icon. The VIP level must index into VIP_CURLEVEL_ICON.
        /// </summary>
        public void UpdateVIPLevel()
        {
            string path = GetVIPPath();

            if (m_RoleInfoDialog)
            {
                if (GameConfig.REVIEW)
                {
                    path = GlobalStringData.ROLE_PAY_ICON;
                }
                m_RoleInfoDialog.SetVIPButtonItem(path);
            }
        }

        private string GetVIPPath()
        {
            int vip_level = VIPDataManager.Instance().GetVIPLevel();

            return GlobalStringData.VIP_CURLEVEL_ICON[vip_level];
        }

        public void UpdateRoleLevel()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                // The level is shown as its plain number here, whereas the bag page formats it
                // through GetLevelText.
                m_RoleInfoDialog.SetRoleLevel(MainPlayer.Instance().GetLevel().ToString());
            }
        }

        public void UpdateSmoney()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                m_RoleInfoDialog.SetSmoneyCount(MainPlayer.Instance().GetSMoney().ToString());
            }
        }
        
        public void UpdateBindSmond()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                m_RoleInfoDialog.SetBindSmoneyCount(MainPlayer.Instance().GetBindingSMoney().ToString());
            }
        }

        /// <summary>
        /// Formats the combat value as plain text for the role panel; UpdateRoleCombatValue does
        /// the same for the bag dialog.
        /// </summary>
        public void UpdateCombatValue()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                string combat = string.Format("{0}",MainPlayer.Instance().GetCombatValue());
                m_RoleInfoDialog.SetCombatValue(combat);
            }
        }

        public void UpdateRoleHP()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                m_RoleInfoDialog.SetHP(MainPlayer.Instance().GetCurHP(), MainPlayer.Instance().GetMaxHP());
            }
        }

        /// <summary>
        /// Looks up the table row for the current level and reads its UpperExp. If the table has no
        /// row for that level, it logs an error that includes the level.
        /// </summary>
        public void UpdateRoleEXP()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                long maxExp = 0;

                Data.RoleLevelExp roleLevelExp = RoleLevelExpData.Instance().GetRoleLevelExp(MainPlayer.Instance().GetLevel());
                if (roleLevelExp != null)
                {
                    maxExp = roleLevelExp.UpperExp;
                }
                else
                {
                    Log.Error("RoleDataLogic.UpdateRoleEXP can't find RoleLevelExp"+MainPlayer.Instance().GetLevel());
                }
            }
        }

        public void UpdateRolePower()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                m_RoleInfoDialog.SetPower(MainPlayer.Instance().GetCurPower(), MainPlayer.Instance().GetMaxPower());
            }
        }

        /// <summary>
        /// The head image comes from ROLE_HEAD_ICONS indexed by job id, so each job id needs an
        /// entry there.
        /// </summary>
        public void UpdateRoleHeadImage()
        {
            if (!MainPlayer.isValid)
            {
                return;
            }

            if (m_RoleInfoDialog)
            {
                int iJob = MainPlayer.Instance().GetJob();
                string path = GlobalStringData.ROLE_HEAD_ICONS[iJob];
                m_RoleInfoDialog.SetRoleImage(path, string.Empty);
            }
        }

        /// <summary>
        /// Pushes the cached red-point state; used after a change and during a full dialog refresh.
        /// </summary>
        private void UpdateRoleHeadRedPointVisible()
        {
            if (m_RoleInfoDialog != null)
            {
                m_RoleInfoDialog.SetRedPointVisible(GetRoleHeadRedPoint());
            }
        }

        /// <summary>
        /// Bit flags that can be combined in the mask CantLevelUp returns: 1, 2, 4 and 8.
        /// </summary>
        public enum CantLevelUpCause
        {
            CLUC_LEVEL = 1 << 0,
            CLUC_EXP   = 1 << 1,
            CLUC_WTECH = 1 << 2,
            CLUC_MAP   = 1 << 3,
        }

        /// <summary>
        /// Returns a cause mask where zero means levelling up is allowed. Only the level-table and
        /// exp flags are set here, each one causing an early return, so a nonzero result names
        /// exactly one cause.
        /// </summary>
        public uint CantLevelUp()
        {
            UInt32 cause = 0;

            if (!MainPlayer.isValid)
            {
                // Without a valid player every bit is set, which callers cannot confuse with any
                // single flag.
                return UInt32.MaxValue;
            }

            Data.RoleLevelExp roleLevelExp = RoleLevelExpData.Instance().GetRoleLevelExp(MainPlayer.Instance().GetLevel());
            // A missing row for the current level, such as at the top of the table, sets
            // CLUC_LEVEL.
            if (roleLevelExp == null)
            {
                BitHelper.SetBit(ref cause, (UInt32)CantLevelUpCause.CLUC_LEVEL);
                return cause;
            }

            // Exp below the row's UpperExp sets CLUC_EXP. For example, exp 900 against an UpperExp
            // of 1000 blocks the level-up, and exp 1000 allows it.
            if (MainPlayer.Instance().GetRoleData().exp < roleLevelExp.UpperExp)
            {
                BitHelper.SetBit(ref cause, (UInt32)CantLevelUpCause.CLUC_EXP);
                return cause;
            }

            return cause;
        }

        public void OpenCommonInfoDialog()
        {
            BagLogic.Instance().OpenBagDialog();
        }

        /// <summary>
        /// Stores the bag dialog and subscribes to its close, dispose and open events. Each call
        /// adds the handlers again, so it is meant to be called once per dialog instance.
        /// </summary>
        public void SetBagDialog(BagDialog dlg)
        {
            m_BagDialog = dlg;
            if (m_BagDialog != null)
            {
                m_BagDialog.closeDialogHandle += OnCloseCommonInfoDialog;
                m_BagDialog.disposeHandle += OnDisposeCommonInfoDialog;
                m_BagDialog.openDialogHandle += OnOpenCommonInfoDialog;
            }
        }

        /// <summary>
        /// Hides the avatar preview when the bag closes.
        /// </summary>
        private void OnCloseCommonInfoDialog()
        {
            if (m_MainPlayerAvatarShow != null)
            {
                m_MainPlayerAvatarShow.HideAvatar();
            }
        }

        /// <summary>
        /// Fetches the role-info page on the first open after SetBagDialog or a dispose. The page
        /// is fully refreshed only when the fashion or mount view is on.
        /// </summary>
        private void OnOpenCommonInfoDialog()
        {
            if (m_pageRoleInfo == null)
            {
                m_pageRoleInfo = m_BagDialog.RoleInfoPage;
            }

            if (m_BagDialog.FashionOn || m_BagDialog.RoleMountOn)
            {
                UpdateRoleInfoPage();
            }
        }

        /// <summary>
        /// Dropping both references makes every bag-page update a no-op until a new dialog is set.
        /// </summary>
        private void OnDisposeCommonInfoDialog()
        {
            m_pageRoleInfo = null;
            m_BagDialog = null;
        }

        /// <summary>
        /// Fills every field of the role-info page. The individual updates are also called one at a
        /// time from OnPropertyChange when a single property changes.
        /// </summary>
        private void UpdateRoleInfoPage()
        {
            UpdateRoleJob();
            UpdateLevelValue();
            UpdateBagRoleName();
            UpdateRoleCombatValue();
            UpdateRoleImproveBtn();
            UpdateRolePhysicsAttack();
            UpdateRolePhysicsHit();
            UpdateRolePhysicsDefense();
            UpdateRoleMagicDefense();
            UpdateRoleDodge();
            UpdateRoleCritical();
            UpdateRoleMoveSpeed();
            UpdateCriticalReduce();
            UpdatePowerValue();
            UpdateHPValue();
            UpdateRoleMpRegen();
            UpdateCrimeValue();
            UpdateRoleHealthRegen();
            UpdateInjureValue();
            UpdateRoleInfoPageFactionInfo();
            UpdateRoleInfoPageTitle();
            UdpateRoleInfoPageGuildName();
        }

        /// <summary>
        /// Writes to the bag dialog itself rather than the page, so it works whenever a bag dialog
        /// is set.
        /// </summary>
        private void UpdateRoleCombatValue()
        {
            string combat = string.Format("{0}", MainPlayer.Instance().GetCombatValue());
            if (m_BagDialog!=null)
            {
                m_BagDialog.SetCombatValue(combat);
            }            
        }
        
        private void UpdateRoleImproveBtn()
        {
            bool bHideRoleImprove = SystemParamLogic.Instance().IsHideRoleImprove();

            if (m_pageRoleInfo != null)
            {
                m_pageRoleInfo.SetRoleImproveBtn(bHideRoleImprove);
            }
        }

        private void UpdateBagRoleName()
        {
            if (m_BagDialog != null)
            {
                m_BagDialog.SetRoleName(MainPlayer.Instance().GetName());
            }
        }
        /// <summary>
        /// Uses GetLevelText, so the page shows the formatted level string rather than the bare
        /// number.
        /// </summary>
        private void UpdateLevelValue()
        {
            if (m_pageRoleInfo != null)
            {
                string level = GetLevelText(MainPlayer.Instance().GetLevel());
                m_pageRoleInfo.SetRoleLevel(level);
            }
        }

        /// <summary>
        /// Job id indexes GlobalStringData.JOB for the job name.
        /// </summary>
        private void UpdateRoleJob()
        {
            if (m_pageRoleInfo != null)
            {
                m_pageRoleInfo.SetRoleJob(GlobalStringData.JOB[(int)MainPlayer.Instance().GetJob()]);
            }
        }

        public override void OnScreenSizeChange()
        {
            base.OnScreenSizeChange();
        }

        /// <summary>
        /// Melee jobs show melee_attack and all other jobs show magic_attack, both in slot 0. Slots
        /// used on the page: 0 attack, 1 hit, 2 melee defence, 3 dodge, 4 magic defence, 5
        /// critical, 6 move speed, 7 critical reduce.
        /// </summary>
        private void UpdateRolePhysicsAttack()
        {
            if (m_pageRoleInfo != null)
            {
                string physicsAttack;

                if (IsMeleeAttack())
                {
                    physicsAttack = string.Format(GlobalStringData.MELEE_ATTACK, MainPlayer.Instance().GetRoleData().melee_attack);
                }
                else
                {
                    physicsAttack = string.Format(GlobalStringData.MAGIC_ATTACK, MainPlayer.Instance().GetRoleData().magic_attack);
                }

                m_pageRoleInfo.SetCombatProperty(0, physicsAttack);
            }
        }

        /// <summary>
        /// Same melee or magic choice as for attack, using the matching hit value with one HIT_RATE
        /// format.
        /// </summary>
        private void UpdateRolePhysicsHit()
        {
            if (m_pageRoleInfo != null)
            {
                string physicsHit;
                if (IsMeleeAttack())
                {
                    physicsHit = string.Format(GlobalStringData.HIT_RATE, MainPlayer.Instance().GetRoleData().melee_attack_hit_value);
                }
                else
                {
                    physicsHit = string.Format(GlobalStringData.HIT_RATE, MainPlayer.Instance().GetRoleData().magic_attack_hit_value);
                }

                m_pageRoleInfo.SetCombatProperty(1, physicsHit);
            }
        }

        private void UpdateRolePhysicsDefense()
        {
            if (m_pageRoleInfo != null)
            {
                string physicsDefense = string.Format(GlobalStringData.MELEE_DEFENCE, MainPlayer.Instance().GetRoleData().melee_armor);
                m_pageRoleInfo.SetCombatProperty(2, physicsDefense);
            }
        }

        private void UpdateRoleMagicDefense()
        {
            if (m_pageRoleInfo != null)
            {
                string magicDefense = string.Format(GlobalStringData.MAGIC_DEFENCE, MainPlayer.Instance().GetRoleData().magic_armor);
                // Magic defence goes into slot 4 and dodge into slot 3, so the slot order differs
                // from the order of these methods.
                m_pageRoleInfo.SetCombatProperty(4, magicDefense);
            }
        }

        private void UpdateRoleDodge()
        {
            if (m_pageRoleInfo != null)
            {
                string dodge = string.Format(GlobalStringData.DODGE, MainPlayer.Instance().GetRoleData().dodge_value);
                m_pageRoleInfo.SetCombatProperty(3, dodge);
            }
        }

        /// <summary>
        /// Critical rate follows the same melee or magic split and fills slot 5.
        /// </summary>
        private void UpdateRoleCritical()
        {
            if (m_pageRoleInfo != null)
            {
                string criticalHit;
                if (IsMeleeAttack())
                {
                    criticalHit = string.Format(GlobalStringData.CRITICAL_RATE, MainPlayer.Instance().GetRoleData().melee_critical_value);
                }
                else
                {
                    criticalHit = string.Format(GlobalStringData.CRITICAL_RATE, MainPlayer.Instance().GetRoleData().magic_critical_value);
                }

                m_pageRoleInfo.SetCombatProperty(5, criticalHit);
            }
        }

        private void UpdateRoleMoveSpeed()
        {
            if (m_pageRoleInfo != null)
            {
                string moveSpeed = string.Format(GlobalStringData.MOVE_SPEED, MainPlayer.Instance().GetRoleData().move_speed);
                m_pageRoleInfo.SetCombatProperty(6, moveSpeed);
            }
        }

        private void UpdateCriticalReduce()
        {
            if (m_pageRoleInfo != null)
            {
                string criticalReduce = string.Format(GlobalStringData.CRITICAL_REDUCE, MainPlayer.Instance().GetRoleData().critical_reduce_value);
                m_pageRoleInfo.SetCombatProperty(7,criticalReduce);
            }
        }

        private void UpdateHPValue()
        {
            if (m_pageRoleInfo != null)
            {
                RoleData data = MainPlayer.Instance().GetRoleData();

                // The bar fraction is hp divided by hp_max as floats. For example, 750 of 1000
                // gives 0.75, and the text shows both numbers through TWO_VALUE_FORMAT.
                float percent = (float)(data.hp) / (float)(data.hp_max);
                string hpText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, data.hp, data.hp_max);

                m_pageRoleInfo.SetHPBar(percent);
                m_pageRoleInfo.SetHPText(hpText);
            }
        }

        private void UpdatePowerValue()
        {
            if (m_pageRoleInfo != null)
            {
                RoleData data = MainPlayer.Instance().GetRoleData();

                // Same fraction as the HP bar. For example, power 40 of 160 gives 0.25.
                float percent = (float)(data.power) / (float)(data.power_max);
                string mpText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, data.power, data.power_max);

                m_pageRoleInfo.SetPowerBar(percent);
                m_pageRoleInfo.SetPowerText(mpText);
            }
        }

        private void UpdateRoleMpRegen()
        {
            if (m_pageRoleInfo != null)
            {
                string mpRegen = string.Format(GlobalStringData.POWER_REGEN, MainPlayer.Instance().GetRoleData().power_regen);
                m_pageRoleInfo.SetPowerRegen(mpRegen);
            }
        }

        private void UpdateCrimeValue()
        {
            if (m_pageRoleInfo != null)
            {
                string crime = string.Format(GlobalStringData.CRIME_VALUE, MainPlayer.Instance().GetRoleData().crime_value);
                m_pageRoleInfo.SetCrimeValue(crime);
            }
        }

        private void UpdateRoleHealthRegen()
        {
            if (m_pageRoleInfo != null)
            {
                string hpRegen = string.Format(GlobalStringData.HP_REGEN, MainPlayer.Instance().GetRoleData().hp_regen);
                m_pageRoleInfo.SetHPRegen(hpRegen);
            }
        }

        private void UpdateInjureValue()
        {
            if (m_pageRoleInfo != null)
            {
                string injure = string.Format(GlobalStringData.INJURE_VALUE, MainPlayer.Instance().GetRoleData().injury_value);
                m_pageRoleInfo.SetInjureValue(injure);
            }
        }

        /// <summary>
        /// Shows the guild name when GuildDataManager reports a guild, otherwise the placeholder
        /// GUILD_NO_JOIN, each wrapped in GUILD_FORMAT.
        /// </summary>
        public void UdpateRoleInfoPageGuildName()
        {
            if (m_pageRoleInfo != null)
            {
                string guildText;
                if (World.Guild.GuildDataManager.Instance().HasGulid())
                {
                    guildText = string.Format(GlobalStringData.GUILD_FORMAT,World.Guild.GuildDataManager.Instance().ginfo.mg_name);
                }
                else
                {
                    guildText = string.Format(GlobalStringData.GUILD_FORMAT,GlobalStringData.GUILD_NO_JOIN);
                }
                m_pageRoleInfo.SetGuildName(guildText);
            }
        }

        /// <summary>
        /// Faction name is always shown. A faction level of 0 shows the default FACTION_RANK, any
        /// other level shows the template's LevelName, and a missing template leaves the rank
        /// empty.
        /// </summary>
        public void UpdateRoleInfoPageFactionInfo()
        {
            if (m_pageRoleInfo != null)
            {
                string factionName =  string.Format(GlobalStringData.FACTION_FORMAT,MainPlayer.Instance().GetFactionName());
                m_pageRoleInfo.SetRoleFaction(factionName);

                string rankName = string.Empty;
                if (MainPlayer.Instance().GetFactionLevel() == 0)
                {
                    rankName = GlobalStringData.FACTION_RANK;
                }
                else
                {
                    FactionLevelTemplate dFactionLevelTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(MainPlayer.Instance().GetFactionLevel(), true);
                    if (dFactionLevelTemplate != null)
                    {
                        rankName = dFactionLevelTemplate.LevelName;
                    }
                }
                m_pageRoleInfo.SetFactionRank(rankName);
            }
        }

        public void UpdateRoleInfoPageTitle()
        {
        }

        /// <summary>
        /// Job ids 1, 2 and 3 count as melee, every other id as magic. This choice decides which
        /// stat fields the attack, hit and critical lines read.
        /// </summary>
        public bool IsMeleeAttack()
        {
            switch (MainPlayer.Instance().GetJob())
            {
                case 1:
                case 2:
                case 3:
                    return true;
                default:
                    return false;
            }
        }

        //------------------------------------------------------------
        public void OpenRoleExpBarDialog()
        {
            // Same deferred-load pattern as OpenRoleInfoDialog, using the same panel file and
            // callback.
            if (!m_bPreLoadAssets)
            {
                PreLoadRoleInfoDialogAssets();
            }
            else
            {
                OpenRoleExpBarDialogImp();
            }
        }

        private void OpenRoleExpBarDialogImp()
        {
            // The helper is given the bar only when the dialog is first created, after Show, so
            // reopening does not rebind it.
            bool bFirstShow = false;
            if (m_RoleExpBarDialog == null)
            {
                m_RoleExpBarDialog = UIAssets.CreateDialog<RoleExpBarDialog>("MainUIPanel.dat", "RoleExpBarDialog");
                if (m_RoleExpBarDialog == null)
                {
                    return;
                }

                AddDialog(m_RoleExpBarDialog);
                bFirstShow = true;
            }

            m_RoleExpBarDialog.Show();
            if (bFirstShow)
            {
                m_RoleExpHelper.SetExpBarDialog(m_RoleExpBarDialog);
            }
        }

        /// <summary>
        /// The level-up popup lives in MainUITopPanel.dat. The first request loads it and opens the
        /// popup from the callback; later requests open it directly.
        /// </summary>
        public void OpenLevelUpDialog()
        {
            if (m_LevelUpDialog == null)
            {
                UIAssets.LoadUIPanel("MainUITopPanel.dat", OnLoadLevelUpDialogAssets);
                return;
            }

            OpenLevelUpDialogImp();
        }

        void OnLoadLevelUpDialogAssets(float progress)
        {
            if (progress >= 1.0f)
            {
                OpenLevelUpDialogImp();
            }
        }

        /// <summary>
        /// Creates the popup once and shows it on every level-up. As an AutoCloseDialog, it has no
        /// close call here.
        /// </summary>
        void OpenLevelUpDialogImp()
        {
            if (m_LevelUpDialog == null)
            {
                m_LevelUpDialog = UIAssets.CreateDialog<AutoCloseDialog>("MainUITopPanel.dat", "LevelUpDialog");
                AddDialog(m_LevelUpDialog);
            }

            m_LevelUpDialog.Show();
        }

        /// <summary>
        /// Same lazy load pattern as the level-up popup, using the same top panel file.
        /// </summary>
        void OpenCombatValueDialog()
        {
            if (m_CombatValueDialog == null)
            {
                UIAssets.LoadUIPanel("MainUITopPanel.dat", OnLoadCombatValueDialogAssets);
                return;
            }

            OpenCombatValueDialogImp();
        }

        void OnLoadCombatValueDialogAssets(float progress)
        {
            if (progress >= 1.0f)
            {
                OpenCombatValueDialogImp();
            }
        }

        /// <summary>
        /// Reset runs after Show on every open, so each change starts fresh. The arrow and digit
        /// style follow m_CombatValueUp, and the number passed is the absolute value of the current
        /// total combat value taken from MainPlayer.
        /// </summary>
        void OpenCombatValueDialogImp()
        {
            if (m_CombatValueDialog == null)
            {
                m_CombatValueDialog = UIAssets.CreateDialog<CombatValueDialog>("MainUITopPanel.dat", "CombatValueDialog");
                AddDialog(m_CombatValueDialog);
            }

            m_CombatValueDialog.Show();
            m_CombatValueDialog.Reset();
            int combat = MainPlayer.Instance().GetCombatValue();
            m_CombatValueDialog.SetCombatValueArrow(m_CombatValueUp ? GlobalStringData.COMBAT_VALUE_UP_ARROW : GlobalStringData.COMBAT_VALUE_DOWN_ARROW);
            string digit = (m_CombatValueUp ? GlobalStringData.COMBAT_VALUE_UP_DIGIT : GlobalStringData.COMBAT_VALUE_DOWN_DIGIT);
            m_CombatValueDialog.SetCombatValue(m_CombatValueUp, digit, Mathf.Abs(combat));
        }

        public void OnJobLevelChange(ushort jobLevel)
        {
            //宠物转生界面
            PetRemakeLogic.Instance().RefreshFightPetReincarnate();
        }

        /// <summary>
        /// Forwards the remaining-time update to ActivityGameLevelLogic.
        /// </summary>
        public void OnAncientRemainTimeChange(int newTime)
        {
            ActivityGameLevelLogic.Instance().OnAncientRemainTimeChange(newTime);
        }

        /// <summary>
        /// An unchanged value only refreshes the two text displays and opens no popup.
        /// </summary>
        public void OnCombatValueChange(ulong timeStamp, World.AoI.AoIObject who, int oldValue, int newValue)
        {
            if (oldValue == newValue)
            {
                UpdateCombatValue();
                UpdateRoleCombatValue();
                return;
            }
            // Direction and delta are stored before the popup opens. For example, old 1000 and new
            // 1200 give up = true and change 200, and old 1200 and new 1000 give false and -200.
            m_CombatValueUp = newValue > oldValue;
            m_ChangeValue = newValue - oldValue;

            OpenCombatValueDialog();

            UpdateCombatValue();
            UpdateRoleCombatValue();
        }

        /// <summary>
        /// Shared formatter so that level text looks the same wherever it is shown.
        /// </summary>
        public static string GetLevelText(ushort level)
        {
            return TextParser.GetLevelText(level);
        }

        /// <summary>
        /// True once the level reaches GlobalValueData.PET_MAX_LEVEL or above.
        /// </summary>
        public static bool IsMaxReincarnateLevel(ushort level)
        {
            return level >= GlobalValueData.PET_MAX_LEVEL;
        }

        /// <summary>
        /// Counts completed reincarnation stages. With a stage length of 100, levels 1 to 100 give
        /// 0 and level 101 gives 1. The integer division truncates, so the last level of each stage
        /// still counts to the lower step.
        /// </summary>
        public static ushort GetCurReincarnateStep(ushort level)
        {
            return (ushort)((level - 1) / GlobalValueData.ROLE_REINCARNATE_LEVEL);
        }

        /// <summary>
        /// Rounds the level up to the next multiple of ROLE_REINCARNATE_LEVEL. With a stage length
        /// of 100, level 250 gives (250 + 99) / 100 * 100 = 300, and level 300 stays 300.
        /// </summary>
        public static ushort GetReincarnateRequireLevel(ushort level)
        {
            return (ushort)((level + GlobalValueData.ROLE_REINCARNATE_LEVEL - 1) / GlobalValueData.ROLE_REINCARNATE_LEVEL * GlobalValueData.ROLE_REINCARNATE_LEVEL);
        }

        /// <summary>
        /// One more than GetCurReincarnateStep; level 100 with a stage length of 100 gives 1.
        /// </summary>
        public static ushort GetNextReincarnateStep(ushort level)
        {
            return (ushort)(GetCurReincarnateStep(level)+1);
        }

        /// <summary>
        /// Shows system message 7001 with the formatted required level as its single argument.
        /// </summary>
        public static void ShowLevelLimit(ushort level)
        {
            string reqLevelText = GetLevelText(level);
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, reqLevelText);
            SystemInfoManager.Instance().ShowSystemInfo(7001, args);
        }

        /// <summary>
        /// Title events for the main player pass the title id to TitleLogic. In this handler it is
        /// the old title; in the add and remove handlers below it is the added or removed title.
        /// </summary>
        public void OnTitleChange(Player who, ushort oldTitle)
        {
            if (who.IsMainPlayer())
            {
                TitleLogic.Instance().OnUseTitleChange(oldTitle);
                UpdateRoleInfoPageTitle();
            }
        }

        public void OnRemoveAllUsingTitle(Player who)
        {
        }

        public void OnAddUsingTitle(Player who, ushort usingTitle)
        {
            if (who.IsMainPlayer())
            {
                TitleLogic.Instance().OnUseTitleChange(usingTitle);
                UpdateRoleInfoPageTitle();
            }
        }

        public void OnRemoveUsingTitle(Player who, ushort removeTitle)
        {
            if (who.IsMainPlayer())
            {
                TitleLogic.Instance().OnUseTitleChange(removeTitle);
                UpdateRoleInfoPageTitle();
            }
        }

        /// <summary>
        /// Appearance changes are applied to every avatar preview through MainPlayerAvatarShow's
        /// static methods, passing the value received.
        /// </summary>
        public void OnTotalGemLevelChange(Player who, ushort oldLevel)
        {
            if (who.IsMainPlayer())
            {
                MainPlayerAvatarShow.SetAllAvatarGemLevel(oldLevel);
            }
        }

        public void OnTotalImproveLevelChange(Player who, ushort oldLevel)
        {
        }

        public void OnShowDressChange(Player who, bool oldDress)
        {
            if (who.IsMainPlayer())
            {
                MainPlayerAvatarShow.SetAllAvatarShowDress(oldDress);
            }
        }

        public void OnDressIDChange(Player who, uint oldDress)
        {
        }

        /// <summary>
        /// Looks up the item id at index 2 of REWARD_ITEMID, narrows it to ushort and shows where
        /// that item can be obtained.
        /// </summary>
        public void OpenGetExpDialog()
        {
            ushort exp_item = (ushort)GlobalValueData.REWARD_ITEMID[2];
            ItemSourceLogic.Instance().ShowItemSource(exp_item);
        }

        /// <summary>
        /// Each god weapon change is forwarded to all avatar previews, so they match the main
        /// player.
        /// </summary>
        public void OnGodWeaponIDChange(Player who, ushort godWeaponID)
        {
            if (who.IsMainPlayer())
            {
                MainPlayerAvatarShow.SetAllGodWeaponID(godWeaponID);
            }
        }

        public void OnGodWeaponLevelChange(Player who, ushort level)
        {
            if (who.IsMainPlayer())
            {
                MainPlayerAvatarShow.SetAllGodWeaponLevel(level);
            }
        }

        public void OnShowGodWeaponChange(Player who, bool show)
        {
            if (who.IsMainPlayer())
            {
                MainPlayerAvatarShow.ShowAllGodWeapon(show);
            }
        }

        /// <summary>
        /// Buff methods write into the role-info dialog through BuffListHelper. They pass
        /// m_RoleInfoDialog even when it is still null, so handling that case is left to the
        /// helper.
        /// </summary>
        public void AddBuff(BuffInstEx buff)
        {
            BuffListHelper.AddBuff(m_RoleInfoDialog, buff, true);
        }

        public void UpdateBuff(BuffInstEx buff)
        {
            BuffListHelper.UpdateBuff(m_RoleInfoDialog, buff);
        }

        public void RemoveBuff(BuffInstEx buff)
        {
            BuffListHelper.RemoveBuff(m_RoleInfoDialog, buff);
        }

        /// <summary>
        /// Public limit on buff items; the private update IDs below are not read anywhere else in
        /// this class.
        /// </summary>
        public const int MAX_BUFF_ITEM = 6;
        private const int UPDATE_HP_ANIM = 0;
        private const int UPDATE_MONEY = 1;
        private const int UPDATE_BIND_MONEY = 2;
        private const int UPDATE_POWER_VALUE_ANIM = 3;
        private const int UPDATE_MP_ANIM = 4;
        private const int UPDATE_GOD_WEAPON_RED_POINT = 5;
        private const int UPDATE_JUSTICE_VALUE = 6;
        private const int UPDATE_SMONEY = 7;
    }
}
