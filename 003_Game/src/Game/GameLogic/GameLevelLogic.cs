/*
 * Coordinates the game-level dialog as a lazily created singleton. Seven page objects (drama,
 * team, ancient, VIP, material, couple, daily) are indexed by the PAGE_ constants and bound to the
 * dialog's page widgets once per dialog instance. Tab lock and red-point state live in arrays on
 * this object, so they survive while the dialog is closed and are pushed into the dialog when it
 * opens. A tab shows a red point only when its page asks for one and the tab is unlocked, and any
 * shown tab turns on the main-menu red point. The class also holds the boss avatar, records the
 * textures in use for SceneManager, and runs the leftover-material claim from server notification
 * to confirmed request.
 */
using System;
using System.Collections.Generic;
using Engine.Utility;
using Game.UI;
using PKit;
using TELNERIO.Common.GameLevelDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using UnityEngine;
using World;

namespace Game.GameLogic
{
    public class GameLevelLogic : LogicBase, Engine.UI.IUsingTextureListener, IRoleMatrialLeftListener
    {
        /// <summary>
        /// These constants index m_pageGameLevel, m_bTabUnlock and m_bShowRedPoint and are also the
        /// dialog's tab numbers. PAGE_COUNT sizes those arrays, so a new page needs a constant
        /// below it and an entry in the constructor.
        /// </summary>
        public const int PAGE_DRAMA = 0;
        public const int PAGE_TEAM = 1;
        public const int PAGE_ANCIENT = 2;
        public const int PAGE_VIP = 3;
        public const int PAGE_MATERIAL = 4;
        public const int PAGE_COUPLE = 5;
        public const int PAGE_DAILY = 6;
        public const int PAGE_COUNT = 7;        // 副本一共几个Tab页

        private static GameLevelLogic ms_instance = null;

        /// <summary>
        /// Main-menu red point. It is true while any entry of m_bShowRedPoint is true and is kept
        /// in sync by RefreshMainPageRedPoint.
        /// </summary>
        bool m_bShowRedPointFT = false;
        bool[] m_bShowRedPoint = new bool[PAGE_COUNT];

        int m_curPage = 0;
        /// <summary>
        /// Set once the page objects are bound to the current dialog's pages. It is reset on
        /// dispose, so a recreated dialog gets its pages bound again.
        /// </summary>
        bool m_bBeenCreateTab = false;
        /// <summary>
        /// Records whether ShowAvatar has run since the last HideAvatar. Screen-size changes
        /// reposition the model only while it is set.
        /// </summary>
        bool m_bBeenCreateAvatar = false;
        Game.UI.GameLevelDialog m_GameLevelDialog;
        GameLevelCore[] m_pageGameLevel = new GameLevelCore[PAGE_COUNT];
        GameLevel_Drama m_dramaGameLevel = null;
        GameLevel_Team m_teamGameLevel = null;
        GameLevel_Ancient m_ancientGameLevel = null;
        GameLevel_VIP m_vipGameLevel = null;
        GameLevel_Material m_materialGameLevel = null;
        GameLevel_Couple m_coupleGameLevel = null;
        GameLevel_Daily m_dailyGameLevel = null;
        GameLevelCore m_curGameLevel;
        bool[] m_bTabUnlock = new bool[PAGE_COUNT];   // true Tab解锁  false Tab锁定
        /// <summary>
        /// The last UI object the avatar was placed over, kept so OnScreenSizeChange can place it
        /// again. Passing a null object clears it.
        /// </summary>
        UnityEngine.GameObject m_containerUI;
        HashSet<string> m_usingTexture = new HashSet<string>();
        AvatarShow m_AvatarShow = new AvatarShow();     // boss show
        /// <summary>
        /// Material ID and currency choice of the pending claim. They are stored before the
        /// confirmation message so SendGetMaterialRequest can read them when it runs as the
        /// callback.
        /// </summary>
        ushort m_getMaterialId = 0;
        bool m_getIsCostMoney = false;

