/*
 * Runs the character-strength panel: it keeps one core object per improvement type in an array
 * indexed by type id, loads and shows the dialog on demand, and fills it with one row per visible
 * type plus the entry rows of the selected type. Opening goes OpenRoleImproveDialog, then the
 * asset load, then ShowRoleImproveDialog, and the dialog's open event runs UpdateAllTypeItem,
 * which calls OnTriggerType and UpdateAllItem. While the dialog is visible, Update polls every
 * core each frame. Cores report combat value changes through OnRoleImproveChange, which refreshes
 * the matching rows in place. The dialog reference is cleared when the dialog is disposed, but the
 * selected type is kept for the next opening.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VFS;
using Data;
using Module;
using World;
using Game.UI;
using Engine.Utility;
using Engine.Pool;
using Utils;
using Game;
using Game.GameLogic;
using Network;
using Engine.Network;
using protocols = global::TELNERIO.Proto;
using Engine;

namespace Game.GameLogic
{
	/// <summary>
	/// Owns the per-type cores and the single dialog reference. Most UI methods return early when
	/// the dialog is missing or hidden, so calls made while it is closed leave the screen
	/// unchanged.
	/// </summary>
	public class RoleImproveLogic : LogicBase
	{
        #region 类型
        /// <summary>
        /// 1: 装备
        /// </summary>
        private const ushort ROLE_IMPROVE_ITEM = 1;

        /// <summary>
        /// 2: 武学
        /// </summary>
        private const ushort ROLE_IMPROVE_MARTIALART = 2;

        /// <summary>
        /// 4: 侠宠
        /// </summary>
        private const ushort ROLE_IMPROVE_PET = 4;

        /// <summary>
        /// 3: 坐骑
        /// </summary>
        private const ushort ROLE_IMPROVE_WING = 3;

        /// <summary>
        /// 5: 修为
        /// </summary>
        private const ushort ROLE_IMPROVE_PULSE = 5;

        /// <summary>
        /// 6: 缘法（天机）
        /// </summary>
        private const ushort ROLE_IMPROVE_FATE = 6;

        /// <summary>
        /// 类型数组长度
        /// </summary>
        private const ushort ALLTYPE_COUNT = 7;
        #endregion

        /// <summary>
        /// 最大星星个数
        /// </summary>
        private const int STAR_MAX_NUM = 5;

        /// <summary>
        /// 换算5级星,乘数
        /// </summary>
        private const int CV_TO_STAR_FACTOR = 20;

        /// <summary>
        /// 武学步长
        /// </summary>
        private const float MARTIALART_STEP = 0.05f;

        /// <summary>
        /// 需要遍历检查页面的间隔
        /// </summary>
        private float m_fCheckTimeInterval = 0f;

		/// <summary>
        /// 实力界面
        /// </summary>
		private RoleImproveDialog m_oRoleImproveDialog = null;

        /// <summary>
        /// 类型核心
        /// </summary>
        private RoleImproveCoreBase[] m_oAllTypeCore = new RoleImproveCoreBase[ALLTYPE_COUNT];

        /// <summary>
        /// 第一次打开为true
        /// </summary>
        private bool m_bFirstDisplay = true;

        /// <summary>
        /// 打开过某类型
        /// </summary>
        private ushort m_nCurrentShowType;

        /// <summary>
		/// 单件实例
		/// </summary>
		private static RoleImproveLogic m_pInstance = null;

        public RoleImproveLogic()
		{
            // Slot 0 holds the same item core object as slot 1. GetCoreLogic(0), which is reached
            // when no type is selected, therefore resolves to the item core, and loops over the
            // whole array visit that object twice.
            m_oAllTypeCore[0] = m_oAllTypeCore[ROLE_IMPROVE_ITEM] = new RoleImprove_Item(ROLE_IMPROVE_ITEM);
            m_oAllTypeCore[ROLE_IMPROVE_MARTIALART] = new RoleImprove_MartialArt(ROLE_IMPROVE_MARTIALART);
            m_oAllTypeCore[ROLE_IMPROVE_WING] = new RoleImprove_Wing(ROLE_IMPROVE_WING);
            m_oAllTypeCore[ROLE_IMPROVE_PET] = new RoleImprove_Pet(ROLE_IMPROVE_PET);
            m_oAllTypeCore[ROLE_IMPROVE_PULSE] = new RoleImprove_Pulse(ROLE_IMPROVE_PULSE);
            m_oAllTypeCore[ROLE_IMPROVE_FATE] = new RoleImprove_Fate(ROLE_IMPROVE_FATE);

            // The loop starts at 1 because slot 0 is the same object. Wiring every core to
            // OnRoleImproveChange lets a combat value change refresh its rows while the panel is
            // open.
            for (int i = ROLE_IMPROVE_ITEM; i < ALLTYPE_COUNT; i++)
            {
                m_oAllTypeCore[i].combatValueChangeCallback = OnRoleImproveChange;
            }
		}
		
		/// <summary>
		/// get instance
		/// </summary>
		/// <returns></returns>
		public static RoleImproveLogic Instance()
		{
			if (null == m_pInstance)
			{
				m_pInstance = new RoleImproveLogic();
			}
			
			return m_pInstance;
		}
		
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // While the dialog is visible, CheckAllTypeChange runs on every frame and lets each
            // core look for entries that have become showable.
            if (IsRoleImproveDialogShow())
            {
                m_fCheckTimeInterval -= fDeltaTime;
                CheckAllTypeChange();
            }

            // The flag is true at start-up and after OnShowChange, so each core's OnShowChange
            // runs once on the next frame rather than inside the caller.
            if (m_bFirstDisplay)
            {
                m_bFirstDisplay = false;
                foreach (RoleImproveCoreBase oneType in m_oAllTypeCore)
                {
                    if (oneType != null)
                    {
                        oneType.OnShowChange();
                    }
                }
            }
        }

        /// <summary>
        /// 遍历检查 需要可以被显示的条目，显示出来
        /// </summary>
        private void CheckAllTypeChange()
        {
            if (!IsRoleImproveDialogShow())
            {
                return;
            }

            m_fCheckTimeInterval = 1f;
            foreach (RoleImproveCoreBase oneType in m_oAllTypeCore)
            {
                if (oneType != null)
                {
                    oneType.CheckChange();
                }
            }
        }

		/// <summary>
		/// 打开实力界面
		/// </summary>
		public void OpenRoleImproveDialog()
		{
			// The first opening loads the panel asset through LoadProgress, which shows the dialog
			// once progress reaches 1. Later openings reuse the dialog until its disposal clears
			// the reference.
			if (null == m_oRoleImproveDialog)
			{
                UIAssets.LoadUIPanel("RoleImprovePanel.dat", LoadProgress);
			}
			else
			{
				ShowRoleImproveDialog();
			}
		}

        private void LoadProgress(float fProgress)
        {
            if (fProgress >= 1)
            {
                ShowRoleImproveDialog();
            }
        }

        /// <summary>
		/// 显示实力界面
		/// </summary>
		private void ShowRoleImproveDialog()
		{
            if (null == m_oRoleImproveDialog)
			{
                m_oRoleImproveDialog = UIAssets.CreateDialog<RoleImproveDialog>("RoleImprovePanel.dat", "RoleImproveDialog");

                // If creation fails nothing is shown, and the reference stays null, so the next
                // opening repeats the load.
                if (null == m_oRoleImproveDialog)
		        {
			        return;
		        }
		        AddDialog(m_oRoleImproveDialog);
                // Every opening rebuilds the rows through OnRoleImproveDialogOpen. Disposal nulls
                // the reference through EventHandle.
                m_oRoleImproveDialog.openDialogHandle += OnRoleImproveDialogOpen;
                m_oRoleImproveDialog.disposeHandle += EventHandle;
            }

            m_oRoleImproveDialog.Show();
		}

        private void OnRoleImproveDialogOpen()
        {
            // Runs on each opening: it registers the dialog with the dialog manager, turns off the
            // role data effect flag, and rebuilds all rows.
            GUIDialogManager.Instance().AddDialog(m_oRoleImproveDialog, true);
            RoleDataLogic.Instance().SetShowRoleImproveFX(false);

            UpdateAllTypeItem();
        }

        /// <summary>
        /// 更新所有类型条目
        /// </summary>
        public void UpdateAllTypeItem()
        {
            // Type rows are rebuilt from scratch, so the row order follows the enumeration order
            // of the group dictionary.
            m_oRoleImproveDialog.RemoveAllTypeItem();

            Dictionary<ushort, RoleImproveGroup> allRoleImproveGroup = RoleImproveData.Instance().m_oAllType;
            // m_nCurrentShowType survives closing the dialog, so a reopened panel keeps the last
            // selected type. A value of 0 means no type has been chosen yet.
            ushort nTriggerType = m_nCurrentShowType;
            int nShowTypeIndex = 0;
            int nIndex = 0;

            #region
            foreach (KeyValuePair<ushort, RoleImproveGroup> pair in allRoleImproveGroup)
            {
                RoleImproveGroup improveGroup = pair.Value;
                if (null == improveGroup)
                {
                    continue;
                }

                #region 类型显示逻辑 找到需要显示的第一大类
                // With no type chosen, the first group in enumeration order whose core is shown
                // becomes the selection.
                if (nTriggerType == 0)
                {
                    RoleImproveCoreBase roleImprove = GetCoreLogic(improveGroup.type);
                    if (null == roleImprove)
                    {
                        // A group whose type has no core ends the whole method here. The rows
                        // added so far remain, and no selection is made.
                        return;
                    }

                    if (roleImprove.IsShow())
                    {
                        nTriggerType = improveGroup.type;
                    }
                }
                #endregion

                // 选中的类型始终保持界面打开时的选择
                if (nTriggerType == improveGroup.type)
                {
                    // nIndex counts only the groups whose core is shown, matching the rows added
                    // by UpdateOneTypeItem.
                    nShowTypeIndex = nIndex;
                }

                // Example: groups 1 (hidden), 2 (shown) and 3 (shown) with type 3 selected. When
                // group 3 is reached nIndex is 1, so row 1 is selected, which is the second
                // visible row.
                UpdateOneTypeItem(improveGroup, false);

                RoleImproveCoreBase shownCore = GetCoreLogic(improveGroup.type);
                if (null != shownCore && shownCore.IsShow())
                {
                    nIndex++;
                }
            }
            #endregion

            // The call is forced, so the entry rows are rebuilt even when the type is unchanged.
            // If no group is shown, the type stays 0, row 0 is selected, and UpdateAllItem lists
            // the item core's entries through slot 0.
            m_oRoleImproveDialog.SelectType(nShowTypeIndex);
            OnTriggerType(nTriggerType, true);
        }

        /// <summary>
        /// 更新一个条目
        /// </summary>
        /// <param name="oOnetype"></param>
        /// <param name="bUpdate">false:插入到dialog</param>
        public void UpdateOneTypeItem(RoleImproveGroup oOnetype, bool bUpdate)
        {
            if (!IsRoleImproveDialogShow())
            {
                return;
            }

            if (oOnetype == null)
            {
                return;
            }
            RoleImproveCoreBase oneType = GetCoreLogic(oOnetype.type);
            if (null == oneType)
            {
                return;
            }

            // A core that is not shown gets no row. This is why UpdateAllTypeItem advances its row
            // index only for shown cores.
            if (!oneType.IsShow())
            {
                return;
            }

            ushort level = World.AoI.MainPlayer.Instance().GetLevel();

            RoleImproveTypeItemData roleItemData = roleItemData = SimplePool<RoleImproveTypeItemData>.FromPool();
            roleItemData.typeID = oOnetype.type;
            roleItemData.name = oOnetype.typeName;
            // The type row shows whole stars from 0 to 5, based on the type's total combat value
            // against its maximum.
            roleItemData.starCount = GetStarCountBy5(oneType.GetCombatValue(), oneType.GetMaxCombatValue());

            if (bUpdate)
            {
                m_oRoleImproveDialog.UpdateTypeItem(roleItemData);
            }
            else
            {
                m_oRoleImproveDialog.AddTypeItem(roleItemData);
            }
        }

        /// <summary>
        /// 1~5个星
        /// </summary>
        /// <param name="nCvValue"></param>
        /// <param name="nMaxCvValue"></param>
        /// <returns></returns>
        public static ushort GetStarCountBy5(float nCvValue, float nMaxCvValue)
        {
            // A zero value gives 0 stars, so the real range is 0 to 5.
            if (nCvValue == 0)
            {
                return 0;
            }

            // The percentage is rounded up to a whole number, but fractions below about 0.0001 are
            // dropped. Stars are then that number divided by 20, rounded up. Example: 25 of 100
            // gives 25, then (25+19)/20 = 2 stars. 1 of 1000 gives 0.1, then 1, then 1 star.
            float fCountPercent = nCvValue / nMaxCvValue * 100;
            ushort cType = (ushort)(fCountPercent + 0.9999f);
            ushort nCount = (ushort)((cType + CV_TO_STAR_FACTOR - 1) / CV_TO_STAR_FACTOR);
            // Values above the maximum are capped. For example, 150 of 100 gives 150, then
            // (150+19)/20 = 8, which is capped to 5.
            ushort nStarCount = nCount <= STAR_MAX_NUM ? nCount : (ushort)STAR_MAX_NUM;

            return nStarCount;
        }

        /// <summary>
        /// 角色等级变化时调用
        /// </summary>
        public void OnRoleLevelChange()
        {
            foreach (RoleImproveCoreBase oneType in m_oAllTypeCore)
            {
                if (oneType != null)
                    oneType.OnRoleLevelChange();
            }
        }

        /// <summary>
        /// 因功能开启条目变化时为true时调用
        /// </summary>
        public void OnShowChange()
        {
            // Only sets the flag; the cores' OnShowChange calls happen on the next Update.
            m_bFirstDisplay = true;
        }

        /// <summary>
        /// 修改main
        /// </summary>
        /// <param name="nTriggerType"></param>
        public void OnTriggerType(ushort nTriggerType, bool bForce = false)
        {
            // Choosing the already selected type does nothing unless bForce is set.
            // UpdateAllTypeItem sets it to force a rebuild when the panel opens.
            if (m_nCurrentShowType == nTriggerType)
            {
                if (!bForce)
                {
                    return;
                }
            }

            m_nCurrentShowType = nTriggerType;

            UpdateAllItem();
        }

        /// <summary>
        /// 跳转
        /// </summary>
        /// <param name="nTriggerSubType"></param>
        public void OnTriggerSubTypeGoto(ushort nTriggerSubType)
        {
            // A jump needs a selected type, because the template lookup is keyed by the current
            // type together with the subtype.
            if (0 == m_nCurrentShowType)
            {
                return;
            }

            // The template is looked up by current type, subtype and the main player's level. If
            // none is found, no window opens.
            RoleImproveTemplate improveTemplate = RoleImproveData.Instance().GetRoleImproveTemplate(m_nCurrentShowType, nTriggerSubType, World.AoI.MainPlayer.Instance().GetLevel(), true);

            if (null == improveTemplate)
            {
                return;
            }

            // 记录当前选中的大类型,是被跳转调用之前记录下来的大类型
            GUIDialogManager.Instance().SetForceSavePreWindow(true);
            // 跳转后，在跳转界面关闭时、返回到实力界面时，会刷新实力界面所有条目
            MainUILogic.Instance().OpenDialog(improveTemplate.WindowID,false);
        }

        /// <summary>
        /// 更新当前类型的所有条目
        /// </summary>
        public void UpdateAllItem()
        {
            // Only checks that the dialog exists, not that it is visible, unlike the row updates
            // driven by callbacks.
            if (null == m_oRoleImproveDialog)
            {
                return;
            }

            m_oRoleImproveDialog.RemoveAllItem();

            RoleImproveCoreBase pCoreBase = GetCoreLogic(m_nCurrentShowType);
            if (null == pCoreBase)
            {
                return;
            }
            List<CombatValueCoreBase> allCvTypeList = pCoreBase.CombatValueCoreList;
            // Entry rows follow the order of the core's list. UpdateOneItem skips entries that are
            // hidden or have no template.
            foreach (CombatValueCoreBase oCombatValue in allCvTypeList)
            {
                if (null == oCombatValue)
                {
                    continue;
                }

                UpdateOneItem(oCombatValue, false);
            }
        }

        /// <summary>
        /// 更新一个item
        /// </summary>
        /// <param name="oCombatValue"></param>
        private void UpdateOneItem(CombatValueCoreBase oCombatValue,bool bUpdate)
        {
            if (null == oCombatValue)
            {
                return;
            }

            if (!oCombatValue.IsShow())
            {
                return;
            }

            RoleImproveTemplate improveTemplate = oCombatValue.GetRoleImproveTemplate();

            if (null == improveTemplate)
            {
                return;
            }

            RoleImproveItemData roleItemData = SimplePool<RoleImproveItemData>.FromPool();
            roleItemData.subType = improveTemplate.SubType;
            roleItemData.name = improveTemplate.SubTypeName;
            roleItemData.nameIcon = improveTemplate.Icon;
            // Entry rows use a fraction from 0 to 1 rounded down to steps of 0.05. Example: 37 of
            // 100 gives 0.37, then 0.37/0.05 = 7.4, truncated to 7, giving 0.35.
            float starCount = (float)oCombatValue.GetCombatValue() / (float)oCombatValue.GetMaxCombatValue();
            starCount = MARTIALART_STEP * (int)(starCount / MARTIALART_STEP);
            roleItemData.starCount = starCount;
            // The text shows the current and maximum combat values through the shared two-value
            // format.
            roleItemData.combatValue = string.Format(Data.GlobalStringData.COMBATVALUE_TWO_FORMAT, oCombatValue.GetCombatValue(), oCombatValue.GetMaxCombatValue());

            if (bUpdate)
            {
                m_oRoleImproveDialog.UpdateItem(roleItemData);
            }
            else
            {
                m_oRoleImproveDialog.AddItem(roleItemData);
            }
        }

        /// <summary>
		/// 界面销毁时清空引用
		/// </summary>
		private void EventHandle()
		{
            // With the reference cleared, the next OpenRoleImproveDialog loads the panel asset
            // again.
            m_oRoleImproveDialog = null;
        }

        /// <summary>
		/// 角色实力界面是否打开
		/// </summary>
		/// <returns></returns>
		private bool IsRoleImproveDialogShow()
		{
			if (null != m_oRoleImproveDialog && m_oRoleImproveDialog.IsShow())
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// 战斗力变化时调用
        /// </summary>
        /// <param name="roleImprove"></param>
        /// <param name="subType"></param>
        public void OnRoleImproveChange(RoleImproveCoreBase roleImprove,int subType)
        {
            // Cores call this when a combat value changes. It only acts while the dialog is
            // visible, and it updates the type row first, then the changed subtype's entry row,
            // both in place.
            if (!IsRoleImproveDialogShow())
            {
                return;
            }

            RoleImproveGroup oOnetype = RoleImproveData.Instance().GetRoleImproveGroup(roleImprove.GetImproveType());
            if (null == oOnetype)
            {
                return;
            }

            // 更新类型条目战斗力
            UpdateOneTypeItem(oOnetype, true);

            CombatValueCoreBase subTypeCombatValue = roleImprove.GetCombatValueLogic(subType);
            if (null == subTypeCombatValue)
            {
                return;
            }

            UpdateOneItem(subTypeCombatValue, true);
        }

        /// <summary>
        /// 根据类型号，返回逻辑指针
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        private RoleImproveCoreBase GetCoreLogic(int nType)
        {
            // Only the upper bound is checked. Type 0 returns the item core alias, and 7 or more
            // is logged and returns null, which every caller treats as "skip".
            if (nType >= ALLTYPE_COUNT)
            {
                Log.Error("RoleImproveLogic.GetCoreLogic index out of range:" + nType);
                return null;
            }

            return m_oAllTypeCore[nType];
        }

        /// <summary>
        /// 条目是否可以显示
        /// </summary>
        /// <returns></returns>
        public static bool CanShowTemplate(RoleImproveTemplate improveTemplate)
        {
            if (null == improveTemplate)
            {
                return false;
            }

            // The level requirement is checked first, so an entry above the main player's level
            // stays hidden whatever its quests.
            if (improveTemplate.ReqLevel > World.AoI.MainPlayer.Instance().GetLevel())
            {
                return false;
            }

            bool bCanShow = false;
            List<ushort> aquestDatas = improveTemplate.questData;
            // An empty quest list means there is no quest requirement. Otherwise finishing any one
            // listed quest is enough: with list {a, b} and only b finished, the entry shows.
            if (0 == aquestDatas.Count)
            {
                bCanShow = true;
            }

            foreach (ushort oQuestId in aquestDatas)
            {
                if (World.WorldSingleton<QuestDataManager>.Instance().IsQuestFinish(oQuestId))
                {
                    bCanShow = true;
                    break;
                }
            }

            return bCanShow;
        }
    }
}
