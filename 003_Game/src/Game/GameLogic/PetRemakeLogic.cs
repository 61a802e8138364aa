/*
 * Runs the pet remake dialog and its seven page logic objects, which live in an array indexed by
 * the PAGE_ constants. The dialog is loaded and created on first open, and each page logic is
 * bound to its dialog page on the dialog's first show. One current page logic gets Update ticks
 * and forwarded game events, but only while the dialog is visible; several handlers hand the event
 * to RideRemakeLogic instead when its remake view is showing. Separately, red-point flags for the
 * fighting pet (reincarnate, star, soul) are recomputed from craft templates and consumables. They
 * are pushed to the page tabs, and the system button is refreshed when the combined flag changes.
 */
using UnityEngine;
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Item;

namespace Game.GameLogic
{
	/// <summary>
	/// 武将改造模块
	/// </summary>
	public class PetRemakeLogic : LogicBase
	{
		/// <summary>
		/// The PAGE_ values serve as indices into m_kPageLogics and m_kPageEnableTabs and as tab
		/// indices passed to the dialog, so they must stay contiguous from 0 to PAGE_COUNT - 1.
		/// </summary>
		public const int PAGE_INFO = 0; //信息
		public const int PAGE_EGG = 1; //提取
		public const int PAGE_REINCARNAGE = 2; //重塑
		public const int PAGE_STAR = 3; //升星
		public const int PAGE_SOUL = 4; //神格
		public const int PAGE_SKILL = 5; //技能
		public const int PAGE_RESOLVE = 6; //遣散
		public const int PAGE_COUNT = 7; //页数量

		/// <summary>
		/// Created lazily by Instance() on its first call.
		/// </summary>
		private static PetRemakeLogic instance = null; //单实例

		/// <summary>
		/// Cached combined red-point state; UpdateSystemButtonRedPoint compares against it so the
		/// system button is refreshed only when the value flips.
		/// </summary>
		private bool m_bSystemButtonRedPoint = false; //系统按钮是否显示红点

		/// <summary>
		/// Filled in the constructor, so every slot is non-null after construction; Clear and
		/// OnDialogOpen still skip null entries.
		/// </summary>
		private PetRemakeCoreBase[] m_kPageLogics = new PetRemakeCoreBase[PAGE_COUNT]; //页逻辑列表
		/// <summary>
		/// Kept even while no dialog exists, so EnableTab calls made before the dialog is created
		/// or while it is closed are replayed in OnDialogOpen.
		/// </summary>
		private bool[] m_kPageEnableTabs = new bool[PAGE_COUNT]; //页分页按钮启用状态

		/// <summary>
		/// Page logic that receives Update and the forwarded events. Switching through _SetCurLogic
		/// sends OnLeave to the old logic and OnEnter to the new one when a dialog exists.
		/// </summary>
		private PetRemakeCoreBase m_pkCurLogic = null; //当前逻辑
		private PetRemakePetInfo m_kInfoLogic = null; //信息逻辑对象
		private PetRemakePetEgg m_kEggLogic = null; //提取逻辑对象
		private PetRemakeReincarnate m_kReincarnateLogic = null; //重塑逻辑对象
		private PetRemakeStar m_kStarLogic = null; //升星逻辑对象
		private PetRemakeSoul m_kSoulLogic = null; //神格逻辑对象
		private PetRemakeSkill m_kSkillLogic = null; //技能逻辑对象
		private PetRemakeResolve m_kResolveLogic = null; //遣散逻辑对象
		/// <summary>
		/// A value of -1 means no page is chosen; OnDialogOpen falls back to PAGE_INFO, and
		/// OnDialogClose resets the value to -1.
		/// </summary>
		private int m_iCurPage = -1; //当前页

		/// <summary>
		/// Null until the panel is loaded and the dialog is created, and set back to null by
		/// OnDialogDispose; many methods treat null here as "no UI".
		/// </summary>
		private PetRemakeDialog m_kPetRemakeDialog = null; //显示对话框
		private ulong m_ulSelPetID = 0; //选中武将唯一ID

		/// <summary>
		/// These flags cache the last computed red-point states, so their setters touch the UI only
		/// on change. The soul flag is written by _SetShowSoulRedPoint, but the system button and
		/// the soul tab on open read PetRemakeCheckLogic.GetCanPetSoul instead.
		/// </summary>
		private bool m_bShowReincarnateRedPoint = false; //是否显示重塑红点
		private bool m_bShowStarRedPoint = false; //是否显示升星红点
		private bool m_bShowSoulRedPoint = false; //是否显示神格红点

		public PetRemakeLogic()
		{
			// Each page logic is stored twice: in the array for index-based switching, and in a
			// typed field for page-specific calls such as OnPetBookAdd.
			m_kPageLogics[PAGE_INFO] = m_kInfoLogic = new PetRemakePetInfo();
			m_kPageLogics[PAGE_EGG] = m_kEggLogic = new PetRemakePetEgg();
			m_kPageLogics[PAGE_REINCARNAGE] = m_kReincarnateLogic = new PetRemakeReincarnate();
			m_kPageLogics[PAGE_STAR] = m_kStarLogic = new PetRemakeStar();
			m_kPageLogics[PAGE_SOUL] = m_kSoulLogic = new PetRemakeSoul();
			m_kPageLogics[PAGE_SKILL] = m_kSkillLogic = new PetRemakeSkill();
			m_kPageLogics[PAGE_RESOLVE] = m_kResolveLogic = new PetRemakeResolve();

			// All tabs start enabled.
			for (int i = 0; i < PAGE_COUNT; ++i)
			{
				m_kPageEnableTabs[i] = true;
			}
		}

