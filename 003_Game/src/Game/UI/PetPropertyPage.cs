/*
 * Shared base for pet tabs that show an attribute list and a cost area. Awake builds the attribute
 * list from its template row and gathers up to three consume item slots. Each slot's click goes to
 * a handler that reports the slot's list position to PetRemakeLogic. Callers fill the slots by
 * that same position and also set the money, level requirement and success rate text. Clearing the
 * selected pet chains to the base page and then empties the attribute list and the cost area, and
 * subclasses can extend ClearConsume.
 */
using System.Collections.Generic;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
using Drama;
namespace Game.UI
{
	public class PetPropertyPage : PetRemakeBasePage, ICraftProductUIListener, IPropertyPageListener
	{
		/// <summary>
		/// Attribute rows reuse the wing property row types and are keyed by propertyIndex.
		/// </summary>
		private UIListCtrl m_PropertyList;
        //消耗物品栏
        private List<UIItemSlot> m_ConsumeItem;
        //消耗金钱
        private UILabel m_ConsumeMoney;
        
        //等级
        private UILabel m_RequireLevel;
        //成功率
        private UILabel m_SuccessRate;
        //成功率标题
        private UILabel m_successText;
        //界面加载的处理
        protected override void Awake()
        {
            base.Awake();
            
            //属性列表
            GameObject listItemTemplate = GetChildObject("PropertyListPanel/PropertyList/ListItem", false);
            // Without a template row the list control is never added and stays null, and the
            // property methods check for that.
            if (listItemTemplate != null)
            {
                m_PropertyList = AddComponentToChild<UIListCtrl>("PropertyListPanel/PropertyList", true);
                ListCtrlListener<WingPropertyListItem, WingPropertyListItemData> listener = new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(listItemTemplate, m_PropertyList.gameObject);
                m_PropertyList.SetListener(listener);
            }
            //消耗物品栏
            m_ConsumeItem = new List<UIItemSlot>();
            for (int i = 0; i < 3; ++i)
            {
                UIItemSlot is1 = AddComponentToChild<UIItemSlot>("ConsumeItem" + (i+1), false);
                // Missing slots are skipped, so list positions close up. If ConsumeItem2 is
                // absent, ConsumeItem3 sits at index 1, and both the click report and
                // SetConsumeItemInfo use 1 for it.
                if (is1 == null)
                {
                    continue;
                }
                EventDelegate.Add(is1.onClick, OnTriggerConsume);
                m_ConsumeItem.Add(is1);
            }

            //列表项的组件
            m_ConsumeMoney = GetChild<UILabel>("ConsumeMoney", false);
            m_RequireLevel = GetChild<UILabel>("RequireLevel", false);
            m_SuccessRate = GetChild<UILabel>("SuccessRate", false);
            m_successText = GetChild<UILabel>("Success", false);
        }

        //显示成功率
        public void ShowSuccessRate(bool isShow)
        {
            if (m_SuccessRate != null)
            {
                // The rate value and its title are shown or hidden together.
                m_SuccessRate.isVisible = isShow;
            }
            if (m_successText != null)
            {
                m_successText.isVisible = isShow;
            }
        }

        //清空属性列表
        public void RemoveAllProperty()
        {
            if (m_PropertyList != null)
            {
                m_PropertyList.RemoveAllItem();
            }
        }
        //增加列表项
        public void AddProperty(WingPropertyListItemData propertyData)
        {
            if (m_PropertyList != null)
            {
                // propertyIndex becomes the row's user data key.
                m_PropertyList.AddItem(propertyData, propertyData.propertyIndex, false);
            }
        }

        //清空信息
        public override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();
            RemoveAllProperty();
            // This runs after the base clear, which has already deleted the pet icon.
            ClearConsume();
        }

        //清空消耗
        public virtual void ClearConsume()
        {
            SetConsumeMoney(string.Empty);
            SetRequireLevel(string.Empty);
            //清空物品栏
            foreach (UIItemSlot itemSlot in m_ConsumeItem)
            {
                // DeleteItem empties each slot in place; the slots stay in the list for the next
                // SetConsumeItemInfo call.
                itemSlot.DeleteItem();
            }
        }

        /// <summary>
        /// 消耗物品
        /// </summary>
        /// <param name="index">序号</param>
        /// <param name="atlas">图标atlas</param>
        /// <param name="iconName">UISprite名</param>
        /// <param name="count">数量</param>
        /// <param name="qualitySprite">品质的Sprite名</param>
        /// <param name="qualityFx">品质的特效名</param>
        /// <param name="level">级别</param>
        public void SetConsumeItemInfo(int index, UIAtlas atlas, string iconName, string count, string qualitySprite, string qualityFx, ushort level = 0)
        {
            // An index past the collected slots returns null, and the call then does nothing.
            UIItemSlot itemSlot = GetUIItemSlot(index);
            if (itemSlot == null)
            {
                return;
            }
            itemSlot.SetAtlas(atlas);
            itemSlot.SetIcon(iconName);
            itemSlot.SetQuality(qualitySprite);
            itemSlot.SetCount(count);
            itemSlot.SetQualityFX(qualityFx);
            // level is 0 when the caller leaves it out.
            itemSlot.SetLevel(level);
        }

        private UIItemSlot GetUIItemSlot(int index)
        {
            if (index >= m_ConsumeItem.Count)
            {
                return null;
            }
            return m_ConsumeItem[index];
        }
        //点击消耗物品栏
        private void OnTriggerConsume()
        {
            // UIItemSlot.current is the slot whose click is being handled, and its list position
            // is the value the logic receives.
            UIItemSlot itemSlot = UIItemSlot.current;
            int iIndex = m_ConsumeItem.IndexOf(itemSlot);
            if (iIndex == -1)
            {
                return;
            }
            PetRemakeLogic.Instance().OnTriggerRemakeConsume(iIndex);
        }

        //消耗金钱
        public void SetConsumeMoney(string money)
        {
            if (m_ConsumeMoney != null)
            {
                m_ConsumeMoney.text = money;
            }
        }

        //成功率
        public void SetSuccessRate(string successRate)
        {
            if (m_SuccessRate != null)
            {
                m_SuccessRate.text = successRate;
            }
        }
        //设置等级限制
        public void SetRequireLevel(string requireLevel)
        {
            if (m_RequireLevel != null)
            {
                m_RequireLevel.text = requireLevel;
            }
        }
    }
}
