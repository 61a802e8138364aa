/*
 * Client-side controller for the player's faction. It takes server notifications about faction
 * level, weak-faction liveness and map occupation, updates the shared managers and the player, and
 * drives the faction choice, join, main and daily-gift dialogs. The sign of the faction level
 * gives the side: positive is justice, negative is evil and zero is no faction, so join and leave
 * requests send 1, -1 or 0. Each dialog is loaded from FactionPanel.dat on first use, and its
 * field is reset to null on dispose so the next open loads it again. Red points are cached and
 * pushed to tabs and the system button only when they change.
 */
using UnityEngine;
using Game.UI;
using Data;
using World;
using World.AoI;
using TELNERIO.Proto;
using PKit;
using VFS;
using Module;
using System.Text;
using UnityEngine.UI;
using World.Guild;
using Utils;

namespace Game.GameLogic
{
    /// <summary>
    /// Registered with FactionManager as its IFactionListener in the constructor, so the liveness,
    /// weak-faction and king callbacks near the end of the class refresh the open dialog.
    /// </summary>
    public class FactionLogic : LogicBase, IFactionListener
    {
        /// <summary>
        /// Quest template whose ReqLevelMin gates the weak-faction tag in UpdateWeakFactionTab.
        /// </summary>
        private const int WEAK_FACTION_QUEST_ID = 20403;
        /// <summary>
        /// Item-source id handed to ItemSourceLogic when the faction credit entry is triggered.
        /// </summary>
        private const int FACTION_CREDIT_SOURCE = 73;
        /// <summary>
        /// Loop quest type 11 is auto-accepted when a player joins justice. UpdateWeakFactionTab
        /// also uses it to choose which weak-faction count to read.
        /// </summary>
        private const ushort LOOP_QUEST_TYPE_JUSTICE_FACTION = 11;
        /// <summary>
        /// Loop quest type 12 is the evil counterpart of type 11.
        /// </summary>
        private const ushort LOOP_QUEST_TYPE_EVIL_FACTION = 12;
        /// <summary>
        /// Loop quest types 19 and 20 are dropped in RefreshWeakFactionState once neither side is
        /// weak any more.
        /// </summary>
        private const ushort LOOP_QUEST_TYPE_JUSTICE_WEAK_FACTION = 19;
        private const ushort LOOP_QUEST_TYPE_EVIL_WEAK_FACTION = 20;
        /// <summary>
        /// Event id passed to CommercialLogic.LogConsumeEvent when a faction change costs currency.
        /// </summary>
        private const int CONSUME_EVENT_CHANGE_FACTION = 65043;
        /// <summary>
        /// Consume type passed with the logged event. CONSUME_TYPE_MONEY (1) applies when
        /// ChangeFactionMoney is positive, and CONSUME_TYPE_SMONEY (3) applies otherwise.
        /// </summary>
        private const int CONSUME_TYPE_MONEY = 1;
        private const int CONSUME_TYPE_SMONEY = 3;
        private static FactionLogic instance;
        /// <summary>
        /// Tab indices of the main faction dialog. They double as indices into factionCores, whose
        /// length is also 6.
        /// </summary>
        public const int PAGEINDEX_FACTION = 0;
        public const int PAGEINDEX_QUEST = 1;
        public const int PAGEINDEX_OCCUPY = 2;
        public const int PAGEINDEX_KING = 3;
        public const int PAGEINDEX_WEAK_FACTION = 4;
        public const int PAGEINDEX_COUNT = 6;
        /// <summary>
        /// Cached aggregate red point for the faction system button. It is read through
        /// GetShowFactionRedPoint and changed only in RefreshShowFactionRedPoint.
        /// </summary>
        private bool showFactionRedPoint = false;
        /// <summary>
        /// Cached per-tab red points for the quest tab (1) and the weak-faction tab (4). They are
        /// compared against LoopQuestLogic so that work is done only on change.
        /// </summary>
        private bool showQuestRedPoint = false;
        private bool showWeakFactionRedPoint = false;
        private FactionChoiceDialog factionChoiceDialog = null;
        private FactionJoinDialog factionJoinDialog = null;
        /// <summary>
        /// Info page taken from the dialog on its first open. The value writers below call it after
        /// checking only that the dialog is visible.
        /// </summary>
        private FactionInfoPage factionInfoPage = null;
        /// <summary>
        /// Side shown and requested by the join dialog. OpenFactionJoinDialog sets it, and
        /// OnTriggerJoinFaction reads it.
        /// </summary>
        private bool isJustice = false;
        private FactionDialog factionDialog = null;
        /// <summary>
        /// One-shot request to land on the quest tab. ShowWeakFactionPage consumes it when the
        /// dialog opens.
        /// </summary>
        private bool openQuestPage = false;
        /// <summary>
        /// Page logic that is currently entered. It gets Update ticks only while the faction dialog
        /// is visible.
        /// </summary>
        private FactionCoreBase currentCore = null;
        /// <summary>
        /// -1 means no page has been chosen yet. The value survives closing the dialog, so
        /// reopening restores the last selected page.
        /// </summary>
        private int currentPageIndex = -1;
        private FactionDailyGiftDialog dailyGiftDialog = null;
        /// <summary>
        /// Only slots 2 (occupy) and 3 (king) are filled in the constructor. Selecting any other
        /// page leaves currentCore null.
        /// </summary>
        private FactionCoreBase[] factionCores = new FactionCoreBase[6];
        private StringBuilder stringBuilder = new StringBuilder();

        /// <summary>
        /// Subscribes to six server messages and fills the occupy and king slots. It runs once,
        /// through the lazy Instance accessor.
        /// </summary>
        public FactionLogic()
        {
            WorldSingleton<FactionManager>.Instance().SetListener(this);

            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_PVP.NotifyChangeFactionLevel>(OnNetNotifyChangeFactionLevel);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyInitWeakFaction>(OnNetNotifyInitWeakFaction);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyWeakFactionChange>(OnNetNotifyWeakFactionChange);
            MessageCenter.Instance().Register<TELNERIO.Proto.S2C_Common.NotifyMapFactionList>(OnNetNotifyMapFactionList);
            MessageCenter.Instance().Register<TELNERIO.Proto.S2C_Common.NotifyMapFactionChange>(OnNetNotifyMapFactionChange);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyTakeFactionGift>(OnNetReplyTakeFactionGift);

            // Each slot index matches its PAGEINDEX constant, so ChangeCurrentCore can look the
            // logic up directly by tab index.
            factionCores[3] = FactionKingLogic.Instance();
            factionCores[2] = FactionOccupyLogic.Instance();
        }

