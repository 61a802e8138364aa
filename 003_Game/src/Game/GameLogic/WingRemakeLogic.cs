/*
 * Coordinates the wing upgrade dialog: a lazily created singleton owns five tab page controllers,
 * tracks which one is current, and sends dialog triggers and wing data changes to that page. The
 * dialog panel loads asynchronously; on the dialog's first open each page controller is bound to
 * its view, and on dispose those bindings are cleared and the selection goes back to -1. Page
 * enter and leave hooks run only while a dialog object exists. Server replies to level-up requests
 * update WingManager and show a success message, or a shortage message when the request fails.
 * Data-change calls refresh the info page even while the dialog is hidden, but reach the current
 * page only while it is shown.
 */
using Data;
using Game.UI;
using Engine;
using Engine.Utility;
using TELNERIO.Proto;
using World;
using Module;
using PKit;

namespace Game.GameLogic
{
    /// <summary>
    /// 坐骑重打
    /// </summary>
    public class WingRemakeLogic : LogicBase
    {
        /// <summary>
        /// 信息页
        /// </summary>
        public const int PAGE_WING_INFO = 0;
        /// <summary>
        /// 强化页
        /// </summary>
        public const int PAGE_STRENGTHEN = 1;
        /// <summary>
        /// 灵核页
        /// </summary>
        public const int PAGE_STONE_STRENGTHEN = 2;
        /// <summary>
        /// 魂魄页
        /// </summary>
        public const int PAGE_SOUL = 3;
        /// <summary>
        /// 幽灵页
        /// </summary>
        public const int PAGE_GHOST = 4;
		/// <summary>
		/// 页面数量
		/// </summary>
		public const int PAGE_COUNT = 5;

        /// <summary>
        /// Created by the first Instance() call, which also runs the constructor's network
        /// registration.
        /// </summary>
        private static WingRemakeLogic stInstance;
        /// <summary>
        /// Holds whichever entry of mTabPage is current, not only the strengthen page; null when no
        /// page is selected.
        /// </summary>
        private WingRemakeCoreBase mStrengthenPage;
        /// <summary>
        /// These typed fields point at the same objects stored in mTabPage and are used where a
        /// page-specific setter or method is needed.
        /// </summary>
        private WingRemakeWingInfo mWingInfoPage;
        private WingRemakeStrengthen mStrengthenInfoPage;
        private WingRemakeStoneStrengthen mStoneStrengthenPage;
        private WingRemakeSoul mWingSoulPage;
        private WingRemakeGhost mWingGhostPage;
        /// <summary>
        /// Null until the panel has loaded and ShowDialog has run; DisposeWingRemakeDialog sets it
        /// back to null.
        /// </summary>
        private WingRemakeDialog mDialog;
        /// <summary>
        /// -1 means no page is selected; values 0 to PAGE_COUNT-1 index mTabPage.
        /// </summary>
        private int mCurSelPageIndex = -1;
        private WingRemakeCoreBase[] mTabPage = new WingRemakeCoreBase[PAGE_COUNT];
        /// <summary>
        /// Tab enable state is kept here even while no dialog exists, and is pushed to the dialog
        /// on its first open or when ServerOpen is set.
        /// </summary>
        private bool[] mTabEnable = new bool[PAGE_COUNT];
        #region API
        public WingRemakeLogic()
        {
            // Each slot is filled at the index of its PAGE_ constant, so mTabPage[PAGE_SOUL] is
            // the soul page, for example.
            mTabPage[PAGE_WING_INFO] = mWingInfoPage = new WingRemakeWingInfo();
            mTabPage[PAGE_STRENGTHEN] = mStrengthenInfoPage = new WingRemakeStrengthen();
            mTabPage[PAGE_STONE_STRENGTHEN] = mStoneStrengthenPage = new WingRemakeStoneStrengthen();
            mTabPage[PAGE_SOUL] = mWingSoulPage = new WingRemakeSoul();
            mTabPage[PAGE_GHOST] = mWingGhostPage = new WingRemakeGhost();
            for (int i = 0; i < PAGE_COUNT; ++i)
            {
                mTabEnable[i] = true;
            }
            // Each page installs its failed-count listener once, when the singleton is built.
            foreach (WingRemakeCoreBase page in mTabPage)
            {
                page.SetFailedCountListener();
            }
            // The handler is registered for the life of the singleton, so level replies are
            // handled whether or not the dialog is open.
            MessageCenter.Instance().Register<SS2C_Common.ReplyAddWingLevel>(OnNetReplyAddWingLevel);
        }