        /// <summary>
        /// Registers for leftover-material notifications and as a texture listener at construction,
        /// so both are in place as soon as Instance is first called. All tabs start unlocked with
        /// no red point.
        /// </summary>
        public GameLevelLogic()
        {
            MessageCenter.Instance().Register<NotifyRoleMaterialLeft>(RecvRoleMaterialLeftData);

            m_pageGameLevel[PAGE_DRAMA] = m_dramaGameLevel = new GameLevel_Drama();
            m_pageGameLevel[PAGE_TEAM] = m_teamGameLevel = new GameLevel_Team();
            m_pageGameLevel[PAGE_ANCIENT] = m_ancientGameLevel = new GameLevel_Ancient();
            m_pageGameLevel[PAGE_VIP] = m_vipGameLevel = new GameLevel_VIP();
            m_pageGameLevel[PAGE_MATERIAL] = m_materialGameLevel = new GameLevel_Material();
            m_pageGameLevel[PAGE_COUPLE] = m_coupleGameLevel = new GameLevel_Couple();
            m_pageGameLevel[PAGE_DAILY] = m_dailyGameLevel = new GameLevel_Daily();

            for (int i=0; i<PAGE_COUNT; ++i)
            {
                m_bTabUnlock[i] = true;
                m_bShowRedPoint[i] = false;
            }

            WorldSingleton<SceneManager>.Instance().AppendUsingTexuterListener(this);
        }

        public static GameLevelLogic Instance()
        {
            if (ms_instance == null)
            {
                ms_instance = new GameLevelLogic();
            }
            return ms_instance;
        }

        /// <summary>
        /// Computes every tab's red point, possibly before any dialog exists. With no dialog the UI
        /// step is skipped, and only the cached flags and the main-menu flag change.
        /// </summary>
        public override void Init()
        {
            base.Init();

            UpdateAllRedPoint();

            WorldSingleton<GameLevelManager>.Instance().SetIRoleMatrialLeftListener(this);
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
        }

        /// <summary>
        /// The main-menu flag is reset through _SetShowRedPointFT, so the notice button is
        /// refreshed only if the flag was set. The tab flags are cleared directly, without touching
        /// the dialog.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            _SetShowRedPointFT(false);
            for (int i = 0; i < PAGE_COUNT; ++i)
            {
                m_bShowRedPoint[i] = false;
            }
            WorldSingleton<DramaGameLevelManager>.Instance().Clear();
            ClearUsingTexture();
            Data.GameLevelTemplateData.Instance().ResetData();
        }

        /// <summary>
        /// Re-evaluates the drama tab's red point. Then, only while the drama page is shown, it
        /// refreshes the level group that holds this instance's ID.
        /// </summary>
        public void OnDramaGameLevelAdd(DramaGameLevelInst inst)
        {
            UpdateTabRedPoint(GameLevelLogic.PAGE_DRAMA);

            if (_IsDialogShowDrama())
            {
                var modeGroup = Data.GameLevelTemplateData.Instance().GetDramaGameLevelModes(inst.id);
                if (modeGroup != null)
                {
                    m_dramaGameLevel.UpdateOneGameLevel(modeGroup, true);
                }
            }
        }

        public void OnDramaGameLevelUpdate(DramaGameLevelInst inst)
        {
            UpdateTabRedPoint(GameLevelLogic.PAGE_DRAMA);

            if (_IsDialogShowDrama())
            {
                var modeGroup = Data.GameLevelTemplateData.Instance().GetDramaGameLevelModes(inst.id);
                if (modeGroup != null)
                {
                    m_dramaGameLevel.UpdateOneGameLevel(modeGroup);
                }
            }
        }

        /// <summary>
        /// Unlike add and update, a count change refreshes the shown drama entry without
        /// re-evaluating the red point.
        /// </summary>
        public void OnDramaGameLevelCountUpdate(DramaGameLevelInst inst)
        {
            if (_IsDialogShowDrama())
            {
                var modeGroup = Data.GameLevelTemplateData.Instance().GetDramaGameLevelModes(inst.id);
                if (modeGroup != null)
                {
                    m_dramaGameLevel.UpdateOneGameLevel(modeGroup);
                }
            }
        }