        public static FactionLogic Instance()
        {
            if (instance == null)
            {
                instance = new FactionLogic();
            }
            return instance;
        }

        /// <summary>
        /// Forwards the frame tick to the selected page logic. The tick stops as soon as the dialog
        /// is hidden, even before OnFactionDialogClose leaves the core.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (currentCore != null && IsShowFactionDialog())
            {
                currentCore.Update(deltaTime);
            }
        }

        /// <summary>
        /// Also clears the occupy manager's per-map data, so nothing from the previous session is
        /// kept.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            WorldSingleton<FactionOccupyManager>.Instance().Clear();
        }

        /// <summary>
        /// The full list replaces the owner and protect time of each listed map, one entry at a
        /// time. An empty list changes nothing.
        /// </summary>
        private void OnNetNotifyMapFactionList(TELNERIO.Proto.S2C_Common.NotifyMapFactionList a)
        {
            foreach (TELNERIO.Proto.S2C_Common.NotifyMapFactionData b in a.map_faction_list)
            {
                WorldSingleton<FactionOccupyManager>.Instance().UpdateOccupyInst(b.map_id, b.faction, (int)b.protect_time);
            }
        }

        /// <summary>
        /// Single-map counterpart of the list handler. It takes the same cast of protect_time to
        /// int.
        /// </summary>
        private void OnNetNotifyMapFactionChange(TELNERIO.Proto.S2C_Common.NotifyMapFactionChange a)
        {
            WorldSingleton<FactionOccupyManager>.Instance().UpdateOccupyInst(a.map_faction.map_id, a.map_faction.faction, (int)a.map_faction.protect_time);
        }

        /// <summary>
        /// The initial snapshot and later change notifications carry the same three fields and are
        /// applied the same way: justice liveness, evil liveness, then the weak faction.
        /// </summary>
        private void OnNetNotifyInitWeakFaction(TELNERIO.Proto.SS2C_Common.NotifyInitWeakFaction a)
        {
            WorldSingleton<FactionManager>.Instance().SetJusticeLiveness((int)a.justice_faction_liveness);
            WorldSingleton<FactionManager>.Instance().SetEvilLiveness((int)a.evil_faction_liveness);
            WorldSingleton<FactionManager>.Instance().SetWeakFaction((short)a.weak_faction);
        }

        private void OnNetNotifyWeakFactionChange(TELNERIO.Proto.SS2C_Common.NotifyWeakFactionChange a)
        {
            WorldSingleton<FactionManager>.Instance().SetJusticeLiveness((int)a.justice_faction_liveness);
            WorldSingleton<FactionManager>.Instance().SetEvilLiveness((int)a.evil_faction_liveness);
            WorldSingleton<FactionManager>.Instance().SetWeakFaction((short)a.weak_faction);
        }

        /// <summary>
        /// Applies a faction-level change to whichever player the AoI id names. Only the main
        /// player triggers dialog, quest and map updates; other players just refresh their HUD
        /// text.
        /// </summary>
        private void OnNetNotifyChangeFactionLevel(TELNERIO.Proto.SS2C_PVP.NotifyChangeFactionLevel a)
        {
            Log.Info("服务器通知阵营等级变更:" + a.new_faction_level);
            // The notification can name an object that is not loaded or not a player. Both cases
            // are logged and ignored.
            AoIObject b = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(a.aoi_id);
            if (b == null)
            {
                Log.Error("PvPLogic.OnNetNotifyChangeFactionLevel can't find the object:" + a.aoi_id);
                return;
            }

            Player c = b as Player;
            if (c == null)
            {
                Log.Error("PvPLogic.OnNetNotifyChangeFactionLevel not a player:" + a.aoi_id);
                return;
            }

            // The old level is kept before overwriting it, because the sign and size comparisons
            // below need both values.
            short d = c.GetFactionLevel();
            c.SetFactionLevel(a.new_faction_level);

            if (c.IsMainPlayer())
            {
                // These refreshes run on every main-player level change, including a rise within
                // the same side.
                OnFactionLevelChange();
                RefreshWeakFactionState();
                RoleDataLogic.Instance().UpdateRoleInfoPageFactionInfo();

                WorldSingleton<AoIObjectManager>.Instance().UpdateHudTextInfo(0);
                // A product of zero or less means the side changed, or that the old or new level
                // is zero. For example, 3 to -1 gives -3, 0 to 1 gives 0, and 2 to 3 gives 6,
                // which is not a faction change.
                bool factionChange = (int)d * (int)a.new_faction_level <= 0;
                if (factionChange)
                {
                    MapLogic.Instance().OnFactionChange();
                    QuestLogic.Instance().DelayRefreshCanAcceptQuest();

                    // A non-zero new level means the player joined or switched sides, so the new
                    // side's loop quest is accepted and the main dialog opens. Zero means the
                    // player left, so faction quests are dropped.
                    if (a.new_faction_level != 0)
                    {
                        AutoAcceptFactionQuest();
                        OpenFactionDialog();
                    }
                    else
                    {
                        LoopQuestLogic.Instance().RequestDropAllFactionQuest();
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_DELETE);
                    }
                }
                else if (Mathf.Abs((int)d) < Mathf.Abs((int)a.new_faction_level))
                {
                    FactionLevelTemplate e = FactionLevelData.Instance().GetFactionLevelTemplate(a.new_faction_level);
                    if (e != null)
                    {
                        SystemInfoArgs f = new SystemInfoArgs(1);
                        f.SetValue(0, e.LevelName);
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_INCREASE, f);
                    }
                }
            }
            else
            {
                c.UpdateHudTextInfo();
            }
        }

        public void SetWeakFactionTagVisible(bool visible, bool tweenPosition)
        {
            if (null != factionDialog)
            {
                factionDialog.SetWeakFactionTagVisible(visible, tweenPosition);
            }
        }

        /// <summary>
        /// With no faction (level 0) this opens the side-choice dialog. Otherwise it opens the main
        /// faction dialog.
        /// </summary>
        public void OnTriggerOpenFaction()
        {
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() == 0)
            {
                OpenFactionChoiceDialog();
            }
            else
            {
                OpenFactionDialog();
            }
        }

        public void CloseFactionDialog()
        {
            if (factionDialog != null)
            {
                factionDialog.Close();
            }
        }

        /// <summary>
        /// Role level gates CanJoinFaction and the loop quests, so all three red points are
        /// recomputed.
        /// </summary>
        public void OnRoleLevelChange()
        {
            RefreshShowFactionRedPoint();
            UpdateQuestRedPoint();
            UpdateWeakFactionRedPoint();
        }

        private bool IsShowQuestRedPoint()
        {
            return showQuestRedPoint;
        }

        /// <summary>
        /// Reads loop quest red point 1. Only a change pushes it to the quest tab and recomputes
        /// the aggregate button red point.
        /// </summary>
        public void UpdateQuestRedPoint()
        {
            bool isShow = LoopQuestLogic.Instance().IsShowRedPoint(1);
            if (showQuestRedPoint != isShow)
            {
                showQuestRedPoint = isShow;
                SetFactionQuestRedpoint(showQuestRedPoint);
                RefreshShowFactionRedPoint();
            }
        }

        private bool IsShowWeakFactionRedPoint()
        {
            return showWeakFactionRedPoint;
        }

        /// <summary>
        /// Unlike the quest red point, type 4 is refreshed in LoopQuestLogic before it is read.
        /// </summary>
        public void UpdateWeakFactionRedPoint()
        {
            LoopQuestLogic.Instance().RefreshRedPoint(4);
            bool isShow = LoopQuestLogic.Instance().IsShowRedPoint(4);
            if (showWeakFactionRedPoint != isShow)
            {
                showWeakFactionRedPoint = isShow;
                SetWeakFactionRedPoint(showWeakFactionRedPoint);
                RefreshShowFactionRedPoint();
            }
        }

        private void SetFactionQuestRedpoint(bool show)
        {
            if (factionDialog != null)
            {
                factionDialog.ShowRedPoint(1, show);
            }
        }

        private void SetWeakFactionRedPoint(bool show)
        {
            if (factionDialog != null)
            {
                factionDialog.ShowRedPoint(4, show);
            }
        }

        public bool GetShowFactionRedPoint()
        {
            return showFactionRedPoint;
        }

        /// <summary>
        /// The button red point is set if any one of these holds: the player can join a faction,
        /// the player has a faction and the quest tab is marked, or a weak faction exists and its
        /// tab is marked. The system button is updated only when the result flips.
        /// </summary>
        public void RefreshShowFactionRedPoint()
        {
            bool showRedPoint = false;

            if (CanJoinFaction())
            {
                showRedPoint = true;
            }

            if (World.AoI.MainPlayer.Instance().GetFactionLevel() != 0)
            {
                if (IsShowQuestRedPoint())
                {
                    showRedPoint = true;
                }
            }

            if (WorldSingleton<FactionManager>.Instance().IsWeakFaction())
            {
                if (IsShowWeakFactionRedPoint())
                {
                    showRedPoint = true;
                }
            }

            if (showFactionRedPoint != showRedPoint)
            {
                showFactionRedPoint = showRedPoint;
                SystemButtonLogic.Instance().UpdateOneSystemButton(SystemButtonLogic.FACTION);
            }
        }

        /// <summary>
        /// True only for a player with no faction whose role level has reached
        /// MIN_JOIN_FACTION_LEVEL.
        /// </summary>
        private bool CanJoinFaction()
        {
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() == 0 && World.AoI.MainPlayer.Instance().GetLevel() >= GlobalValueData.MIN_JOIN_FACTION_LEVEL)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads the panel asynchronously the first time. Later calls reuse the existing dialog.
        /// </summary>
        public void OpenFactionChoiceDialog()
        {
            if (factionChoiceDialog == null)
            {
                UIAssets.LoadUIPanel("FactionPanel.dat", OnFactionChoicePanelLoaded);
            }
            else
            {
                ShowFactionChoiceDialog();
            }
        }

        /// <summary>
        /// The load callback may fire with partial progress. The dialog is created only once
        /// progress reaches 1.
        /// </summary>
        private void OnFactionChoicePanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                ShowFactionChoiceDialog();
            }
        }

        /// <summary>
        /// Show must run before the init and update calls, because each of them returns early
        /// unless the dialog is visible. Intro and reward icons are set only on creation, while
        /// join state and weak reward markers are refreshed on every open.
        /// </summary>
        private void ShowFactionChoiceDialog()
        {
            bool isFirstOpen = false;
            if (factionChoiceDialog == null)
            {
                factionChoiceDialog = UIAssets.CreateDialog<FactionChoiceDialog>("FactionPanel.dat", "FactionChoiceDialog");
                AddDialog(factionChoiceDialog);
                isFirstOpen = true;
                factionChoiceDialog.disposeHandle += OnFactionChoiceDialogDisposed;
            }
            factionChoiceDialog.Show();
            GUIDialogManager.Instance().AddDialog(factionChoiceDialog, true);

            if (isFirstOpen)
            {
                InitFactionChoiceDialog();
            }

            UpdateFactionChoiceJoinState();
            UpdateWeakFactionGiftContent();
        }

        /// <summary>
        /// Marks the weak side's join button with a reward, but marks neither side once the main
        /// player has already taken the weak-faction gift.
        /// </summary>
        private void UpdateWeakFactionGiftContent()
        {
            bool isJusticeWeakFaction = WorldSingleton<FactionManager>.Instance().IsJusticeWeakFaction();
            bool isEvilWeakFaction = WorldSingleton<FactionManager>.Instance().IsEvilWeakFaction();

            if (World.AoI.MainPlayer.Instance().HasGetWeakFactionGift())
            {
                isJusticeWeakFaction = isEvilWeakFaction = false;
            }

            if (factionChoiceDialog != null && factionChoiceDialog.IsShow())
            {
                factionChoiceDialog.ShowJusticeWeakReward(isJusticeWeakFaction);
                factionChoiceDialog.ShowEvilWeakReward(isEvilWeakFaction);
            }
        }

        public void OnTriggerWeakFactionReward()
        {
            ItemDetailLogic.Instance().ShowItemDetail(GlobalValueData.WEAK_FACTION_GIFT, 0);
        }

        private void OnFactionChoiceDialogDisposed()
        {
            factionChoiceDialog = null;
        }

        /// <summary>
        /// The same reward item is shown on both sides. Its quality indexes ITEM_QUALITY_FX for the
        /// frame effect, and a missing template leaves the icons unset.
        /// </summary>
        private void InitFactionChoiceDialog()
        {
            if (factionChoiceDialog == null || !factionChoiceDialog.IsShow())
            {
                return;
            }

            factionChoiceDialog.SetEvilIntroduction(GlobalStringData.FACTION_EVIL_INTRO);
            factionChoiceDialog.SetJusticeIntroduction(GlobalStringData.FACTION_JUSTICE_INTRO);

            ItemTemplate rewardItemTemplate = ItemTemplateData.Instance().GetItemTemplate(GlobalValueData.WEAK_FACTION_GIFT);
            if (rewardItemTemplate != null)
            {
                factionChoiceDialog.SetJusticeWeakReward(rewardItemTemplate.Icon, GlobalStringData.ITEM_QUALITY_FX[(int)rewardItemTemplate.Quality]);
                factionChoiceDialog.SetEvilWeakReward(rewardItemTemplate.Icon, GlobalStringData.ITEM_QUALITY_FX[(int)rewardItemTemplate.Quality]);
            }
        }

        /// <summary>
        /// Level 0 enables both buttons. A justice player (level &gt; 0) can only join evil, and an
        /// evil player can only join justice.
        /// </summary>
        private void UpdateFactionChoiceJoinState()
        {
            if (factionChoiceDialog == null || !factionChoiceDialog.IsShow())
            {
                return;
            }

            // justice
            bool showJusticeJoin = false;
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() <= 0)
            {
                showJusticeJoin = true;
            }

            // evil
            bool showEvilJoin = false;
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() >= 0)
            {
                showEvilJoin = true;
            }
            
            factionChoiceDialog.EnableJoinEvil(showEvilJoin);
            factionChoiceDialog.EnableJoinJustice(showJusticeJoin);
        }

        /// <summary>
        /// Refreshes faction-related loop quest and chat channel state, then closes the choice and
        /// join dialogs. If either dialog was visible before closing, every dialog is closed.
        /// </summary>
        public void OnFactionLevelChange()
        {
            LoopQuestLogic.Instance().RefreshRedPoint(1);
            ChatLogic.Instance().UpdateOneSendChannelState(1);

            bool hasDialogOpen = false;
            if (factionChoiceDialog != null && factionChoiceDialog.IsShow())
            {
                hasDialogOpen = true;
            }
            if (factionJoinDialog != null && factionJoinDialog.IsShow())
            {
                hasDialogOpen = true;
            }
            CloseFactionChoiceDialog();
            CloseFactionJoinDialog();
            if (hasDialogOpen)
            {
                GUIDialogManager.Instance().CloseAllDialog();
            }
        }

        /// <summary>
        /// Checks run in this order: role level, already justice, guild side, then the weak-faction
        /// lock. An evil player who passes them switches straight to justice with request 1.
        /// </summary>
        public void OnTriggerJoinJustice()
        {
            if (!CheckJoinFactionLevel())
            {
                return;
            }
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() > 0)
            {
                Log.Error("FactionLogic.OnTriggerJoinJustice already justice");
                return;
            }
            
            if (GuildDataManager.Instance().IsEvilGuild())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_RANDOM);
                return;
            }
            
            // When the forbid switch is on and evil is currently the weak faction, joining justice
            // is refused with FACTION_LOCK.
            if (SystemParamLogic.Instance().IsForbidJoinWeakFaction() && WorldSingleton<FactionManager>.Instance().IsEvilWeakFaction())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_LOCK);
                return;
            }
            
            RequestChangeFaction(1);
        }

        /// <summary>
        /// Mirror of OnTriggerJoinJustice. An evil guild member may not join justice, and a justice
        /// guild member may not join evil.
        /// </summary>
        public void OnTriggerJoinEvil()
        {
            if (!CheckJoinFactionLevel())
            {
                return;
            }
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() < 0)
            {
                Log.Error("FactionLogic.OnTriggerJoinEvil already evil");
                return;
            }
            
            if (GuildDataManager.Instance().IsJusticeGuild())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_RANDOM);
                return;
            }
            
            if (SystemParamLogic.Instance().IsForbidJoinWeakFaction() && WorldSingleton<FactionManager>.Instance().IsJusticeWeakFaction())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_LOCK);
                return;
            }
            
            RequestChangeFaction(-1);
        }

        /// <summary>
        /// Shows the FACTION_JOIN_LEVEL message and returns false below MIN_JOIN_FACTION_LEVEL.
        /// Both join triggers stop there.
        /// </summary>
        private bool CheckJoinFactionLevel()
        {
            if (World.AoI.MainPlayer.Instance().GetLevel() < GlobalValueData.MIN_JOIN_FACTION_LEVEL)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_JOIN_LEVEL);
                return false;
            }
            return true;
        }

        private void CloseFactionChoiceDialog()
        {
            if (factionChoiceDialog != null)
            {
                factionChoiceDialog.Close();
            }
        }

        private void CloseFactionJoinDialog()
        {
            if (factionJoinDialog != null)
            {
                factionJoinDialog.Close();
            }
        }

        /// <summary>
        /// With no faction there is nothing to leave, so this only closes the choice dialog.
        /// </summary>
        public void OnTriggerResetFaction()
        {
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() == 0)
            {
                CloseFactionChoiceDialog();
                return;
            }

            RequestLeaveFaction();
        }

        /// <summary>
        /// Refuses to leave on a faction battlefield map, and refuses during the leave cooldown
        /// when client pre-checks are on. Otherwise it asks for confirmation with the cost, and
        /// only the confirm callback sends request 0.
        /// </summary>
        private void RequestLeaveFaction()
        {
            MapLogicTemplate mapLogicTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
            if (mapLogicTemplate != null && mapLogicTemplate.IsFactionBattleField())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_CANNOT_LEAVE);
                return;
            }
            
            if (DebugLogic.Instance().GetClientPreCheck() && !CDLogic.Instance().CanLeaveFaction())
            {
                SystemInfoArgs a1 = new SystemInfoArgs(1);
                a1.SetValue(0, GlobalValueData.LEAVE_FACTION_TIME);
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_LEAVE_CD, a1);
                return;
            }
            
            // The cost is read from the template of the current level. Without a template, no
            // confirmation is shown and nothing is sent.
            FactionLevelTemplate levelTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(World.AoI.MainPlayer.Instance().GetFactionLevel());
            if (levelTemplate == null)
            {
                return;
            }
            SystemInfoArgs args = new SystemInfoArgs(2);
            // Money takes precedence: when ChangeFactionMoney is positive it is shown with
            // ACTION_CONSUME_TYPE[2]; otherwise the SMoney cost is shown with
            // ACTION_CONSUME_TYPE[1].
            if (levelTemplate.ChangeFactionMoney > 0)
            {
                args.SetValue(0, levelTemplate.ChangeFactionMoney);
                args.SetValue(1, GlobalStringData.ACTION_CONSUME_TYPE[2]);
            }
            else
            {
                args.SetValue(0, levelTemplate.ChangeFactionSMoney);
                args.SetValue(1, GlobalStringData.ACTION_CONSUME_TYPE[1]);
            }
            SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_LEAVE_CONFIRM, args, OnConfirmLeaveFaction, null);
        }

        private void OnConfirmLeaveFaction()
        {
            RequestChangeFaction(0);
        }

        /// <summary>
        /// Sends RequestJoinFaction with the target side (1 justice, -1 evil, 0 none) and closes
        /// all dialogs. The optional client pre-check blocks the send when either currency is
        /// short.
        /// </summary>
        private void RequestChangeFaction(short faction)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                FactionLevelTemplate levelTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(World.AoI.MainPlayer.Instance().GetFactionLevel());
                if (levelTemplate != null)
                {
                    int consumeCount = 0;
                    int consumeType = 0;
                    // Both currency costs are checked even though only one is logged. For example,
                    // a template costing 500 money blocks a player holding 400.
                    if (levelTemplate.ChangeFactionMoney > World.AoI.MainPlayer.Instance().GetTotalMoney())
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.MONEY_NOT_ENOUGH);
                        return;
                    }
                    if (levelTemplate.ChangeFactionSMoney > World.AoI.MainPlayer.Instance().GetTotalSMoney())
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.SMONEY_NOT_ENOUGH);
                        return;
                    }
                    if (levelTemplate.ChangeFactionMoney > 0)
                    {
                        consumeCount = (int)levelTemplate.ChangeFactionMoney;
                        consumeType = CONSUME_TYPE_MONEY;
                    }
                    else
                    {
                        consumeCount = (int)levelTemplate.ChangeFactionSMoney;
                        consumeType = CONSUME_TYPE_SMONEY;
                    }
                    // A template with no cost in either currency logs no consume event but still
                    // sends the request.
                    if (consumeCount > 0)
                    {
                        CommercialLogic.Instance().LogConsumeEvent(CONSUME_EVENT_CHANGE_FACTION, consumeCount, consumeType);
                    }
                }
            }

            Log.Info("客户端请求改变阵营等级" + faction);
            TELNERIO.Proto.C2OS_Common.RequestJoinFaction a = new TELNERIO.Proto.C2OS_Common.RequestJoinFaction();
            a.faction = faction;
            CommManager.Instance().Send(a);

            GUIDialogManager.Instance().CloseAllDialog();
        }

        /// <summary>
        /// The chosen side is stored first because ShowFactionJoinDialog, which may run later from
        /// the load callback, reads it.
        /// </summary>
        public void OpenFactionJoinDialog(bool isJusticeParam)
        {
            isJustice = isJusticeParam;
            if (factionJoinDialog == null)
            {
                UIAssets.LoadUIPanel("FactionPanel.dat", OnFactionJoinPanelLoaded);
            }
            else
            {
                ShowFactionJoinDialog();
            }
        }

        /// <summary>
        /// Sends the side chosen in OpenFactionJoinDialog. It does not repeat the level, guild and
        /// lock checks of OnTriggerJoinJustice and OnTriggerJoinEvil.
        /// </summary>
        public void OnTriggerJoinFaction()
        {
            if (isJustice)
            {
                RequestChangeFaction(1);
            }
            else
            {
                RequestChangeFaction(-1);
            }
        }

        public void OnTriggerJoinReturn()
        {
            if (factionJoinDialog != null)
            {
                factionJoinDialog.Close();
            }
        }

        /// <summary>
        /// Creates the join dialog once and reapplies the side's name and intro on every show.
        /// </summary>
        private void ShowFactionJoinDialog()
        {
            if (factionJoinDialog == null)
            {
                factionJoinDialog = UIAssets.CreateDialog<FactionJoinDialog>("FactionPanel.dat", "FactionJoinDialog");
                AddDialog(factionJoinDialog);
                factionJoinDialog.disposeHandle += OnFactionJoinDialogDisposed;
            }
            factionJoinDialog.Show();
            GUIDialogManager.Instance().AddDialog(factionJoinDialog, false);
            UpdateFactionJoinDialog();
        }

        private void OnFactionJoinDialogDisposed()
        {
            factionJoinDialog = null;
        }

        private void UpdateFactionJoinDialog()
        {
            if (factionJoinDialog == null || !factionJoinDialog.IsShow())
            {
                return;
            }

            factionJoinDialog.SetFactionName(isJustice ? GlobalStringData.FACTION_JUSTICE : GlobalStringData.FACTION_EVIL);
            factionJoinDialog.SetIntroduction(isJustice ? GlobalStringData.FACTION_JUSTICE_INTRO : GlobalStringData.FACTION_EVIL_INTRO);
        }

        private void OnFactionJoinPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                ShowFactionJoinDialog();
            }
        }

        public void OpenFactionDialog()
        {
            if (factionDialog == null)
            {
                UIAssets.LoadUIPanel("FactionPanel.dat", OnFactionPanelLoaded);
            }
            else
            {
                ShowFactionDialog();
            }
        }

        /// <summary>
        /// Same lazy load-then-show pattern as the other dialogs, but setup happens in the open
        /// handler.
        /// </summary>
        public void OpenDailyGiftDialog()
        {
            if (dailyGiftDialog == null)
            {
                UIAssets.LoadUIPanel("FactionPanel.dat", OnDailyGiftPanelLoaded);
            }
            else
            {
                ShowDailyGiftDialog();
            }
        }

        void OnDailyGiftPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                ShowDailyGiftDialog();
            }
        }

        /// <summary>
        /// A failed creation leaves the field null, so the next call loads the panel again.
        /// </summary>
        void ShowDailyGiftDialog()
        {
            if (dailyGiftDialog == null)
            {
                dailyGiftDialog = UIAssets.CreateDialog<FactionDailyGiftDialog>("FactionPanel.dat", "DailyGiftDialog");
                if (dailyGiftDialog == null)
                {
                    return;
                }
                AddDialog(dailyGiftDialog);
                dailyGiftDialog.openDialogHandle += OnDailyGiftDialogOpen;
                dailyGiftDialog.disposeHandle += OnDailyGiftDialogDisposed;
            }
            dailyGiftDialog.Show();
        }

        /// <summary>
        /// Fills the dialog from the template of the current faction level: its level name goes
        /// into the header, and its FactionGiftID combined with the player's job selects the gift
        /// contents.
        /// </summary>
        private void OnDailyGiftDialogOpen()
        {
            GUIDialogManager.Instance().AddDialog(dailyGiftDialog, false);
            FactionLevelTemplate tempalte = FactionLevelData.Instance().GetFactionLevelTemplate(World.AoI.MainPlayer.Instance().GetFactionLevel());
            if (tempalte==null)
            {
                return;
            }
            string info = string.Format(GlobalStringData.FACTION_GIFT_CUR_FACTION, tempalte.LevelName);
            dailyGiftDialog.SetCurFaction(info);

            var com = ItemGiftTemplateData.Instance().GetItemGiftTemplate(tempalte.FactionGiftID, World.AoI.MainPlayer.Instance().GetJob());
            GiftLogic.GetItemGiftContent(com, dailyGiftDialog);
        }
        private void OnDailyGiftDialogDisposed()
        {
            dailyGiftDialog = null;
        }

        /// <summary>
        /// A role-limit value above zero means today's gift was already taken, so no request is
        /// sent.
        /// </summary>
        public void OnTriggerGetGift()
        {
            if (WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(RoleDef.LimitPropertyType.TAKE_FACTION_GIFT_EVERYDAY) > 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_GIVE_ALREADY);
                return;
            }
            TELNERIO.Proto.C2SS_Common.RequestTakeFactionGift a = new TELNERIO.Proto.C2SS_Common.RequestTakeFactionGift();
            CommManager.Instance().Send(a);
        }

        /// <summary>
        /// Only a result other than 1 is handled here, and it is just logged.
        /// </summary>
        private void OnNetReplyTakeFactionGift(TELNERIO.Proto.SS2C_Common.ReplyTakeFactionGift a)
        {
            if (a.result_code != 1)
            {
                Log.Error("FactionLogic.OnNetReplyTakeFactionGift error code:" + a.result_code);
            }
        }

        /// <summary>
        /// Creation stops early if the dialog cannot be built. All further setup happens in
        /// OnFactionDialogOpen, which is hooked here.
        /// </summary>
        private void ShowFactionDialog()
        {
            if (factionDialog == null)
            {
                factionDialog = UIAssets.CreateDialog<FactionDialog>("FactionPanel.dat", "FactionDialog");
                if (factionDialog == null)
                {
                    return;
                }
                AddDialog(factionDialog);
                factionDialog.openDialogHandle += OnFactionDialogOpen;
                factionDialog.closeDialogHandle += OnFactionDialogClose;
                factionDialog.disposeHandle += OnFactionDialogDisposed;
            }
            factionDialog.Show();
        }

        /// <summary>
        /// Sets a flag that the open handler consumes, so the dialog lands on the quest tab instead
        /// of the remembered page.
        /// </summary>
        public void OpenFactionQuestPage()
        {
            openQuestPage = true;
            OpenFactionDialog();
        }

        /// <summary>
        /// Shows or hides the weak-faction tab. If the weak tab is selected, selection moves to the
        /// faction tab, whether the tab is being shown or hidden. Otherwise a pending quest-page
        /// request is applied and cleared.
        /// </summary>
        public void ShowWeakFactionPage(bool isShowPage)
        {
            if (!IsShowFactionDialog())
            {
                return;
            }
            int page = factionDialog.GetCurSelPage();
            factionDialog.ShowTabButton(PAGEINDEX_WEAK_FACTION, isShowPage);
            if (page == PAGEINDEX_WEAK_FACTION)
            {
                factionDialog.SetCurSelPage(PAGEINDEX_FACTION);
            }
            else if (openQuestPage)
            {
                factionDialog.SetCurSelPage(PAGEINDEX_QUEST);
                currentPageIndex = PAGEINDEX_QUEST;
                openQuestPage = false;
            }
        }

        /// <summary>
        /// The order matters. Page bindings and red points are set before values are written, and
        /// the page is selected and its core entered last, using currentPageIndex after
        /// ShowWeakFactionPage may have set it to the quest page.
        /// </summary>
        private void OnFactionDialogOpen()
        {
            GUIDialogManager.Instance().AddDialog(factionDialog, true);
            // The page logics are wired to the dialog's pages only on its first open.
            // Otherwise factionInfoPage keeps its earlier value, which may be null.
            if (factionDialog.IsFirstOpen)
            {
                factionInfoPage = factionDialog.InfoPage;
                FactionQuestLogic.Instance().SetQuestDialog(factionDialog);
                WeakFactionQuestLogic.Instance().SetQuestDialog(factionDialog);
                FactionOccupyLogic.Instance().SetOccupyPage(factionDialog.OccupyPage);
                FactionKingLogic.Instance().SetKingPage(factionDialog.KingPage);
            }
            SetFactionQuestRedpoint(IsShowQuestRedPoint());
            SetWeakFactionRedPoint(IsShowWeakFactionRedPoint());
            ShowWeakFactionPage(WorldSingleton<FactionManager>.Instance().IsWeakFaction());
            UpdateWeakFactionTab();
            RefreshFactionDialog();
            SelectWeakFactionLoopTab();
            if (currentPageIndex == -1)
            {
                currentPageIndex = 0;
            }
            factionDialog.SetCurSelPage(currentPageIndex);
            ChangeCurrentCore(currentPageIndex);
        }

        /// <summary>
        /// Leaves the active page logic so that occupy or king logic stops work while hidden.
        /// currentPageIndex is kept for the next open.
        /// </summary>
        private void OnFactionDialogClose()
        {
            ChangeCurrentCore(-1);
        }

        /// <summary>
        /// True only while the dialog is visible with the king tab (PAGEINDEX_KING) selected.
        /// </summary>
        public bool IsShowKingPage()
        {
            if (!IsShowFactionDialog())
            {
                return false;
            }
            return currentPageIndex == 3;
        }

        public bool IsShowOccupyPage()
        {
            if (!IsShowFactionDialog())
            {
                return false;
            }
            return currentPageIndex == 2;
        }

        public void OnSelFactionPage(int pageIndex)
        {
            currentPageIndex = pageIndex;
            ChangeCurrentCore(pageIndex);
        }

        /// <summary>
        /// Leaves the old core, then enters the slot for the page if it is within 0..5 and filled.
        /// For example, page 2 enters the occupy logic, page 1 leaves currentCore null, and -1 only
        /// leaves.
        /// </summary>
        private void ChangeCurrentCore(int pageIndex)
        {
            if (currentCore != null)
            {
                currentCore.OnLeave();
                currentCore = null;
            }

            if (pageIndex >= 0 && pageIndex < factionCores.Length)
            {
                currentCore = factionCores[pageIndex];
                if (currentCore != null)
                {
                    currentCore.OnEnter();
                }
            }
        }

        /// <summary>
        /// Does nothing unless some faction is weak. The tag is shown when the role level meets the
        /// weak quest's ReqLevelMin and the side's count is below its limit, for example 2 of 3
        /// shows it and 3 of 3 hides it. A level-0 player reads the evil count.
        /// </summary>
        public void UpdateWeakFactionTab(bool tweenPosition = false)
        {
            if (WorldSingleton<FactionManager>.Instance().IsWeakFaction())
            {
                bool show = true;
                QuestTemplate questTemplate = QuestTemplateData.Instance().GetQuestTemplate(WEAK_FACTION_QUEST_ID);
                show = show && !(questTemplate.ReqLevelMin > World.AoI.MainPlayer.Instance().GetLevel());
                int leftCount = 0;
                int questLimitCount = 0;
                ushort wfqType = (World.AoI.MainPlayer.Instance().GetFactionLevel() > 0 ?
                    LOOP_QUEST_TYPE_JUSTICE_FACTION : LOOP_QUEST_TYPE_EVIL_FACTION);
                if (wfqType == LOOP_QUEST_TYPE_EVIL_FACTION)
                {
                    RoleLimitLogic.Instance().GetEvilWeakFactionQuestCount(out leftCount, out questLimitCount);
                }
                else
                {
                    RoleLimitLogic.Instance().GetJusticeWeakFactionQuestCount(out leftCount, out questLimitCount);
                }
                show = show && leftCount < questLimitCount;
                Instance().SetWeakFactionTagVisible(show, tweenPosition);
            }
        }

        /// <summary>
        /// Refreshes the acceptable-quest UI for loop quest type 4, but only once the dialog
        /// exists.
        /// </summary>
        private void SelectWeakFactionLoopTab()
        {
            if (factionDialog == null)
            {
                return;
            }
            LoopQuestLogic.Instance().UpdateCanAcceptUI((ushort)4);
        }

        /// <summary>
        /// Detaches the page objects from the other logics before dropping the dialog, so none of
        /// them keeps a reference to disposed pages.
        /// </summary>
        private void OnFactionDialogDisposed()
        {
            ChangeCurrentCore(-1);
            factionInfoPage = null;
            FactionOccupyLogic.Instance().SetOccupyPage(null);
            FactionKingLogic.Instance().SetKingPage(null);
            WeakFactionQuestLogic.Instance().SetQuestDialog(null);
            FactionQuestLogic.Instance().SetQuestDialog(null);
            factionDialog = null;
        }

        private void OnFactionPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                ShowFactionDialog();
            }
        }

        /// <summary>
        /// Writes the info page and refreshes both tab red points and the loop quest type 1 accept
        /// UI.
        /// </summary>
        private void RefreshFactionDialog()
        {
            RefreshFactionInfo();
            UpdateQuestRedPoint();
            UpdateWeakFactionRedPoint();
            LoopQuestLogic.Instance().UpdateCanAcceptUI((ushort)1);
        }

        private void RefreshFactionInfo()
        {
            if (factionDialog == null || !factionDialog.IsShow())
            {
                return;
            }

            ShowFactionLevel();
            UpdateWeakFactionValue();
            UpdateFactionValue();
            UpdateFactionContributionValue();
            UpdateFactionCreditValue();
        }

        private bool IsShowFactionDialog()
        {
            return null != factionDialog && factionDialog.IsShow();
        }

        /// <summary>
        /// Writes both liveness values and the weak side's name. It runs from the liveness listener
        /// callbacks as well as from RefreshFactionInfo.
        /// </summary>
        private void UpdateWeakFactionValue()
        {
            if (!IsShowFactionDialog())
            {
                return;
            }
            factionInfoPage.SetJusticeLiveness(WorldSingleton<FactionManager>.Instance().GetJusticeLiveness().ToString());
            factionInfoPage.SetEvilLiveness(WorldSingleton<FactionManager>.Instance().GetEvilLiveness().ToString());
            factionInfoPage.SetWeakFaction(GetWeakFactionName());
        }

        /// <summary>
        /// Maps the sign of the weak faction to a display string: positive is justice, negative is
        /// evil, and zero returns the NO_GEM entry.
        /// </summary>
        public string GetWeakFactionName()
        {
            short faction = WorldSingleton<FactionManager>.Instance().GetWeakFaction();
            string tableContent = GlobalStringData.NO_GEM;
            if (faction > 0)
            {
                tableContent = GlobalStringData.FACTION_JUSTICE;
            }
            else if (faction < 0)
            {
                tableContent = GlobalStringData.FACTION_EVIL;
            }
            return tableContent;
        }

        /// <summary>
        /// Shows the title for the player's side, then the current level on one side of the page
        /// and the next level on the other. At the final level, the next side is blanked and shows
        /// the max-level text.
        /// </summary>
        private void ShowFactionLevel()
        {
            if (factionDialog == null || !factionDialog.IsShow())
            {
                return;
            }
            
            short factionLevel = World.AoI.MainPlayer.Instance().GetFactionLevel();
            FactionLevelTemplate levelTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(factionLevel);
            if (levelTemplate == null)
            {
                return;
            }

            string title = (factionLevel < 0 ? GlobalStringData.FACTION_EVIL :
                (factionLevel > 0 ? GlobalStringData.FACTION_JUSTICE : GlobalStringData.FACTION_NONE));

            factionDialog.SetTitle(title);
            SetFactionLevelInfo(false, levelTemplate);

            FactionLevelTemplate nextLevelTemplate = null;
            if (!FactionLevelData.Instance().IsFinalLevel(factionLevel))
            {
                // The next level moves away from zero on the same side. For example, 3 goes to 4
                // and -2 goes to -3, while 0 by this expression goes to -1.
                short nextLevel = (short)(factionLevel > 0 ? factionLevel + 1 : factionLevel - 1);
                nextLevelTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(nextLevel);
                SetFactionLevelInfo(true, nextLevelTemplate);
            }
            else
            {
                SetFactionLevelInfo(true, null);
                factionInfoPage.SetFactionProperty(true, GlobalStringData.MAX_FACTION_LEVEL);
            }
        }

        /// <summary>
        /// Fills the progress bar toward the next level. At the final level, or without a next
        /// template, the bar is full (ratio 1) and the text is empty.
        /// </summary>
        public void UpdateFactionValue()
        {
            if (factionDialog == null || !factionDialog.IsShow())
            {
                return;
            }
            
            string sValueText = string.Empty;
            short currFactionLevel = World.AoI.MainPlayer.Instance().GetFactionLevel();
            FactionLevelTemplate nextLevelTemplate = null;
            float ratio = 1.0f;
            if (!FactionLevelData.Instance().IsFinalLevel(currFactionLevel))
            {
                short nextFactionLevel = (short)(currFactionLevel > 0 ? currFactionLevel + 1 : currFactionLevel - 1);
                nextLevelTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(nextFactionLevel);
                if (nextLevelTemplate != null)
                {
                    sValueText = string.Format(GlobalStringData.FACTION_BAR_VALUE_FORMAT, Mathf.Abs(World.AoI.MainPlayer.Instance().GetRoleData().justice_value), Mathf.Abs(nextLevelTemplate.LevelValue));
                    // Absolute values keep evil progress positive. For example, justice_value -300
                    // against LevelValue -1000 gives 0.3 and the text 300/1000.
                    ratio = Mathf.Abs((float)World.AoI.MainPlayer.Instance().GetRoleData().justice_value / (float)nextLevelTemplate.LevelValue);
                }
            }
            
            factionInfoPage.SetFactionBar(ratio);
            factionInfoPage.SetFactionValue(sValueText);
        }

        /// <summary>
        /// Contribution and credit are shown as absolute values, so a negative stored value
        /// displays as positive.
        /// </summary>
        public void UpdateFactionContributionValue()
        {
            if (factionDialog == null || !factionDialog.IsShow())
            {
                return;
            }
            
            factionInfoPage.SetFactionContribution(string.Format("{0}", Mathf.Abs(World.AoI.MainPlayer.Instance().GetRoleData().faction_contribution_value)));
        }

        public void UpdateFactionCreditValue()
        {
            if (factionDialog == null || !factionDialog.IsShow())
            {
                return;
            }
            
            factionInfoPage.SetFactionCredit(string.Format("{0}", Mathf.Abs(World.AoI.MainPlayer.Instance().GetRoleData().faction_credit_value)));
        }

        /// <summary>
        /// Writes one side of the level panel, either the current or the next level. A null
        /// template blanks its name, level and property. Levels display unsigned, so -2 shows as 2.
        /// </summary>
        private void SetFactionLevelInfo(bool isNextFactionLevelParam, FactionLevelTemplate levelTemplate)
        {
            if (levelTemplate == null)
            {
                factionInfoPage.SetFactionName(isNextFactionLevelParam, string.Empty);
                factionInfoPage.SetFactionLevel(isNextFactionLevelParam, string.Empty);
                factionInfoPage.SetFactionProperty(isNextFactionLevelParam, string.Empty);
                return;
            }

            string format = isNextFactionLevelParam ? GlobalStringData.NEXT_FACTION_LEVEL_FORMAT : GlobalStringData.FACTION_LEVEL_FORMAT;
            string text = string.Format(format, Mathf.Abs((int)levelTemplate.FactionLevel));
            factionInfoPage.SetFactionLevel(isNextFactionLevelParam, text);

            format = isNextFactionLevelParam ? GlobalStringData.NEXT_FACTION_NAME_FORMAT : GlobalStringData.FACTION_NAME_FORMAT;
            text = string.Format(format, levelTemplate.LevelName);
            factionInfoPage.SetFactionName(isNextFactionLevelParam, text);

            // Property text comes from the faction combat template selected by FactionPower and
            // the player's job. The next level is tinted green, and a missing template leaves the
            // previous text in place.
            CombatTemplate tplFactionCombat = CombatTemplateData.Instance().GetFactionCombatTemplate((int)levelTemplate.FactionPower);
            if (tplFactionCombat != null)
            {
                string color = null;
                if (isNextFactionLevelParam)
                {
                    color = GlobalStringData.COLOR_GREEN;
                }
                factionInfoPage.SetFactionProperty(isNextFactionLevelParam, tplFactionCombat.GetCombatPropertyText(World.AoI.MainPlayer.Instance().GetJob(), color));
            }
        }

        /// <summary>
        /// Called only after joining with a non-zero level: a positive level accepts type 11, and a
        /// negative one accepts type 12.
        /// </summary>
        private void AutoAcceptFactionQuest()
        {
            ushort questType = World.AoI.MainPlayer.Instance().GetFactionLevel() > 0 ? LOOP_QUEST_TYPE_JUSTICE_FACTION : LOOP_QUEST_TYPE_EVIL_FACTION;
            LoopQuestLogic.Instance().AutoAcceptLoopQuest(questType);
        }

        /// <summary>
        /// Static helper that maps a level's sign to a side name: zero is none, positive is justice
        /// and negative is evil.
        /// </summary>
        public static string GetFactionName(short faction)
        {
            return faction == 0 ? GlobalStringData.FACTION_NONE : (faction > 0 ?
                GlobalStringData.FACTION_JUSTICE : GlobalStringData.FACTION_EVIL);
        }

        public void OnJusticeLivenessChange(int value)
        {
            UpdateWeakFactionValue();
        }

        public void OnEvilLivenessChange(int value)
        {
            UpdateWeakFactionValue();
        }

        /// <summary>
        /// A weak-faction change affects the displayed values, the tab, the quests and the gift
        /// markers on the choice dialog, so all of them are refreshed.
        /// </summary>
        public void OnWeakFactionChange(short faction)
        {
            UpdateWeakFactionValue();
            RefreshWeakFactionState();
            UpdateWeakFactionGiftContent();
        }

        /// <summary>
        /// King updates are forwarded only while the king page is visible.
        /// </summary>
        public void OnKingDataChange(FactionKingInst kingInst)
        {
            if (IsShowKingPage())
            {
                FactionKingLogic.Instance().UpdateOneKing(kingInst);
            }
        }

        /// <summary>
        /// While a weak faction exists, the acceptable quests are refreshed. Once there is none,
        /// loop quest types 19 and 20 are dropped through the server.
        /// </summary>
        private void RefreshWeakFactionState()
        {
            bool isWeakFaction = WorldSingleton<FactionManager>.Instance().IsWeakFaction();
            ShowWeakFactionPage(isWeakFaction);
            UpdateWeakFactionRedPoint();
            if (isWeakFaction)
            {
                QuestLogic.Instance().DelayRefreshCanAcceptQuest();
            }
            else
            {
                LoopQuestLogic.Instance().RequestDropAllLoopQuest(LOOP_QUEST_TYPE_JUSTICE_WEAK_FACTION);
                LoopQuestLogic.Instance().RequestDropAllLoopQuest(LOOP_QUEST_TYPE_EVIL_WEAK_FACTION);
            }
        }

        /// <summary>
        /// Opens the faction activity entrance only when the faction battlefield is open. Otherwise
        /// it shows the not-open message.
        /// </summary>
        public void OnTriggerOpenBattleField()
        {
            if (!BattleFieldLogic.Instance().IsFactionBattleFieldOpen())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_INFO.FACTION_BATTLE_FIELD_NOT_OPEN);
            }
            else
            {
                ActivityLogic.Instance().OpenActivityEntranceDialog((int)TYPE.Faction, true);
            }
        }

        public void OnTriggerFactionCredit()
        {
            ItemSourceLogic.Instance().ShowItemSource(FACTION_CREDIT_SOURCE);
        }
    }
}
