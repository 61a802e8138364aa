/*
 * Coordinates the ride remake dialog and its six page handlers, one per page index from activate
 * to skill. The constructor fills _logics so that a page index maps straight to its handler, and
 * _curLogic tracks the active one. Loading and showing the dialog hooks open, close and dispose
 * handlers. Opening binds each page to its UI on first open, reapplies tab states and red points,
 * and enters the current page. Game events arrive through the public On* methods, which do nothing
 * unless the dialog is showing. They then go to the current page, or only to the skill or improve
 * handler. The Can* and Get*ProductTemplate helpers decide whether a strengthen, train or star
 * action can be paid for.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using TELNERIO.Proto;
using Engine.Json;
using World;
using World.Item;
using Game.UI;
using Data;
using VFS;
using Module;

namespace Game.GameLogic
{
    public class RideRemakeLogic : LogicBase
    {
        #region 静态
        /// <summary>
        /// Holds the one shared instance, which Instance() creates lazily.
        /// </summary>
        static RideRemakeLogic s_instance;
        #endregion

        #region 页
        /// <summary>
        /// These page indices double as indices into _logics and _tabEnable and as the tab indices
        /// passed to the dialog. They must stay in 0..PAGE_COUNT-1 and match the constructor's
        /// assignment order.
        /// </summary>
        public const int PAGE_ACTIVATE = 0;
        public const int PAGE_STRENGTHEN = 1;
        public const int PAGE_STAR = 2;
        public const int PAGE_TRAIN = 3;
        public const int PAGE_IMPROVE = 4;
        public const int PAGE_SKILL = 5;
        /// <summary>
        /// Size of both per-page arrays. EnableTab and IsTabEnable reject any index outside
        /// 0..PAGE_COUNT-1.
        /// </summary>
        public const int PAGE_COUNT = 6;
        #endregion

        /// <summary>
        /// The page handler that receives forwarded events. It is null before any page is entered
        /// and after a switch to page -1.
        /// </summary>
        PetRemakeCoreBase _curLogic = null;

        /// <summary>
        /// Indexed by the PAGE_ constants, so _logics[_curPage] yields the handler for a page. The
        /// typed fields below point to the same objects, so page-specific calls and identity checks
        /// such as _curLogic == _skill need no casts.
        /// </summary>
        PetRemakeCoreBase[] _logics = new PetRemakeCoreBase[PAGE_COUNT];
        RideRemakeActivate _activate = null;
        RideRemakeStrengthen _strengthen = null;
        RideRemakeStar _star = null;
        RideRemakeTrain _train = null;
        RideRemakeImprove _improve = null;
        RideRemakeSkill _skill = null;

        /// <summary>
        /// Null until the panel asset is loaded and the dialog created, and set back to null when
        /// the dialog is disposed. Most methods treat null the same as "not showing".
        /// </summary>
        RideRemakeDialog _dialog = null;

        /// <summary>
        /// Remembers tab enable states even while no dialog exists, so they can be pushed to a new
        /// or reopened dialog.
        /// </summary>
        bool[] _tabEnable = new bool[PAGE_COUNT];

        #region 当前选择
        /// <summary>
        /// A value of -1 means no page is chosen. The open handler then falls back to
        /// PAGE_ACTIVATE, and the close handler resets it to -1.
        /// </summary>
        int _curPage = -1;
        /// <summary>
        /// The last pet picked through OnTriggerPet. It is kept across page switches so each page
        /// can preselect the same pet through GetSelPetID.
        /// </summary>
        ulong _preSelPetID;
        #endregion

        #region 接口
        /// <summary>
        /// Builds all six handlers up front and marks every tab enabled. The pages are bound to
        /// their UI objects only later, on the dialog's first open.
        /// </summary>
        public RideRemakeLogic()
        {
            _logics[PAGE_ACTIVATE] = _activate = new RideRemakeActivate();
            _logics[PAGE_STRENGTHEN] = _strengthen = new RideRemakeStrengthen();
            _logics[PAGE_STAR] = _star = new RideRemakeStar();
            _logics[PAGE_TRAIN] = _train = new RideRemakeTrain();
            _logics[PAGE_IMPROVE] = _improve = new RideRemakeImprove();
            _logics[PAGE_SKILL] = _skill = new RideRemakeSkill();

            for (int i = 0; i < RideRemakeLogic.PAGE_COUNT; i++)
            {
                _tabEnable[i] = true;
            }
        }

        /// <summary>
        /// Returns the shared instance, creating it on the first call; every later call returns the
        /// same object.
        /// </summary>
        public static RideRemakeLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new RideRemakeLogic();
            }

            return s_instance;
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Switches to page -1 first, so the active page gets OnLeave if a dialog still exists.
        /// Then every non-null handler drops its state through OnClear.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            _SetLogic(-1);
            foreach (PetRemakeCoreBase logic in _logics)
            {
                if (logic == null)
                {
                    continue;
                }

                logic.OnClear();
            }
        }

        /// <summary>
        /// Per-frame ticking reaches only the active page, and only while the dialog is visible.
        /// </summary>
        public override void Update(float time)
        {
            base.Update(time);

            if (IsShowRemake())
            {
                if (_curLogic != null)
                {
                    _curLogic.Update(time);
                }
            }
        }

        /// <summary>
        /// The first call loads the panel asset asynchronously and finishes in the progress
        /// callback. Later calls reuse the existing dialog and just show it again.
        /// </summary>
        public void OpenRideRemakeDialog()
        {
            if (_dialog == null)
            {
                // 加载坐骑界面的Dialog
                UIAssets.LoadUIPanel("RidePanel.dat", OnPetRemakeUILoadProgress);
                return;
            }

            _OnPetRemakeUILoaded();
        }

        /// <summary>
        /// Called as loading advances. Only a progress of 1.0 or more creates and shows the dialog.
        /// </summary>
        private void OnPetRemakeUILoadProgress(float fProcess)
        {
            if (fProcess >= 1.0f)
            {
                _OnPetRemakeUILoaded();
            }
        }

        /// <summary>
        /// Creates the dialog once, registers it with the logic base and subscribes the open, close
        /// and dispose handlers, which drive all page setup. If creation returns null, nothing is
        /// shown and _dialog stays null, so the next OpenRideRemakeDialog starts a new load.
        /// </summary>
        private void _OnPetRemakeUILoaded()
        {
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<RideRemakeDialog>("RidePanel.dat", "RideRemakeDialog");
                if (_dialog == null)
                {
                    return;
                }
                AddDialog(_dialog);
                _dialog.openDialogHandle += OnPetRemakeOpenHandle;
                _dialog.closeDialogHandle += OnPetRemakeClose;
                _dialog.disposeHandle += OnPetRemakeDispose;
            }

            _dialog.Show();
        }

        /// <summary>
        /// Dropping the reference makes IsShowRemake false and makes the next OpenRideRemakeDialog
        /// load and create a fresh dialog.
        /// </summary>
        void OnPetRemakeDispose()
        {
            _dialog = null;
        }

        public void ClosePetRemakeDialog()
        {
            if (_dialog != null)
            {
                _dialog.Close();
            }
        }

        /// <summary>
        /// Only stores the index, which the open handler reads on the next open to select and enter
        /// that page. OnTriggerRemakePage is the call that switches pages with leave and enter.
        /// </summary>
        public void SetCurPage(int nPage)
        {
            _curPage = nPage;
        }

        public void SetSelPetID(ulong nPetID)
        {
            _preSelPetID = nPetID;
        }

        public ulong GetSelPetID()
        {
            return _preSelPetID;
        }

        /// <summary>
        /// Out-of-range indices are logged and ignored, and setting the same value again does
        /// nothing. Without a dialog the value is only stored; the open handler applies it on first
        /// open or after a close.
        /// </summary>
        public void EnableTab(int nType, bool bEnable)
        {
            if (nType < 0 || nType >= PAGE_COUNT)
            {
                Log.Error("RideRemakeLogic.EnableTab index out of range:" + nType);
                return;
            }

            if (_tabEnable[nType] == bEnable)
            {
                return;
            }
            _tabEnable[nType] = bEnable;

            if (_dialog != null)
            {
                _dialog.EnableTab(nType, bEnable);
            }
        }

        /// <summary>
        /// Reports the stored state, not the dialog's. Out-of-range indices log an error and read
        /// as disabled.
        /// </summary>
        public bool IsTabEnable(int nType)
        {
            if (nType < 0 || nType >= PAGE_COUNT)
            {
                Log.Error("ItemRemakeLogic.IsTabEnable index out of range:" + nType);
                return false;
            }

            return _tabEnable[nType];
        }
        #endregion

        #region 事件

        /// <summary>
        /// Runs when the dialog opens. On the first open it hands each page handler its UI page and
        /// calls OnInit on all of them. Red points for the first five pages are recomputed from
        /// RideRemakeCheckLogic on every open. Finally the chosen page is selected in the dialog
        /// and entered.
        /// </summary>
        private void OnPetRemakeOpenHandle()
        {
            GUIDialogManager.Instance().AddDialog(_dialog, true);

            if (_dialog.IsFirstOpen)
            {
                _activate.SetActivagePage(_dialog.TrideActivatePage);
                _strengthen.SetStrengthenPage(_dialog.TrideStrengthenPage);
                _star.SetStarPage(_dialog.TrideStarPage);
                _train.SetTrainPage(_dialog.TrideTrainPage);
                _improve.SetImprovePage(_dialog.TrideImprovePage);
                _skill.SetPetSkillPage(_dialog.TrideSkillPage);

                // 执行OnInit命令
                foreach (PetRemakeCoreBase logic in _logics)
                {
                    if (logic == null)
                    {
                        continue;
                    }

                    logic.OnInit();
                }
            }

            // Pushes the stored states so that the dialog's tabs match _tabEnable after a first
            // open or after a close.
            if (_dialog.IsFirstOpen || _dialog.HasClose)
            {
                for (int i = 0; i < PAGE_COUNT; i++)
                {
                    _dialog.EnableTab(i, _tabEnable[i]);
                }
            }

            // 根据所有的pet的数值来，设置红点线
            _dialog.ShowRedPoint(PAGE_ACTIVATE, RideRemakeCheckLogic.Instance().GetCanRideActivate());
            _dialog.ShowRedPoint(PAGE_STRENGTHEN, RideRemakeCheckLogic.Instance().GetCanRideStrengthen());
            _dialog.ShowRedPoint(PAGE_STAR, RideRemakeCheckLogic.Instance().GetCanRideStar());
            _dialog.ShowRedPoint(PAGE_TRAIN, RideRemakeCheckLogic.Instance().GetCanRideTrain());
            _dialog.ShowRedPoint(PAGE_IMPROVE, RideRemakeCheckLogic.Instance().GetCanRideImprove());

            // With no page chosen, this selects the unlock tab by setting _curPage to 0. It is
            // entered below.
            if (_curPage == -1)
            {
                _curPage = PAGE_ACTIVATE;
            }

            _dialog.SetCurSelPage(_curPage);
            // Assigned directly instead of through _SetLogic. The close handler already called
            // OnLeave on the previous page, and the OnEnter below enters this one.
            _curLogic = _logics[_curPage];

            if (_dialog.IsFirstOpen)
            {
                _SetLogic(_curPage);
            }

            if (_curLogic != null)
            {
                _curLogic.OnEnter();
            }
        }

        /// <summary>
        /// Leaves the active page and resets _curPage, so the next open starts on the activate page
        /// unless SetCurPage is called first. The dialog content is cleared, but the _dialog
        /// reference is kept for the next open.
        /// </summary>
        private void OnPetRemakeClose()
        {
            if (_curLogic != null)
            {
                _curLogic.OnLeave();
                _curPage = -1;
            }

            // 界面销毁
            if (_dialog != null)
            {
                _dialog.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Switches pages while the dialog is open: the old handler leaves and the new one enters.
        /// </summary>
        public void OnTriggerRemakePage(int nPageType)
        {
            _SetLogic(nPageType);
        }

        /// <summary>
        /// Choosing the page that is already current does nothing. A negative index leaves the
        /// current page without entering another. Callers must pass -1 or an index in
        /// 0..PAGE_COUNT-1, because any other non-negative value indexes _logics directly.
        /// </summary>
        public void _SetLogic(int nPageType)
        {
            if (_curPage == nPageType)
                return;
            _curPage = nPageType;
            if (_curPage >= 0)
            {
                _SetLogic(_logics[_curPage]);
            }
            else
            {
                _SetLogic((PetRemakeCoreBase)null);
            }
        }

        /// <summary>
        /// OnLeave and OnEnter run only while a dialog exists, so without one this just swaps the
        /// reference with no UI callbacks.
        /// </summary>
        void _SetLogic(PetRemakeCoreBase logic)
        {
            // 首先离开当前页面
            if (_curLogic != null)
            {
                if (_dialog != null)
                {
                    _curLogic.OnLeave();
                }

                _curLogic = null;
            }

            _curLogic = logic;

            // 设置坐骑页后，执行一次刷新界面的操作
            if (_curLogic != null)
            {
                if (_dialog != null)
                {
                    _curLogic.OnEnter();
                }
            }
        }

        /// <summary>
        /// Lets a page handler ask whether it is the visible page. The answer is false whenever the
        /// dialog is hidden or absent.
        /// </summary>
        public bool IsCurLogic(PetRemakeCoreBase logic)
        {
            if (!IsShowRemake())
            {
                return false;
            }

            return logic == _curLogic;
        }

        public bool IsShowRemake()
        {
            return _dialog != null && _dialog.IsShow();
        }

        // 选中一个宠物
        public void OnTriggerPet(ulong nPetID)
        {
            // The ID is stored before forwarding, so other pages can preselect the same pet
            // through GetSelPetID. Nothing is stored when no page is active.
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                SetSelPetID(nPetID);

                _curLogic.OnTriggerPet(nPetID);
            }
        }

        /// <summary>
        /// Item clicks go to the improve handler whatever page is current, as long as the dialog is
        /// visible.
        /// </summary>
        public void OnTriggerItem(ushort nGlobalItemIndex)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_improve != null)
            {
                _improve.OnTriggerItem(nGlobalItemIndex);
            }
        }

        public void OnTriggerPreview()
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnTriggerPreview();
            }
        }

        public void OnTriggerRemake()
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnTriggerRemake();
            }
        }

        public void OnRoleLevelChange()
        {
            return;
        }

        public void OnRoleMoneyChange()
        {
            if (IsShowRemake())
            {
                if (_curLogic != null)
                {
                    _curLogic.OnRoleMoneyChange();
                }
            }
        }

        /// <summary>
        /// Skill book and skill events like this one reach only the skill handler, and only when it
        /// is the current page; otherwise they are dropped.
        /// </summary>
        public void OnPetBookRemove(ushort globalBagIndex)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _skill)
            {
                _skill.OnPetBookRemove(globalBagIndex);
            }
        }

        public void OnPetBookAdd(ItemInst itemInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _skill)
            {
                _skill.OnPetBookAdd(itemInst);
            }
        }

        public void OnPetBookUpdate(ItemInst itemInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _skill)
            {
                _skill.OnPetBookUpdate(itemInst);
            }
        }

        public void OnPetSkillUpdate(PetInst petInst, int nSkillIndex)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _skill)
            {
                _skill.OnPetSkillUpdate(petInst, nSkillIndex);
            }
        }

        /// <summary>
        /// Pet-level events from here on go to whichever page is current, and each page handler
        /// decides how to react.
        /// </summary>
        public void OnPetRemove(ulong nPetID)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetRemove(nPetID);
            }
        }

        public void OnPetAdd(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetAdd(petInst);
            }
        }

        public void OnPetUpdate(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetUpdate(petInst);
            }
        }

        public void OnPetExpChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetExpChange(petInst);
            }
        }

        public void OnPetStarLevelChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetStarLevelChange(petInst);
            }
        }

        public void OnPetStrengthenLevelChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetStrengthenLevelChange(petInst);
            }
        }

        public void OnPetLevelChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetLevelChange(petInst);
            }
        }

        public void OnPetPropertyChange(PetInst petInst, ushort nIndex, int nValue)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetPropertyChange(petInst, nIndex, nValue);
            }
        }

        public void OnPetTrainPropertyChange(PetInst petInst, ushort nIndex, int nValue)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetTrainPropertyChange(petInst, nIndex, nValue);
            }
        }

        public void OnPetRideChange(ulong nOrgPetID, ulong nCurPetID)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnPetRideChange(nOrgPetID, nCurPetID);
            }
        }

        public void OnStrengthenFailCountChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnStrengthenFailCountChange(petInst);
            }
        }

        public void OnStarFailCountChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnStarFailCountChange(petInst);
            }
        }

        public void OnBagItemChange()
        {
            if (IsShowRemake())
            {
                if (_curLogic != null)
                {
                    _curLogic.OnBagItemChange();
                }
            }
        }

        /// <summary>
        /// The current page gets two calls for each change: the general OnBagItemChange, then the
        /// item-specific callback. The add and remove handlers below follow the same order.
        /// </summary>
        public void OnBagItemUpdate(ItemInst itemInst)
        {
            // 首先触发One函数，再触发Multi函数发送背包数据
            OnBagItemChange();

            if (IsShowRemake())
            {
                if (_curLogic != null)
                {
                    _curLogic.OnBagItemUpdate(itemInst);
                }
            }
        }

        public void OnBagItemAdd(ItemInst itemInst)
        {
            // 首先触发One函数，再触发Multi函数发送背包数据
            OnBagItemChange();

            if (IsShowRemake())
            {
                if (_curLogic != null)
                {
                    _curLogic.OnBagItemAdd(itemInst);
                }
            }
        }

        public void OnBagItemRemove(ushort oldGlobalIndex, ushort newGlobalIndex)
        {
            // 首先触发One函数，再触发Multi函数发送背包数据
            OnBagItemChange();

            if (IsShowRemake())
            {
                if (_curLogic != null)
                {
                    _curLogic.OnBagItemRemove(oldGlobalIndex, newGlobalIndex);
                }
            }
        }

        // Skill
        public void OnPetSkillExtendCountChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _skill)
            {
                _skill.OnPetSkillExtendCountChange(petInst);
            }
        }

        public void OnPetEmptySkillCountChange(PetInst petInst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _skill)
            {
                _skill.OnPetEmptySkillCountChange(petInst);
            }
        }

        public void OnTriggerLockButton()
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _skill)
            {
                _skill.OnTriggerLockButton();
            }
        }

        public void OnTriggerRemakeConsume(int nItemID)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic != null)
            {
                _curLogic.OnTriggerRemakeConsume(nItemID);
            }
        }

        /// <summary>
        /// Red-point requests made while the dialog is hidden are dropped. The open handler
        /// recomputes the first five pages on the next open.
        /// </summary>
        public void ShowRedPoint(int nIndex, bool bShow)
        {
            if (_dialog == null || !_dialog.IsShow())
            {
                return;
            }

            _dialog.ShowRedPoint(nIndex, bShow);
        }

        /// <summary>
        /// Skill slot and skill-book picks are ignored unless the skill page is both current and
        /// visible.
        /// </summary>
        public void OnTriggerSkill(int index)
        {
            if (IsShowRemake() && _curLogic == _skill)
            {
                _skill.OnTriggerSkill(index);
            }
        }

        public void OnTriggerSkillBook(ushort nGlobalBagIndex)
        {
            if (IsShowRemake() && _curLogic == _skill)
            {
                _skill.SetSelectBookGlobalIndex(nGlobalBagIndex);
            }
        }

        public void OnPetCountChange()
        {
            return;
        }

        // 这个函数由刷新按钮激活状态的函数来调用，并返回具体的状态
        public bool CanStrengthen(PetInst petInst, bool bConsume, IAutoBuyListener autoListener = null)
        {
            // Checks in order that the pet is present, is not at max strengthen level, has a
            // product template for its level, and can pay the cost. With bConsume true, reaching
            // the max level also shows a system message. With a non-null autoListener, only the
            // cause flags from CantRemakeConsumeCause are tested, each through CheckCause in a
            // fixed order, and the listener is not passed on. Otherwise CheckRemakeConsume
            // decides, given the pet and bConsume.
            if (petInst == null)
            {
                return false;
            }

            if (PetLogic.IsMaxStrengthenLevel(petInst))
            {
                if (bConsume)
                {
                    // 坐骑强化提示
                    SystemInfoManager.Instance().ShowSystemInfo(9306, null, null, null);
                }
                return false;
            }

            IProductTemplateListener productTemplate = GetStrengthenProductTemplate(petInst);
            if (productTemplate == null)
            {
                return false;
            }

            if (autoListener != null)
            {
                uint cause = CraftProductHelper.CantRemakeConsumeCause(productTemplate);
                if (!PetRemakeLogic.Instance().CheckCause(cause, 2u, 1005))        // 宠物强化VIP权限不足
                {
                    return false;
                }

                if (!PetRemakeLogic.Instance().CheckCause(cause, 1u, 1009))      // 物品数量不足
                {
                    return false;
                }

                if (!PetRemakeLogic.Instance().CheckCause(cause, 8u, 9261))        // 货币数量不足
                {
                    return false;
                }
            }
            else
            {
                if (!CraftProductHelper.CheckRemakeConsume(productTemplate, petInst, bConsume))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The template is keyed by pet template ID and current strengthen level, so the returned
        /// cost changes as the level rises.
        /// </summary>
        public IProductTemplateListener GetStrengthenProductTemplate(PetInst petInst)
        {
            if (petInst == null)
            {
                return null;
            }

            ushort level = petInst.GetRideStrengthenLevel();
            return RideProductData.Instance().GetProductTemplate(TELNERIO.Common.PetDef.RideProductType.RIDE_STRENGTHEN, petInst.PetTemplateID, level, true);
        }

        // 这个函数由刷新按钮激活状态的函数来调用，并返回具体的状态
        public bool CanRideTrain(PetInst petInst, bool bConsume, IAutoBuyListener autoListener = null)
        {
            // Refuses a pet that is already training or whose training is full, logging an error
            // in each case. It then runs the same template and cost checks as CanStrengthen.
            if (petInst == null)
            {
                return false;
            }

            if (petInst.IsTraining())
            {
                Log.Error("RideRemakeLogic.CanRideTrain is training");
                return false;
            }

            if (petInst.IsTrainFull())
            {
                Log.Error("RideRemakeLogic.CanRideTrain full");
                return false;
            }

            IProductTemplateListener productTemplate = GetTrainProductTemplate(petInst);
            if (productTemplate == null)
            {
                return false;
            }

            if (autoListener != null)
            {
                uint cause = CraftProductHelper.CantRemakeConsumeCause(productTemplate);
                if (!PetRemakeLogic.Instance().CheckCause(cause, 2u, 1005))        // 宠物强化VIP权限不足
                {
                    return false;
                }

                if (!PetRemakeLogic.Instance().CheckCause(cause, 1u, 1009))      // 物品数量不足
                {
                    return false;
                }

                if (!PetRemakeLogic.Instance().CheckCause(cause, 8u, 9261))        // 货币计数不足
                {
                    return false;
                }
            }
            else
            {
                if (!CraftProductHelper.CheckRemakeConsume(productTemplate, petInst, bConsume))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Training always uses level 0, so the cost depends only on the pet template and not on
        /// the pet's progress.
        /// </summary>
        public IProductTemplateListener GetTrainProductTemplate(PetInst petInst)
        {
            if (petInst == null)
            {
                return null;
            }

            return RideProductData.Instance().GetProductTemplate(TELNERIO.Common.PetDef.RideProductType.RIDE_TRAIN, petInst.PetTemplateID, 0, true);
        }

        // 这个函数由刷新按钮激活状态的函数来调用，并返回具体的状态
        public bool CanRideStar(PetInst petInst, bool bConsume, IAutoBuyListener autoListener = null)
        {
            // Unlike the strengthen and train checks, this also requires the pet template to allow
            // starring. Its CheckRemakeConsume call is made without the pet. The max-level message
            // appears only when bConsume is true.
            if (petInst == null)
            {
                return false;
            }

            if (PetLogic.IsMaxRideStarLevel(petInst))
            {
                if (bConsume)
                {
                    // 坐骑进阶提示
                    SystemInfoManager.Instance().ShowSystemInfo(9309, null, null, null);
                }
                return false;
            }

            PetTemplate petTemplate = petInst.GetPetTemplate();
            if (petTemplate == null)
            {
                return false;
            }

            if (!petTemplate.CanRideStar())
            {
                return false;
            }

            IProductTemplateListener productTemplate = GetStarProductTemplate(petInst);
            if (productTemplate == null)
            {
                return false;
            }

            if (autoListener != null)
            {
                uint cause = CraftProductHelper.CantRemakeConsumeCause(productTemplate);
                if (!PetRemakeLogic.Instance().CheckCause(cause, 2u, 1005))        // 宠物进阶VIP权限不足
                {
                    return false;
                }

                if (!PetRemakeLogic.Instance().CheckCause(cause, 1u, 1009))      // 物品数量不足
                {
                    return false;
                }

                if (!PetRemakeLogic.Instance().CheckCause(cause, 8u, 9261))        // 货币计数不足
                {
                    return false;
                }
            }
            else
            {
                if (!CraftProductHelper.CheckRemakeConsume(productTemplate, bConsume))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keyed by the current star level. RideRemakeStar.GetProductTemplate does the same lookup
        /// for the selected pet but also returns null when the template cannot star.
        /// </summary>
        public IProductTemplateListener GetStarProductTemplate(PetInst petInst)
        {
            if (petInst == null)
            {
                return null;
            }

            ushort level = petInst.GetRideStarLevel();
            return RideProductData.Instance().GetProductTemplate(TELNERIO.Common.PetDef.RideProductType.RIDE_STAR, petInst.PetTemplateID, level, true);
        }

        // 子逻辑刷新自己的界面
        public void OnRideCanActivateChange(PetTemplate petTemplate, bool bActivate)
        {
            // These refresh one list row on the matching page only while that page is current and
            // visible. The activate page updates its row by pet template, the others by pet
            // instance.
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _activate)
            {
                _activate.UpdateOnePetTemplate(petTemplate, true);
            }
        }

        public void OnRideCanStrengthenChange(PetInst petInst, bool bEnough)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _strengthen)
            {
                _curLogic.UpdateOnePet(petInst, true);
            }
        }

        public void OnRideCanStarChange(PetInst petInst, bool bEnough)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _star)
            {
                _curLogic.UpdateOnePet(petInst, true);
            }
        }

        public void OnRideCanTrainChange(PetInst petInst, bool bEnough)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _train)
            {
                _curLogic.UpdateOnePet(petInst, true);
            }
        }

        public void OnRideCanImproveChange(PetInst petInst, bool bEnough)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (_curLogic == _improve)
            {
                _curLogic.UpdateOnePet(petInst, true);
            }
        }
    }
}
