/*
 * Coordinates the equipment remake dialog and its eight pages. It keeps one core object per page
 * in a fixed array indexed by the PAGE_ constants. It also keeps the selected index and active
 * core, and forwards input and game events to the active core only. The dialog is loaded lazily
 * and may not exist when a page is chosen. SetCurRemakePage can run first and only records the
 * core. OnRemakeDlgOpen later binds the page views, applies the tab flags, selects a tab and calls
 * OnEnter. Disposal unbinds the views and clears the dialog reference, so the next open rebuilds
 * it.
 */
using UnityEngine;
using Data;
using Engine;
using Engine.Utility;
using Engine.Audio;
using World;
using World.Item;
using Game.UI;
using PKit;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    /// <summary>
    /// Singleton logic object. The PAGE_ constants are also indices into _pageCoreList,
    /// _pageEnableCheck and the dialog's tabs, so they must stay unique and within 0..PAGE_COUNT-1.
    /// </summary>
    public class ItemRemakeLogic : LogicBase
    {
        #region 

        /// <summary>
        /// 强化
        /// </summary>
        public const int PAGE_STRENGTHEN = 0;

        /// <summary>
        /// 升级
        /// </summary>
        public const int PAGE_LEVELUP = 1;

        /// <summary>
        /// 镶嵌
        /// </summary>
        public const int PAGE_GEM_MOUNT = 2;

        /// <summary>
        /// 合成
        /// </summary>
        public const int PAGE_GEM_COMPOSE = 3;

        /// <summary>
        /// 洗练
        /// </summary>

		public const int PAGE_IMPROVE = 4;
        /// <summary>
        /// Index of the page served by _legencyCore.
        /// </summary>
        public const int PAGE_LEGENCY = 5;
        /// <summary>
        /// Index of the page served by _itemOrangeRemake.
        /// </summary>
        public const int PAGE_ORANGE_REMAKE = 6;
        /// <summary>
        /// Index of the page served by _attachStarCore.
        /// </summary>
        public const int PAGE_ATTACH_STAR = 7;

        /// <summary>
        /// 页数
        /// </summary>
        public const int PAGE_COUNT = 8;
        #endregion



        #region 

        /// <summary>
        /// 单例
        /// </summary>
        static private ItemRemakeLogic mInstance;

        /// <summary>
        /// 界面
        /// </summary>
        private ItemRemakeDialog _remakeDlg;

        /// <summary>
        /// 当前改造页
        /// </summary>
        private ItemRemakeCoreBase _curRemakeCore;

        /// <summary>
        /// 强化页
        /// </summary>
        private ItemRemakeStrengthen _strengthenCore;

        /// <summary>
        /// 升级页
        /// </summary>
        private ItemRemakeLevelUp _levelUpCore;

        /// <summary>
        /// 镶嵌页
        /// </summary>
        private ItemRemakeGemMount _gemMountCore;

        /// <summary>
        /// Gem compose core. OnTriggerUseSecureAmulet and OnTriggerGemComposeReset reach it
        /// directly, whichever page is active.
        /// </summary>
        private ItemRemakeGemCompose _gemComposeCore;

        /// <summary>
        /// 洗练页
        /// </summary>
        private ItemRemakeImprove _improveCore;

        /// <summary>
        /// Core for PAGE_LEGENCY. It is bound through SetLegencyRemakePage like the other cores.
        /// </summary>
        private ItemRemakeLegencyRemake _legencyCore;

        /// <summary>
        /// 橙装改造页
        /// </summary>
        private ItemOrangeRemake _itemOrangeRemake;

        /// <summary>
        /// Core for PAGE_ATTACH_STAR. It gets its page view on first open and null on dispose.
        /// </summary>
        private ItemRemakeAttachStar _attachStarCore;
        
        /// <summary>
        /// 右边板切换页
        /// </summary>
        private int _curSelPage = -1;

        /// <summary>
        /// 改造核心数组
        /// </summary>
        private ItemRemakeCoreBase[] _pageCoreList = new ItemRemakeCoreBase[PAGE_COUNT];

        /// <summary>
        /// 页签开启数组
        /// </summary>
        private bool[] _pageEnableCheck = new bool[PAGE_COUNT];

        #endregion


        #region 

        /// <summary>
        /// 构造
        /// </summary>
        public ItemRemakeLogic()
            : base()
        {
            // Each core is stored both in its typed field and in the array slot of its constant.
            // Index-based and page-specific calls therefore reach the same object.
            _pageCoreList[(int)PAGE_STRENGTHEN] =  _strengthenCore = new ItemRemakeStrengthen();
            _pageCoreList[(int)PAGE_LEVELUP] = _levelUpCore = new ItemRemakeLevelUp();
            _pageCoreList[(int)PAGE_GEM_MOUNT] = _gemMountCore = new ItemRemakeGemMount();
            _pageCoreList[(int)PAGE_GEM_COMPOSE] = _gemComposeCore = new ItemRemakeGemCompose();
			_pageCoreList[(int)PAGE_IMPROVE] = _improveCore = new ItemRemakeImprove();
            _pageCoreList[(int)PAGE_LEGENCY] = _legencyCore = new ItemRemakeLegencyRemake();
            _pageCoreList[(int)PAGE_ORANGE_REMAKE] = _itemOrangeRemake = new ItemOrangeRemake();
            _pageCoreList[(int)PAGE_ATTACH_STAR] = _attachStarCore = new ItemRemakeAttachStar();



            // Every slot was filled just above, so this loop never meets null.
            // SetFailedCountListener is called once per core, at construction.
            foreach (ItemRemakeCoreBase core in _pageCoreList)
            {
                core.SetFailedCountListener();
            }

            //设置页面开启状态默认值
            for (int i = 0; i < PAGE_COUNT;i++ )
            {
                // All tabs start enabled. EnableTab flips single flags later, and the dialog
                // applies the flags on first open or after a close.
                _pageEnableCheck[i] = true;
            }

            // Registration happens once, in the constructor. The handler only reacts to mount
            // notifications.
            MessageCenter.Instance().Register<SS2C_Item.NotifyItemGemOperate>(OnMessageNotifyItemGemOperate);
        }


        /// <summary>
        /// 单例
        /// </summary>
        static public ItemRemakeLogic Instance()
        {
            // Created on first call. That first call also builds all eight cores and registers the
            // message handler.
            if (mInstance == null)
            {
                mInstance = new ItemRemakeLogic();
            }

            return mInstance;
        }

        /// <summary>
        /// 清除逻辑
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            // Passing -1 drops the selection. OnLeave on the old core runs only if the dialog
            // still exists.
            SetCurRemakePage(-1);
        }
        #endregion


        #region 

        /// <summary>
        /// 更新
        /// </summary>
        public override void Update(float delta)
        {
            base.Update(delta);

            // Per-frame updates reach only the active core, and only while the dialog is visible.
            if (_curRemakeCore != null && IsRemakeShow())
            {
                _curRemakeCore.Update(delta);
            }
        }

        /// <summary>
        /// 是否为当前显示的改造核心
        /// </summary>
        public bool IsCurLogic(ItemRemakeCoreBase logic)
        {
           return IsRemakeShow() && logic == _curRemakeCore;
        }
         /// <summary>
         /// Non-mount gem notifications are ignored. hole_index is decremented before use, so a
         /// notification with hole_index 1 reaches ShowMountFX as 0.
         /// </summary>
         void OnMessageNotifyItemGemOperate(SS2C_Item.NotifyItemGemOperate notify)
        {
            if (notify.is_mount)
            {
                if (_gemMountCore != null)
                {
                    _gemMountCore.ShowMountFX(notify.hole_index-1);
                }
                
            }
        }
        #endregion


        #region 

        /// <summary>
        /// 打开页面
        /// </summary>
        public void OpenItemRemakeDialog()
        {
            // The first open loads the panel asset and waits for the progress callback before
            // creating the dialog. Later opens reuse the existing dialog.
            if (_remakeDlg == null)
            {
                UIAssets.LoadUIPanel("ItemRemakePanel.dat", OnLoadDialogProgress);
            }
            else
            {
                ShowItemRemakeDialog();
            }
        }

        /// <summary>
        /// 加载界面进度
        /// </summary>
        private void OnLoadDialogProgress(float progress)
        {
            // Progress values below 1.0 are ignored, so the dialog is created and shown only once
            // loading completes.
            if (progress >= 1.0f)
            {
                ShowItemRemakeDialog();
            }
        }

        /// <summary>
        /// 打开强化界面
        /// </summary>
        public void OpenItemStrengthenDialog()
        {
            // The page is chosen before opening. Without a dialog, SetCurRemakePage only records
            // the core, and OnRemakeDlgOpen later selects the tab and enters it. The other
            // Open...Dialog methods follow the same order.
            SetCurRemakePage(PAGE_STRENGTHEN);

            OpenItemRemakeDialog();
        }

        /// <summary>
        /// Does nothing if the dialog was never created or has been disposed.
        /// </summary>
        public void CloseItemRemakeDialog()
        {
            if (_remakeDlg != null)
            {
                _remakeDlg.Close();
            }
        }

        /// <summary>
        /// 打开升级界面
        /// </summary>
        public void OpenItemLevelUpDialog()
        {
            SetCurRemakePage(PAGE_LEVELUP);

            OpenItemRemakeDialog();
        }

        /// <summary>
        /// 打开宝石合成界面
        /// </summary>
        public void OpenGemComposeDialog()
        {
            SetCurRemakePage(PAGE_GEM_COMPOSE);

            OpenItemRemakeDialog();
        }

        /// <summary>
        /// 打开宝石镶嵌界面
        /// </summary>
        public void OpenItemGemMountDialog()
        {
            SetCurRemakePage(PAGE_GEM_MOUNT);

            OpenItemRemakeDialog();
        }

        /// <summary>
        /// 打开物品洗练界面
        /// </summary>
        public void OpenItemImproveDialog()
        {
            SetCurRemakePage(PAGE_IMPROVE);

            OpenItemRemakeDialog();
        }

        /// <summary>
        /// 橙装改造
        /// </summary>
        public void OpenOrangeRemakeDialog()
        {
            SetCurRemakePage(PAGE_ORANGE_REMAKE);
            OpenItemRemakeDialog();
        }
        /// <summary>
        /// 打开附星界面
        /// </summary>
        public void OpenAttachStarDialog()
        {
            SetCurRemakePage(PAGE_ATTACH_STAR);
            OpenItemRemakeDialog();
        }

        /// <summary>
        /// Red-point updates are dropped while the dialog is hidden. OnRemakeDlgOpen sets them from
        /// EquipLogic on every open.
        /// </summary>
        public void ShowRedPoint(int type, bool show)
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            _remakeDlg.ShowRedPoint(type, show);
        }
        #endregion


        #region

        /// <summary>
        /// 打开界面
        /// </summary>
        private void ShowItemRemakeDialog()
        {
            if (_remakeDlg == null)
            {
                // Creation and handler wiring happen once per dialog instance. OnRemakeDlgUninit
                // nulls the field, so a later open creates and wires a new one.
                _remakeDlg = UIAssets.CreateDialog<ItemRemakeDialog>("ItemRemakePanel.dat", "ItemRemakeDialog");
                _remakeDlg.closeDialogHandle += OnRemakeDlgClose;
                _remakeDlg.openDialogHandle += OnRemakeDlgOpen;
                _remakeDlg.disposeHandle += OnRemakeDlgUninit;

                AddDialog(_remakeDlg);
            }

            _remakeDlg.Show();
        }
       

        /// <summary>
        /// 界面销毁
        /// </summary>
        private void OnRemakeDlgUninit()
        {
            // The selection is cleared while _remakeDlg is still set, so the active core gets
            // OnLeave before the page views are detached.
            SetCurRemakePage(-1);

            //清空容器
            _strengthenCore.SetStrengthenPage(null);
            _levelUpCore.SetLevelUpPage(null);
            _gemMountCore.SetGemMountPage(null);
            _gemComposeCore.SetGemComposePage(null);
			_improveCore.SetImprovePage(null);
            _legencyCore.SetLegencyRemakePage(null);
            _itemOrangeRemake.SetLevelUpPage(null);
            _attachStarCore.SetAttachStarPage(null);
            // Cleared last. The next OpenItemRemakeDialog therefore goes through the asset load
            // again.
            _remakeDlg = null;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        private void OnRemakeDlgOpen()
        {
            // Red points are set from EquipLogic every time the dialog opens, not only the first
            // time.
            _remakeDlg.ShowRedPoint(PAGE_STRENGTHEN, EquipLogic.Instance().GetCanStrengthen());
            _remakeDlg.ShowRedPoint(PAGE_LEVELUP, EquipLogic.Instance().GetCanLevelUp());
            _remakeDlg.ShowRedPoint(PAGE_GEM_MOUNT, EquipLogic.Instance().GetCanGemMount());
            _remakeDlg.ShowRedPoint(PAGE_LEGENCY, EquipLogic.Instance().GetCanLegencyRemake());
            _remakeDlg.ShowRedPoint(PAGE_IMPROVE, EquipLogic.Instance().GetCanImprove());
            _remakeDlg.ShowRedPoint(PAGE_GEM_COMPOSE, EquipLogic.Instance().GetCanGemCompose());
            _remakeDlg.ShowRedPoint(PAGE_ORANGE_REMAKE, EquipLogic.Instance().GetCanOrangeRemake());


            GUIDialogManager.Instance().AddDialog(_remakeDlg, true);

            //等初始化完成再设置容器
            if (_remakeDlg.IsFirstOpen)
            {
                // Page views are bound only on the first open, after the dialog has initialized
                // them. Later opens reuse the same bindings until disposal.
                _strengthenCore.SetStrengthenPage(_remakeDlg.StrengthenPage);
                _levelUpCore.SetLevelUpPage(_remakeDlg.LevelUpPage);
                _gemMountCore.SetGemMountPage(_remakeDlg.GemMountPage);
                _gemComposeCore.SetGemComposePage(_remakeDlg.GemComposePage);
                _improveCore.SetImprovePage(_remakeDlg.ItemImprovePage);
                _legencyCore.SetLegencyRemakePage(_remakeDlg.LegencyRemakePage);
                _itemOrangeRemake.SetLevelUpPage(_remakeDlg.OrangeRemakePage);
                _attachStarCore.SetAttachStarPage(_remakeDlg.AttachStarPage);
            }
            // Tab flags are pushed on first open and after a close. While the dialog exists,
            // EnableTab also updates it directly.
            if (_remakeDlg.IsFirstOpen || _remakeDlg.HasClose)
            {
                for (int i = 0; i < PAGE_COUNT; i++)
                {
                    _remakeDlg.EnableTab(i, _pageEnableCheck[i]);
                }
            }

            // With no selection (fresh start, or after Clear or disposal), the strengthen page is
            // the default. Because _remakeDlg is set by now, this call also runs OnEnter on it.
            if (_curSelPage == -1)
            {
                SetCurRemakePage(PAGE_STRENGTHEN);
            }

            // The dialog's visible tab is synced to _curSelPage, which may have been chosen before
            // the dialog existed.
            _remakeDlg.SetCurSelPage(_curSelPage);

            if (_remakeDlg.IsFirstOpen)
            {
                SetCurRemakePage(_curSelPage);
            }

            // Every open ends by entering the active core. OnRemakeDlgClose calls OnLeave on the
            // same core.
            if (_curRemakeCore != null)
            {
                _curRemakeCore.OnEnter();
            }
        }

        /// <summary>
        /// 得到改造核心
        /// </summary>
        private ItemRemakeCoreBase GetRemakeCore(int index)
        {
            // Indices outside 0..PAGE_COUNT-1, such as -1 or 8, log an error and return null.
            if (index < 0 || index >= PAGE_COUNT)
            {
                Module.Log.Error("ItemRemakeLogic.GetRemakeCore index out of range:" + index);
                return null;
            }

            return _pageCoreList[index];
        }

        /// <summary>
        /// 开启页签
        /// </summary>
        public void EnableTab(int tabIndex, bool enable)
        {
            if (tabIndex < 0 || tabIndex >= PAGE_COUNT)
            {
                Module.Log.Error("ItemRemakeLogic.EnableTab index out of range:" + tabIndex);
                return;
            }

            // An unchanged flag returns early. EquipLogic and the dialog are notified only when
            // the value actually changes.
            if (_pageEnableCheck[tabIndex] == enable)
            {
                return;
            }

            _pageEnableCheck[tabIndex] = enable;

            // EquipLogic is told about the change even when no dialog exists. The flag is still
            // stored for the next open.
            EquipLogic.Instance().OnTabEnable(tabIndex, enable);

            if (_remakeDlg != null)
            {
                _remakeDlg.EnableTab(tabIndex, enable);
            }
        }

        /// <summary>
        /// 开启判断
        /// </summary>
        public bool IsTabEnable(int index)
        {
            // Out-of-range indices log an error and count as disabled.
            if (index < 0 || index >= PAGE_COUNT)
            {
                Module.Log.Error("ItemRemakeLogic.EnableTab index out of range:" + index);
                return false;
            }

            return _pageEnableCheck[index];
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnRemakeDlgClose()
        {
            // Closing only leaves the active core. The selection is kept, so the next open returns
            // to the same page.
            if (_curRemakeCore != null)
            {
                _curRemakeCore.OnLeave();
            }
        }

        /// <summary>
        /// 标签页被点击
        /// </summary>
        public void OnTriggerRemakePage(int pageIndex)
        {
            SetCurRemakePage(pageIndex);
        }

        /// <summary>
        /// Passing the current index again is a no-op, so repeat clicks on a tab do not re-run
        /// OnLeave and OnEnter. A negative index clears the core. A non-negative index is used
        /// directly into _pageCoreList, so callers pass a PAGE_ constant.
        /// </summary>
        private void SetCurRemakePage(int index)
        {
            if (_curSelPage == index)
            {
                return;
            }

            _curSelPage = index;

            if (_curSelPage >= 0)
            {
                SetCurRemakePage(_pageCoreList[_curSelPage]);
            }
            else
            {
                SetCurRemakePage(null);
            }
        }
        /// <summary>
        /// 设置当前改造页
        /// </summary>
        private void SetCurRemakePage(ItemRemakeCoreBase core)
        {
            // Leaving is signalled only while a dialog exists. Without one, the old core is simply
            // replaced.
            if (_curRemakeCore != null)
            {
                if (_remakeDlg != null)
                {
                    _curRemakeCore.OnLeave();
                }

                _curRemakeCore = null;
            }

            _curRemakeCore = core;
            // Entering likewise needs a dialog. Otherwise OnRemakeDlgOpen enters the core later.
            if (_curRemakeCore != null && _remakeDlg != null)
            {
                _curRemakeCore.OnEnter();
            }
        }

        /// <summary>
        /// 是否最大的物品级别
        /// </summary>
        public static bool IsMaxItemLevel(ItemTemplate item)
        {
            // Returns true only for items at or above LEGENCY_ITEM_LEVEL that have no craft
            // product template for 13 and their type ID. Null items and lower levels return false.
            if (item == null)
            {
                return false;
            }

            if (item.ItemLevel >= GlobalValueData.LEGENCY_ITEM_LEVEL)
            {
                CraftProductTemplate template = CraftProductData.Instance().GetCraftProductTemplate(
                    13, item.ItemTypeID, false);
                if (template == null)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion


        #region

        /// <summary>
        /// 点击结果道具事件
        /// </summary>
        public void OnTriggerResultItem()
        {
            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnTriggerResultItem();
        }

        /// <summary>
        /// 点击道具栏事件
        /// </summary>
        public void OnTriggerItem(ushort globalIndex)
        {
            // While the pet remake view shows, the click also goes to RideRemakeLogic, and then
            // still continues to the active core.
            if (PetRemakeLogic.Instance().IsShowRemake())
            {
                RideRemakeLogic.Instance().OnTriggerItem(globalIndex);
            }
    

            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnTriggerItem(globalIndex);
        }

        /// <summary>
        /// 查看道具详细
        /// </summary>
        public void OnTriggerItemDetail(ushort globalIndex)
        {
            // Only gems open a detail view. Unknown indices and non-gem items are ignored.
            ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
            if (inst == null)
            {
                return;
            }

            if (inst.itemTemplate.IsGem())
            {
                ItemDetailLogic.Instance().ShowItemDetail((uint)inst.itemTemplate.ItemTypeID);
            }
        }

        /// <summary>
        /// 点击手动改造事件
        /// </summary>
        public void OnTriggerRemake()
        {
            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnTriggerRemake();
        }

        /// <summary>
        /// 点击自动改造事件
        /// </summary>
        public void OnTriggerAutoRemake()
        {
            // Auto remake is ignored while the dialog is hidden.
            if (!IsRemakeShow())
            {
                return;
            }

            _curRemakeCore.OnTriggerAutoRemake();
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        private bool IsRemakeShow()
        {
            return _remakeDlg != null && _remakeDlg.IsShow();
        }

        /// <summary>
        /// 改造成功
        /// </summary>
        public void OnRemakeSuccess(ushort globalIndex)
        {
            // Success and failure results that arrive while the dialog is hidden are dropped, not
            // queued.
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            _curRemakeCore.OnRemakeSuccess(globalIndex);
        }

        /// <summary>
        /// 改造失败
        /// </summary>
        public void OnRemakeFailed()
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            _curRemakeCore.OnRemakeFailed();
        }

        /// <summary>
        /// 道具槽变化
        /// </summary>
        public void OnBagItemChange()
        {
            // The bag, money, item-remove and consume handlers below share this guard: they need a
            // visible dialog and an active core.
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnBagItemChange();
        }

        /// <summary>
        /// 背包道具添加
        /// </summary>
        public void OnBagItemAdd(ItemInst inst)
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnBagItemAdd(inst);
        }

        /// <summary>
        /// 道具槽更新
        /// </summary>
        public void OnBagItemUpdate(ItemInst inst)
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnBagItemUpdate(inst);
        }

        /// <summary>
        /// 点击选宝石
        /// </summary>
        public void OnTriggerPickGem(int holeIndex)
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == null)
            {
                return;
            }

            // Hole picks always go to the gem mount core, whichever core is active.
            _gemMountCore.OnTriggerPickGem(holeIndex);
        }

        /// <summary>
        /// 选择道具槽
        /// </summary>
        public void OnTriggerOpItem(int opIndex)
        {
            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnTriggerOpItem(opIndex);
        }

        /// <summary>
        /// 点击保护卡事件
        /// </summary>
        public void OnTriggerUseSecureAmulet(bool arg)
        {
            // Goes straight to the gem compose core, with no visibility or page check.
            _gemComposeCore.OnTriggerUseAmulet(arg);
        }

        /// <summary>
        /// 玩家金钱变化
        /// </summary>
        public void OnRoleMoneyChange()
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnRoleMoneyChange();
        }

        /// <summary>
        /// 点击保护卡事件
        /// </summary>
        public void OnTriggerSecureAmulet()
        {
            // Shows the detail view of the secure amulet item defined in GlobalValueData.
            ItemDetailLogic.Instance().ShowItemDetail(GlobalValueData.ITEMID_SECURE_AMULET);
        }

        /// <summary>
        /// 装备强化是否可强化
        /// </summary>
        public void OnEquipCanStrengthenChange(ushort globalIndex, bool oldValue)
        {
            // Each OnEquipCan...Change handler refreshes the item only when its own page is the
            // active one. oldValue is not used by any of them.
            if (_curRemakeCore == _strengthenCore)
            {
                _curRemakeCore.UpdateEquipItem(globalIndex);
            }
        }

        /// <summary>
        /// 装备是否可升级
        /// </summary>
        public void OnEquipCanLevelUpChange(ushort globalIndex, bool oldValue)
        {
            if (_curRemakeCore == _levelUpCore)
            {
                _curRemakeCore.UpdateEquipItem(globalIndex);
            }
        }
        /// <summary>
        /// The orange remake variant calls its typed field directly, with the same page check.
        /// </summary>
        public void OnEquipCanOrangeRemakeChange(ushort globalIndex, bool oldValue)
        {
            if (_curRemakeCore == _itemOrangeRemake)
            {
                _itemOrangeRemake.UpdateEquipItem(globalIndex);
            }

        }
        /// <summary>
        /// 装备是否可镶嵌
        /// </summary>
        public void OnEquipCanGemMountChange(ushort globalIndex, bool oldValue)
        {
            if (_curRemakeCore == _gemMountCore)
            {
                _curRemakeCore.UpdateEquipItem(globalIndex);
            }
        }
        /// <summary>
        /// 装备是否可传奇改造
        /// </summary>
        public void OnEquipCanLegencyRemakeChange(ushort globalIndex, bool oldValue)
        {
            if (_curRemakeCore == _legencyCore)
            {
                _curRemakeCore.UpdateEquipItem(globalIndex);
            }
        }
        /// <summary>
        /// 装备是否可洗练
        /// </summary>
        public void OnEquipCanImproveChange(ushort globalIndex, bool oldValue)
        {
            if (_curRemakeCore == _improveCore)
            {
                _curRemakeCore.UpdateEquipItem(globalIndex);
            }
        }
        

        #endregion

        #region

        /// <summary>
        /// 重置点击
        /// </summary>
        public void OnTriggerGemComposeReset()
        {
            // Reset goes to the gem compose core directly, whichever page is active.
            _gemComposeCore.OnTriggerReset();
        }

        /// <summary>
        /// 道具缓存清除
        /// </summary>
        public void OnItemRemove(ushort cate, ushort itemTypeId)
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnItemRemove(cate, itemTypeId);
        }

        /// <summary>
        /// 点击消耗品
        /// </summary>
        public void OnTriggerConsumeItem(int opIndex)
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == null)
            {
                return;
            }

            _curRemakeCore.OnTriggerConsumeItem(opIndex);
        }

        /// <summary>
        /// 是否已是物品最高洗练等级
        /// </summary>
        public static bool IsMaxImproveLevel(ItemInst inst)
        {
            // "Max" means no improve template exists for the item subclass at GetImproveLevel()+1.
            // For example, level 5 looks up 6, and a missing entry returns true. Null inputs
            // return false.
            if (inst == null || inst.itemTemplate == null)
            {
                return false;
            }
            ItemImproveTemplate improveTemplate = ItemImproveData.Instance().GetImproveTemplate(
                inst.itemTemplate.ItemSubclass, (ushort)(inst.GetImproveLevel() + 1), false);

            return improveTemplate == null;
        }

        /// <summary>
        /// 背包材料变化
        /// </summary>
        public void OnBagMaterialChange()
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            // Material changes matter only to the improve page. OnMouldItemChange below uses the
            // same filter.
            if (_curRemakeCore == _improveCore)
            {
                _improveCore.OnBagMaterialChange();
            }
        }

        /// <summary>
        /// 洗练图纸改变
        /// </summary>
        public void OnMouldItemChange(ItemInst inst)
        {
            if (_remakeDlg == null || !_remakeDlg.IsShow())
            {
                return;
            }

            if (_curRemakeCore == _improveCore)
            {
                _improveCore.OnMouldChange(inst);
            }
        }
        #endregion
    }
}
