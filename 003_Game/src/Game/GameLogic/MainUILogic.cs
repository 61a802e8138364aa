/*
 * Drives the main in-game HUD: it loads the main and top UI panels, creates each HUD dialog on
 * demand and keeps one reference per dialog, then pushes game state such as ping, clock, scene
 * countdown, skills, cooldowns, target details, chant bars and notices into those dialogs. Most
 * dialogs follow one pattern: a public Open method starts a panel load when the dialog does not
 * exist yet, a progress callback waits for completion, and an Impl method creates the dialog,
 * registers it with AddDialog and shows it. Update methods return early unless their dialog exists
 * and is showing. Numeric dialog keys also map to open and close callbacks on other logic
 * singletons, so client clicks and server notifications open screens through one OpenDialog path.
 */
using System;
using System.Collections.Generic;
using Ark4;
using Data;
using Effect;
using Engine;
using Engine.Presenter;
using Engine.UI;
using Game.Control;
using Game.Support;
using Game.UI;
using PKit;
using TELNERIO.Proto;
using TELNERIO;
using TELNERIO.Proto;
using UnityEngine;
using VFS;
using World;
using World.AoI;
using World.Guild;

namespace Game.GameLogic
{
    /// <summary>
    /// 有配置和服务器控制的界面由此模块统一控制
    ///     缺点：单界面或者开关类型的界面，需要配置相关的数据
    /// </summary>
    public class MainUILogic : LogicBase
    {
        /// <summary>
        /// Single shared instance, created on the first call to Instance() and never replaced
        /// afterwards.
        /// </summary>
        private static MainUILogic instance;

        // 摇杆移动的最大半径
        public const float JOYSTICK_MOVE_RADIUS = 84.0f;

        // 快捷栏技能Index
        private const int SKILL_NORMAL_INDEX = 0;
        /// <summary>
        /// Quick-bar positions for the normal attack (0) and the two active skills (1 and 2).
        /// </summary>
        private const int ACTIVE_SKILL_0_INDEX = 1;
        private const int ACTIVE_SKILL_1_INDEX = 2;

        // 技能的Index
        public const int SKILL_NORMAL = 0;
        /// <summary>
        /// Each skill index builds on the previous one: SKILL_NORMAL 0, ACTIVE0 1, ACTIVE1 2,
        /// ACTIVE2 3, SPECIAL 4, so SKILL_COUNT is 5. UpdateFunctionDialog walks 0..4, and
        /// GetSkillInstByIndex maps 1..4 onto active-attack slots 0..3 by subtracting one.
        /// </summary>
        public const int SKILL_ACTIVE0 = SKILL_NORMAL + 1;
        public const int SKILL_ACTIVE1 = SKILL_ACTIVE0 + 1;
        public const int SKILL_ACTIVE2 = SKILL_ACTIVE1 + 1;
        public const int SKILL_SPECIAL = SKILL_ACTIVE2 + 1;
        public const int SKILL_COUNT = SKILL_SPECIAL + 1;

        // 主功能快捷栏界面
        public static int ACTIVE_SKILL_COUNT = 3;

        // 鬼族技能block的index
        private const ushort GHOST_SKILL_SWITCH_BLOCK_INDEX = 0;
        private const ushort GHOST_SKILL_ATLAS_BLOCK_INDEX = 1;
        private const ushort GHOST_SKILL_OBJECT_BLOCK_INDEX = 2;

        /// <summary>
        /// Dialog keys used in openDialogMap and closeDialogMap and sent by the server in
        /// NotifyClientOpenUI. Each value must stay unique, because the maps are filled with
        /// Dictionary.Add, which throws when a key is added twice.
        /// </summary>
        public const int DIALOG_BAG = 1;
        public const int DIALOG_FACTION = 2;
        public const int DIALOG_ITEM_STRENGTHEN = 3;
        public const int DIALOG_ITEM_LEVELUP = 4;
        public const int DIALOG_GEM_MOUNT = 5;
        public const int DIALOG_ATTACHSTAR = 6;
        public const int DIALOG_SPELL = 7;
        
        public const int DIALOG_REINCARNATE = 8;        
        public const int DIALOG_SECRETLAND = 9;
        public const int DIALOG_CHALLENGE = 10;
        public const int DIALOG_ACTIVITY = 11;

        // 关卡
        public const int DIALOG_DARMA_GAMELEVEL = 12;
        public const int DIALOG_TEAM_GAMELEVEL = 13;
        public const int DIALOG_ANCIENT_GAMELEVEL = 14;

        public const int DIALOG_EXCHANGE = 15;
        public const int DIALOG_TREASURE_HUNT = 16;
        public const int DIALOG_DAILY_QUEST = 17;
        public const int DIALOG_FACTION_QUEST = 18;

        // 排行榜
        public const int DIALOG_LADDER = 19;

        public const int DIALOG_FATE = 20;

        // 宗门膜拜
        public const int DIALOG_GUILD_PRAY = 21;
        
        // 商城
        public const int DIALOG_MALL = 22;
        public const int DIALOG_SIGNIN = 23;

        // 灵宝
        public const int DIALOG_PET_EGG = 24;
        public const int DIALOG_PET_REINCARNATE = 25;
        public const int DIALOG_PET_STAR = 26;
        public const int DIALOG_PET_SKILL = 27;

        // 灵宝托管引导
        public const int DIALOG_PET_PAY_TUTORIAL = 28;

        // 翅膀
        public const int DIALOG_WING_STRENGTHEN = 29;
        public const int DIALOG_WING_STONE_STRENGTHEN = 30;
        public const int DIALOG_WING_SOUL = 31;
        public const int DIALOG_WING_GHOST = 32;

        public const int DIALOG_GET_EXP = 33;

        public const int DIALOG_AUXBOT_TUTORIAL = 34;

        // 门派跳转
        public const int DIALOG_JOB = 35;

        // 材料关
        public const int DIALOG_MATERIAL_GAMELEVEL = 36;
        
        // 宗门成就地图
        public const int DIALOG_GUILD_DOMAIN = 37;

        // 宗门活动
        public const int DIALOG_GUILD_ACTIVITY = 38;

        // 精准推送
        public const int DIALOG_ACCURATE_PUSH = 39;

        // 宗门商城
        public const int DIALOG_FACTION_SHOP = 40;

        // 美人榜商城
        public const int DIALOG_LADDER_SHOP = 41;

        // 宗门 商城2
        public const int DIALOG_GUILD_SHOP = 42;

        // 排行榜
        public const int DIALOG_BILLBOARD = 43;

        // 活动
        public const int DIALOG_WEB_ACTIVITY = 44;

        // 炼宝(宝石合成)
        public const int DIALOG_ITEM_COMPOSE = 45;
        // 脉络
        public const int DIALOG_PULSE = 46;
        // 帮派技能
        public const int DIALOG_JOB_SKILL = 47;
        // 任务技能
        public const int DIALOG_CREATE_SKILL = 48;
        // 技能突破
        public const int DIALOG_ITEM_IMPROVE = 49;
        // 远古商行
        public const int DIALOG_ANCIENT = 50;
        
        /// <summary>
        /// Keys 51 and 52 open the apply dialogs of the couple and brotherhood logic; only 51 also
        /// has a close callback registered.
        /// </summary>
        public const int DIALOG_COUPLE_APPLY = 51;
        public const int DIALOG_BROTHERHOOD_APPLY = 52;

        // 天练印
        public const int DIALOG_COMPOSE_GEM = 53;
        // 翅膀升级
        public const int DIALOG_WING_LEVELUP = 54;

        // 福袋详情
        public const int DIALOG_CHEST = 55;
        // 每日日常关卡
        public const int DIALOG_DAILY_GAMELEVEL = 56;
        
        public const int DIALOG_BOSS = 57;

        public const int DIALOG_YESTERDAY_GIFT = 58;

        // 首充界面
        public const int DIALOG_FIRST_PAY = 59;

        /// <summary>
        /// Highest fixed key in the sequential block; the block from DIALOG_MALL_START (100) up to
        /// but not including DIALOG_MALL_END (200) is the range IsMallDialog reports as mall
        /// screens.
        /// </summary>
        public const int DIALOG_FACTION_SHOP2 = 60;

        // 商城 - 开始
        public const int DIALOG_MALL_START = 100;
        // 商城 - 结束
        public const int DIALOG_MALL_END = 200;

        /// <summary>
        /// Key-to-callback tables filled once by InitDialogOpenCloseCallback. OpenDialog and
        /// CloseDialog look keys up here and log an error when a key has no entry. Server messages
        /// carry UInt16 keys, which widen to uint for the lookup.
        /// </summary>
        private Dictionary<UInt32, Callback> openDialogMap = new Dictionary<uint, Callback>();
        private Dictionary<UInt32, Callback> closeDialogMap = new Dictionary<uint, Callback>();

        /// <summary>
        /// Seconds left before the next clock refresh in Update. It starts at 0, so the first
        /// Update with a positive deltaTime drops it below zero and refreshes at once.
        /// </summary>
        private float m_LastUpdateTime;
        /// <summary>
        /// Set when the matching panel asset has fully loaded. Both must be true before
        /// IsMainUILoadComplete reports done, and OpenFunctionDialogImpl refuses to create the
        /// function dialog until m_bShowMainUICache is set.
        /// </summary>
        private bool m_bShowMainUICache = false;
        private bool m_bShowMainTopUICache = false;
        
        // Dialogs
        private SceneTimeDialog mSceneTimeDialog = null;
        /// <summary>
        /// Each dialog reference stays null until its Open or Impl method creates it from a panel
        /// asset. The occupy-info dialog reference is set back to null by its dispose handler, so
        /// the next open creates that dialog again.
        /// </summary>
        private DeviceInfoDialog mDeviceInfoDialog = null;
        private SceneProfileDialog mSceneProfileDialog = null;
        private MapOccupyInfoDialog mMapOccupyInfoDialog = null;
        private FunctionDialog mFunctionDialog = null;
        private TargetInfoDialog mTargetInfoDialog = null;
        private SkillChantDialog mSkillChantDialog = null;
        private GallopDialog mGallopDialog = null;
        private SystemNoticeDialog mSystemNoticeDialog = null;
        private SystemNoticeDialog mBottomSystemNoticeDialog = null;
        private CombatNoticeDialog mTopRandomCombatNoticeDialog = null;
        private BottomFunctionDialog mBottomFunctionDialog = null;

        /// <summary>
        /// Registers for server open-UI notifications, then fills the dialog maps. Filling the maps
        /// calls Instance() on many other logic classes, so building this singleton also builds
        /// those, and each stored callback stays bound to the instance that existed at that moment.
        /// </summary>
        public MainUILogic()
        {
            MessageCenter.Instance().Register<SS2C_Common.NotifyClientOpenUI>(OnSSNotifyClientOpenUI);

            InitDialogOpenCloseCallback();
        }
        