        /// <summary>
        /// Only tabs without a red point are re-evaluated, so finishing a quest can turn red points
        /// on but never off.
        /// </summary>
        public void OnQuestFinish(ushort questId)
        {
            for (int i=0; i<m_bShowRedPoint.Length; ++i)
            {
                if (m_bShowRedPoint[i] == false)
                {
                    UpdateTabRedPoint(i);
                }
            }
            
            if (_IsDialogShowDrama())
            {
                var dlg = Data.GameLevelTemplateData.Instance().GetDramaGameLevelData();
                if (dlg != null)
                {
                    var modes = dlg.modes;
                    // A mode group is refreshed when its first template's required level is at
                    // most the player's level and its quest requirement is met. For example,
                    // ReqLevel 20 at player level 25 with a finished required quest refreshes the
                    // group.
                    foreach (var mode in modes)
                    {
                        var modeTmp = mode.Value;
                        if (modeTmp == null)
                        {
                            continue;
                        }
                        var tmp = modeTmp.GetFirstTemplate();
                        if (tmp != null && tmp.ReqLevel <= World.AoI.MainPlayer.Instance().GetLevel())
                        {
                            if (IsFinishReqQuest(tmp))
                            {
                                m_dramaGameLevel.UpdateOneGameLevel(modeTmp);
                            }
                        }
                    }
                }
            }
        }

        public bool GetMainGameLevelRedPoint()
        {
            return m_bShowRedPointFT;
        }

        /// <summary>
        /// The flag changes, and activity notice button 6 is refreshed, only on a real change, so
        /// repeated calls with the same value do nothing.
        /// </summary>
        void _SetShowRedPointFT(bool bShow)
        {
            if (GetMainGameLevelRedPoint() == bShow)
            {
                return;
            }
            m_bShowRedPointFT = bShow;   // 副本主菜单小红点
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(6);
        }

        /// <summary>
        /// Recomputes the main-menu flag from the cached tab flags, stopping at the first tab that
        /// shows a red point.
        /// </summary>
        void RefreshMainPageRedPoint()
        {
            bool bShowFT = false;
            for (int i=0; i<m_bShowRedPoint.Length; ++i)
            {
                if (m_bShowRedPoint[i])
                {
                    bShowFT = true;
                    break;
                }
            }
            _SetShowRedPointFT(bShowFT);
        }

        /// <summary>
        /// A change in the material entry count affects both the material tab's red point and the
        /// remaining count shown by MaterialGameLevelLogic.
        /// </summary>
        public void OnMaterialEnterCountChange()
        {
            UpdateTabRedPoint(PAGE_MATERIAL);
            MaterialGameLevelLogic.Instance().UpdateRemainCount();
        }

        public void OnDailyEnterCountChange()
        {
            UpdateTabRedPoint(PAGE_DAILY);
            DailyGameLevelLogic.Instance().UpdateRemainCount();
        }

        public void UpdateAllRedPoint()
        {
            for (int i=0; i<PAGE_COUNT; ++i)
            {
                UpdateTabRedPoint(i);
            }
        }

        /// <summary>
        /// Out-of-range indices are ignored. A tab shows a red point only when its page asks for
        /// one and the tab is unlocked; for example, a locked material tab stays clear even if its
        /// page wants a point. Only a change in the cached flag updates the main-menu flag and the
        /// dialog.
        /// </summary>
        public void UpdateTabRedPoint(int _index)
        {
            if (_index < 0 || _index >= PAGE_COUNT)
            {
                return;
            }

            bool bShow = m_pageGameLevel[_index].IsShowRedPoint() && m_bTabUnlock[_index];
            if (bShow != m_bShowRedPoint[_index])
            {
                m_bShowRedPoint[_index] = bShow;
                RefreshMainPageRedPoint();
                _RefreshUITabRedPoint(_index, bShow);
            }
        }

        // 判断一个副本的前置副本是否打完
        public bool IsPassOfFrontDrama(Data.GameLevelTemplate _gameLevelTmp)
        {
            // A ReqGameLevelMode of 0 counts as passed. Otherwise the drama instance with this
            // level's ID in the required mode must exist and report itself passed.
            if (_gameLevelTmp.ReqGameLevelMode == 0) // 不是副本模式
            {
                return true;
            }

            var inst = WorldSingleton<DramaGameLevelManager>.Instance().GetDramaGameLevelInst(_gameLevelTmp.GameLevelID,
                _gameLevelTmp.ReqGameLevelMode);
            if (inst != null && inst.IsPassGameLevel())
            {
                return true;
            }

            return false;
        }

