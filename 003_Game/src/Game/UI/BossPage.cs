/*
 * Boss selection page: a list of bosses, the selected boss's name, level, description and go
 * button, a model container, and up to ten reward slots. Awake attaches a SimpleListItem list and
 * reports selection changes to BossLogic with the selected item; the go button likewise calls
 * BossLogic. Reward slots are collected from RewardItem1 to RewardItem10, skipping missing ones.
 * Clicking a slot opens item detail for the template ID stored in that slot's user data. Clear
 * removes the item from every collected reward slot after the base clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class BossPage : UIPage
    {
        private UIListCtrl m_bossList = null;
        private UILabel m_name = null;
        private UILabel m_level = null;
        private UIButton m_goBtn = null;
        private UILabel m_goBtnLabel = null;
        private UILabel m_desc = null;
        private List<UIItemSlot> m_rewardItems = null;
        private GameObject m_avatarContainer = null;

        public BossPage() : 
            base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_bossList = AddComponentToChild<UIListCtrl>("SubPanel/List", true);
            if (null != m_bossList)
            {
                // 副本列表添加列表项监听器
                GameObject bossItem = GetChildObject("SubPanel/List/ListItem", true);
                // Rows are built from the ListItem child as template, with SimpleListItemData as
                // their data.
                m_bossList.SetListener(new ListCtrlListener<SimpleListItem, SimpleListItemData>(bossItem, m_bossList.gameObject));

                // 添加副本选择改变监听
                EventDelegate.Add(m_bossList.onChange, OnSelBossChanged);
            }

            m_name = GetChild<UILabel>("BossName", true);
            m_level = GetChild<UILabel>("BossLevel", true);
            m_goBtn = GetChild<UIButton>("GoButton", true);
            m_desc = GetChild<UILabel>("Desc", true);
            m_goBtnLabel = GetChild<UILabel>("GoButton/Label", true);

            m_avatarContainer = GetChildObject("AvatarContainer", true);

            m_rewardItems = new List<UIItemSlot>();
            // Looks up RewardItem1 through RewardItem10; missing slots are skipped, so the list
            // may hold fewer than ten and later slots move to lower indexes.
            for (int i = 0; i < 10; ++i)
            {
                UIItemSlot reward = AddComponentToChild<UIItemSlot>("RewardContainer/RewardItem" + (i + 1), false);
                if (null == reward)
                {
                    continue;
                }

                m_rewardItems.Add(reward);

                // All slots share one handler; OnRewardItemClick tells them apart through
                // UIItemSlot.current.
                EventDelegate.Add(reward.onClick, OnRewardItemClick);
            }

            if (null != m_goBtn)
            {
                EventDelegate.Add(m_goBtn.onClick, OnGoBtnClick);
            }
        }

        //获得头领模型父节点
        public GameObject getAvatarContainer
        {
            get
            {
                return m_avatarContainer;
            }
        }

        #region Boss license

        public void RemoveAllBoss()
        {
            if (null != m_bossList)
            {
                m_bossList.RemoveAllItem();
            }
        }

        public void AddBoss(SimpleListItemData data)
        {
            if (null != m_bossList)
            {
                m_bossList.AddItem(data, data.itemKey);
            }
        }

        private void OnSelBossChanged()
        {
            // Passes the selected item as returned by the list, so BossLogic decides what the
            // selection means.
            BossLogic.Instance().OnSelBossChange(m_bossList.GetSelItem());
        }

        public void SetCurSelBoss(int iIndex)
        {
            if (null != m_bossList)
            {
                m_bossList.SetSelItem(iIndex);
            }
        }

        #endregion

        #region reward
        /// <summary>
        /// Acts on the slot that raised the click; if there is no current slot or it carries no
        /// user data, nothing happens.
        /// </summary>
        private void OnRewardItemClick()
        {
            UIItemSlot slot = UIItemSlot.current;
            if (null == slot)
            {
                return;
            }

            object userData = slot.GetUserData();
            if (null == userData)
            {
                return;
            }

            // The user data is converted to an unsigned template ID, so it must hold a value
            // Convert.ToUInt32 accepts.
            UInt32 templateID = Convert.ToUInt32(userData);
            ItemDetailLogic.Instance().ShowItemDetail(templateID);
        }
        #endregion

        #region goBtn

        private void OnGoBtnClick()
        {
            BossLogic.Instance().OnTriggerGo();
        }

        #endregion

        #region boss home page
        public void SetDesc(string szDesc)
        {
            if (null != m_desc)
            {
                m_desc.text = szDesc;
            }
        }

        /// <summary>
        /// Index is a position in the collected slot list, not always RewardItem(index+1) when
        /// earlier slots were missing; out-of-range indexes log an error and change nothing.
        /// </summary>
        public void SetReward(int index, UInt16 templateID)
        {
            UIItemSlot slot = GetReward(index);
            if (null == slot)
            {
                return;
            }

            UIAssets.UpdateItemIcon(slot, templateID);
        }

        /// <summary>
        /// Bounds-checks against the collected slots; with eight slots found, index 8 logs an error
        /// and returns null.
        /// </summary>
        private UIItemSlot GetReward(int index)
        {
            if (index < 0 || index >= m_rewardItems.Count)
            {
                Module.Log.Error("BossPage.GetReward index out of range:" + index);
                return null;
            }

            return m_rewardItems[index];
        }

        public void SetBossName(string szName)
        {
            if (null != m_name)
            {
                m_name.text = szName;
            }
        }

        public void SetBossLevel(string szLevel)
        {
            if (null != m_level)
            {
                m_level.text = szLevel;
            }
        }

        public void SetGoButtonLabel(string szLabel)
        {
            if (null != m_goBtnLabel)
            {
                m_goBtnLabel.text = szLabel;
            }
        }

        #endregion

        /// <summary>
        /// Clears the item from each reward slot so icons set by SetReward do not stay on the page.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            foreach (UIItemSlot slot in m_rewardItems)
            {
                if (null != slot)
                {
                    slot.DeleteItem();
                }
            }
        }
    }
}