        /// <summary>
        /// 获取单件
        /// </summary>
        public static MainUILogic Instance()
        {
            // Lazy creation: the constructor, with its message registration and map filling, runs
            // only on the first call.
            if (instance == null)
            {
                instance = new MainUILogic();
            }
            return instance;
        }

        /// <summary>
        /// The base class handles the layer change first; only the hide transition then resets the
        /// joystick, and showing the layer leaves the joystick untouched.
        /// </summary>
        public override void OnCommonLayerChange(bool isShowed)
        {
            base.OnCommonLayerChange(isShowed);

            if (!isShowed)
            {
                TouchController.Instance().ResetJoyStick();
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            // Throttles the clock text to about once per second. Example: at 0.016 s per frame the
            // counter goes from 1.0 below zero after 63 frames, then is reset to exactly 1.0, so
            // any leftover fraction is dropped rather than carried.
            m_LastUpdateTime -= deltaTime;
            if (m_LastUpdateTime < 0)
            {
                m_LastUpdateTime = 1.0f;
                UpdateSystemTime();
            }
        }

        public override void Init() 
        {
            base.Init();
            
            // Both panel loads are asynchronous and their callbacks can finish in either order;
            // each callback sets its own flag and calls CheckIfMainUILoaded, so loading is
            // reported only after the second one completes. The function-dialog open below depends
            // on MainUIPanel having finished, because OpenFunctionDialogImpl returns early until
            // m_bShowMainUICache is true.
            UIAssets.LoadUIPanel("MainUIPanel.dat", OnMainUIPanelLoaded);
            UIAssets.LoadUIPanel("MainUITopPanel.dat", OnMainUITopPanelLoaded);

            // 加载摇杆
            TouchController.Instance().OpenJoyStickDialog();

            // 加载功能区
            OpenFunctionDialog();
        }

        /// <summary>
        /// 当角色的等级发生改变的时候调用（比如升级，降级，比如活动开始或者取消），在成长界面有使用到此回调
        /// </summary>
        public void OnRoleLevelChange(UInt16 roleLevel, int levelChanged)
        {
            // Only refreshes the martial-switch button when the level change crossed the open
            // level upward. Example: open level 30, roleLevel 31, levelChanged 2 gives a previous
            // level of 29; 30 > 29 and 30 <= 31, so the button is updated. Going from 31 down to
            // 29 (levelChanged -2) gives a previous level of 31, and 30 > 31 fails, so nothing is
            // updated.
            if (mFunctionDialog != null && mFunctionDialog.IsShow())
            {
                UInt16 martialSwitchOpenLevel = GlobalValueData.MARTIAL_SWITCH_OPEN_LEVEL;
                
                if (martialSwitchOpenLevel > (UInt16)(roleLevel - levelChanged) && martialSwitchOpenLevel <= roleLevel)
                    UpdateMartialSwitchButtonVisibleStatus();
            }
        }


        // 声明主界面加载出来的标记
        public bool IsMainUILoadComplete()
        {
            // True only after both main panel assets have reported full progress.
            return m_bShowMainUICache && m_bShowMainTopUICache;
        }

        // 检测主界面是否已加载完成
        private void CheckIfMainUILoaded()
        {            
            // Called from both panel-load callbacks; whichever finishes second triggers the
            // loading-screen notification.
            if (IsMainUILoadComplete())
            {                
                // 进度
                LoadingLogic.Instance().OnMainUILoadComplete();
            }
            
        }

        /// <summary>
        /// The progress callback may report partial values; work starts only at 1.0 or more. The
        /// flag is set before the default dialogs open so that anything checking it during those
        /// opens already sees the panel as loaded.
        /// </summary>
        private void OnMainUIPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                m_bShowMainUICache = true;

                // 启动系统默认打开的界面
                OpenBottomFunctionDialog();
                OpenDeviceInfoDialog();
                OpenSkillChantDialog();

                CheckIfMainUILoaded();
            }
        }

        /// <summary>
        /// Opens the top-panel dialogs directly with CreateDialog, which needs MainUITopPanel.dat
        /// already loaded, so these calls belong here and nowhere earlier.
        /// </summary>
        private void OnMainUITopPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                m_bShowMainTopUICache = true;
                OpenGallopDialog();
                OpenSystemNoticeDialog();
                OpenSystemNoticeDialog1();
                OpenTopRandomCombatNoticeDialog();
                
