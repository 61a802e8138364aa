/*
 * Main quest window: a quest list beside three tab pages (accepted, can-accept, daily) kept as
 * QuestBasePage in m_allPage. Toggles Tab1 to Tab3 map by position to those pages. Choosing a tab
 * shows its page, clears every page, hides the list on the daily tab, and tells QuestLogic which
 * tab is open so it can refill the page. List rows carry the quest ID as boxed ushort user data,
 * and selecting or clicking a row reports that ID to QuestLogic.OnTriggerQuest. Game logic reaches
 * the pages through the AcceptPage, CanAcceptPage and DailyPage properties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class QuestDialog : Dialog
    {
        private UIListCtrl m_questList = null;

        private QuestAcceptPage m_acceptPage = null;
        private QuestCanAcceptPage m_canAcceptPage = null;
        private QuestDailyPage m_dailyPage = null;
        private List<QuestBasePage> m_allPage = null;
        private List<UIToggle> m_tabTgls = null;
        private UISprite quest_dly_hot_bg;

		public QuestDialog() : base() { }

        protected override void Awake()
        {
            base.Awake();

            m_questList = AddComponentToChild<UIListCtrl>("QuestListPanel/QuestList", true);
            GameObject listItemPrefab = GetChildObject("QuestListPanel/QuestList/ListItem", true);
            m_questList.SetListener(new ListCtrlListener<QuestListItem, QuestListItemData>(listItemPrefab, m_questList.gameObject));

            m_acceptPage = AddComponentToChild<QuestAcceptPage>("AcceptQuestPage", true);
            m_canAcceptPage = AddComponentToChild<QuestCanAcceptPage>("CanAcceptQuestPage", true);
            m_dailyPage = AddComponentToChild<QuestDailyPage>("DailyPage", true);

            // The page objects are made active here, and ShowOnePage then switches between them
            // through their Visible flag.
            m_acceptPage.gameObject.SetActive(true);
            m_canAcceptPage.gameObject.SetActive(true);
            m_dailyPage.gameObject.SetActive(true);

            // Order matters: a tab's index in m_tabTgls is used directly as the index into this
            // list, so page 0, 1 and 2 must line up with Tab1, Tab2 and Tab3.
            m_allPage = new List<QuestBasePage>();
            m_allPage.Add(m_acceptPage);
            m_allPage.Add(m_canAcceptPage);
            m_allPage.Add(m_dailyPage);

            ShowOnePage(0);
            m_tabTgls = new List<UIToggle>();
            // The loop stops at the first missing tab, so tabs after a gap are never registered.
            // The red-point sprite is looked up only if Tab3 exists.
            for (int i = 1; i <= 3; i++)
            {
                UIToggle tgl = GetChild<UIToggle>("Tab" + i, true);
                if (tgl == null)
                {
                    break;
                }
                if (i == 1)
                {
                    // Tab1 is turned on before the onChange handler is attached to it, so this
                    // change does not reach OnChangeTab. The first page was already shown by
                    // ShowOnePage(0).
                    tgl.value = true;
                }
                if (i == 3)
                {
                    quest_dly_hot_bg = GetChild<UISprite>("Tab3/RedPoint", true);
                }
                EventDelegate.Add(tgl.onChange, this.OnChangeTab);
                m_tabTgls.Add(tgl);
            }

            EventDelegate.Add(m_questList.onChange, this.OnSelectQuest);

        }

        public QuestAcceptPage AcceptPage
        {
            get { return m_acceptPage; }
        }

        public QuestCanAcceptPage CanAcceptPage
        {
            get { return m_canAcceptPage; }
        }

        public QuestDailyPage DailyPage
        {
            get { return m_dailyPage; }
        }

        /// <summary>
        /// Null user data means no row is selected, and nothing is reported. Otherwise the quest ID
        /// is unboxed as the ushort stored by AddQuestItem.
        /// </summary>
        private void OnSelectQuest()
        {
            object userData = m_questList.GetSelItemUserData();
            if (userData == null)
            {
                return;
            }
            QuestLogic.Instance().OnTriggerQuest((ushort)userData);
        }

        public void ScrollQuestListTop()
        {
            if (m_questList != null)
            {
                m_questList.ScrollToTop();
            }
        }

        public void SelectItem(int index)
        {
            if (m_questList != null)
            {
                m_questList.SetSelItem(index);
            }
        }

        /// <summary>
        /// An index past the page count is ignored. Every page is cleared, including the one being
        /// shown, and only the matching page is made visible. Index 0 or 1 shows the quest list and
        /// index 2 hides it, so for example index 2 shows the daily page without the list.
        /// </summary>
        private void ShowOnePage(int index)
        {
            if (index >= m_allPage.Count)
            {
                return;
            }
            {
                QuestBasePage pager;
                for (int i = 0; i < m_allPage.Count; i++)
                {
                    pager = m_allPage[i];
                    pager.Visible = (i == index);
                    pager.ClearPage();
                }
            }
            switch (index)
            {
                case 0://Accept
                case 1://CanAccept
                    m_questList.Visible = true;
                    break;
                case 2://Daily
                    m_questList.Visible = false;
                    break;
            }
        }

        private void OnChangeTab()
        {
            if (UIToggle.current == null)
            {
                return;
            }
            // Toggles fire onChange both when switched on and when switched off. Only the one
            // switched on continues, so each tab switch is handled once.
            if (!UIToggle.current.value)
            {
                return;
            }
            int tabIdx = m_tabTgls.IndexOf(UIToggle.current);
            if (tabIdx == -1)
            {
                return;
            }
            // The page is shown and cleared before QuestLogic is told the tab index, so the logic
            // can fill a blank page.
            ShowOnePage(tabIdx);
            QuestLogic.Instance().OnTriggerQuestPage(tabIdx);
        }

        public void AddQuestItem(QuestListItemData data)
        {
            if (m_questList != null)
            {
                // The quest ID becomes the row's user data, which selection handling and
                // QuestListItemData.IsUserDataEqual both read as ushort.
                m_questList.AddItem(data, data.questID);
            }
        }

        public void RemoveAllItem()
        {
            if (m_questList != null)
            {
                m_questList.RemoveAllItem();
            }
        }

        public void UpdateItemAt(int index, QuestListItemData data)
        {
            if (m_questList != null)
            {
                m_questList.UpdateItemAt(index, data);
            }
        }

        /// <summary>
        /// Returns 0 both when nothing is selected and when the list is absent, so 0 also means no
        /// selection.
        /// </summary>
        public ushort GetSelectQuestID()
        {
            if (m_questList != null)
            {
                object selUserData = m_questList.GetSelItemUserData();
                if (selUserData == null)
                {
                    return 0;
                }
                return (ushort)selUserData;
            }
            return 0;
        }

        /// <summary>
        /// Clears every page without changing which one is visible or the tab state.
        /// </summary>
        public void ClearAllPage()
        {
            int nCount = m_allPage.Count;
            for (int i = 0; i < nCount; i++)
            {
                m_allPage[i].ClearPage();
            }
        }

        public void SetDialyQuestRedPointVisible(bool isVisible)
        {
            if (quest_dly_hot_bg != null)
            {
                quest_dly_hot_bg.isVisible = isVisible;
            }
        }
    }

    /// <summary>
    /// Row component for one quest. It shows the quest name and reports its ID to QuestLogic when
    /// clicked.
    /// </summary>
    internal class QuestListItem : UIListItem, IListItemListener<QuestListItemData>
    {
        private UILabel m_questName = null;

        protected override void Awake()
        {
            base.Awake();
            m_questName = GetChild<UILabel>("QuestName", true);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            QuestLogic.Instance().OnTriggerQuest((ushort)userData);
        }

        public void Assign(QuestListItemData data)
        {
            m_questName.text = data.questName;
        }
    }

    /// <summary>
    /// Pooled data for one quest row: display name and the quest ID used as the row key. Reset sets
    /// the ID to 0 and the name to empty before reuse, and ToPool returns the object to the shared
    /// pool.
    /// </summary>
    public class QuestListItemData : Engine.Pool.SimplePool<QuestListItemData>,IListItemDataListener
    {
        public string questName;
        public ushort questID;
        public bool IsUserDataEqual(object userData)
        {
            return this.questID == (ushort)userData;
        }

        public QuestListItemData Reset()
        {
            this.questID = 0;
            questName = string.Empty;
            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<QuestListItemData>.ToPool(this);
        }
    }
}