        public static WingRemakeLogic Instance()
        {
            if (stInstance == null)
            {
                stInstance = new WingRemakeLogic();
            }
            return stInstance;
        }

        /// <summary>
        /// Resetting the selection first lets SetCurPage call OnLeave on the current page while
        /// mDialog is still set; then every page clears its own state.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetCurSelPageIndex(-1);

            foreach (WingRemakeCoreBase page in mTabPage)
            {
                if (page != null)
                {
                    page.OnClear();
                }
            }
        }

        void OnNetReplyAddWingLevel(SS2C_Common.ReplyAddWingLevel ReplyMsg)
        {
            // A result_code of 1 means success, and level_val carries the new level for the kind
            // named by wing_level_type.
            if (ReplyMsg.result_code == 1)
            {
                ushort lCurLevel = ReplyMsg.level_val;
                switch (ReplyMsg.wing_level_type)
                {
                    case (ushort)AddWingLevelType.Type_StrengthenLevel:
                        WorldSingleton<WingManager>.Instance().SetStrengthenLevel(lCurLevel);
                        // The strengthen message gets one argument, the new level; the other
                        // success messages take none.
                        SystemInfoArgs lArgs = new SystemInfoArgs(1);
                        lArgs.SetValue(0, lCurLevel);
                        SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeStrength_Wing, lArgs, null, null);
                        break;
                    case (ushort)AddWingLevelType.Type_WingLevel:
                        WorldSingleton<WingManager>.Instance().SetWingLevel(lCurLevel);
                        SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeLvl_Wing, null, null, null);
                        break;
                    case (ushort)AddWingLevelType.Type_SoulLevel:
                        WorldSingleton<WingManager>.Instance().SetSoulLevel(lCurLevel);
                        SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeSoul_Wing, null, null, null);
                        break;
                    case (ushort)AddWingLevelType.Type_GhostLevel:
                        WorldSingleton<WingManager>.Instance().SetGhostLevel(lCurLevel);
                        SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeGhost_Wing, null, null, null);
                        break;
                    case (ushort)AddWingLevelType.Type_Stamina1:
                    case (ushort)AddWingLevelType.Type_Stamina2:
                    case (ushort)AddWingLevelType.Type_Stamina3:
                    case (ushort)AddWingLevelType.Type_Stamina4:
                    case (ushort)AddWingLevelType.Type_Stamina5:
                    case (ushort)AddWingLevelType.Type_Stamina6:
                        // The stone slot is the offset from Type_Stamina1, so Type_Stamina1
                        // updates slot 0.
                        WorldSingleton<WingManager>.Instance().UpdateStoneLevel(ReplyMsg.wing_level_type - (ushort)AddWingLevelType.Type_Stamina1, lCurLevel);
                        SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeStrength_Wing_SpiritKernel, null, null, null);
                        break;
                    default:
                        Log.Error("WingRemakeLogic.OnNetReplyAddWingLevel unhandle type:" + ReplyMsg.wing_level_type);
                        break;
                }
            }
            else
            {
                // Only the ADDLEVEL_TYPE_NO_FILL failure shows a message, chosen by upgrade kind;
                // every other failure code is only logged.
                switch (ReplyMsg.result_code)
                {
                    case (ushort)EMAddWingLeve.ADDLEVEL_TYPE_NO_FILL:
                        switch (ReplyMsg.wing_level_type)
                        {
                            case (ushort)AddWingLevelType.Type_WingLevel:
                                SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeLvl_Wing_CountLimit, null, null, null);
                                break;
                            case (ushort)AddWingLevelType.Type_StrengthenLevel:
                                SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeStrength_Wing_DeficientQuantity, null, null, null);
                                break;
                            case (ushort)AddWingLevelType.Type_Stamina1:
                            case (ushort)AddWingLevelType.Type_Stamina2:
                            case (ushort)AddWingLevelType.Type_Stamina3:
                            case (ushort)AddWingLevelType.Type_Stamina4:
                            case (ushort)AddWingLevelType.Type_Stamina5:
                            case (ushort)AddWingLevelType.Type_Stamina6:
                                SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeStrength_Wing_SpiritKernel_Deficient, null, null, null);
                                break;
                            case (ushort)AddWingLevelType.Type_SoulLevel:
                                SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeSoul_Wing_CountLimit, null, null, null);
                                break;
                            case (ushort)AddWingLevelType.Type_GhostLevel:
                                SystemInfoManager.Instance().ShowSystemInfo((int)EMSGID.MSGID_UpgradeGhost_Wing_CountLimit, null, null, null);
                                break;
                            default:
                                Log.Error("WingRemakeLogic.OnNetReplyAddWingLevel unhandle wing result:" + ReplyMsg.result_code);
                                break;
                        }
                        break;
                    default:
                        Log.Error("WingRemakeLogic.OnNetReplyAddWingLevel unhandle wing result:" + ReplyMsg.result_code);
                        break;
                }
            }
        }

        public void OpenWingPageDialog(int pageIndex)
        {
            // The selection is set before opening so that OnOpenWingRemakeDialog shows this page
            // instead of falling back to the info page.
            SetCurSelPageIndex(pageIndex);
            OpenWingRemakeDialog();
        }

        public void OpenWingStrengthenDialog()
        {
            OpenWingPageDialog(PAGE_STRENGTHEN);
        }

        public void OpenWingStoneStrengthenDialog()
        {
            OpenWingPageDialog(PAGE_STONE_STRENGTHEN);
        }

        public void OpenWingSoulDialog()
        {
            OpenWingPageDialog(PAGE_SOUL);
        }

        public void OpenWingGhostDialog()
        {
            OpenWingPageDialog(PAGE_GHOST);
        }

        public void CloseWingRemakeDialog()
        {
            if (mDialog != null)
            {
                mDialog.Close();
            }
        }

        public void OpenWingRemakeDialog()
        {
            // Wing data is requested only once while WingManager's request flag stays set; the
            // flag is set before the request goes out.
            if (!WorldSingleton<WingManager>.Instance().GetHasRequest())
            {
                WorldSingleton<WingManager>.Instance().SetHasRequest(true);

                WingLogic.Instance().RequestWingData();
            }

            // With no dialog the panel is loaded asynchronously and OnLoadOver shows it; otherwise
            // the existing dialog is shown at once.
            if (mDialog == null)
            {
                UIAssets.LoadUIPanel("WingPanel.dat", OnLoadOver);
            }
            else
            {
                ShowDialog();
            }
        }
        #endregion

        void OnLoadOver(float progress)
        {
            // The load callback may report partial progress; only a value of 1 or more shows the
            // dialog.
            if (progress >= 1)
            {
                ShowDialog();
            }
        }

        void ShowDialog()
        {
            // The dialog is created once and its open, close and dispose events are hooked here;
            // later calls only show it again.
            if (mDialog == null)
            {
                mDialog = UIAssets.CreateDialog<WingRemakeDialog>("WingPanel.dat", "WingRemakeDialog");
                AddDialog(mDialog);
                mDialog.openDialogHandle += OnOpenWingRemakeDialog;
                mDialog.closeDialogHandle += OnCloseWingRemakeDialog;
                mDialog.disposeHandle += DisposeWingRemakeDialog;
            }

            mDialog.Show();
        }

        void DisposeWingRemakeDialog()
        {
            // This runs before mDialog is cleared, so SetCurPage still sees a dialog and calls
            // OnLeave on the current page.
            SetCurSelPageIndex(-1);

            mWingInfoPage.OnWingPropertyChange();
            mWingInfoPage.SetInfoPage(null);
            mStrengthenInfoPage.SetStrengthenPage(null);
            mStoneStrengthenPage.SetStoneStrengthenPage(null);
            mWingSoulPage.SetSoulPage(null);
            mWingGhostPage.SetGhostPage(null);
            foreach (WingRemakeCoreBase page in mTabPage)
            {
                // Every page drops its dialog references so none keeps the disposed dialog alive
                // or writes to it.
                page.SetRemakeBasePage(null);
                page.SetRemakeDialog(null);
            }

            mDialog = null;
        }

		public void EnableTab(int index, bool enabled)
		{
			// An index outside 0 to PAGE_COUNT-1 is logged and ignored.
			if (index < 0 || index >= PAGE_COUNT)
			{
				Log.Error("ItemRemakeLogic.EnableTab index out of range:" + index);
				return;
			}

			// Setting the same state again returns early, so the check logic is told only of real
			// changes.
			if (mTabEnable[index] == enabled)
			{
				return;
			}

			mTabEnable[index] = enabled;
			WingRemakeCheckLogic.Instance().OnTabEnable(index, enabled);

			// With no dialog the new state is only stored; it reaches the dialog when
			// OnOpenWingRemakeDialog pushes all tabs.
			if (mDialog != null)
			{
				mDialog.EnableTab(index, enabled);
			}
		}

		public bool IsTabEnable(int index)
		{
			if (index < 0 || index >= PAGE_COUNT)
			{
				// Out-of-range indexes read as disabled.
				Log.Error("ItemRemakeLogic.IsTabEnable index out of range:" + index);
				return false;
			}
			return mTabEnable[index];
		}

        void OnOpenWingRemakeDialog()
        {
            // Runs on every open; view binding is done only on the first open, when the dialog's
            // page views become available.
            GUIDialogManager.Instance().AddDialog(mDialog, true);
            if (mDialog.IsFirstOpen)
            {
                foreach (WingRemakeCoreBase page in mTabPage)
                {
                    page.SetRemakeDialog(mDialog);
                }
                mWingInfoPage.SetInfoPage(mDialog.wingInfoPage);
                mStrengthenInfoPage.SetStrengthenPage(mDialog.wingStrengthenPage);
                mStoneStrengthenPage.SetStoneStrengthenPage(mDialog.wingStoneStrengthenPage);
                mWingSoulPage.SetSoulPage(mDialog.wingSoulPage);
                mWingGhostPage.SetGhostPage(mDialog.wingGhostPage);
            }
            // Red points are recomputed on each open from the check logic; the info page has none.
            mDialog.ShowRedPoint(PAGE_STRENGTHEN, WingRemakeCheckLogic.Instance().GetCanStrengthen());
            mDialog.ShowRedPoint(PAGE_STONE_STRENGTHEN, WingRemakeCheckLogic.Instance().GetCanStoneStrengthen());
            mDialog.ShowRedPoint(PAGE_SOUL, WingRemakeCheckLogic.Instance().GetCanSoul());
            mDialog.ShowRedPoint(PAGE_GHOST, WingRemakeCheckLogic.Instance().GetCanGhost());

            if (mDialog.IsFirstOpen || mDialog.ServerOpen)
            {
                for (int i = 0; i < PAGE_COUNT; i++)
                {
                    mDialog.EnableTab(i, mTabEnable[i]);
                }
            }

            // An open without a chosen page, or after a dispose reset, defaults to the info page.
            if (mCurSelPageIndex == -1)
            {
                SetCurSelPageIndex(PAGE_WING_INFO);
            }
            mDialog.SetCurSelPage(mCurSelPageIndex);
            if (mDialog.IsFirstOpen)
            {
                SetCurSelPageIndex(mCurSelPageIndex);
                if (mStrengthenPage != null)
                {
                    mStrengthenPage.OnEnter();
                }
            }

            // The current page is entered on each open, matching the OnLeave done in
            // OnCloseWingRemakeDialog.
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnEnter();
            }
        }

        /// <summary>
        /// 检测坐骑是否可以升阶
        /// </summary>
        public static bool IsWingRemakeLevelUp()
        {
            // Example: with a step of 10, strengthen level 20 and wing level 2 give 20 / 10 = 2 ≥
            // 2, so true; a strengthen level of 0 or a maximum strengthen level always gives
            // false.
            ushort level = WorldSingleton<WingManager>.Instance().GetStrengthenLevel();
            ushort wingLevel = WorldSingleton<WingManager>.Instance().GetWingLevel();
            if (IsMaxStrengthenLevel(level))
            {
                return false;
            }
            return level != 0 && (level / GlobalValueData.WING_LEVELUP_LEVEL) >= wingLevel;
        }
        
        void OnCloseWingRemakeDialog()
        {
            // Closing leaves the current page but keeps mCurSelPageIndex, so a reopen enters the
            // same page again.
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnLeave();
            }
        }

        public void OnTriggerRemakePage(int tabIndex)
        {
            // Called when a tab is clicked; choosing the tab already selected does nothing.
            SetCurSelPageIndex(tabIndex);
        }

        void SetCurSelPageIndex(int index)
        {
            //假如选择的页是相同的话
            if (mCurSelPageIndex == index)
            {
                return;
            }
            mCurSelPageIndex = index;
            // A negative index clears the current page; a non-negative one must be below
            // PAGE_COUNT or the array access throws.
            if (mCurSelPageIndex >= 0)
            {
                SetCurPage(mTabPage[mCurSelPageIndex]);
            }
            else
            {
                SetCurPage(null);
            }
        }

        void SetCurPage(WingRemakeCoreBase page)
        {
            // OnLeave and OnEnter run only while a dialog exists, so a page chosen before the
            // panel loads is entered later by OnOpenWingRemakeDialog.
            if (mStrengthenPage != null)
            {
                if (mDialog != null)
                {
                    mStrengthenPage.OnLeave();
                }
                mStrengthenPage = null;
            }
            mStrengthenPage = page;
            if (mStrengthenPage != null && mDialog != null)
            {
                mStrengthenPage.OnEnter();
            }
        }

        public static bool IsMaxStrengthenLevel(ushort curLevel)
        {
            // The level counts as maximum when CraftProductData has no template for the wing craft
            // item at the current level.
            return CraftProductData.Instance().GetCraftProductTemplate((ushort)CraftItemCatalog.CRAFTITEM_WING_HANNER, curLevel, false) == null;
        }

        public static bool IsMaxStoneLevel(int index, ushort curLevel)
        {
            // The stone's craft item is CRAFTITEM_WING_STAMINA1 offset by the slot index, so slot
            // 0 uses CRAFTITEM_WING_STAMINA1 itself.
            return CraftProductData.Instance().GetCraftProductTemplate((ushort)((int)CraftItemCatalog.CRAFTITEM_WING_STAMINA1 + index), curLevel, false) == null;
        }

        public static bool IsMaxSoulLevel(ushort curLevel)
        {
            // Soul and ghost caps come from fixed global values rather than craft templates.
            return curLevel >= Data.GlobalValueData.WING_MAX_SOUL;
        }

        public static bool IsMaxGhostLevel(ushort curLevel)
        {
            return curLevel >= Data.GlobalValueData.WING_MAX_GHOST;
        }

        #region 强化结果接口
        public void OnTriggerRemake()
        {
            // Remake triggers go to whichever page is current and are dropped when none is
            // selected.
            if (mStrengthenPage == null)
            {
                return;
            }
            mStrengthenPage.OnTriggerRemake();
        }

        public void OnTriggerAutoRemake()
        {
            if (mStrengthenPage == null)
            {
                return;
            }
            mStrengthenPage.OnTriggerAutoRemake();
        }

        public void OnTriggerWingStone(ushort index)
        {
            // A stone choice matters only while the stone strengthen page is current.
            if (mStrengthenPage == mStoneStrengthenPage)
            {
                mStoneStrengthenPage.SetStoneIndex(index);
            }
        }
        #endregion

        #region 数据改变
        public void OnWingStrengthenLevelChange(ushort oldLevel)
        {
            // The info page refreshes even while the dialog is hidden; the current page hears of
            // the change only while the dialog is shown.
            mWingInfoPage.OnWingPropertyChange();
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnWingStrengthenLevelChange(oldLevel);
            }
        }

        public void OnWingLevelChange(ushort oldLevel)
        {
            mWingInfoPage.OnWingPropertyChange();
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnWingLevelChange(oldLevel);
            }
        }

        public void OnWingGhostLevelChange(ushort oldLevel)
        {
            mWingInfoPage.OnWingPropertyChange();
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnWingGhostLevelChange(oldLevel);
            }
        }

        public void OnWingSoulLevelChange(ushort oldLevel)
        {
            mWingInfoPage.OnWingPropertyChange();
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnWingSoulLevelChange(oldLevel);
            }
        }

        public void OnStoneStrengthenLevelChange(int index, WingStoneInst item)
        {
            mWingInfoPage.OnWingPropertyChange();
            // The check logic is told of the stone change before the visibility test, so its
            // red-point state stays current while the dialog is closed.
            WingRemakeCheckLogic.Instance().OnWingStoneInstChange();
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnStoneStrengthenLevelChange(index, item);
            }
        }
        #endregion

        public void OnRoleMoneyChange()
        {
            // Money and bag changes matter only to a visible current page.
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnRoleMoneyChange();
            }
        }

        public void OnBagItemChange()
        {
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnBagItemChange();
            }
        }

        #region 坐骑穿脱
        public void OnTriggerUnequipWing()
        {
            // The request asks for the opposite of the current equip state; local state is not
            // changed here.
            bool isWear = !WorldSingleton<WingManager>.Instance().IsEquipWing();
            C2SS_Common.RequestWareWing lRequestWareWing = new C2SS_Common.RequestWareWing();
            lRequestWareWing.is_wear = isWear;
            CommManager.Instance().Send(lRequestWareWing);
        }

        public void OnWingEquipStatusChange()
        {
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            // Only the info page has the equip button, so the update is skipped on other pages.
            if (mStrengthenPage == mWingInfoPage)
            {
                mWingInfoPage.UpdateWingEquipButton();
            }
        }
        #endregion

        public void OnTriggerPreview()
        {
            WingLogic.Instance().OpenWingPreviewDialog();
        }

        public void OnTriggerConsumeItem(int itemID)
        {
            if (mStrengthenPage != null)
            {
                mStrengthenPage.OnTriggerConsumeItem(itemID);
            }
        }

        public void ShowRedPoint(int tabIndex, bool show)
        {
            // While the dialog is hidden the call is dropped; OnOpenWingRemakeDialog recomputes
            // the red points on the next open.
            if (mDialog == null || !mDialog.IsShow())
            {
                return;
            }
            mDialog.ShowRedPoint(tabIndex, show);
        }

        public void OnWingCanStoneStrengthenChange(WingStoneInst inst)
        {
            // A stone change redraws that stone only while the stone strengthen page is current.
            if (mStrengthenPage == mStoneStrengthenPage)
            {
                mStoneStrengthenPage.UpdateOneStone(inst, true);
            }
        }

        public CombatTemplate GetCombatTemplate(int index)
        {
            // Valid indexes are 1 to PAGE_COUNT-1; index 0, the info page, is rejected and returns
            // null.
            if (index >= 1 && index < WingRemakeLogic.PAGE_COUNT)
            {
                return mTabPage[index].GetCurCombatTemplate();
            }
            else
            {
                Log.Error("WingRemakeLogic.GetCombatTemplate index out of range:" + index);
            }
            return null;
        }

        public bool IsCurLogic(WingRemakeCoreBase page)
        {
            // A page counts as current only while the dialog is shown and that page is selected.
            if (mDialog == null || !mDialog.IsShow())
            {
                return false;
            }

            return mStrengthenPage == page;
        }
    }
}