                CheckIfMainUILoaded();
            }
        }

        public void OpenSceneTimeDialog()
        {
            // The scene-leave notification is sent before the dialog exists, so it fires even
            // while the panel is still loading.
            SystemPredictLogic.Instance().OnSceneLeaveDialogShow(true);

            if (mSceneTimeDialog == null)
            {
                // First open goes through an asset load; OnLoadSceneTimeDialog finishes the open
                // once progress reaches 1.0.
                UIAssets.LoadUIPanel("MainUIPanel.dat", OnLoadSceneTimeDialog);
                return;
            }
            
            OpenSceneTimeDialogImpl();
        }

        public void CloseSceneTimeDialog()
        {
            SystemPredictLogic.Instance().OnSceneLeaveDialogShow(false);

            if (mSceneTimeDialog != null)
            {
                mSceneTimeDialog.Close();
            }
        }

        void OnLoadSceneTimeDialog(float value)
        {
            if (value >= 1.0f)
            {
                OpenSceneTimeDialogImpl();
            }
        }

        /// <summary>
        /// Creates the dialog only once and registers it with AddDialog; later calls just show it
        /// again and refresh the countdown.
        /// </summary>
        void OpenSceneTimeDialogImpl()
        {
            if (mSceneTimeDialog == null)
            {
                mSceneTimeDialog = UIAssets.CreateDialog<SceneTimeDialog>("MainUIPanel.dat",
                    "SceneTimeDialog");
                AddDialog(mSceneTimeDialog);
            }

            mSceneTimeDialog.Show();

            // 更新副本倒计时
            UpdateSceneTime();
        }

        public void UpdateSceneTime()
        {
            // The countdown is hidden first and shown again only when there is time left and the
            // current map allows it, so a zero or negative remaining time leaves it hidden.
            if (mSceneTimeDialog == null || !mSceneTimeDialog.IsShow())
                return;

            mSceneTimeDialog.SetCountDownVisible(false);

            // GetReaminTime is truncated to whole units by the int cast; for example 12.9 becomes
            // 12, and a value below 1 becomes 0 and hides the countdown.
            int reaminTime = (int)WorldSingleton<MapManager>.Instance().GetReaminTime();
            if (reaminTime > 0 && !IsHideCountDown())
            {
                mSceneTimeDialog.SetCountDownVisible(true);
                mSceneTimeDialog.SetCountDown(reaminTime);
            }
        }

        bool IsHideCountDown()
        {
            UInt16 mapId = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(mapId);
            // A map with no logic template counts as hidden, as do the listed battlefield map
            // types and the player's own guild manor map.
            if (mapTemplate == null 
                || mapTemplate.IsWuLingBattleField() 
                || mapTemplate.IsMohistsBattleField() 
                || mapTemplate.IsFactionBattleField() 
                || mapTemplate.IsPKBattleField()
                || GuildManorLogic.Instance().IsInSelfManorMap())
            {
                return true;
            }

            return false;
        }

        private void OpenDeviceInfoDialog()
        {
            if (mDeviceInfoDialog == null)
            {
                // Created synchronously from MainUIPanel.dat; this runs from OnMainUIPanelLoaded,
                // after that panel has finished loading.
                mDeviceInfoDialog = UIAssets.CreateDialog<DeviceInfoDialog>("MainUIPanel.dat", "DeviceInfoDialog");
                AddDialog(mDeviceInfoDialog);
            }
            mDeviceInfoDialog.Show();

            // Fills ping and clock right away so the dialog does not wait for the next
            // once-per-second tick.
            UpdateDeviceInfo();
        }

        void UpdateDeviceInfo()
        {
            UpdatePingValue();

            // 时间在这个函数里面
            UpdateSystemTime();
        }

        public void UpdatePingValue()
        {
            if (mDeviceInfoDialog == null || !mDeviceInfoDialog.IsShow())
                return;

            // Colour index: 1 when the ping is at least PING_GREEN_VALUE, otherwise 2 when it is
            // at least PING_YELLOW_VALUE, otherwise 0. The thresholds are tested in that order, so
            // the first match wins, and PING_COLOR must hold at least three entries.
            int timeMs = CommManager.Instance().GetPingValue();
            int colorType = 0;
            if (timeMs >= GlobalValueData.PING_GREEN_VALUE)
                colorType = 1;
            else if (timeMs >= GlobalValueData.PING_YELLOW_VALUE)
                colorType = 2;

            // The number is formatted into the text first and then wrapped in the chosen colour
            // markup.
            string pingTime = string.Format(GlobalStringData.PING_TIME_FORMAT, timeMs);
            pingTime = GlobalStringData.FormatColorText(pingTime, GlobalStringData.PING_COLOR[colorType]);
            mDeviceInfoDialog.SetPingValue(pingTime);
        }

        void UpdateSystemTime()
        {
            if (mDeviceInfoDialog == null || !mDeviceInfoDialog.IsShow())
                return;

            // Time comes from the server clock, not the device clock, formatted with
            // SYSTEM_TIME_FORMAT.
            string systemTime = WorldSingleton<ServerTime>.Instance().GetDateTime().ToString(GlobalStringData.SYSTEM_TIME_FORMAT);
            mDeviceInfoDialog.SetTimeText(systemTime);
        }

        public void OpenSceneProfileDialog()
        {
            // A map id of 0 stops the method here, and so does a map whose display data is missing
            // or does not allow scene info.
            UInt16 mapId = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            if (mapId == 0)
                return;

            MapDisplay display = MapDisplayData.Instance().GetMapDisplay(mapId);
            if (display == null || !display.CanShowSceneInfo())
                return;

            // The first open loads MainUITopPanel.dat and creates the dialog in the load callback;
            // later opens show the existing dialog directly.
            if (mSceneProfileDialog == null)
            {
                UIAssets.LoadUIPanel("MainUITopPanel.dat", OnLoadSceneProfileDialog);
            }
            else
            {                
                OpenSceneProfileDialogImpl();
            }            
        }

        public void CloseSceneProfileDialog()
        {
            if (mSceneProfileDialog != null)
                mSceneProfileDialog.Close();
        }

        void OnLoadSceneProfileDialog(float value)
        {
            if (value >= 1.0f)
            {
                OpenSceneProfileDialogImpl();
            }
        }

        void OpenSceneProfileDialogImpl()
        {
            if (mSceneProfileDialog == null)
            {
                mSceneProfileDialog = UIAssets.CreateDialog<SceneProfileDialog>("MainUITopPanel.dat", "SceneProfileDialog");
                AddDialog(mSceneProfileDialog);
                // The open handler is subscribed only inside the creation branch, so repeated
                // opens do not add it twice; UpdateSceneProfile runs through that handler.
                mSceneProfileDialog.openDialogHandle += UpdateSceneProfile;
            }
            
            mSceneProfileDialog.Show();
        }

        void UpdateSceneProfile()
        {
            UpdateSceneProfileImpl();
        }

        void UpdateSceneProfileImpl()
        {
            UInt16 mapId = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(mapId);
            MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(mapId);
            // Both display and logic data must exist for the current map; otherwise the dialog
            // keeps whatever text it already has.
            if (mapDisplay == null || mapTemplate == null)
                return;
            
            mSceneProfileDialog.SetSceneName(mapDisplay.LogicMapName);
            mSceneProfileDialog.SetCombatInfo(mapDisplay.MapInfo);
            mSceneProfileDialog.PlayAnimation();
        }
        
        public void OpenOccupyInfoDialog()
        {
            // Same load-then-create pattern as the other dialogs, using MainUIPanel.dat.
            if (mMapOccupyInfoDialog == null)
            {
                UIAssets.LoadUIPanel("MainUIPanel.dat", OnLoadOccupyInfoDialog);
            }
            else
            {
                OpenOccupyInfoDialogImpl();
            }
        }

        void OnLoadOccupyInfoDialog(float value)
        {
            if (value >= 1.0f)
            {
                OpenOccupyInfoDialogImpl();
            }
        }

        void OpenOccupyInfoDialogImpl()
        {
            if (mMapOccupyInfoDialog == null)
            {
                // CreateDialog can return null here; in that case nothing is registered and the
                // method returns without showing anything.
                mMapOccupyInfoDialog = UIAssets.CreateDialog<MapOccupyInfoDialog>("MainUIPanel.dat", "MapOccupyInfoDialog");

                if (mMapOccupyInfoDialog == null)
                    return;
                
                // The open handler fills the occupy data each time the dialog opens. The dispose
                // handler clears this class's reference, so after disposal the next open goes back
                // through creation.
                mMapOccupyInfoDialog.openDialogHandle += OpenOccupyInfoDialogHandle;
                mMapOccupyInfoDialog.disposeHandle += DisposeOccupyInfoDialog;
                AddDialog(mMapOccupyInfoDialog);
            }

            mMapOccupyInfoDialog.Show();            
        }

        public void CloseOccupyInfoDialog()
        {
            if (mMapOccupyInfoDialog != null)
            {
                mMapOccupyInfoDialog.Close();
            }
        }

        public bool IsShowOccupyInfo()
        {
            // Guard shared by all occupy-info update methods, so each of them does nothing while
            // the dialog is missing or hidden.
            return mMapOccupyInfoDialog != null && mMapOccupyInfoDialog.IsShow();
        }

        private void OpenOccupyInfoDialogHandle()
        {
            UpdateMapOccupyInfo();
        }

        // 打开占领信息面板的时候更新信息接口
        public void UpdateMapOccupyInfo()
        {
            // Each sub-update checks visibility again, so any of them can also be called on its
            // own.
            if (!IsShowOccupyInfo())
                return;
                
            UpdateMapOccupyInfoFaction();
            UpdateMapOccupyInfoProtectTime();
            UpdateMapOccupyInfoAddValue();
        }

        void UpdateMapOccupyInfoFaction()
        {
            if (!IsShowOccupyInfo())
                return;

            UInt16 mapId = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            FactionOccupyInst occupyInst = WorldSingleton<FactionOccupyManager>.Instance().GetOccupyInst(mapId);

            // The default text, used when the map has no occupy instance, formats NO_GEM into
            // MAP_OCCUPY_FACTION. With an instance, a positive factionID picks FACTION_JUSTICE;
            // zero or negative picks FACTION_EVIL.
            string factionText = string.Format(GlobalStringData.MAP_OCCUPY_FACTION, GlobalStringData.NO_GEM);
            if (occupyInst != null)
            {
                if (occupyInst.factionID > 0)
                {
                    factionText = string.Format(GlobalStringData.MAP_OCCUPY_FACTION, GlobalStringData.FACTION_JUSTICE);
                }
                else
                {
                    factionText = string.Format(GlobalStringData.MAP_OCCUPY_FACTION, GlobalStringData.FACTION_EVIL);
                }                
            }

            mMapOccupyInfoDialog.SetOccupyFaction(factionText);
        }

        void UpdateMapOccupyInfoProtectTime()
        {
            if (!IsShowOccupyInfo())
                return;
            
            UInt16 mapId = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            FactionOccupyInst occupyInst = WorldSingleton<FactionOccupyManager>.Instance().GetOccupyInst(mapId);

            // A positive remaining protect time goes to the timed setter; a missing instance or
            // zero time shows the static text with NO_GEM instead.
            if (occupyInst != null  && occupyInst.GetProtectRemainTime() > 0)
            {
                mMapOccupyInfoDialog.SetProtectedTime(occupyInst.GetProtectRemainTime());
            }                
            else
            {
                string value = string.Format(GlobalStringData.MAP_PROTECT_TIME, GlobalStringData.NO_GEM);
                mMapOccupyInfoDialog.SetProtectText(value);
            }
                
        }

        void UpdateMapOccupyInfoAddValue()
        {
            if (!IsShowOccupyInfo())
                return;
            
            // 设置静态基础属性
            UInt16 mapId = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            // Without an occupy template for the map, the bonus text is not updated at all.
            FactionOccupyTemplate template = FactionOccupyData.Instance().GetOccupyTemplate(mapId, true);

            if (template == null)
                return;
            
            FactionOccupyInst occupyInst = WorldSingleton<FactionOccupyManager>.Instance().GetOccupyInst(mapId);
            // The occupy counts as a win for the player when the occupying factionID and the
            // player's faction level have the same sign. Example: factionID 2 and level 5 give 10
            // > 0, a win; factionID -1 and level 5 give -5, no win; zero on either side also gives
            // no win.
            bool occupyWin = false;
            if (occupyInst != null)
            {
                if (occupyInst.factionID * MainPlayer.Instance().GetFactionLevel() > 0)
                    occupyWin = true;
            }
            
            // The repeat count is the size of the occupy pool on the player's side: the justice
            // pool for a positive faction level, the evil pool for a negative one, and 0 when the
            // level is 0.
            int repeatCount = 0;
            if (MainPlayer.Instance().GetFactionLevel() > 0)
            {
                repeatCount = WorldSingleton<FactionOccupyManager>.Instance().justiceOccupyPools.Count;
            }
            else if (MainPlayer.Instance().GetFactionLevel() < 0)
            {
                repeatCount = WorldSingleton<FactionOccupyManager>.Instance().evilOccupyPools.Count;
            }

            // The base credit always shows. The credit bonus, experience and money bonus show
            // their values only on a win and 0 otherwise.
            string addInfo = string.Format(GlobalStringData.MAP_OCCUPY_ADD, template.CreditBase,
                occupyWin ? FactionOccupyLogic.CalOccupyCreditAdd(repeatCount) : 0,
                occupyWin ? template.ExpAdd : 0,
                occupyWin ? template.MoneyAdd : 0);

            mMapOccupyInfoDialog.SetOccupyAdd(addInfo);
        }

        /// <summary>
        /// Removes the dialog from the managed list before dropping the reference, so a later open
        /// creates and registers a fresh one.
        /// </summary>
        void DisposeOccupyInfoDialog()
        {
            RemoveDialog(mMapOccupyInfoDialog);
            mMapOccupyInfoDialog = null;
        }

        /// <summary>
        /// Called from Init. While the dialog is null, opening waits for FunctionPanel.dat to load.
        /// </summary>
        private void OpenFunctionDialog()
        {
            if (mFunctionDialog == null)
            {
                UIAssets.LoadUIPanel("FunctionPanel.dat", OnLoadFunctionDialog);
                return;
            }

            OpenFunctionDialogImpl();
        }

        void OnLoadFunctionDialog(float value)
        {
            if (value >= 1.0f)
            {
                OpenFunctionDialogImpl();
            }
        }


        public void OpenFunctionDialogImpl()
        {
            // Creation waits for the main panel. If FunctionPanel.dat finishes first, this returns
            // without creating anything, and a later call to this public method is what creates
            // the dialog.
            if (!m_bShowMainUICache)
            {
                return;
            }

            if (mFunctionDialog == null)
            {
                mFunctionDialog = UIAssets.CreateDialog<FunctionDialog>("FunctionPanel.dat", "FunctionDialog");

                // The dialog reference is tested through its implicit boolean conversion; when
                // that test fails, no handlers are attached and nothing is shown.
                if (!mFunctionDialog) 
                    return;
                
                // Handlers are attached only once, at creation. Both of them reset the god-weapon
                // skill cooldown display to 0 of 0.
                mFunctionDialog.closeDialogHandle += OnCloseFunctionDialog;
                mFunctionDialog.disposeHandle += this.DisposeFunctionDialog;
                AddDialog(mFunctionDialog);
            }

            mFunctionDialog.Show();

            // 更新
            UpdateFunctionDialog();
        }

        /// <summary>
        /// Clears the god-weapon cooldown when the function dialog closes, so it does not show a
        /// stale value when reopened.
        /// </summary>
        void OnCloseFunctionDialog() 
        {
            mFunctionDialog.SetGodWeaponSkillCD(0, 0);            
        }

        /// <summary>
        /// Does the same reset when the dialog is disposed.
        /// </summary>
        void DisposeFunctionDialog()
        {
            mFunctionDialog.SetGodWeaponSkillCD(0, 0);            
        }


        public void SetSkillCD(int skillIndex, int cdTime, int maxCD)
        {
            // Index 0 is the normal attack, so cooldown updates for it are ignored here; only
            // active slots 1 and up are forwarded.
            if (skillIndex < 1)
                return;
            
            if (mFunctionDialog != null)
            {
                mFunctionDialog.SetSkillCD(skillIndex, cdTime, maxCD);
            }
        }

        public void SetSkillCDMask(int skillIndex, int cdTime, int maxCD)
        {
            if (skillIndex < 1)
                return;
            
            if (mFunctionDialog != null)
            {
                mFunctionDialog.SetSkillCDMask(skillIndex, cdTime, maxCD);
            }
        }

        public void UpdateFunctionDialog()
        {
            // Full refresh: every skill slot, the martial-switch button, then the god-weapon
            // buttons. It returns early unless the dialog exists and is showing.
            if (!mFunctionDialog || !mFunctionDialog.IsShow())
                return;
            
            // 技能-D-Pad
            for (int i = 0; i < SKILL_COUNT; i++)
            {
                SkillInstEx skillInfo = GetSkillInstByIndex(i);
                UpdateOneSkillInfo(i, skillInfo);
            }
            
            // 武魂替换按钮
            UpdateMartialSwitchButtonVisibleStatus();

            // 根据配置的快捷栏，设置天兵技能和切换按钮的显示或隐藏
            UInt16 enableGodWeaponID = WorldSingleton<GodWeaponManager>.Instance().GetEnableGodWeapon();
            // An enabled god-weapon id of 0 hides both the skill and switch buttons; any other id
            // shows them with that weapon's skill icon.
            ShowGodWeaponSkillAndSwitch(enableGodWeaponID);
        }

        // 更新武魂替换CD
        public void UpdateMartialSwitchCD()
        {
            // The cooldown is not updated below the open level, because the button is hidden
            // there.
            if (!mFunctionDialog || !mFunctionDialog.IsShow())
                return;

            // 是否刷新武魂替换按钮
            UInt16 martialSwitchOpenLevel = GlobalValueData.MARTIAL_SWITCH_OPEN_LEVEL;
            if (MainPlayer.Instance().GetLevel() < martialSwitchOpenLevel)
                return;
            
            // 更新武魂替换按钮CD
            int cd = WorldSingleton<ShortCutManager>.Instance().GetMartialSwitchCD();
            // The cooldown overlay is visible only while cd is positive; 0 hides it.
            mFunctionDialog.SetMartialSwitchCD(cd);
            mFunctionDialog.SetMartialSwitchCDVisible((cd > 0));
        }


        void UpdateMartialSwitchButtonVisibleStatus()
        {
            UInt16 martialSwitchOpenLevel = GlobalValueData.MARTIAL_SWITCH_OPEN_LEVEL;
            // The button shows from the open level upward. Below it the cooldown overlay is also
            // hidden, so the button and its overlay disappear together.
            bool bShow = MainPlayer.Instance().GetLevel() >= martialSwitchOpenLevel;
            mFunctionDialog.SetMartialSwitchButtonVisible(bShow);
            
            // 未达到功能开放等级
            if (!bShow)
            {
                mFunctionDialog.SetMartialSwitchCDVisible(false);
                return;
            }
        }

        public SkillInstEx GetSkillInstByIndex(int skillIndex)
        {
            // Slot 0 reads normal attack 0. Slots 1 to 4 read active attacks 0 to 3, for example
            // SKILL_SPECIAL 4 reads active attack 3. Any other index returns null.
            switch(skillIndex)
            {
                case SKILL_NORMAL:
                {
                    SkillInstEx inst = WorldSingleton<SkillInstManager>.Instance().GetNormalAttackByIndex(0);
                    return inst;
                }
                case SKILL_ACTIVE0:
                case SKILL_ACTIVE1:
                case SKILL_ACTIVE2:
                case SKILL_SPECIAL:
                {
                    SkillInstEx inst = WorldSingleton<SkillInstManager>.Instance().GetActiveAttackByIndex(skillIndex - 1);
                    return inst;
                }
            }
            
            return null;
        }

        public void UpdateOneSkillInfo(int index, SkillInstEx inst)
        {
            if (!mFunctionDialog || !mFunctionDialog.IsShow())
                return;

            // Defaults describe an empty slot: no icon, no extra text, and a cooldown of 0 out of
            // 0, which UpdateOneSkillInfo sends unchanged for locked and empty slots.
            string skillIcon = string.Empty;
            string extraInfo = string.Empty;
            int initValue = 0;      // CD为0
            int maxValue = 0;       // CD-MAX为0
            bool showIcon = false;
            
            // 显示icon
            bool lockSkill = IsSkillLocked(index);
            // A locked slot shows the lock icon and its unlock level. IsSkillLocked never reports
            // slot 0 as locked, so index - 1 is always at least 0 here; for example slot 2 reads
            // CONFIG_SKILL_UNLOCK_LEVEL[1].
            if (lockSkill)
            {
                skillIcon = GlobalStringData.LOCK_SKILL_MAIN;
                extraInfo = string.Format(GlobalStringData.SKILL_UNLOCK_INFO, GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL[index - 1]);
            }
            else if (inst == null)
            {
                skillIcon = GlobalStringData.EMPTY_SKILL_MAIN;
            }
            else
            {
                // Only a filled, unlocked slot shows its own icon and passes its remaining and
                // maximum cooldown; the remaining cooldown is truncated to an int.
                showIcon = true;
                
                skillIcon = inst.skillTemplate.Icon;
                initValue = (int)inst.remainCD;
                maxValue = inst.maxCD;
            }
            
            // The same cooldown pair goes to both the cooldown text and the mask, keeping them in
            // step.
            mFunctionDialog.SetSkillInfo(index, showIcon, skillIcon, lockSkill, extraInfo);
            mFunctionDialog.SetSkillCD(index, initValue, maxValue);
            mFunctionDialog.SetSkillCDMask(index, initValue, maxValue);
        }

        private bool IsSkillLocked(int skillIndex)
        {
            // The normal attack slot is never locked. Other slots map to config skill index
            // skillIndex - 1, so slot 1 checks config skill 0.
            if (skillIndex == 0)
                return false;
            
            return !WorldSingleton<ShortCutManager>.Instance().IsUnLockConfigSkill(skillIndex - 1);
        }

        // 技能响应              

        public void UseSpecialSkill()
        {
            // Active index 3 is the same slot GetSkillInstByIndex reads for SKILL_SPECIAL (4 - 1).
            int skillIndex = 3;
            SkillInstEx activeSkillInst = WorldSingleton<SkillInstManager>.Instance().GetActiveAttackByIndex(skillIndex);
            if (activeSkillInst == null)
                return;

            UseSkillHelper(activeSkillInst);
        }


        /// <summary>
        /// skillIndex is an active-attack index starting at 0, not a D-pad slot number; a missing
        /// skill at that index does nothing.
        /// </summary>
        public void UseActiveSkill(int skillIndex)
        {            
            SkillInstEx activeSkillInst = WorldSingleton<SkillInstManager>.Instance().GetActiveAttackByIndex(skillIndex);
            if (activeSkillInst == null)
                return;

            UseSkillHelper(activeSkillInst);
        }

        // 使用当前天兵技能
        public void UseGodWeaponSkill()
        {
            // Uses whichever weapon skill GodWeaponLogic reports as current; if there is none,
            // nothing is cast.
            SkillInstEx godWeaponSkill = GodWeaponLogic.Instance().GetCurrentWeaponSkill();
            if (godWeaponSkill == null)
                return;

            UseSkillHelper(godWeaponSkill);
        }

        // 天兵技能按钮是否可见
        public void SetGodWeaponSkillVisible(bool bShow)
        {
            if (null != mFunctionDialog)
            {
                mFunctionDialog.SetGodWeaponSkillVisible(bShow);
            }
        }

        // 切换按钮是否可见
        public void SetSwitchGodWeaponVisible(bool bShow)
        {
            if (null != mFunctionDialog)
            {
                mFunctionDialog.SetSwitchGodWeaponVisible(bShow);
            }
        }

        // 天兵列表是否可见
        public void SetGodWeaponListVisible(bool bShow)
        {
            if (null != mFunctionDialog)
            {
                mFunctionDialog.SetGodWeaponListVisible(bShow);
            }
        }

        // 切换天兵
        public void OnClickSwitchGodWeapon()
        {
            // The weapon list toggles. A click while it is visible only hides it; a click while it
            // is hidden shows it and rebuilds its items.
            if (null != mFunctionDialog)
            {
                // 当前是否显示为可见的
                bool bVisible = mFunctionDialog.GetGodWeaponListVisible();
                // 天兵列表
                mFunctionDialog.SetGodWeaponListVisible(!bVisible);

                // 原来为可见的, 我们需要设置为不可见
                if (bVisible) return;

                // 只有一个天兵激活时, 不可切换
                if (WorldSingleton<GodWeaponManager>.Instance().GetActivateGodWeaponCount() <= 1)
                {
                    // With one or no activated weapons, a system message is shown instead of
                    // rebuilding the list.
                    SystemInfoManager.Instance().ShowSystemInfo(13317);
                    return;
                }

                // 移除原来的Item
                mFunctionDialog.RemoveAllItem();
                int index = 0;
                Dictionary<UInt16, GodWeaponInst> godWeaponDic = WorldSingleton<GodWeaponManager>.Instance().GetAllGodWeapon();

                foreach (KeyValuePair<UInt16, GodWeaponInst> kvp in godWeaponDic)
                {
                    GodWeaponInst weaponInst = kvp.Value;
                    // A weapon is listed only if its instance exists, it is activated, its
                    // template exists and the template's job matches the player's job.
                    if( weaponInst == null) continue;

                    // 当天兵未被激活时
                    if (!weaponInst.isActivate) continue;
                    GodWeaponTemplate tempalate = GodWeaponTemplateData.Instance().GetGodWeaponTemplate(weaponInst.id, false);
                    if( tempalate == null) continue;

                    if (tempalate.Job != MainPlayer.Instance().GetJob()) continue;
                    // Item data comes from a shared pool instead of a fresh allocation.
                    GodWeaponListItemData itemData = Engine.Pool.SimplePool<GodWeaponListItemData>.FromPool();
                    if (tempalate == null) continue;
                    itemData.godWeaponID = weaponInst.id;
                    itemData.itemName = tempalate.Name;
                    itemData.icon = tempalate.Picture;
                    // purpose 1 marks the entry as a switch action, as the inline comment says.
                    itemData.purpose = 1;           // 切换
                    mFunctionDialog.AddAllItem(itemData);
                    ++index;
                }
            }
        }

        /// <summary>
        /// Sets the icon from the skill template named by the weapon template's SkillID. Missing
        /// dialog, weapon template or skill template each leave the icon unchanged.
        /// </summary>
        public void SetGodWeaponSkillIcon(UInt16 godWeaponID)
        {
            if (null == mFunctionDialog)
                return;

            var godWeaponTemplate = GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeaponID, true);
            if (godWeaponTemplate != null)
            {
                var skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(godWeaponTemplate.SkillID, true);
                if (skillTemplate == null)
                    return;

                mFunctionDialog.SetGodWeaponSkillIcon(skillTemplate.Icon);
            }
        }

        public void ShowGodWeaponSkillAndSwitch(UInt16 godWeaponID)
        {
            // 天兵技能和切换按钮是否显示的标志，若功能配置中已配了天兵，则bShow为true，否则为false
            bool bShow = false;
            // Id 0 means no weapon is configured; both buttons are then hidden, and the icon is
            // set only for a non-zero id.
            if (godWeaponID != 0)
            {
                bShow = true;
                SetGodWeaponSkillIcon(godWeaponID);
            }

            SetGodWeaponSkillVisible(bShow);
            SetSwitchGodWeaponVisible(bShow);
        }

        public void UpdateGodWeaponSkillInfo()
        {
            // The actual skill id is the template's base SkillID plus the weapon's star level.
            // Example: base 5000 at star 3 gives skill 5003. A missing weapon instance or template
            // ends the update quietly.
            UInt16 id = WorldSingleton<GodWeaponManager>.Instance().GetEnableGodWeapon();
            GodWeaponInst weapon = WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponByID(id);
            GodWeaponTemplate template = GodWeaponTemplateData.Instance().GetGodWeaponTemplate(id, false);
            if (weapon == null || template == null)
                return;

            UInt16 skillID = (UInt16)(template.SkillID + weapon.starLevel);

            SkillInstEx skill = null;
            skill = WorldSingleton<global::World.SkillInstManager>.Instance().GetSkillInst(skillID, true);
            // A missing skill instance is logged as an error and the cooldown display keeps its
            // previous value.
            if (skill == null)
            {
                Module.Log.Error("Can't get skill inst");
                return;
            }

            if (null != mFunctionDialog)
            {
                // The remaining cooldown is truncated to an int before it reaches the god-weapon
                // cooldown display.
                mFunctionDialog.SetGodWeaponSkillCD((int)skill.remainCD, skill.maxCD);
            }
        }

        /// <summary>
        /// 判断skill是不是天兵技能
        /// true - 是天兵的技能
        /// false - 不是天兵的技能
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsGodWeaponSkill(UInt16 id)
        {
            // Scans every known weapon, activated or not; an id counts when it lies in a weapon's
            // inclusive range from SkillID to SkillID plus the maximum star level.
            UInt16 enableGodWeaponID = WorldSingleton<GodWeaponManager>.Instance().GetEnableGodWeapon();
            Dictionary<UInt16, GodWeaponInst> godWeaponDic = WorldSingleton<GodWeaponManager>.Instance().GetAllGodWeapon();

			foreach (KeyValuePair<UInt16, GodWeaponInst> kvp in godWeaponDic)
            {
                GodWeaponInst weaponInst = kvp.Value;
                if (weaponInst == null) continue;

                GodWeaponTemplate tempalate = GodWeaponTemplateData.Instance().GetGodWeaponTemplate(weaponInst.id, false);
                if (tempalate == null) continue;

                // Example: SkillID 5000 and a maximum star level of 5 cover ids 5000 through 5005,
                // matching the base-plus-star ids built in UpdateGodWeaponSkillInfo.
                if (id >= tempalate.SkillID && id <= tempalate.SkillID + GlobalValueData.GOD_WEAPN_STAR_MAX_LEVEL) return true;
            }
         
            return false;
        }

        private void UseSkillHelper(SkillInstEx inst)
        {
            // A skill instance without a template is logged and ignored, because the template
            // supplies the skill id to cast.
            if (inst.skillTemplate == null)
            {
                Module.Log.Error("MainUILogic.UseSkillHelper can't find SkillInstEx.skillTemplate");
                return;
            }
            
            UInt16 skillId = inst.skillTemplate.SkillTemplateID;
            // Casts at the current AoI target, then pauses the auto-battle helper so the manual
            // action is not immediately overridden.
            UInt64 target = AoILogic.Instance().GetTarget();              
            SkillLogic.Instance().UseSkill(skillId, target, true, false, true, true);
            AuxBotLogic.Instance().Pause();        
        }

        public void ShowSkillName(string skillName)
        {
            if (null != mFunctionDialog)
            {
                mFunctionDialog.ShowSkillName(skillName);
            }
        }

        public void UseNormalAttack()
        {
            UInt64 target = AoILogic.Instance().GetTarget();
            // Same target lookup and auto-battle pause as UseSkillHelper, with normal-attack flags
            // in place of a skill id.
            SkillLogic.Instance().UseNormalAttack(target, true, false, true, true);  
            AuxBotLogic.Instance().Pause();   
        }

        // 武魂替换按钮
        public void OnClickMartialSwitchButton()
        {
            // Clicks during the switch cooldown are ignored.
            if (WorldSingleton<ShortCutManager>.Instance().IsInMartialSwitchCD())
                return;

            bool bMainSkill = WorldSingleton<ShortCutManager>.Instance().IsConfigMainSkill();
            // Flips the configured type: while the main skill is configured the new value is 1,
            // otherwise 0.
            UInt64 newTypeID = bMainSkill ? (UInt64)1 : (UInt64)0;

            // The slot data comes from a pool and is filled with slot index 11 and slot type 2
            // before being handed to ShortCutLogic.
            SlotInfoData slot = SlotInfoData.FromPool();            // 这个需求修改槽位数据的类型
            slot.slot_idx = 11;
            slot.slot_type = 2;                                     // 按键槽
            slot.obj_id = newTypeID;                                  // 替换为0:武魂技能 or 1:法宝技能

            ShortCutLogic.Instance().UpdateSlotInfo(slot);
        }


        // 技能切换响应接口
        // skillIndex - 0 for left, 1 for right
        public UIAtlas GetActiveSkillAtlas(int skillIndex)
        {
            if (mFunctionDialog == null)
                return null;

            // Callers count active skills from 0 for left and 1 for right; adding one turns them
            // into dialog slots 1 and 2, which are SKILL_ACTIVE0 and SKILL_ACTIVE1.
            skillIndex = skillIndex + 1;
            return mFunctionDialog.GetSkillAtlas(skillIndex);
        }

        public GameObject GetActiveSkillObject(int skillIndex)
        {
            if (mFunctionDialog == null)
                return null;

            // Same 0-based to 1-based shift as GetActiveSkillAtlas.
            skillIndex = skillIndex + 1;
            return mFunctionDialog.GetSkillObject(skillIndex);
        }

        public UInt16 GetActiveSkillID(int skillIndex)
        {
            // Unlike the atlas and object getters, this passes skillIndex to ShortCutManager
            // without the +1 shift.
            UInt16 skillID = WorldSingleton<ShortCutManager>.Instance().GetConfigSkillID(skillIndex, true);
            return skillID;
        }

        #region 目标操作

        public void UpdateTargetPKStatus()
        {
        }

        public void UpdateTargetPKModel()
        {
            Module.Log.Info("MainUILogic.UpdateTargetPKModel not implement");
        }

        /// <summary>
        /// 打断目标咏唱条
        /// </summary>
        public void InterruptTargetChantBar()
        {
            // Both chant-bar helpers do nothing while the target dialog has not been created.
            if (mTargetInfoDialog != null)
            {
                mTargetInfoDialog.Interrupt(GlobalStringData.SKILL_INTERRUPT);
            }
        }

        /// <summary>
        /// 隐藏目标咏唱条
        /// </summary>
        public void HideTargetChantBar()
        {
            if (mTargetInfoDialog != null)
            {
                mTargetInfoDialog.HideChantBar();
            }
        }
        
        public void UpdateTargetChantBar()
        {
            // A missing target hides the chant bar. A target that exists but is not a Unit returns
            // without changing the bar.
            AoILogic aoi = AoILogic.Instance();
            AoIObject target = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(aoi.GetTarget());
            
            if (target == null)
            {
                HideTargetChantBar();
                return;
            }

            Unit unit = target as Unit;
            if (unit == null)
                return;
            
            if (unit.IsChanting())
            {
                ChantInst chant = unit.GetChantInst();
                if (chant != null && mTargetInfoDialog != null)
                {
                    if (chant.showChantBar)
                    {
                        // Chant times are in milliseconds and are shown in seconds. Example:
                        // chantMaxTime 3000 and chantTime 1200 give a full time of 3.0 and a
                        // remaining time of 1.8.
                        float fullTime = chant.chantMaxTime / 1000.0f;
                        float leftTime = (chant.chantMaxTime - chant.chantTime) / 1000.0f;
                        mTargetInfoDialog.SetChantInfo(chant.chantName, chant.chantType, fullTime, leftTime);
                    }
                    else
                    {
                        // A chant can be flagged to hide its bar; the bar is then hidden even
                        // while the target is still chanting.
                        mTargetInfoDialog.HideChantBar();
                    }
                }
            }
            else
            {
                HideTargetChantBar();
            }
        }

        public void RefreshTargetType()
        {
            Module.Log.Info("MainUILogic.RefreshTargetType not implement");
        }
        
        #endregion

        #region 目标头像直接操作

        public void OpenTargetInfoDialog()
        {
            if (mTargetInfoDialog == null)
            {
                // First open loads MainUIPanel.dat; OnLoadTargetInfoDialog creates the dialog once
                // progress reaches 1.0.
                UIAssets.LoadUIPanel("MainUIPanel.dat", OnLoadTargetInfoDialog);
                return;
            }

            OpenTargetInfoDialogImpl();
        }

        void OnLoadTargetInfoDialog(float value)
        {
            if (value >= 1.0f)
            {
                OpenTargetInfoDialogImpl();
            }
        }

        void OpenTargetInfoDialogImpl()
        {
            if (mTargetInfoDialog == null)
            {
                mTargetInfoDialog = UIAssets.CreateDialog<TargetInfoDialog>("MainUIPanel.dat", "TargetInfoDialog");
                AddDialog(mTargetInfoDialog);
                // Handlers are subscribed only at creation. Opening refreshes all target data, and
                // closing also closes the damage-rank dialog.
                mTargetInfoDialog.openDialogHandle += OpenTargetInfoDialogHandle;
                mTargetInfoDialog.closeDialogHandle += OnCloseTargetInfoDialog;
            }

            mTargetInfoDialog.Show();
        }

        void OpenTargetInfoDialogHandle()
        {
            // A full refresh (isHpOnly false), then the chant bar, damage rank and buffs, in that
            // order, each reading the current AoI target.
            UpdateTargetInfo(false);
            UpdateTargetChantBar();
            UpdateTargetDamageRank();
            UpdateBuffList();
        }

        bool IsTargetInfoDialogShow()
        {
            return mTargetInfoDialog != null && mTargetInfoDialog.IsShow();
        }

        public void UpdateTargetDamageRank()
        {
            if (!IsTargetInfoDialogShow())
                return;

            // The rank area is shown or hidden first; the top name is filled only when ranking
            // applies and the target resolves to an NPC.
            bool bShowRank = AoILogic.Instance().IsTargetShowDamageRank();
            mTargetInfoDialog.ShowDamageRank(bShowRank);

            if (bShowRank)
            {
                NPC target = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject<NPC>(AoILogic.Instance().GetTarget());
                if (target != null)
                {
                    string roleName = TargetDamageRankLogic.FormatRankRoleName(target.GetTopDamageRoleName(), target.GetTopDamageIsTeam());
                    mTargetInfoDialog.SetTopRank(roleName);
                }
            }
        }

        void OnCloseTargetInfoDialog()
        {
            // Closing the target panel also closes the damage-rank dialog, so it does not stay
            // open without its target panel.
            TargetDamageRankLogic.Instance().CloseRankDialog();
        }

        public void HideTargetInfoDialog()
        {
            if (mTargetInfoDialog != null)
            {
                mTargetInfoDialog.Close();
            }
        }
        
        void UpdateBuffList() 
        {
            // A missing target leaves the buff list untouched. Otherwise the list is cleared and
            // rebuilt from the target's current buffs.
            Unit target = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject<Unit>(AoILogic.Instance().GetTarget());
            if (!target)
                return;

            if (null != mTargetInfoDialog)
            {
                mTargetInfoDialog.RemoveAllBuff();
            }

            List<BuffInstEx> buffList = target.GetAllBuffInst();
            for (int i = 0; i < buffList.Count; i++)
            {
                AddBuff(buffList[i]);
            }
        }

        public void AddBuff(BuffInstEx buff)
        {
            // Add, update and remove all go through BuffListHelper with the target dialog, so they
            // share its handling of a dialog that does not exist yet.
            BuffListHelper.AddBuff(mTargetInfoDialog, buff, false);
        }

        public void UpdateBuff(BuffInstEx buff)
        {
            BuffListHelper.UpdateBuff(mTargetInfoDialog, buff);
        }

        public void RemoveBuff(BuffInstEx inst)
        {
            BuffListHelper.RemoveBuff(mTargetInfoDialog, inst);
        }

        /// <summary>
        /// 客户端触发打开目标面板，云系统触发调用
        /// </summary>
        public void OnTriggerTargetInfoDialog()
        {
            // Only a costar target that is a Player opens the right-click menu for that player's
            // role id; target id 0, a missing object or any other target does nothing.
            UInt64 targetId = AoILogic.Instance().GetTarget();
            if (targetId == 0)
                return;
            
            AoIObject targetAoIObj = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(targetId);
            if (targetAoIObj == null)
                return;
            
            if (targetAoIObj.IsCostar())
            {
                Player target = targetAoIObj as Player;
                if (target != null)
                {
                    RightMenuLogic.Instance().OpenRightMenu(2, target.GetRoleID());               
                }
            }
        }

        /// <summary>
        /// 可以根据isHpOnly参数来决定，只有hp变化，还是刷新整个Dialog
        /// </summary>
        /// <param name="isHpOnly"></param>
        public void UpdateTargetInfo(bool isHpOnly)
        {
            // Any refresh needs a showing dialog. A missing target, or one that is not a Unit,
            // closes the dialog instead of leaving stale data in it.
            if (mTargetInfoDialog == null || !mTargetInfoDialog.IsShow())
                return;
            
            AoILogic aoi = AoILogic.Instance();
            AoIObject target = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(aoi.GetTarget());
            if (target == null)
            {
                HideTargetInfoDialog();
                return;
            }

            Unit unit = target as Unit;
            if (unit == null)
            {
                HideTargetInfoDialog();
                return;
            }
            
            // 等级
            string valueText = string.Empty;
            
            bool isNoCombatNPC = false;
            // Non-combat NPCs get blank level and value texts and full bars, in place of real
            // numbers.
            if (unit.IsNPC())
            {
                NPC npc = target as NPC;
                if (npc.IsNoCombatNPC())
                {
                    isNoCombatNPC = true;
                    mTargetInfoDialog.SetLevel(string.Empty);
                    mTargetInfoDialog.SetHPBar(1, isHpOnly);
                    mTargetInfoDialog.SetHPValue(string.Empty);
                    mTargetInfoDialog.SetPowerBar(1, isHpOnly);
                    mTargetInfoDialog.SetPowerValue(string.Empty);
                }
            }

            if (!isNoCombatNPC)
            {
                mTargetInfoDialog.SetLevel(unit.GetLevel().ToString());

                // HPMP, 同自己面板的显示
                valueText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, unit.GetCurHP(), unit.GetMaxHP());
                mTargetInfoDialog.SetHPValue(valueText);
                
                float percent = unit.GetCurHP() / (float)unit.GetMaxHP();
                mTargetInfoDialog.SetHPBar(percent, isHpOnly);

                valueText = string.Format(GlobalStringData.TWO_VALUE_FORMAT, unit.GetCurPower(), unit.GetMaxPower());
                mTargetInfoDialog.SetPowerValue(valueText);
                
                percent = unit.GetCurPower() / (float)unit.GetMaxPower();
                mTargetInfoDialog.SetPowerBar(percent, isHpOnly);
            }

            // 目标类型
            string targetTypeName = string.Empty;
            // The name comes from the NPC template for NPCs and from the player's own name for
            // players; any other unit type gets an empty name.
            if (unit.IsNPC())
            {
                NPC npc = target as NPC;
                if (npc != null)
                {
                    NPCTemplate npcTemplate = npc.GetNPCTemplate();
                    if (npcTemplate != null)
                        targetTypeName = npcTemplate.Name;
                }
            }
            else if (unit.IsPlayer())
            {
                Player player = target as Player;
                if (player != null)
                    targetTypeName = player.GetName();
            }
            
            mTargetInfoDialog.SetTargetName(targetTypeName);
            
            // 战利品归属
            RefreshTargetBelong();
        }

        public void RefreshTargetBelong()
        {
            // Target 0 returns quietly; a non-zero target that cannot be found is logged as an
            // error before returning.
            UInt64 targetId = AoILogic.Instance().GetTarget();
            if (targetId == 0)
                return;
            
            AoIObject targetAoIObj = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(targetId);
            if (targetAoIObj == null)
            {
                Module.Log.Error("MainUILogic.RefreshUITargetLootBelong target Not existed:" + targetId);
                return;
            }

            // Belong type 0 covers non-NPC targets and NPCs without loot ownership. An NPC with
            // ownership gives 1 when the player holds it and 2 when someone else does.
            UInt16 lootBelongType = 0;
            if (targetAoIObj.IsNPC())
            {
                NPC target = targetAoIObj as NPC;
                if (target == null)
                    return;

                if (target.GetNPCHasLootBelong())
                {
                    if (target.GetPlayerHasLootBelong())
                    {
                        lootBelongType = 1;
                    }
                    else
                    {
                        lootBelongType = 2;
                    }
                }
            }

            // The type is worked out before the dialog check, so a missing dialog only skips the
            // display step.
            if (mTargetInfoDialog == null)
                return;
            
            // Types 0 and 2 share the neutral circle and differ in the status text; only type 1
            // uses the highlighted circle.
            switch (lootBelongType)
            {
                case 0:
                    mTargetInfoDialog.SetBelongCircle(GlobalStringData.LOOT_BELONG_NONE);
                    mTargetInfoDialog.SetBelongStatus(string.Empty);                    
                    break;
                case 1:
                    mTargetInfoDialog.SetBelongCircle(GlobalStringData.LOOT_BELONG_BG_ME);
                    mTargetInfoDialog.SetBelongStatus(GlobalStringData.LOOT_BELONG_ME);                    
                    break;
                case 2:
                    mTargetInfoDialog.SetBelongCircle(GlobalStringData.LOOT_BELONG_NONE);
                    mTargetInfoDialog.SetBelongStatus(GlobalStringData.LOOT_BELONG_OTHER);                    
                    break;
                default: break;
            }
        }

        #endregion

        #region 技能吟唱

        /// <summary>
        /// 打开技能吟唱窗口
        /// </summary>
        public void OpenSkillChantDialog()
        {
            // Opened by default from OnMainUIPanelLoaded; a later call with the dialog already
            // created only shows it again.
            if (mSkillChantDialog == null)
            {
                UIAssets.LoadUIPanel("MainUIPanel.dat", OnLoadSkillChantDialog);
            }
            else
            {
                OpenSkillChantDialogImpl();
            }
        }


        void OnLoadSkillChantDialog(float value)
        {
            if (value >= 1.0f)
            {
                OpenSkillChantDialogImpl();
            }
        }

        void OpenSkillChantDialogImpl()
        {
            if (mSkillChantDialog == null)
            {
                // A null result from CreateDialog returns here, leaving the reference null so a
                // later call tries again.
                mSkillChantDialog = UIAssets.CreateDialog<SkillChantDialog>("MainUIPanel.dat", "SkillChantDialog");

                if (mSkillChantDialog == null)
                    return;
                
                AddDialog(mSkillChantDialog);
            }
            
            mSkillChantDialog.Show();
        }

        /// <summary>
        /// 设置吟唱
        /// </summary>

        public void SetChantInfo(string chantName, int chantType, float chantFullTime, float chantLeftTime)
        {
            // Setting chant info shows the dialog first if it was hidden, so callers do not need
            // to open it themselves.
            if (mSkillChantDialog != null)
            {
                if (!mSkillChantDialog.IsShow())
                {
                    mSkillChantDialog.Show();
                }
                mSkillChantDialog.SetChantInfo(chantName, chantType, chantFullTime, chantLeftTime);
            }
        }

        /// <summary>
        /// 打断自己的咏唱
        /// </summary>
        public void InterruptChant(string interruptText)
        {
            if (mSkillChantDialog != null)
            {
                // Does nothing until the chant dialog has been created.
                mSkillChantDialog.Interrupt(interruptText);
            }
        }

        #endregion

        #region 各种界面

        /// <summary>
        /// 统一界面打开接口，在点击图标和服务器控制型界面需要调用
        /// 配置，监控和服务器控制模块中需要调用
        /// </summary>
        private void InitDialogOpenCloseCallback()
        {
            // 注册打开窗口回调（统一接口用于监控回调，云控和前端主动打开）
            // step.1
            openDialogMap.Add(DIALOG_BAG, BagLogic.Instance().OpenBagDialog);
            // Callbacks are bound to other logic instances as method-group delegates while this
            // singleton is being built. Several keys can share one method, for example the four
            // item-remake keys on the close side and DIALOG_WING_STRENGTHEN and
            // DIALOG_WING_LEVELUP on the open side.
            openDialogMap.Add(DIALOG_FACTION, FactionLogic.Instance().OnTriggerOpenFaction);
            openDialogMap.Add(DIALOG_ITEM_STRENGTHEN, ItemRemakeLogic.Instance().OpenItemStrengthenDialog);
            openDialogMap.Add(DIALOG_ITEM_LEVELUP, ItemRemakeLogic.Instance().OpenItemLevelUpDialog);
            openDialogMap.Add(DIALOG_GEM_MOUNT, ItemRemakeLogic.Instance().OpenItemGemMountDialog);
            openDialogMap.Add(DIALOG_ATTACHSTAR, ItemRemakeLogic.Instance().OpenAttachStarDialog);
            openDialogMap.Add(DIALOG_SPELL, SpellLogic.Instance().OpenSpellDialog);
            openDialogMap.Add(DIALOG_REINCARNATE, RoleReincarnateLogic.Instance().OpenReincarnateDialog);
            openDialogMap.Add(DIALOG_SECRETLAND, ActivityLogic.Instance().OpenSecretlandDialog);
            openDialogMap.Add(DIALOG_CHALLENGE, ActivityLogic.Instance().OpenChallengeDialog);
            openDialogMap.Add(DIALOG_ACTIVITY, ActivityLogic.Instance().OpenActivityPage);
            openDialogMap.Add(DIALOG_DARMA_GAMELEVEL, GameLevelLogic.Instance().OpenDramaGameLevelDialog);
            openDialogMap.Add(DIALOG_TEAM_GAMELEVEL, GameLevelLogic.Instance().OpenTeamGameLevelDialog);
            openDialogMap.Add(DIALOG_ANCIENT_GAMELEVEL, GameLevelLogic.Instance().OpenAncientGameLevelDialog);
            openDialogMap.Add(DIALOG_EXCHANGE, ExchangeLogic.Instance().OpenExchangeDialog);
            openDialogMap.Add(DIALOG_TREASURE_HUNT, TreasureHuntLogic.Instance().OpenTreasureHuntDialog);
            openDialogMap.Add(DIALOG_DAILY_QUEST, QuestLogic.Instance().OpenQuestDialog);
            openDialogMap.Add(DIALOG_FACTION_QUEST, FactionLogic.Instance().OpenFactionQuestPage);
            openDialogMap.Add(DIALOG_LADDER, LadderLogic.Instance().OpenLadderDailog);
            openDialogMap.Add(DIALOG_FATE, FateLogic.Instance().OpenFateDialog);
            openDialogMap.Add(DIALOG_GUILD_PRAY, GuildLogic.Instance().OpenGuildPrayDialog);
            openDialogMap.Add(DIALOG_MALL, MallLogic.Instance().OpenMallDialog);
            openDialogMap.Add(DIALOG_SIGNIN, WelfareLogic.Instance().OpenWelfareDialog);
            openDialogMap.Add(DIALOG_PET_EGG, PetRemakeLogic.Instance().OpenPetEggDialog);
            openDialogMap.Add(DIALOG_PET_REINCARNATE, PetRemakeLogic.Instance().OpenPetReincarnateDialog);
            openDialogMap.Add(DIALOG_PET_STAR, PetRemakeLogic.Instance().OpenPetStarDialog);
            openDialogMap.Add(DIALOG_PET_SKILL, PetRemakeLogic.Instance().OpenPetSkillDialog);
            openDialogMap.Add(DIALOG_PET_PAY_TUTORIAL, PetPayTutorialLogic.Instance().OpenPetPayTutorialDialog);
            openDialogMap.Add(DIALOG_WING_STRENGTHEN, WingRemakeLogic.Instance().OpenWingStrengthenDialog);
            openDialogMap.Add(DIALOG_WING_STONE_STRENGTHEN, WingRemakeLogic.Instance().OpenWingStoneStrengthenDialog);
            openDialogMap.Add(DIALOG_WING_SOUL, WingRemakeLogic.Instance().OpenWingSoulDialog);
            openDialogMap.Add(DIALOG_WING_GHOST, WingRemakeLogic.Instance().OpenWingGhostDialog);
            openDialogMap.Add(DIALOG_GET_EXP, RoleDataLogic.Instance().OpenGetExpDialog);
            openDialogMap.Add(DIALOG_AUXBOT_TUTORIAL, AuxBotTutorialLogic.Instance().OpenAuxBotTutorialDialog);
            openDialogMap.Add(DIALOG_JOB, JobLogic.Instance().OpenJobDialog);
            openDialogMap.Add(DIALOG_MATERIAL_GAMELEVEL, GameLevelLogic.Instance().OpenMaterialGameLevelDialog);
            openDialogMap.Add(DIALOG_GUILD_DOMAIN, GuildDomainLogic.Instance().OpenGuildDomainMapDialog);
            openDialogMap.Add(DIALOG_GUILD_ACTIVITY, GuildLogic.Instance().OpenGuildActivityDialog);
            openDialogMap.Add(DIALOG_FACTION_SHOP, ShopLogic.Instance().OpenFactionShop);
            openDialogMap.Add(DIALOG_LADDER_SHOP, ShopLogic.Instance().OpenLadderShop);
            openDialogMap.Add(DIALOG_GUILD_SHOP, GuildLogic.Instance().OpenGuildShop);
            openDialogMap.Add(DIALOG_ACCURATE_PUSH, AccuratePushLogic.Instance().OpenAccuratePushDialog);
            openDialogMap.Add(DIALOG_BILLBOARD, BillboardLogic.Instance().OpenBillboardDialog2);
            openDialogMap.Add(DIALOG_WEB_ACTIVITY, WebActivityLogic.Instance().OpenWebActivityDialog);
            openDialogMap.Add(DIALOG_ITEM_COMPOSE, ItemComposeLogic.Instance().OpenItemComposeDialog);
            openDialogMap.Add(DIALOG_PULSE, PulseLogic.Instance().OpenPulseDialog);
            openDialogMap.Add(DIALOG_JOB_SKILL, SpellLogic.Instance().OpenJobSkillDialog);
            openDialogMap.Add(DIALOG_CREATE_SKILL, SpellLogic.Instance().OpenCreateSkillDialog);
            openDialogMap.Add(DIALOG_ITEM_IMPROVE, ItemRemakeLogic.Instance().OpenItemImproveDialog);
            openDialogMap.Add(DIALOG_ANCIENT, ActivityGameLevelLogic.Instance().OpenAncientGameLevel);
            openDialogMap.Add(DIALOG_COUPLE_APPLY, CoupleLogic.Instance().OpenApplyDialog);
            openDialogMap.Add(DIALOG_BROTHERHOOD_APPLY, BrotherhoodLogic.Instance().OpenApplyDialog);
            openDialogMap.Add(DIALOG_COMPOSE_GEM, ItemRemakeLogic.Instance().OpenGemComposeDialog);
            openDialogMap.Add(DIALOG_WING_LEVELUP, WingRemakeLogic.Instance().OpenWingStrengthenDialog);
            openDialogMap.Add(DIALOG_BOSS, BossLogic.Instance().OpenWorldBossDialog);
            openDialogMap.Add(DIALOG_YESTERDAY_GIFT, ActivityLogic.Instance().OpenYesterdayGift);
            openDialogMap.Add(DIALOG_FIRST_PAY, FirstPayLogic.Instance().OpenFirstPayDialog);
            openDialogMap.Add(DIALOG_FACTION_SHOP2, MultiShopLogic.Instance().OpenFactionShop);

            // Close entries cover fewer keys than open entries; keys such as DIALOG_FACTION or
            // DIALOG_GUILD_PRAY have no close callback, so CloseDialog logs an error for them.
            closeDialogMap.Add(DIALOG_BAG, BagLogic.Instance().CloseBagDialog);
            closeDialogMap.Add(DIALOG_ITEM_STRENGTHEN, ItemRemakeLogic.Instance().CloseItemRemakeDialog);
            closeDialogMap.Add(DIALOG_ITEM_LEVELUP, ItemRemakeLogic.Instance().CloseItemRemakeDialog);
            closeDialogMap.Add(DIALOG_GEM_MOUNT, ItemRemakeLogic.Instance().CloseItemRemakeDialog);
            closeDialogMap.Add(DIALOG_ATTACHSTAR, ItemRemakeLogic.Instance().CloseItemRemakeDialog);
            closeDialogMap.Add(DIALOG_SPELL, SpellLogic.Instance().CloseSpellDialog);
            closeDialogMap.Add(DIALOG_REINCARNATE, RoleReincarnateLogic.Instance().CloseReincarnateDialog);
            closeDialogMap.Add(DIALOG_SECRETLAND, ActivityLogic.Instance().CloseActivityEntranceDialog);
            closeDialogMap.Add(DIALOG_CHALLENGE, ActivityLogic.Instance().CloseActivityEntranceDialog);
            closeDialogMap.Add(DIALOG_ACTIVITY, ActivityLogic.Instance().CloseActivityDialog);
            closeDialogMap.Add(DIALOG_DARMA_GAMELEVEL, GameLevelLogic.Instance().CloseGameLevelDialog);
            closeDialogMap.Add(DIALOG_TEAM_GAMELEVEL, GameLevelLogic.Instance().CloseGameLevelDialog);
            closeDialogMap.Add(DIALOG_ANCIENT_GAMELEVEL, GameLevelLogic.Instance().CloseGameLevelDialog);
            closeDialogMap.Add(DIALOG_EXCHANGE, ExchangeLogic.Instance().CloseExchangeDialog);
            closeDialogMap.Add(DIALOG_TREASURE_HUNT, TreasureHuntLogic.Instance().CloseTreasureHuntDialog);
            closeDialogMap.Add(DIALOG_DAILY_QUEST, QuestLogic.Instance().CloseQuestDialog);
            closeDialogMap.Add(DIALOG_FACTION_QUEST, FactionLogic.Instance().CloseFactionDialog);
            closeDialogMap.Add(DIALOG_LADDER, LadderLogic.Instance().CloseLadderDialog);
            closeDialogMap.Add(DIALOG_FATE, FateLogic.Instance().CloseFateDialog);
            closeDialogMap.Add(DIALOG_MALL, MallLogic.Instance().CloseMallDialog);
            closeDialogMap.Add(DIALOG_SIGNIN, WelfareLogic.Instance().CloseWelfareDialog);
            closeDialogMap.Add(DIALOG_PET_EGG, PetRemakeLogic.Instance().ClosePetRemakeDialog);
            closeDialogMap.Add(DIALOG_PET_REINCARNATE, PetRemakeLogic.Instance().ClosePetRemakeDialog);
            closeDialogMap.Add(DIALOG_PET_STAR, PetRemakeLogic.Instance().ClosePetRemakeDialog);
            closeDialogMap.Add(DIALOG_PET_SKILL, PetRemakeLogic.Instance().ClosePetRemakeDialog);
            closeDialogMap.Add(DIALOG_PET_PAY_TUTORIAL, PetPayTutorialLogic.Instance().ClosePetPayTutorialDialog);
            closeDialogMap.Add(DIALOG_WING_STRENGTHEN, WingRemakeLogic.Instance().CloseWingRemakeDialog);
            closeDialogMap.Add(DIALOG_WING_STONE_STRENGTHEN, WingRemakeLogic.Instance().CloseWingRemakeDialog);
            closeDialogMap.Add(DIALOG_WING_SOUL, WingRemakeLogic.Instance().CloseWingRemakeDialog);
            closeDialogMap.Add(DIALOG_WING_GHOST, WingRemakeLogic.Instance().CloseWingRemakeDialog);
            closeDialogMap.Add(DIALOG_JOB, JobLogic.Instance().CloseJobDialog);
            closeDialogMap.Add(DIALOG_MATERIAL_GAMELEVEL, GameLevelLogic.Instance().CloseGameLevelDialog);
            closeDialogMap.Add(DIALOG_GUILD_DOMAIN,GuildDomainLogic.Instance().CloseGuildDomainMapDialog);
            closeDialogMap.Add(DIALOG_GUILD_ACTIVITY, GuildLogic.Instance().CloseGuildDialog);
            closeDialogMap.Add(DIALOG_FACTION_SHOP, ShopLogic.Instance().CloseShopDialog);
            closeDialogMap.Add(DIALOG_LADDER_SHOP, ShopLogic.Instance().CloseShopDialog);
            closeDialogMap.Add(DIALOG_GUILD_SHOP, ShopLogic.Instance().CloseShopDialog);
            closeDialogMap.Add(DIALOG_BILLBOARD, BillboardLogic.Instance().CloseBillboardDialog);
            closeDialogMap.Add(DIALOG_WEB_ACTIVITY, WebActivityLogic.Instance().CloseWebActivityDialog);
            closeDialogMap.Add(DIALOG_ITEM_COMPOSE, ItemComposeLogic.Instance().CloseItemComposeDialog);
            closeDialogMap.Add(DIALOG_PULSE, PulseLogic.Instance().ClosePulseDialog);
            closeDialogMap.Add(DIALOG_JOB_SKILL, SpellLogic.Instance().CloseSpellDialog);
            closeDialogMap.Add(DIALOG_CREATE_SKILL, SpellLogic.Instance().CloseSpellDialog);
            closeDialogMap.Add(DIALOG_ITEM_IMPROVE, ItemRemakeLogic.Instance().CloseItemRemakeDialog);
            closeDialogMap.Add(DIALOG_COUPLE_APPLY, CoupleLogic.Instance().CloseApplyDialog);
            
            // 没配表，额外加上
            openDialogMap.Add(DIALOG_DAILY_GAMELEVEL, GameLevelLogic.Instance().OpenDailyGameLevelDialog);
            
            // 情侣恋爱信息、兄弟情谊信息
            openDialogMap.Add(DIALOG_MALL_START, CoupleLogic.Instance().OpenProfileDialog);
            // The profile and detail dialogs use keys 100 and 101, which lie inside the range
            // IsMallDialog treats as mall screens.
            openDialogMap.Add(DIALOG_MALL_START + 1, BrotherhoodLogic.Instance().OpenDetailDialog);
        }

        void OnSSNotifyClientOpenUI(SS2C_Common.NotifyClientOpenUI ssNotifyClientOpenUI)
        {
            // Server-requested opens pass the UInt16 ui_id straight into OpenDialog through
            // OpenDialogForServer.
            OpenDialogForServer(ssNotifyClientOpenUI.ui_id);
        }

        public void OpenDialogForServer(UInt16 dialogKey)
        {
            // Calls OpenDialog with checkLimit false, so server requests still go through the UI
            // limit check.
            OpenDialog(dialogKey);
        }

        public static bool IsFunctionOpen(UInt16 dialogKey)
        {
            // Key 0 and keys without a limit template count as open; otherwise the template
            // decides.
            if (dialogKey == 0)
                return true;
            
            UILimitTemplate template = UILimitData.Instance().GetLimitTemplate(dialogKey);
            if (template == null)
                return true;

            return template.IsOpen();
        }

        /// <summary>
        /// 其他所有界面打开统一接口
        /// </summary>     
        public void OpenDialog(uint dialogKey, bool checkLimit = false)
        {
            // Checks run in a fixed order: the per-key precondition, then the function limit
            // unless checkLimit is true, then the callback lookup. A key that fails an earlier
            // check never reaches a later one.
            if (!CheckPreConditionFulfilled(dialogKey))
            {
                return;
            }

            // Passing checkLimit true skips the limit check entirely, so the screen can open even
            // while its function is still closed.
            if (!IsFunctionOpen((UInt16) dialogKey) && !checkLimit)
            {
                SystemInfoManager.Instance().ShowSystemInfo(DIALOG_WING_SOUL);
                return;
            }
            
            Callback openCallback = null;
            // An unknown key logs an error and opens nothing; TryGetValue leaves the callback null
            // when the key is missing.
            openDialogMap.TryGetValue(dialogKey, out openCallback);
            if (openCallback == null)
            {
                Module.Log.Error("MainUILogic.OpenDialog unknown dialog:" + dialogKey);
                return;
            }

            openCallback();
        }

        // 目前做了这个限制的只有宗门
        private bool CheckPreConditionFulfilled(uint dialogKey)
        {
            // Only DIALOG_GUILD_PRAY has a precondition. Without a guild, the guild join flow
            // opens in its place and the requested screen does not open.
            switch (dialogKey)
            {
                case DIALOG_GUILD_PRAY:
                    if (!GuildDataManager.Instance().HasGulid())
                    {
                        GuildJoinLogic.Instance().OnTriggerGuildButton();
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// 其他所有界面关闭接口
        /// </summary>
        public void CloseDialog(uint dialogKey)
        {
            // Keys with no close entry are logged and ignored, mirroring OpenDialog's handling of
            // unknown keys.
            Callback closeCallback = null;
            closeDialogMap.TryGetValue(dialogKey, out closeCallback);
            if (closeCallback == null)
            {
                Module.Log.Error("MainUILogic.CloseDialog unknown dialog:" + dialogKey);
                return;
            }
            
            closeCallback();
        }

        // 是否是商城类型的界面
        public bool IsMallDialog(int dialogId)
        {
            // The start is inclusive and the end exclusive: 100 and 199 count as mall screens, 200
            // does not.
            return dialogId >= DIALOG_MALL_START && dialogId < DIALOG_MALL_END;
        }

        #endregion

        #region 全局公告快讯(走马灯)

        public void OpenGallopDialog()
        {
            // Created synchronously from MainUITopPanel.dat, so this must run only after that
            // panel has loaded, as it does from OnMainUITopPanelLoaded.
            if (mGallopDialog == null)
            {
                mGallopDialog = UIAssets.CreateDialog<GallopDialog>("MainUITopPanel.dat", "GallopDialog");

                if (mGallopDialog == null)
                    return;
                
                AddDialog(mGallopDialog);
            }

            mGallopDialog.Show();
        }

        void CloseGallopDialog()
        {
            if (mGallopDialog != null)
            {
                mGallopDialog.Close();
            }
        }

        public void AddGallop(string text, int priority, int count)
        {
            // New marquee entries are dropped while a cut scene plays or before the dialog exists;
            // each entry comes from a pool.
            if (mGallopDialog != null && !CutSceneLogic.Instance().IsPlayingCutScene())
            {
                GallopInfo info = GallopInfo.FromPool();
                info.text = text;
                info.priority = priority;
                info.count = count;
                mGallopDialog.AddGallop(info);
            }
        }

        void OpenSystemNoticeDialog()
        {
            if (mSystemNoticeDialog == null)
            {
                // The top and bottom notices use the same dialog type and differ only in the panel
                // node name they are created from.
                mSystemNoticeDialog = UIAssets.CreateDialog<SystemNoticeDialog>("MainUITopPanel.dat", "SystemNoticeDialog");

                if (mSystemNoticeDialog == null)
                    return;
                
                AddDialog(mSystemNoticeDialog);
            }

            mSystemNoticeDialog.Show();
        }

        void CloseSystemNoticeDialog()
        {
            if (mSystemNoticeDialog != null)
            {
                mSystemNoticeDialog.Close();
            }
        }

        public void AddSystemNotice(string text)
        {
            // Text is appended to the dialog; nothing is recorded while the dialog does not exist.
            if (mSystemNoticeDialog != null)
            {
                mSystemNoticeDialog.AppendText(text);
            }
        }

        void OpenSystemNoticeDialog1()
        {
            if (mBottomSystemNoticeDialog == null)
            {
                mBottomSystemNoticeDialog = UIAssets.CreateDialog<SystemNoticeDialog>("MainUITopPanel.dat", "BottomSystemNoticeDialog");

                if (mBottomSystemNoticeDialog == null)
                    return;
                
                AddDialog(mBottomSystemNoticeDialog);
            }

            mBottomSystemNoticeDialog.Show();
        }

        void CloseSystemNoticeDialog1()
        {
            if (mBottomSystemNoticeDialog != null)
            {
                mBottomSystemNoticeDialog.Close();
            }
        }

        public void AddBottomSystemNotice(string lastContent)
        {
            if (mBottomSystemNoticeDialog != null)
            {
                mBottomSystemNoticeDialog.AppendText(lastContent);
            }
        }

        #endregion
        
        #region 上方战斗信息提示

        void OpenTopRandomCombatNoticeDialog()
        {
            if (mTopRandomCombatNoticeDialog == null)
            {
                // Same synchronous top-panel creation as the other notice dialogs.
                mTopRandomCombatNoticeDialog = UIAssets.CreateDialog<CombatNoticeDialog>("MainUITopPanel.dat", "TopRandomCombatNoticeDialog");
                AddDialog(mTopRandomCombatNoticeDialog);
            }

            mTopRandomCombatNoticeDialog.Show();
        }

        void CloseTopRandomCombatNoticeDialog()
        {
            if (mTopRandomCombatNoticeDialog != null)
            {
                mTopRandomCombatNoticeDialog.Close();
            }
        }

        // 播放动画前的准备接口
        public void PlayTextOnTopRandomCombatNotice(string content)
        {
            // Does nothing until the combat notice dialog has been created.
            if (mTopRandomCombatNoticeDialog != null)
            {
                mTopRandomCombatNoticeDialog.PlayText(content);
            }
        }

        #endregion
        
        #region 底边功能按钮

        //底边功能按钮，技能按钮
        void OpenBottomFunctionDialog()
        {
            if (mBottomFunctionDialog == null)
            {
                // Created synchronously from MainUIPanel.dat during OnMainUIPanelLoaded.
                mBottomFunctionDialog = UIAssets.CreateDialog<BottomFunctionDialog>("MainUIPanel.dat", "BottomFunctionDialog");
                AddDialog(mBottomFunctionDialog);
            } 
            
            mBottomFunctionDialog.Show();
        }
        #endregion
        
        #region 电影模式开启下隐藏的UI
        // 隐藏的界面包括 走马灯，系统跑马灯（底层和顶层），随机战斗跑马灯
        public void CloseSystemDialogByCutScene()
        {
            // Closes the marquee and all notice dialogs for cut scenes; the references are kept,
            // so they can be shown again afterwards.
            CloseGallopDialog();
            CloseSystemNoticeDialog();
            CloseSystemNoticeDialog1();
            CloseTopRandomCombatNoticeDialog();
        }

        public void OpenSystemDialogByCutScene()
        {
            // Reopening is skipped while the marquee was never created; the open calls use
            // CreateDialog on MainUITopPanel.dat directly and depend on that panel having loaded.
            if (mGallopDialog == null)
                return;

            OpenGallopDialog();
            OpenSystemNoticeDialog();
            OpenSystemNoticeDialog1();
            OpenTopRandomCombatNoticeDialog();
        }

        #endregion
    }
}