		/// <summary>
		/// Returns the shared instance, creating it on first use.
		/// </summary>
		public static PetRemakeLogic Instance()
		{
			if (null == instance)
			{
				instance = new PetRemakeLogic();
			}

			return instance;
		}

		public override void Init()
		{
			base.Init();

			// m_bSystemButtonRedPoint starts false, so the system button is refreshed here only if
			// some red-point factor is already true.
			UpdateSystemButtonRedPoint();
		}

		public override void Clear()
		{
			base.Clear();

			// Clears the current page first so the current logic gets OnLeave (only if a dialog
			// still exists) before every page logic receives OnClear.
			_SetCurLogic(-1);

			foreach (PetRemakeCoreBase kPageLogic in m_kPageLogics)
			{
				if (null == kPageLogic)
				{
					continue;
				}

				kPageLogic.OnClear();
			}
		}

		public override void Update(float fDeltaTime)
		{
			base.Update(fDeltaTime);

			// Page logic ticks only while the dialog is visible and a page is current.
			if (!IsShowRemake() || null == m_pkCurLogic)
			{
				return;
			}

			m_pkCurLogic.Update(fDeltaTime);
		}

		/// <summary>
		/// 获取是否显示系统按钮的红点
		/// </summary>
		public bool GetSystemButtonRedPoint()
		{
			return m_bSystemButtonRedPoint;
		}

		/// <summary>
		/// 更新系统按钮红点
		/// </summary>
		public void UpdateSystemButtonRedPoint()
		{
			// Combines the egg state, queried live, with the cached reincarnate and star flags and
			// the soul check from PetRemakeCheckLogic. Example: only the star flag is true, so the
			// new value is true; if the stored value was false it is updated and the system button
			// is refreshed.
			bool bPetEggRedPointNew = m_kEggLogic.IsShowRedPoint();
			bool bPetReincarnateRedPointNew = m_bShowReincarnateRedPoint;
			bool bPetStarRedPointNew = m_bShowStarRedPoint;
			bool bPetSoulRedPointNew = PetRemakeCheckLogic.Instance().GetCanPetSoul();
			bool bNewRedPoint = bPetEggRedPointNew || bPetReincarnateRedPointNew || bPetStarRedPointNew || bPetSoulRedPointNew;
			if (GetSystemButtonRedPoint() != bNewRedPoint)
			{
				m_bSystemButtonRedPoint = bNewRedPoint;
				SystemButtonLogic.Instance().UpdateOneSystemButton(12);
			}
		}

		/// <summary>
		/// 打开武将改造对话框
		/// </summary>
		public void OpenPetRemakeDialog()
		{
            // The first open loads PetPanel.dat asynchronously and continues in the callback;
            // later opens reuse the existing dialog object even if it is hidden.
            if (null == m_kPetRemakeDialog)
            {
                UIAssets.LoadUIPanel("PetPanel.dat", _Callback_ResLoadedOpenPetRemakeDialog);
            }
            else
            {
                _LogicOpenPetRemakeDialog();
            }
		}

        private void _Callback_ResLoadedOpenPetRemakeDialog(float progress)
        {
            // The load callback can report partial progress; only a completed load goes on to
            // create and show the dialog.
            if (progress >= 1.0f)
            {
                _LogicOpenPetRemakeDialog();
            }
        }

		private void _LogicOpenPetRemakeDialog()
		{
			// Creates the dialog only when none exists. If CreateDialog returns null, the open is
			// abandoned without a message.
			if (null == m_kPetRemakeDialog)
			{
				m_kPetRemakeDialog = UIAssets.CreateDialog<PetRemakeDialog>("PetPanel.dat", "PetRemakeDialog");
				if (null == m_kPetRemakeDialog)
				{
					return;
				}

				// Handlers are attached once per dialog object; OnDialogDispose drops the
				// reference, so the next open creates and subscribes a fresh dialog.
				AddDialog(m_kPetRemakeDialog);
				m_kPetRemakeDialog.openDialogHandle += OnDialogOpen;
				m_kPetRemakeDialog.closeDialogHandle += OnDialogClose;
				m_kPetRemakeDialog.disposeHandle += OnDialogDispose;
            }

			m_kPetRemakeDialog.Show();
		}

		/// <summary>
		/// Unbinds every page logic from its page and forgets the dialog, so later calls treat the
		/// UI as absent and the next open reloads the panel. m_pkCurLogic is left as it is.
		/// </summary>
		private void OnDialogDispose()
		{
			m_kInfoLogic.SetPetInfoPage(null);
			m_kEggLogic.SetPetEggPage(null);
			m_kReincarnateLogic.SetReincarnagePage(null);
			m_kStarLogic.SetPetStarPage(null);
            m_kSoulLogic.SetPetSoulPage(null);
            m_kSkillLogic.SetPetSkillPage(null);
            m_kResolveLogic.SetPetResolvePage(null);
			m_kPetRemakeDialog = null;
		}

		/// <summary>
		/// 关闭武将改造对话框
		/// </summary>
		public void ClosePetRemakeDialog()
		{
			// Closing triggers OnDialogClose through closeDialogHandle, which sends OnLeave to the
			// current page.
			if (null != m_kPetRemakeDialog)
			{
				m_kPetRemakeDialog.Close();
			}
		}

