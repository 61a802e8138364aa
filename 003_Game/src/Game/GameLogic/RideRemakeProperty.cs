/*
 * Abstract base for ride-remake screens that holds a property page and, for the selected pet,
 * refreshes the material cost, success-rate text, required role level and stat differences between
 * the current and next combat templates. Subclasses supply GetProductTemplate and may override
 * GetSuccessRate and the two combat-template getters, whose defaults return 0 or null. Money
 * changes, bag changes and level changes of the selected pet rerun the matching refreshes.
 */
using System;
using UnityEngine;
using Engine;
using Data;
using Module;
using World;
using World.AoI;
using World.Item;
using TELNERIO.Proto;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// 界面名称：宝宝改造--强化共用部分。
    /// </summary>
    public abstract class RideRemakeProperty : RideRemakeCoreBase
    {
        # region 私有变量

        /// <summary>
        /// Set through SetPropertyPage and null until then. UpdateSuccessRate, UpdateRequireLevel
        /// and UpdateDeltaPetProperty return early while it is null.
        /// </summary>
        private RidePropertyPage _ridePage = null;  // 宝宝强化界面 

        protected UInt16 _consumeType = 0; // 消耗类型

        # endregion

        # region 基础方法

        /// <summary>
        /// A null result means the screen has no product recipe. The consume area is then cleared
        /// and the required-level text is left alone.
        /// </summary>
        protected abstract IProductTemplateListener GetProductTemplate();   // 获得产品模板

        protected RideRemakeProperty()
            : base()
        {
        }

        protected  void SetPropertyPage(RidePropertyPage newPage)
        {
            this._ridePage = newPage;
        }

        protected override void UpdateSelPetInfo()
        {
            // The base refresh runs first, then the consume area and then the required level.
            base.UpdateSelPetInfo();

            UpdateRemakeConsume();
            UpdateRequireLevel();
        }

        /// <summary>
        /// 宝宝等级改变
        /// </summary>
        /// <param name="petInst"></param>
        public override void OnPetLevelChange(PetInst petInst)
        {
            base.OnPetLevelChange(petInst);

            // Only the selected pet's level change redraws the detail panel.
            if (this._selPetID == petInst.PetInstID)
            {
                UpdateRequireLevel();
                UpdateSelPetInfo();
            }
        }

        /// <summary>
        /// 角色金钱发生变化
        /// </summary>
        public override void OnRoleMoneyChange()
        {
            base.OnRoleMoneyChange();

            UpdateRemakeConsume();
        }

        /// <summary>
        /// 更新强化消耗信息
        /// </summary>
        protected virtual void UpdateRemakeConsume()
        {
            // A _selPetID of 0 means no pet is selected, so nothing is refreshed.
            if ( this._selPetID != 0 )
            {
                IProductTemplateListener productTemplate = GetProductTemplate();
                if (productTemplate == null)
                {
                    // A null template clears the consume area first. The helper is still called
                    // and the success rate still refreshed.
                    _ridePage.ClearConsume();
                }

                CraftProductHelper.UpdateRemakeConsume(_ridePage, productTemplate, null);
                UpdateSuccessRate();
            }            
        }

        /// <summary>
        /// 更新成功率
        /// </summary>
        protected virtual void UpdateSuccessRate()
        {
            if (_ridePage != null)
            {
                int successRate = GetSuccessRate();
                // A rate of 75 is shown as "75%".
                string text = string.Format("{0}%", successRate);
                _ridePage.SetSuccessRate(text);
            }
        }

        /// <summary>
        /// 获取成功率
        /// </summary>
        protected virtual int GetSuccessRate()
        {
            return 0;
        }

        /// <summary>
        /// 更新需要等级
        /// </summary>
        protected virtual void UpdateRequireLevel()
        {
            if (_selPetID != 0 && _ridePage != null)
            {
                IProductTemplateListener productTemplate = GetProductTemplate();
                if (productTemplate != null)
                {            
                    string reqLevelText = string.Format("{0}",
                        RoleDataLogic.GetLevelText(productTemplate.GetReqLevel()));
                    // The required level turns red when it is above the player's level.
                    if (productTemplate.GetReqLevel() > MainPlayer.Instance().GetLevel())
                    {
                        reqLevelText = GlobalStringData.FormatColorText(
                            reqLevelText, GlobalStringData.COLOR_RED);
                    }

                    string text = string.Format(GlobalStringData.REMAKE_REQUIRE_LEVEL, reqLevelText); 
                    _ridePage.SetRequireLevel(text);
                }
            }
        }

         /// <summary>
        /// 背包中物品列表有变化
        /// </summary>
        public override void OnBagItemChange()
        {
            base.OnBagItemChange();

            UpdateRemakeConsume();
        }

        /// <summary>
        ///消耗材料被触发(name1 name2 name3...)
        /// </summary>
        /// <param name="consumeIndex"></param>
        public override void OnTriggerRemakeConsume(int consumeIndex)
        {
            base.OnTriggerRemakeConsume(consumeIndex);
            if (_selPetID != 0)
            {
                IProductTemplateListener productTemplate = GetProductTemplate();
                if (productTemplate != null)
                {
                    CraftProductHelper.ShowConsumeItemDetail(productTemplate, consumeIndex);
                }
            }
        }

        /// <summary>
        /// 更新宝宝属性差值
        /// </summary>
        /// <param name="petInst"></param>
        protected virtual void UpdateDeltaPetProperty(PetInst petInst)
        {
            if (null == _ridePage)
            {
                return;
            }

            // The rows are cleared before the null check, so a null pet leaves an empty property
            // list.
            _ridePage.RemoveAllProperty();
     
            if ( petInst == null )
            {
                return;
            }
           
            CombatTemplate curCombatTemplate = GetCurCombatTemplate();
            CombatTemplate nextCombatTemplate = GetNextCombatTemplate();
            // The player's job is passed in, so which properties are shown can vary with the job.
            CombatPropertyHelper.UpdatePropertyList(
                MainPlayer.Instance().GetJob(), _ridePage, curCombatTemplate, nextCombatTemplate);
        }
        # endregion

        protected virtual CombatTemplate GetCurCombatTemplate()
        {
            return null;
        }

        protected virtual CombatTemplate GetNextCombatTemplate()
        {
            return null;
        }

    }
}
