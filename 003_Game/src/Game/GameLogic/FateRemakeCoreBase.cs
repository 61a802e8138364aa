/*
 * Defines the page-logic objects behind the fate dialog's pages. The base class holds the dialog
 * and sub-page links, which FateLogic sets and clears, and gives empty virtual hooks that
 * FateLogic calls only on the current page. The equip page lists bag fates with their combat
 * properties, and it adds up the combat values of all equipped fates into per-property totals to
 * display. After a bag addition it rebuilds the list once on the next Update rather than at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using Data;
using Game.UI;
using World;
using VFS;
using Module.DateTimeUtils;

namespace Game.GameLogic
{
    //机缘每页逻辑基类
    public class FateRemakeCoreBase
    {
        /// <summary>
        /// Marks "nothing selected" in the equip page's selection field, which holds a bag global
        /// index.
        /// </summary>
        public const ushort INVALID_EQUIP = ushort.MaxValue;//非法装备位置位置

        /// <summary>
        /// Both links are null until FateLogic wires the dialog and sub-page, and they return to
        /// null when the dialog is disposed.
        /// </summary>
        protected FateDialog _fateDialog = null;
        protected FateBasePage _basePage = null;//基类界面方便统一操作

        public FateRemakeCoreBase()
        {
        }
        
        public void SetFateDialog(FateDialog diag)
        {
            _fateDialog = diag;
        }

        public void SetFateBasePage(FateBasePage page)
        {
            _basePage = page;
        }

        //进入界面或被选中
        public virtual void OnEnter()
        {
        }

        //离开界面（被取消选择亦调）
        public virtual void OnLeave()
        {
        }

        //对话框被初始化一次
        public virtual void OnInit()
        {
        }

        /// <summary>
        /// A page acts only while the dialog is shown and FateLogic reports this object as the
        /// current page, so hidden pages skip their refresh work.
        /// </summary>
        protected bool IsShowRemake()
        {
            //判断模块是否显示
            if (_fateDialog == null || _fateDialog.IsShow() == false)
            {
                return false;
            }

            //判断自己是否在前台
            if( !FateLogic.Instance().IsCurLogic(this) )
            {
                return false;
            }

            return true;
        }

        public virtual void OnTriggerFateItem(ushort globalIndex)
        {
        }

        public virtual void OnTriggerFateBagItem(ushort idIndex)
        {
        }

        public virtual void Update(float nRealElapse)
        {
        }

        public virtual void OnFateInstAdd(FateInst inst)
        {
        }

        public virtual void OnFateInstRemove(ushort globalIndex)
        {
        }

        public virtual void OnFateExpChange(FateInst inst)
        {
        }

        public virtual void OnFateLevelChange(FateInst inst)
        {
        }
    }

    public class FateRemakeEquip : FateRemakeCoreBase
    {
        /// <summary>
        /// RefreshPropertyList reads entries 0 to 34 of each combat template's data array, so each
        /// array must hold at least this many values.
        /// </summary>
        private const int PROPERTY_COUNT = 35;//属性数量
        private const int EQUIPMENT_ACTIVE_RADIUS = 3;//天人三才 影响半径

        private FateEquipPage m_fateEquipPage;

        /// <summary>
        /// Set when a fate is added to the bag and consumed by Update, so several additions in one
        /// frame cause a single list rebuild.
        /// </summary>
        private bool m_refreshFateBag = false;//刷新背包数据，要用帧刷新，十分卡

        /// <summary>
        /// Holds the global index of the bag fate the player chose, or INVALID_EQUIP when there is
        /// none.
        /// </summary>
        private ushort m_curSelEquip = INVALID_EQUIP;//选中的佩戴机缘

        //属性数量只要1份拷贝，拿属性的时候直接读就好
        int[] m_propertyBuffer = new int[PROPERTY_COUNT];

        public FateRemakeEquip()
        {
        }

        /// <summary>
        /// Stores the page both as the generic base page, used for the fate list, and as the typed
        /// equip page, used for properties and single-row removal; passing null clears both.
        /// </summary>
        public void SetFateEquipPage(FateEquipPage page)
        {
            SetFateBasePage(page);
            m_fateEquipPage = page;
        }

        //进入机缘装备状态
        public override void OnEnter()
        {
            base.OnEnter();

            //1. 列表
            RefreshFateBag();

            //2. 属性
            RefreshPropertyList();
        }

        /// <summary>
        /// Leaving the page clears the bag selection, so a selection never carries over to the next
        /// visit.
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();

            SetSelectBagGlobalIndex(INVALID_EQUIP);
        }

        //处理刷新 
        public override void Update(float nRealElapse)
        {
            base.Update(nRealElapse);

            if (m_refreshFateBag)
            {
                m_refreshFateBag = false;

                RefreshFateBag();
            }
        }

        //刷新机缘背包
        void RefreshFateBag()
        {
            if( !IsShowRemake() )
            {
                return;
            }

            _basePage.RemoveAllFate();

            List<FateInst> fateList = FateBagManager.Instance().FateInstList;

            FateListItemData itemData = null;
            CombatTemplate template;

            //根据属性，去掉战三轮 / 去掉法师道术等 ....
            ushort job = World.AoI.MainPlayer.Instance().GetJob();

            foreach (FateInst fateInst in fateList)
            {
                if(fateInst == null)
                {
                    continue;
                }

                if (fateInst.fateTemplate == null)
                {
                    continue;
                }

                //显示白色装备以上的装备
                if( fateInst.fateTemplate.IsLowLevelFate(GlobalValueData.FATE_SELL_QUALITY) )
                {
                    continue;
                }
                
                // Row data comes from a pool rather than a new allocation, which matters because
                // the whole list is rebuilt often.
                itemData = Engine.Pool.SimplePool<FateListItemData>.FromPool();

                itemData.globalIndex = fateInst.globalIndex;
                itemData.fateTemplate = fateInst.fateTemplate;

                if (fateInst.fateTemplate != null)
                {
                    itemData.fateName = fateInst.fateTemplate.Name;
                }

                itemData.fateLevel = string.Format(GlobalStringData.LEVEL_FORMAT, fateInst.fateLevel);
                
                template = FateLogic.GetFateCombatTemplate(fateInst.fateTemplateID, fateInst.fateLevel);

                if (template != null)
                {
                    itemData.fateProperty = template.GetCombatPropertyText(job);
                }

                _basePage.AddFateItem(itemData);
            }
        }

        /// <summary>
        /// Only bag fates can be chosen here: the selection is recorded and an equip request is
        /// sent with it straight away, while other container types are logged as errors.
        /// </summary>
        public override void OnTriggerFateItem(ushort globalIndex)
        {
            ushort containerType = World.Item.ContainerHelper.GetContainerType(globalIndex);

            switch(containerType)
            {
                //选中背包的机缘
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG:
                    SetSelectBagGlobalIndex(globalIndex);

                    FateEquipLogic.Instance().RequestEquipFate(m_curSelEquip);
                    break;
                default:
                    Module.Log.Error("FateRemakeEquip.OnTriggerFateItem unhandleType:" + containerType);
                    break;
            }
        }

        public void SetSelectBagGlobalIndex(ushort globalIndex)
        {
            if (m_curSelEquip == globalIndex)
            {
                return;
            }

            m_curSelEquip = globalIndex;
        }

        //点击装备下
        public void OnTriggerFateEquipItem(ushort globalIndex, int equipIndex)
        {
            if(m_curSelEquip == INVALID_EQUIP)
            {
                Module.Log.Error("FateRemakeEquip.OnTriggerFateEquipItem no select any equipItem");
                return;
            }
        }

        /// <summary>
        /// A removal from the bag deletes just that row, with no full rebuild; properties are
        /// recomputed in every case, since equipped fates may have changed.
        /// </summary>
        public override void OnFateInstRemove(ushort globalIndex)
        {
            if (!IsShowRemake())
            {
                return;
            }

            ushort containerType = World.Item.ContainerHelper.GetContainerType(globalIndex);

            switch(containerType)
            {
                //背包移除
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG:
                    m_fateEquipPage.RemoveFateItem(globalIndex);
                    break;
            }

            RefreshPropertyList();
        }

        /// <summary>
        /// A bag addition only sets the deferred refresh flag, while the property totals are
        /// recomputed at once.
        /// </summary>
        public override void OnFateInstAdd(FateInst inst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if(inst == null)
            {
                return;
            }

            ushort containerType = World.Item.ContainerHelper.GetContainerType(inst.globalIndex);

            switch (containerType)
            {
                //背包命令刷新卡顿
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG:
                    m_refreshFateBag = true;
                    break;
            }

            RefreshPropertyList();
        }

        /// <summary>
        /// Resets the totals, adds each equipped fate's template data entry by entry, then shows
        /// one row per property that has a nonzero total, a name template, and is not ignored for
        /// the player's job; for example, two equipped fates with data[3] of 10 and 5 give a single
        /// row for property 3 with value 15.
        /// </summary>
        void RefreshPropertyList()
        {
            if (!IsShowRemake())
            {
                return;
            }

            for (int i = 0; i < PROPERTY_COUNT; ++i)
            {
                m_propertyBuffer[i] = 0;
            }

            List<FateInst> fateList = FateEquipManager.Instance().FateInstList;

            CombatTemplate template;//_模板_ ....
            foreach (FateInst fateInst in fateList)
            {
                if(fateInst == null )
                {
                    continue;
                }

                template = CombatTemplateData.Instance().GetCombatTemplate((int)CombatTemplate.CombatType.CT_FATE, fateInst.fateTemplateID, fateInst.fateLevel);
                if(template == null)
                {
                    continue;
                }

                int[] nums = template.data;

                if(nums == null)
                {
                    continue;
                }

                for (int i = 0; i < PROPERTY_COUNT; ++i)
                {
                    m_propertyBuffer[i] += nums[i];
                }
            }

            m_fateEquipPage.RemoveAllProperty();

            int val = 0;
            CombatPropertyNameTemplate nameTemplate;
            string propertyInfo;

            //1. 根据属性，去掉战三轮 / 去掉法师道术等 ....
            ushort job = World.AoI.MainPlayer.Instance().GetJob();

            for (int i = 0; i < PROPERTY_COUNT; ++i)
            {
                if( CombatTemplate.IsIgnoreProperty(job, i)  )
                {
                    continue;
                }

                val = m_propertyBuffer[i];

                if(val == 0)
                {
                    continue;
                }

                nameTemplate = CombatPropertyNameData.Instance().GetCombatPropertyName(i);

                if(nameTemplate == null)
                {
                    continue;
                }

                //换行
                if( DebugLogic.Instance().Isvt() )
                {
                    propertyInfo = string.Format(GlobalStringData.CONSUME_FORMAT_BREAKLINE, nameTemplate.FixedName, val);
                }
                else
                {
                    propertyInfo = string.Format(GlobalStringData.CONSUME_FORMAT, nameTemplate.FixedName, val);
                }

                FatePropertyListItemData itemData = Engine.Pool.SimplePool<FatePropertyListItemData>.FromPool();

                itemData.propertyIndex = (ushort)i;
                itemData.propertyInfo = propertyInfo;
                m_fateEquipPage.AddFateProperty(itemData);
            }
        }
    }
}