		/// <summary>
		/// 设置当前页
		/// </summary>
		public void SetCurPage(int iPage)
		{
			// Only stores the index, with no OnLeave or OnEnter as _SetCurLogic would send; the
			// value takes effect on the next OnDialogOpen.
			m_iCurPage = iPage;
		}

		/// <summary>
		/// 设置选中武将ID
		/// </summary>
		public void SetSelPetID(ulong ulPetID)
		{
			// Also written by OnTriggerPet just before it forwards the selection to the current
			// page logic.
			m_ulSelPetID = ulPetID;
		}

		/// <summary>
		/// 获取当前武将ID
		/// </summary>
		public ulong GetSelPetID()
		{
			return m_ulSelPetID;
		}

		/// <summary>
		/// 设置对应分页的启用状态
		/// </summary>
		public void EnableTab(int iIndex, bool bEnable)
		{
			// An out-of-range index is logged and ignored, and an unchanged value returns early
			// without touching the dialog.
			if (iIndex < 0 || iIndex >= PAGE_COUNT)
			{
				Module.Log.Error("ItemRemakeLogic.EnableTab index out of range:" + iIndex);
				return;
			}

			if (m_kPageEnableTabs[iIndex] == bEnable)
			{
				return;
			}

			m_kPageEnableTabs[iIndex] = bEnable;

			// With no dialog the state is only stored; OnDialogOpen applies it on first open or
			// after a close.
			if (null != m_kPetRemakeDialog)
			{
				m_kPetRemakeDialog.EnableTab(iIndex, bEnable);
			}
		}

		/// <summary>
		/// 获取分页按钮是否启用
		/// </summary>
		public bool IsTabEnable(int iIndex)
		{
			// Out-of-range indices are logged and reported as disabled.
			if (iIndex < 0 || iIndex >= PAGE_COUNT)
			{
				Module.Log.Error("ItemRemakeLogic.IsTabEnable index out of range:" + iIndex);
				return false;
			}

			return m_kPageEnableTabs[iIndex];
		}

		/// <summary>
		/// Runs on every show. It registers with GUIDialogManager, binds pages and runs OnInit on
		/// first open, reapplies tab states, selects the page, refreshes tab red points, then sends
		/// OnEnter to the current logic.
		/// </summary>
		private void OnDialogOpen()
		{
			GUIDialogManager.Instance().AddDialog(m_kPetRemakeDialog, true);

			// Page binding and OnInit happen only when the dialog reports IsFirstOpen, which is
			// once per dialog object created after a dispose.
			if (m_kPetRemakeDialog.IsFirstOpen)
			{
				m_kInfoLogic.SetPetInfoPage(m_kPetRemakeDialog.Page_Info);
				m_kEggLogic.SetPetEggPage(m_kPetRemakeDialog.Page_Egg);
				m_kReincarnateLogic.SetReincarnagePage(m_kPetRemakeDialog.Page_Reincarnate);
                m_kStarLogic.SetPetStarPage(m_kPetRemakeDialog.Page_Star);
                m_kSkillLogic.SetPetSkillPage(m_kPetRemakeDialog.Page_Skill);
                m_kResolveLogic.SetPetResolvePage(m_kPetRemakeDialog.Page_Resolve);
                m_kSoulLogic.SetPetSoulPage(m_kPetRemakeDialog.Page_Soul);

				foreach (PetRemakeCoreBase kPageLogic in m_kPageLogics)
				{
					if (null == kPageLogic)
					{
						continue;
					}

					kPageLogic.OnInit();
				}
			}

			// Tab enable states are re-sent on first open or after a close, so EnableTab changes
			// made while the dialog was hidden show up.
			if (m_kPetRemakeDialog.IsFirstOpen || m_kPetRemakeDialog.HasClose)
			{
				for (int iPage = 0; iPage < PAGE_COUNT; ++iPage)
				{
					m_kPetRemakeDialog.EnableTab(iPage, m_kPageEnableTabs[iPage]);
				}
			}

			// After OnDialogClose the index is -1, so a plain reopen starts on the info page; the
			// Open*Dialog methods choose a page before opening.
			if (m_iCurPage == -1)
			{
				m_iCurPage = PAGE_INFO;
			}

			m_kPetRemakeDialog.SetCurSelPage(m_iCurPage);

			// Assigned directly rather than through _SetCurLogic, so no OnLeave is sent here;
			// OnEnter follows at the end of this method.
			m_pkCurLogic = m_kPageLogics[m_iCurPage];

			if (m_kPetRemakeDialog.IsFirstOpen)
			{
				_SetCurLogic(m_iCurPage);
			}

			{//更新红点
				// ShowRedPoint does nothing while no dialog exists, so flags computed while the
				// dialog was absent are applied here.
				ShowRedPoint(PAGE_EGG, m_kEggLogic.IsShowRedPoint());
				ShowRedPoint(PAGE_REINCARNAGE, m_bShowReincarnateRedPoint);
				ShowRedPoint(PAGE_STAR, m_bShowStarRedPoint);
				ShowRedPoint(PAGE_SOUL, PetRemakeCheckLogic.Instance().GetCanPetSoul());
			}

			// OnEnter is sent on every open, which pairs with the OnLeave sent in OnDialogClose.
			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnEnter();
			}
		}