        // 副本剩余挑战次数
        public int GetDramaRemainCount(Data.GameLevelTemplate _gameLevelTmp)
        {
            // The result is GameLevelCount minus the instance's use_count, or the full count when
            // no instance exists. For example, a count of 3 with 1 use gives 2. The result is not
            // clamped at zero.
            int useCount = 0;

            DramaGameLevelInst inst = WorldSingleton<DramaGameLevelManager>.Instance().GetDramaGameLevelInst(_gameLevelTmp.GameLevelID,
                _gameLevelTmp.GameLevelMode);
            if (inst != null)
            {
                useCount = inst.use_count;
            }
            return _gameLevelTmp.GameLevelCount - useCount;
        }

        // 判断副本需要的主线任务是否完成
        public bool IsFinishReqQuest(Data.GameLevelTemplate _gameLevelTmp)
        {
            if (_gameLevelTmp == null)
            {
                return false;
            }
            // No required quests means the requirement is met. With several required quests,
            // finishing any one of them is enough.
            List<ushort> questIDList = _gameLevelTmp.GetQuestIDList();
            if (questIDList == null || questIDList.Count == 0)
            {
                return true;
            }
            for (int iQIndex = 0; iQIndex < questIDList.Count; iQIndex++)
            {
                ushort reqQuestId = questIDList[iQIndex];
                if (WorldSingleton<QuestDataManager>.Instance().IsQuestFinish(reqQuestId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The first open loads GameLevelPanel.dat asynchronously and creates the dialog once
        /// loading reports progress of 1.0 or more. Later opens show the existing dialog directly.
        /// </summary>
        public void OpenGameLevelDialog()
        {
            if (m_GameLevelDialog == null)
            {
                UIAssets.LoadUIPanel("GameLevelPanel.dat", 
                    delegate (float value)
                    {
                        if (value >= 1.0f)
                        {
                            _CreateGameLevelDialog();
                        }
                    });
            }
            else
            {
                _CreateGameLevelDialog();
            }
        }

        // 打开剧情副本界面
        public void OpenDramaGameLevelDialog()
        {
            // The page is set before opening because the open handler selects m_curPage.
            SetCurPage(GameLevelLogic.PAGE_DRAMA);
            OpenGameLevelDialog();
        }

        // 打开上古战场界面
        public void OpenAncientGameLevelDialog()
        {
            SetCurPage(GameLevelLogic.PAGE_ANCIENT);
            OpenGameLevelDialog();
        }

        // 打开组队副本界面
        public void OpenTeamGameLevelDialog()
        {
            SetCurPage(GameLevelLogic.PAGE_TEAM);
            OpenGameLevelDialog();
        }

        public void OpenMaterialGameLevelDialog()
        {
            SetCurPage(GameLevelLogic.PAGE_MATERIAL);
            OpenGameLevelDialog();
        }

        public void OpenCoupleGameLevelDialog()
        {
            SetCurPage(GameLevelLogic.PAGE_COUPLE);
            OpenGameLevelDialog();
        }

        public void OpenDailyGameLevelDialog()
        {
            SetCurPage(GameLevelLogic.PAGE_DAILY);
            OpenGameLevelDialog();
        }

        /// <summary>
        /// Creates the dialog once, registers it with AddDialog and hooks its open and dispose
        /// events. If creation fails, nothing is shown and the next open tries again.
        /// </summary>
        void _CreateGameLevelDialog()
        {
            if (m_GameLevelDialog == null)
            {
                m_GameLevelDialog = UIAssets.CreateDialog<GameLevelDialog>("GameLevelPanel.dat", "GameLevelDialog");
                if (m_GameLevelDialog == null)
                {
                    return;
                }

                AddDialog(m_GameLevelDialog);
                m_GameLevelDialog.openDialogHandle += _OnOpenGameLevelDialog;
                m_GameLevelDialog.disposeHandle += _OnDisposeGameLevelDialog;
            }
            m_GameLevelDialog.Show();
        }

        /// <summary>
        /// Clears the recorded textures and the dialog reference and resets m_bBeenCreateTab, so
        /// the next dialog has its pages bound again by _CreateTabList.
        /// </summary>
        void _OnDisposeGameLevelDialog()
        {
            ClearUsingTexture();
            m_GameLevelDialog = null;
            m_bBeenCreateTab = false;
        }

        // 把副本分类的Tab打开还是关闭
        public void EnableTab(int _index, bool bEnable)
        {
            // Invalid indices are logged and ignored, and an unchanged state returns early. The
            // red point is re-evaluated because it depends on the tab being unlocked, and the
            // dialog is updated only if it exists.
            if (_index < 0 || _index >= PAGE_COUNT)
            {
                Module.Log.Error("GameLevelLogic.EnableTab index out of range:" + _index);
                return;
            }
            if (m_bTabUnlock[_index] == bEnable)
            {
                return;
            }
            m_bTabUnlock[_index] = bEnable;
            UpdateTabRedPoint(_index);
            if (m_GameLevelDialog != null)
            {
                m_GameLevelDialog.EnableTab(_index, bEnable);
            }
        }

        // 刷新右边内容area的小红点
        void _RefreshUITabRedPoint(int _index, bool bShow)
        {
            if (m_GameLevelDialog == null)
            {
                return;
            }
            m_GameLevelDialog.ShowRedPoint(_index, bShow);
        }

        // 打开界面事件回调
        void _OnOpenGameLevelDialog()
        {
            // Pushes the cached lock and red-point state into the tabs, because changes made while
            // the dialog was closed only reached the arrays.
            GUIDialogManager.Instance().AddDialog(m_GameLevelDialog, true);
            // 打开的时候select UI
            for (int i=0; i<PAGE_COUNT; ++i)
            {
                m_GameLevelDialog.EnableTab(i, m_bTabUnlock[i]);
                m_GameLevelDialog.ShowRedPoint(i, m_bShowRedPoint[i]);
            }
            if (!m_bBeenCreateTab)
            {
                _CreateTabList();
            }   

            m_GameLevelDialog.SetCurSelPage(m_curPage);
            // Entering the selected page directly, rather than through OnClickGameLevelDialogTab,
            // bypasses that method's same-page check, so the page's OnEnter runs on every open.
            _OnGameLevelDialogTabClick(m_pageGameLevel[m_curPage]);
        }

        public void SetCurPage(int _to)
        {
            m_curPage = _to;
        }

        /// <summary>
        /// Binds each page object to the matching page widget of the current dialog, so
        /// m_GameLevelDialog must already be set.
        /// </summary>
        void _CreateTabList()
        {
            m_bBeenCreateTab = true;

            m_dramaGameLevel.SetPage(m_GameLevelDialog.GetDramaGameLevelPage());
            m_teamGameLevel.SetPage(m_GameLevelDialog.GetTeamGameLevelPage());
            m_ancientGameLevel.SetPage(m_GameLevelDialog.GetAncientGameLevelPage());
            m_vipGameLevel.SetPage(m_GameLevelDialog.GetVIPGameLevelPage());
            m_materialGameLevel.SetPage(m_GameLevelDialog.GetMaterialGameLevelPage());
            m_coupleGameLevel.SetPage(m_GameLevelDialog.GetCoupleGameLevelPage());
            m_dailyGameLevel.SetPage(m_GameLevelDialog.GetDailyGameLevelPage());
        }

        // 显示图片前需要Clear
        public void ClearUsingTexture()
        {
            m_usingTexture.Clear();
        }

        // 添加实际使用图片
        public void AddUsingTexture(string path)
        {
            if (!m_usingTexture.Contains(path))
            {
                m_usingTexture.Add(path);
            }
        }

        /// <summary>
        /// Leaves the current page before entering the new one, so at most one page is active. A
        /// null page just leaves the current one.
        /// </summary>
        void _OnGameLevelDialogTabClick(GameLevelCore gameObj)
        {
            if (m_curGameLevel != null)
            {
                m_curGameLevel.OnLeave();
                m_curGameLevel = null;
            }

            m_curGameLevel = gameObj;
            if (m_curGameLevel != null)
            {
                m_curGameLevel.OnEnter();
            }
        }

        bool _IsDialogShow()
        {
            return m_GameLevelDialog != null && m_GameLevelDialog.IsShow();
        }

        public void CloseGameLevelDialog()
        {
            if (_IsDialogShow())
            {
                m_GameLevelDialog.Close();
            }
        }

        /// <summary>
        /// True only when the dialog is shown and the drama page is the active one. This gates the
        /// drama refreshes above.
        /// </summary>
        bool _IsDialogShowDrama()
        {
            if (_IsDialogShow() && m_curGameLevel == m_dramaGameLevel)
            {
                return true;
            }
            return false;
        }

        bool _IsDialogShowTeam()
        {
            if (_IsDialogShow() && m_curGameLevel == m_teamGameLevel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clicking the tab that is already selected does nothing, so that page's OnEnter is not
        /// repeated.
        /// </summary>
        public void OnClickGameLevelDialogTab(int nIndex)
        {
            if (nIndex < 0 || nIndex >= PAGE_COUNT)
            {
                return;
            }

            // 在同一个Tab页
            if (m_curPage == nIndex)
            {
                return;
            }

            m_curPage = nIndex;
            
            _OnGameLevelDialogTabClick(m_pageGameLevel[m_curPage]);
        }

        // 点击某个副本
        public void OnClickedGameLevel(ushort gameLevelID)
        {
            if (m_curGameLevel != null)
            {
                m_curGameLevel.OnClickedGameLevel(gameLevelID);
            }
        }

        /// <summary>
        /// Marks the avatar as shown so that screen-size changes reposition it.
        /// </summary>
        public void ShowAvatar(string modelID)
        {
            if (m_AvatarShow == null)
            {
                return;
            }
            m_AvatarShow.CreateAvatar(modelID);
            m_bBeenCreateAvatar = true;
        }

        public override void OnScreenSizeChange()
        {
            base.OnScreenSizeChange();

            // After a resize, the model is placed again over the stored container. A null
            // container makes this do nothing.
            if (IsShowAvatar())
            {
                UpdateAvatarPos(m_containerUI);
            }
        }

        public void UpdateAvatarPos(UnityEngine.GameObject ui)
        {
            if (m_AvatarShow == null || ui == null)
            {
                m_containerUI = null;
                return;
            }
            m_containerUI = ui;
            m_AvatarShow.SetTransformByUI(ui, 1.0f);
        }

        // 是否显示Avatar
        public bool IsShowAvatar()
        {
            return m_bBeenCreateAvatar;
        }

        // 离开副本界面等场景清楚AvatarShow
        public void HideAvatar()
        {
            // The flag is cleared first so that screen-size changes stop moving the model. This
            // calls HideAvatar on the model rather than DestroyAvatar.
            m_bBeenCreateAvatar = false;
            if (m_AvatarShow != null)
            {
                m_AvatarShow.HideAvatar();
            }
        }

        // IUsingTextureListener
        public void AppendUsingTexture(HashSet<string> used)
        {
            // Textures are reported to SceneManager only while a dialog exists. With no dialog,
            // the set passed in is left unchanged.
            if (m_GameLevelDialog == null)
            {
                return;
            }
            used.UnionWith(m_usingTexture);
        }

        /// <summary>
        /// Refreshes the yesterday-award list only when its page is shown, then refreshes the
        /// activity red point and recomputes the main-menu flag.
        /// </summary>
        public void OnRoleMaterialLeftDataAdd()
        {
            if (GameLevel_YesterdayAward.Instance().IsShow())
            {
                GameLevel_YesterdayAward.Instance().UpdateList();
            }
            ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
            RefreshMainPageRedPoint();
        }

        /// <summary>
        /// The choice is stored first, then funds and the template are checked. The total is the
        /// unit price in the chosen currency times the leftover count; for example, CostMoney 10
        /// with 3 left gives 30. The message shows that total, and SendGetMaterialRequest is passed
        /// as its callback.
        /// </summary>
        public void OnTriggerGetMaterial(ushort id, bool isMoney)
        {
            m_getMaterialId = id;
            m_getIsCostMoney = isMoney;
            if (!CheckCanGetMaterial(id, isMoney))
            {
                return;
            }
            var tmp = Data.MaterialLeftAwardTemplateData.Instance().GetTemplate(id);
            if (tmp == null)
            {
                return;
            }
            var num = WorldSingleton<GameLevelManager>.Instance().GetMaterialLeftCount(id);
            var priceUnit = isMoney ? tmp.CostMoney : tmp.CostSMoney;
            var totalPrice = priceUnit*num;
            var str = isMoney ? Data.GlobalStringData.PUBLIC_ACTION_CONSUME_MONEY_FORMAT : Data.GlobalStringData.PUBLIC_ACTION_CONSUME_SMONEY_FORMAT;
            str = string.Format(str, totalPrice);
            var args = new SystemInfoArgs(1);
            args.SetValue(0, str);
            SystemInfoManager.Instance().ShowSystemInfo(2068, args, SendGetMaterialRequest);
        }

        /// <summary>
        /// Sends the material ID and currency stored by the last OnTriggerGetMaterial call.
        /// </summary>
        public void SendGetMaterialRequest()
        {
            var request = new RequestTakeAwardMaterialLeft();
            request.material_id = m_getMaterialId;
            request.is_cost_money = m_getIsCostMoney;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// 是否可以领取材料奖励
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isMoney">
        /// true:消耗金币, false:消耗刀魄
        /// </param>
        /// <returns></returns>
        bool CheckCanGetMaterial(ushort id, bool isMoney, bool showMsg = true)
        {
            // Checks in order that something is left, that the template exists, and that the
            // balance covers the template's price in the chosen currency. Each failure shows its
            // own system message unless showMsg is false.
            var count = WorldSingleton<GameLevelManager>.Instance().GetMaterialLeftCount(id);
            if (count <= 0)
            {
                if (showMsg)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1015);
                }

                return false;
            }
            var tmp = Data.MaterialLeftAwardTemplateData.Instance().GetTemplate(id);
            if (tmp == null)
            {
                if (showMsg)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1030);
                }
                return false;
            }

            var price = 0;
            var curPrice = 0;
            if (isMoney)
            {
                curPrice = World.AoI.MainPlayer.Instance().GetMoney();
                price = tmp.CostMoney;
            }
            else
            {
                curPrice = (int) World.AoI.MainPlayer.Instance().GetTotalSMoney();
                price = tmp.CostSMoney;
            }
            if (curPrice < price)
            {
                if (showMsg)
                {
                    if (isMoney)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(1005);
                    }
                    else
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(1004);
                    }
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts the notification list into a map from material ID to leftover count. A repeated
        /// ID keeps its last count.
        /// </summary>
        void RecvRoleMaterialLeftData(NotifyRoleMaterialLeft ntf)
        {
            var roleMaterialLeftData = new Dictionary<ushort, ushort>();
            for (int i=0; i<ntf.material_left_list.Count; ++i)
            {
                TELNERIO.Common.GameLevelDef.RoleMaterialLeftData data = ntf.material_left_list[i];
                roleMaterialLeftData[data.material_id] = data.left_count;
            }
            WorldSingleton<GameLevelManager>.Instance().AddRoleMaterialLeftData(roleMaterialLeftData);
        }

        void RecvTakeMaterialRes(ReplyTakeAwardMaterialLeft res)
        {
            // Codes 1 and 2 only log an error, and codes other than 0, 1 and 2 are ignored.
            switch (res.result_code)
            {
                case 1:
                    Module.Log.Error("Lack of Money");
                    break;
                case 2:
                    Module.Log.Error("Lack of SMoney");
                    break;
                case 0:
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    break;
            }
        }

        /// <summary>
        /// Ignored while no dialog exists.
        /// </summary>
        public void SetArrowVisible(bool isVisible)
        {
            if (null != m_GameLevelDialog)
            {
                m_GameLevelDialog.SetArrowsVisible(isVisible);
            }
        }
    }
}
