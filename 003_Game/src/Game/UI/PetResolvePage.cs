/*
 * Pet resolve tab. On top of the base pet list it shows a list of result rewards and up to three
 * cost controls. Result rows are keyed by rewardIndex. The cost controls found in Awake all start
 * hidden, and SetConsume makes one visible with its amount and icon, so a cost only appears once
 * the caller fills it.
 */
using System.Collections.Generic;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
	public class PetResolvePage : PetRemakeBasePage
	{

        private UIListCtrl m_ResultItemList;
        //消费项
        private List<UIMoneyCtrl> m_ConsumeList;
        
		protected override void Awake()
		{
			base.Awake();

            //名字列表
            GameObject resultListItemTemplate = GetChildObject("ItemListPanel/ItemList/ListItem", true);
            if (resultListItemTemplate != null)
            {
                // Without the template row the result list stays null, and the result methods do
                // nothing.
                m_ResultItemList = AddComponentToChild<UIListCtrl>("ItemListPanel/ItemList", true); 
                ListCtrlListener<SimpleRewardListItem, SimpleRewardListItemData> listener = new ListCtrlListener<SimpleRewardListItem, SimpleRewardListItemData>(resultListItemTemplate, m_ResultItemList.gameObject);
                m_ResultItemList.SetListener(listener);
            }
            //消费
            m_ConsumeList = new List<UIMoneyCtrl>();
            for (int i = 0; i < 3; i++)
            {
                UIMoneyCtrl item = AddComponentToChild<UIMoneyCtrl>(string.Format("Consume{0}", i + 1), true);
                // Absent Consume controls are skipped, so with Consume2 missing, Consume3 is
                // reached through id 1.
                if (item != null)
                {
                    m_ConsumeList.Add(item);
                }
            }
            // Every cost control starts hidden until SetConsume fills it.
            RemoveAllConsume();
        }

        //清空
        public void RemoveAllResult()
        {
            if (m_ResultItemList != null)
            {
                m_ResultItemList.RemoveAllItem();
            }
        }
        //添加物品
        public void AddResult(SimpleRewardListItemData item)
        {
            if (m_ResultItemList != null)
            {
                m_ResultItemList.AddItem(item, item.rewardIndex, false);
            }
        }

        //清空信息
        public override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();
            // Only the reward list is cleared here; the cost controls keep their current
            // visibility.
            RemoveAllResult();
        }

        //清空消费列表
        public void RemoveAllConsume()
        {
            foreach (var iter in m_ConsumeList)
            {
                if (iter != null)
                {
                    // The control is hidden, not removed, so SetConsume can show and reuse it.
                    iter.isVisible = false;
                }
            }
        }

        //设置消费
        public void SetConsume(int id, int count, string iconName)
        {
            UIMoneyCtrl money = GetConsume(id);
            if (money == null)
            {
                return;
            }
            money.isVisible = true;
            money.SetAnyConsume(count, iconName);
        }
        private UIMoneyCtrl GetConsume(int index)
        {
            // An id past the collected controls returns null, and SetConsume then changes nothing.
            if (index >= m_ConsumeList.Count)
            {
                return null;
            }
            return m_ConsumeList[index];
        }
	}
}