		private void OnDialogClose()
		{
			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnLeave();
				// Only the index is reset; m_pkCurLogic keeps pointing at the page that was left.
				m_iCurPage = -1;
			}
		}

		/// <summary>
		/// 点击分页按钮
		/// </summary>
		public void OnTriggerRemakePage(int iPage)
		{
			// A tab click switches pages through _SetCurLogic, so the old page gets OnLeave and
			// the new one OnEnter.
			_SetCurLogic(iPage);
		}

		/// <summary>
		/// 设置当前逻辑
		/// </summary>
		public void _SetCurLogic(int iLogicIndex)
		{
			// Reselecting the current index does nothing, and a negative index clears the current
			// logic. Example: current page 2, call with 3, then the reincarnate logic gets OnLeave
			// and the star logic gets OnEnter, if a dialog exists.
			if (m_iCurPage == iLogicIndex)
			{
				return;
			}

			m_iCurPage = iLogicIndex;

			// Nonnegative indices are not upper-bounded here, so callers must pass a PAGE_ value
			// below PAGE_COUNT.
			if (m_iCurPage >= 0)
			{
				_SetCurLogic(m_kPageLogics[m_iCurPage]);
			}
			else
			{
				_SetCurLogic((PetRemakeCoreBase) null);
			}
		}

		/// <summary>
		/// 设置当前逻辑
		/// </summary>
		private void _SetCurLogic(PetRemakeCoreBase pkLogic)
		{
			// OnLeave and OnEnter are sent only when a dialog object exists. Before the first load
			// the logic is swapped silently, and OnEnter arrives later from OnDialogOpen.
			if (m_pkCurLogic != null)
			{
				if (m_kPetRemakeDialog != null)
				{
					m_pkCurLogic.OnLeave();
				}

				m_pkCurLogic = null;
			}

			m_pkCurLogic = pkLogic;
			if (m_pkCurLogic != null && m_kPetRemakeDialog != null)
			{
				m_pkCurLogic.OnEnter();
			}
		}

		/// <summary>
		/// 是否是当前逻辑
		/// </summary>
		public bool IsCurLogic(PetRemakeCoreBase pkLogic)
		{
			// Returns false while the dialog is hidden, even when pkLogic is the stored current
			// logic.
			if (!IsShowRemake())
			{
				return false;
			}

			return pkLogic == m_pkCurLogic;
		}

		/// <summary>
		/// 是否显示武将改造界面
		/// </summary>
		public bool IsShowRemake()
		{
			// True only when the dialog object exists and reports itself shown.
			return m_kPetRemakeDialog != null && m_kPetRemakeDialog.IsShow();
		}

		/// <summary>
		/// 选中某武将
		/// </summary>
		public void OnTriggerPet(ulong ulPetID)
		{
			// When the ride remake view is showing it takes the selection, and this dialog is not
			// notified.
			if (RideRemakeLogic.Instance().IsShowRemake())
			{
				RideRemakeLogic.Instance().OnTriggerPet(ulPetID);
				return;
			}

			if (!IsShowRemake())
			{
				return;
			}


			if (m_pkCurLogic != null)
			{
				// The selected id is stored only when a current page exists to receive it.
				SetSelPetID(ulPetID);

				m_pkCurLogic.OnTriggerPet(ulPetID);
			}
		}

		/// <summary>
		/// 点击改造或预览按钮
		/// </summary>
		public void OnTriggerRemake()
		{
			if (RideRemakeLogic.Instance().IsShowRemake())
			{
				RideRemakeLogic.Instance().OnTriggerRemake();
				return;
			}

			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnTriggerRemake();
			}
		}

		/// <summary>
		/// 点击宠物蛋提取按钮
		/// </summary>
		public void OnClickExtractionPetEgg(int iSlotIndex)
		{
			// Goes straight to the egg logic with no visibility or current-page check.
			m_kEggLogic.OnClickExtractionButton(iSlotIndex);
		}

		/// <summary>
		/// 角色等级变化
		/// </summary>
		public void OnRoleLevelChange()
		{
			// Red points are refreshed even while the dialog is hidden; the egg page is updated
			// only when it is visible and current.
			OnPetRedPointFactorChange();

			if (!IsShowRemake())
			{
				return;
			}

			// 更新宠物蛋状态
			if (m_pkCurLogic == m_kEggLogic)
			{
				m_kEggLogic.UpdatePetEgg();
			}
		}

		/// <summary>
		/// 角色金钱变化
		/// </summary>
		public void OnRoleMoneyChange()
		{
			// Red points refresh first, then the money change reaches whichever page is current,
			// if visible.
			OnPetRedPointFactorChange();

			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnRoleMoneyChange();
			}
		}

		/// <summary>
		/// 角色点券变化
		/// </summary>
		public void OnRoleSMoneyChange()
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnRoleSMoneyChange();
			}
		}

		/// <summary>
		/// 角色绑定点券变化
		/// </summary>
		public void OnRoleBindSMoneyChange()
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnRoleBindSMoneyChange();
			}
		}

		/// <summary>
		/// 宠物蛋冷却增加
		/// </summary>
		public void OnAddPetEggCD(UnitCD kTimer)
		{
			// The system button updates regardless of visibility. Past the visibility check the
			// dialog is non-null, so the egg tab red point can be set on it directly.
			UpdateSystemButtonRedPoint();

			if (!IsShowRemake())
			{
				return;
			}

			m_kPetRemakeDialog.ShowRedPoint(PAGE_EGG, m_kEggLogic.IsShowRedPoint());

			// 更新宠物蛋状态
			if (m_pkCurLogic == m_kEggLogic)
			{
				m_kEggLogic.OnAddCD(kTimer);
			}
		}

		/// <summary>
		/// 移除宠物蛋冷却
		/// </summary>
		public void OnRemovePetEggCD(ushort usType)
		{
			UpdateSystemButtonRedPoint();

			if (!IsShowRemake())
			{
				return;
			}

			m_kPetRemakeDialog.ShowRedPoint(PAGE_EGG, m_kEggLogic.IsShowRedPoint());

			// 更新宠物蛋状态
			if (m_pkCurLogic == m_kEggLogic)
			{
				m_kEggLogic.OnRemoveCD(usType);
			}
		}

		/// <summary>
		/// 宠物书移除
		/// </summary>
		public void OnPetBookRemove(ushort usSolt)
		{
			if (!IsShowRemake())
			{
				return;
			}

			// Skill-book events reach only the skill page, and only while it is current and
			// visible.
			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnPetBookRemove(usSolt);
			}
		}

		/// <summary>
		/// 宠物书增加
		/// </summary>
		public void OnPetBookAdd(ItemInst pkItemInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnPetBookAdd(pkItemInst);
			}
		}

		/// <summary>
		/// 宠物书有更新
		/// </summary>
		public void OnPetBookUpdate(ItemInst pkItemInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnPetBookUpdate(pkItemInst);
			}
		}

		/// <summary>
		/// 武将技能变化
		/// </summary>
		public void OnPetSkillUpdate(PetInst pkPetInst, int modifyType)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnPetSkillUpdate(pkPetInst, modifyType);
			}
		}

		/// <summary>
		/// 出战武将发生变化
		/// </summary>
		public void OnPetFightChange(ulong ulPrePetID, ulong ulCurPetID)
		{
			// A new fighting pet changes which pet the red points are computed for, so they are
			// recomputed before the info page is told.
			OnPetRedPointFactorChange();

			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kInfoLogic)
			{
				m_kInfoLogic.OnPetFightChange(ulPrePetID, ulCurPetID);
			}
		}

		/// <summary>
		/// 点击出战或战休按钮
		/// </summary>
		public void OnTriggerDropPet()
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kInfoLogic)
			{
				m_kInfoLogic.OnTriggerDropPet();
			}
		}


		/// <summary>
		/// 宠物删除
		/// </summary>
		public void OnPetRemove(ulong ulPetID)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnPetRemove(ulPetID);
			}
		}

		/// <summary>
		/// 宠物增加
		/// </summary>
		public void OnPetAdd(PetInst pkPetInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnPetAdd(pkPetInst);
			}
		}

		/// <summary>
		/// 宠物更新
		/// </summary>
		public void OnPetUpdate(PetInst pkPetInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnPetUpdate(pkPetInst);
			}
		}

		/// <summary>
		/// 宠物经验变化
		/// </summary>
		public void OnPetExpChange(PetInst pkPetInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kInfoLogic) //武将信息页面
			{
				m_kInfoLogic.OnPetExpChange(pkPetInst);
			}
		}

		/// <summary>
		/// 宠物星级变化
		/// </summary>
		public void OnPetStarLevelChange(PetInst pkPetInst)
		{
			OnPetRedPointFactorChange();

			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnPetStarLevelChange(pkPetInst);
			}
		}

		/// <summary>
		/// 宠物等级变化
		/// </summary>
		public void OnPetLevelChange(PetInst pkPetInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnPetLevelChange(pkPetInst);
			}
		}

		/// <summary>
		/// 宠物神格等级变化
		/// </summary>
		public void OnPetSoulLevelChange(PetInst pkPetInst, int iPosIndex)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnPetSoulLevelChange(pkPetInst, iPosIndex);
			}
		}

		/// <summary>
		/// 宠物神格是否能升级变化
		/// </summary>
		public void OnPetSoulCanLevelUpChange(PetInst pkPetInst, int iPosIndex)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kSoulLogic)
			{
				// Reads the soul at the given slot from pkPetInst, so pkPetInst must be non-null
				// whenever the soul page is current and visible.
				PetSoulInst pkSoulInst = pkPetInst.GetSoulInst(iPosIndex);
				m_kSoulLogic.UpdateOneSoul(iPosIndex, pkSoulInst);
			}
		}

		/// <summary>
		/// 背包物品发生变化
		/// </summary>
		public void OnBagItemChange()
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnBagItemChange();
			}
		}

		/// <summary>
		/// 宠物技能扩充格数变化
		/// </summary>
		public void OnPetSkillExtendCountChange(PetInst pkPetInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnPetSkillExtendCountChange(pkPetInst);
			}
		}

		/// <summary>
		/// 宠物空技能格数变化
		/// </summary>
		public void OnPetEmptySkillCountChange(PetInst pkPetInst)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnPetEmptySkillCountChange(pkPetInst);
			}
		}

		/// <summary>
		/// 点击技能锁定按钮
		/// </summary>
		public void OnTriggerLockButton()
		{
			// The ride view takes priority; the skill page is used only when this dialog is
			// visible and on the skill page.
			if (RideRemakeLogic.Instance().IsShowRemake())
			{
				RideRemakeLogic.Instance().OnTriggerLockButton();
			}
			else if (IsShowRemake() && m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnTriggerLockButton();
			}
		}

		/// <summary>
		/// 消耗物品更新
		/// </summary>
		public void OnTriggerRemakeConsume(int iIndex)
		{
			if (!IsShowRemake())
			{
				return;
			}

			if (m_pkCurLogic != null)
			{
				m_pkCurLogic.OnTriggerRemakeConsume(iIndex);
			}
		}

		/// <summary>
		/// 选中某个技能
		/// </summary>
		public void OnTriggerSkill(int iSkillIndex)
		{
			// RideRemakeLogic is always notified first, and the skill page is also notified if it
			// is current; neither call checks IsShowRemake.
			RideRemakeLogic.Instance().OnTriggerSkill(iSkillIndex);

			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.OnTriggerSkill(iSkillIndex);
			}
		}

		/// <summary>
		/// 选中某个技能书
		/// </summary>
		public void OnTriggerSkillBook(ushort iBookGlobalIndex)
		{
			RideRemakeLogic.Instance().OnTriggerSkillBook(iBookGlobalIndex);

			if (m_pkCurLogic == m_kSkillLogic)
			{
				m_kSkillLogic.SetSelectBookGlobalIndex(iBookGlobalIndex);
			}
		}

		/// <summary>
		/// 武将个数发生变化
		/// </summary>
		public void OnPetCountChange()
		{
			// Has no visibility check, unlike most forwarders here.
			if (m_pkCurLogic == m_kInfoLogic)
			{
				m_kInfoLogic.UpdateOwnCount();
			}
		}

		/// <summary>
		/// 打开宠物蛋界面(屏风调用)
		/// </summary>
		public void OpenPetEggDialog()
		{
			// The page is chosen before opening so OnDialogOpen shows it. If a dialog object
			// already exists, _SetCurLogic also sends OnLeave and OnEnter right away.
			_SetCurLogic(PAGE_EGG);
			OpenPetRemakeDialog();
		}

		/// <summary>
		/// 打开宠物重塑界面(屏风调用)
		/// </summary>
		public void OpenPetReincarnateDialog()
		{
			_SetCurLogic(PAGE_REINCARNAGE);
			OpenPetRemakeDialog();
		}

		/// <summary>
		/// 打开宠物升星界面(屏风调用)
		/// </summary>
		public void OpenPetStarDialog()
		{
			_SetCurLogic(PAGE_STAR);
			OpenPetRemakeDialog();
		}

		/// <summary>
		/// 打开武将技能界面(屏风调用)
		/// </summary>
		public void OpenPetSkillDialog()
		{
			_SetCurLogic(PAGE_SKILL);
			OpenPetRemakeDialog();
		}

		/// <summary>
		/// 获取宠物蛋提取所需银两
		/// </summary>
		public int GetPetEggConsume(int iIndex)
		{
			// Cost ids are consecutive from 40, so slot 0 maps to 40 and slot 2 to 42.
			int iCostID = 40 + iIndex;
			return CommercialLogic.Instance().GetActionConsumeValue((ushort) iCostID, 0);
		}

		/// <summary>
		/// 获取宠物蛋提取所需道具Icon
		/// </summary>
		public string GetPetEggConsumeIcon(int iIndex)
		{
			// Same id mapping as GetPetEggConsume; only the icon out value is returned, and the
			// template id is discarded.
			int iCostID = 40 + iIndex;

			ushort usItemTemplateID;
			string strIcon;
			CommercialLogic.Instance().GetActionConsumeValue((ushort) iCostID, out usItemTemplateID, out strIcon, 0);

			return strIcon;
		}

		/// <summary>
		/// Checks run in order: null pet, max reincarnate level, pet level not below role level,
		/// pet level below its requirement, job disciple cap, recipe, consumables. The first
		/// failure returns false, and it shows a system message only when bShowSystemInfo is set.
		/// Example: pet level 50 and role level 50 fails the role-level check with message 9109.
		/// </summary>
		public bool CanReincarnate(PetInst pkPetInst, bool bShowSystemInfo, IAutoBuyListener pkAutoBuyListener = null)
		{
			if (null == pkPetInst)
			{
				return false;
			}

			if (PetLogic.IsMaxReincarnateLevel(pkPetInst.Level))
			{
				if (bShowSystemInfo)
				{
					SystemInfoManager.Instance().ShowSystemInfo(9107);
				}
				return false;
			}

			if (pkPetInst.Level >= MainPlayer.Instance().GetLevel())
			{
				if (bShowSystemInfo)
				{
					SystemInfoManager.Instance().ShowSystemInfo(9109);
				}

				return false;
			}

			if (pkPetInst.Level < pkPetInst.GetReincarnateRequireLevel())
			{
				if (bShowSystemInfo)
				{
					SystemInfoManager.Instance().ShowSystemInfo(9108);
				}

				return false;
			}

			//门客等级不能高于弟子的封顶等级
			JobLevelTemplate pkJobLevelTemplate = JobLogic.Instance().GetCurJobLevelTemplate();
			// A missing job level template skips this check. The message reports the role level
			// required for the pet's next level; for example pet level 59 looks up 60. If the job
			// group lookup fails, false is returned with no message.
			if (null != pkJobLevelTemplate && pkPetInst.Level >= pkJobLevelTemplate.DiscipleLevelCap)
			{
				if (bShowSystemInfo)
				{
					JobLevelGroup pkJobLevelGroup = JobLevelData.Instance().GetJobLevelGroup(MainPlayer.Instance().GetJob());
					if (null == pkJobLevelGroup)
					{
						return false;
					}

					ushort usPetNextLevel = (ushort) (pkPetInst.Level + 1);
					ushort usRequireRoleLevel = pkJobLevelGroup.GetRequireLevelByPetLevel(usPetNextLevel);

					SystemInfoArgs kInfoArgs = new SystemInfoArgs(1);
					kInfoArgs.SetValue(0, usRequireRoleLevel);
					SystemInfoManager.Instance().ShowSystemInfo(9124, kInfoArgs);
				}

				return false;
			}

			CraftProductTemplate pkProductTemplate = GetReincarnateCraftTemplate(pkPetInst); //需要的配方
			if (null == pkProductTemplate)
			{
				return false;
			}

			// With a listener, AutoBuyLogic decides; without one, CheckRemakeConsume checks
			// consumables and shows messages when bShowSystemInfo is set.
			if (null != pkAutoBuyListener) //自动购买
			{
				if (!AutoBuyLogic.Instance().CanProduct(pkProductTemplate, pkPetInst, pkAutoBuyListener))
				{
					return false;
				}
			}
			else
			{ //不能
				if (!CraftProductHelper.CheckRemakeConsume(pkProductTemplate, pkPetInst, bShowSystemInfo))
				{
					return false;
				}
			}

			return true;
		}

		//获取重塑配方
		private CraftProductTemplate GetReincarnateCraftTemplate(PetInst pkPetInst)
		{
			if (null == pkPetInst)
			{
				return null;
			}

			// The recipe is looked up in category 31 by the reincarnate requirement level derived
			// from the pet's current level.
			ushort usRequireLevel = RoleDataLogic.GetReincarnateRequireLevel(pkPetInst.Level);

			//配方
			CraftProductTemplate pkProductTemplate = CraftProductData.Instance().GetCraftProductTemplate(31, usRequireLevel, true);

			return pkProductTemplate;
		}

		/// <summary>
		/// 背包道具发生变化导致可重生武将红点发生变化
		/// </summary>
		public void OnBagItemMaterialChange()
		{
			OnPetRedPointFactorChange();
		}

		/// <summary>
		/// 武将红点因子变化
		/// </summary>
		public void OnPetRedPointFactorChange()
		{
			// Each refresh evaluates the current fighting pet, and each setter updates its tab and
			// the system button only when its flag changed.
			RefreshFightPetReincarnate();
			RefreshFightPetStar();
			RefreshFightPetSoul();
		}

		/// <summary>
		/// 刷新出战武将重生信息
		/// </summary>
		public void RefreshFightPetReincarnate()
		{
			bool bNewShow = false;
			PetInst pkPetInst = PetManager.Instance().GetFightPetInst();
            if (null != pkPetInst)
            {
                // Passes bShowSystemInfo false, so background red-point checks show no messages.
                bNewShow = CanReincarnate(pkPetInst, false, null);
            }
            else
            {
                bNewShow = false;
            }

			_SetShowReincarnateRedPoint(bNewShow);
		}

		/// <summary>
		/// Does nothing while no dialog exists; the cached flags are reapplied in OnDialogOpen.
		/// </summary>
		public void ShowRedPoint(int iPage, bool bShow)
		{
			if (null != m_kPetRemakeDialog)
			{
				m_kPetRemakeDialog.ShowRedPoint(iPage, bShow);
			}
		}

		//设置显示重塑红点
		private void _SetShowReincarnateRedPoint(bool bShow)
		{
			// An unchanged value returns early, which skips both the tab update and the
			// system-button recomputation.
			if (m_bShowReincarnateRedPoint == bShow)
			{
				return;
			}

			m_bShowReincarnateRedPoint = bShow;

			ShowRedPoint(PAGE_REINCARNAGE, m_bShowReincarnateRedPoint);
			UpdateSystemButtonRedPoint();
		}

		//设置是否显示升星红点
		private void _SetShowStarRedPoint(bool bShow)
		{
			if (m_bShowStarRedPoint == bShow)
			{
				return;
			}

			m_bShowStarRedPoint = bShow;
			ShowRedPoint(PAGE_STAR, m_bShowStarRedPoint);
			UpdateSystemButtonRedPoint();
		}

		//设置是否显示神格红点
		private void _SetShowSoulRedPoint(bool bShow)
		{
			if (m_bShowSoulRedPoint == bShow)
			{
				return;
			}

			m_bShowSoulRedPoint = bShow;
			ShowRedPoint(PAGE_SOUL, m_bShowSoulRedPoint);
			UpdateSystemButtonRedPoint();
		}

		/// <summary>
		/// 判断Cause是否完成，完成则显示文本
		/// </summary>
		public bool CheckCause(uint iCause, uint iMask, int iSysInfoID)
		{
			// Returns true when BitHelper.CheckBit reports no positive result for the mask;
			// otherwise it shows the given message and returns false.
			if (BitHelper.CheckBit(iCause, iMask) > 0)
			{
				SystemInfoManager.Instance().ShowSystemInfo(iSysInfoID);
				return false;
			}
			return true;
		}

		/// <summary>
		/// pkPet is dereferenced before any null check, so callers must pass a pet. With a
		/// listener, AutoBuyLogic is not consulted: the cause bits are tested in order 2, 1, 8, and
		/// only the first failing message appears, whatever bShowSystemInfo is.
		/// </summary>
		public bool CanStar(PetInst pkPet, bool bShowSystemInfo, IAutoBuyListener pkListenr = null)
		{
			if (PetLogic.IsMaxStar(pkPet.GetStarLevel()))
			{
				if (bShowSystemInfo)
				{
					SystemInfoManager.Instance().ShowSystemInfo(9111);
				}
				return false;
			}

			CraftProductTemplate pkProductTemplate = GetStarCraftTemplate(pkPet); //需要的配方
			if (null == pkProductTemplate)
			{
				return false;
			}

			if (null != pkListenr) //自动购买
			{
				uint uiCause = CraftProductHelper.CantRemakeConsumeCause(pkProductTemplate);

				//物品不足
				if (!CheckCause(uiCause, 2u, 1005))
				{
					return false;
				}

				//点券不足
				if (!CheckCause(uiCause, 1u, 1009))
				{
					return false;
				}

				if (!CheckCause(uiCause, 8u, 9261))
				{
					return false;
				}
			}
			else
			{ //不能
				if (!CraftProductHelper.CheckRemakeConsume(pkProductTemplate, pkPet, bShowSystemInfo))
				{
					return false;
				}
			}

			return true;
		}

		//获取升星配方
		private CraftProductTemplate GetStarCraftTemplate(PetInst pkPetInst)
		{
			if (null == pkPetInst)
			{
				return null;
			}
			PetTemplate pkTemplate = pkPetInst.GetPetTemplate();
			if (null == pkTemplate)
			{
				return null;
			}

			// A CraftID of 0 yields no recipe, so CanStar returns false and the star red point
			// stays off.
			if (pkTemplate.CraftID == 0)
			{
				return null;
			}

			// Star recipes are looked up in category 32 by the pet template's CraftID.
			return CraftProductData.Instance().GetCraftProductTemplate(32, pkTemplate.CraftID, true);
		}

		/// <summary>
		/// 刷新出战武将升星信息
		/// </summary>
		public void RefreshFightPetStar()
		{
			bool bNewShow = false;
			PetInst pkPetInst = PetManager.Instance().GetFightPetInst();
            if (null != pkPetInst)
            {
                bNewShow = CanStar(pkPetInst, false, null);
            }
            else
            {
                bNewShow = false;
            }

			_SetShowStarRedPoint(bNewShow);
		}

		/// <summary>
		/// 刷新出战武将神格信息
		/// </summary>
		public void RefreshFightPetSoul()
		{
			bool bNewShow = false;
			PetInst pkPetInst = PetManager.Instance().GetFightPetInst();
			if (null != pkPetInst)
			{
				// The soul red point is true if any soul slot of the fighting pet can level up.
				bNewShow = _HasCanLevelUpSoul(pkPetInst);
			}

			_SetShowSoulRedPoint(bNewShow);
		}

		//是否有神格能够升级
		private bool _HasCanLevelUpSoul(PetInst pkPetInst)
		{
			// Scans soul slots 0 to 4 and stops at the first one that can level up; empty slots
			// are skipped.
			for (int i = 0; i < 5; ++i)
			{
				PetSoulInst pkSoul = pkPetInst.GetSoulInst(i);
				if (null == pkSoul)
				{
					continue;
				}

				// No listeners and no messages, so only the max-soul and consumable checks apply.
				if (_CanLevelUpSoul(pkPetInst, pkSoul, false, null, null))
				{
					return true;
				}
			}

			return false;
		}

		//武将神格是否可以升级
		public bool _CanLevelUpSoul(PetInst pkPet, PetSoulInst pkSoulInst, bool bShowSystemInfo, IAutoBuyListener pkListener = null, ICantProductHandleListener pkCantProcutListenr = null)
		{
			// A maxed soul fails, and when messages are enabled the soul's name comes from
			// PET_SOUL_NAME indexed by soulIndex.
			if (PetLogic.IsMaxSoul(pkSoulInst))
			{
				if (bShowSystemInfo)
				{
					SystemInfoArgs kInfoArgs = new SystemInfoArgs(1);
					kInfoArgs.SetValue(0, GlobalStringData.PET_SOUL_NAME[pkSoulInst.soulIndex]);
					SystemInfoManager.Instance().ShowSystemInfo(9126, kInfoArgs);
				}
				return false;
			}

			IProductTemplateListener pkProductListener = _GetSoulProductTemplate(pkPet, pkSoulInst);
			if (null == pkProductListener)
			{
				return false;
			}

			// With a listener, AutoBuyLogic decides and may use the cannot-produce listener;
			// otherwise CheckRemakeConsume checks consumables.
			if (null != pkListener)
			{
				if (!AutoBuyLogic.Instance().CanProduct(pkProductListener, pkPet, pkListener, pkCantProcutListenr))
				{
					return false;
				}
			}
			else
			{
				if (!CraftProductHelper.CheckRemakeConsume(pkProductListener, pkPet, bShowSystemInfo))
				{
					return false;
				}
			}

			return true;
		}

		//获取配方
		private IProductTemplateListener _GetSoulProductTemplate(PetInst pkPetInst, PetSoulInst pkSoulInst)
		{
			if (null == pkPetInst || null == pkSoulInst)
			{
				return null;
			}

			// The recipe depends only on the soul instance; the pet is only checked for null.
			return PetRemakeHelper.GetPetSoulProductTemplate(pkSoulInst);
		}
	}
}
