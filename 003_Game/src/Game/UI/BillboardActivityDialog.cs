/*
 * Leaderboard dialog with a tab bar of activities and one shared BillboardActivityPage for the
 * selected activity. Awake attaches the page and the tab list, gives the tab list a SimpleListItem
 * template listener, and subscribes to its selection changes. It also tells the page which dialog
 * owns it. Tabs are keyed by each SimpleListItemData's itemKey, and selecting a tab converts that
 * key to an unsigned ID and hands it to BillboardActivityLogic.
 */
using System;
using UnityEngine;

using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class BillboardActivityDialog : Dialog
    {
        private BillboardActivityPage m_billboardPage = null;
        private UIListCtrl m_tabBar = null;

        public BillboardActivityDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // 排行榜
            m_billboardPage = AddComponentToChild<BillboardActivityPage>("BillboardPage", true);

            m_tabBar = AddComponentToChild<UIListCtrl>("TypePanel/Grid", true);
            if (null != m_tabBar)
            {
                // add list listener
                GameObject tabItem = GetChildObject("TypePanel/Grid/ListItem", true);
                if (null != tabItem)
                {
                    m_tabBar.SetListener(new ListCtrlListener<SimpleListItem, SimpleListItemData>(tabItem, m_tabBar.gameObject));
                }

                // add select changed listener
                EventDelegate.Add(m_tabBar.onChange, OnTabChange);
            }

            if (null != m_billboardPage)
            {
                m_billboardPage.SetOwnDialog(this);
            }
        }

        private void OnTabChange()
        {
            // Reads the selected tab's user data, which is the itemKey given to AddActivity, and
            // converts it to the activity ID.
            BillboardActivityLogic.Instance().OnTriggerActivity(Convert.ToUInt32(m_tabBar.GetSelItemUserData()));
        }

        public BillboardActivityPage billboardPage
        {
            get
            {
                return m_billboardPage;
            }
        }

        public void SetSelActivityIndex(int iIndex)
        {
            if (null != m_tabBar)
            {
                m_tabBar.SetSelItem(iIndex);
            }
        }

        public void RemoveAllActivity()
        {
            if (null != m_tabBar)
            {
                m_tabBar.RemoveAllItem();
            }
        }

        /// <summary>
        /// The tab's itemKey becomes its user data, the value OnTabChange, UpdateActivity and
        /// RemoveActivity later rely on.
        /// </summary>
        public void AddActivity(SimpleListItemData data)
        {
            if (null != m_tabBar)
            {
                m_tabBar.AddItem(data, data.itemKey);
            }
        }

        /// <summary>
        /// Finds the tab by its itemKey and replaces its data; a key not in the bar is ignored
        /// rather than added.
        /// </summary>
        public void UpdateActivity(SimpleListItemData kData)
        {
            if (null != m_tabBar)
            {
                int iIndex = m_tabBar.GetItemIndexByUserData(kData.itemKey);
                if (iIndex >= 0)
                {
                    m_tabBar.UpdateItemAt(iIndex, kData);
                }
            }
        }

        /// <summary>
        /// Removes the tab whose user data matches the ID; tabs are keyed by itemKey when added, so
        /// the ID must correspond to that key.
        /// </summary>
        public void RemoveActivity(UInt32 activityID)
        {
            if (null != m_tabBar)
            {
                m_tabBar.RemoveItemByUserData(activityID);
            }
        }
    }
}
