/*
 * Hosts a collapsible tracking panel with two tabbed pages, quest tracking and team members, plus
 * a gold boss rank page that replaces both while it is shown. Awake finds the child widgets, pairs
 * each tab toggle with the page at the same list index, and wires buttons to logic singletons that
 * open other dialogs. Tab toggles drive SetCurrentPage through OnToggleTabStateChanged, so
 * selecting a tab, by click or by SetCurSelPage, is what switches the visible page. The show
 * toggle plays the container's position tween forward or back, and ShowQuestTrace moves the panel
 * by writing that toggle's value.
 */
using Game.GameLogic;
using System.Collections.Generic;

namespace Game.UI
{
    public class QuestTraceDialog : Dialog
    {
        public QuestTracePage questTracePage;
        public TeamMemberPage teamMemberPage;
        public GoldBossRankPage goldBossPage;

        private UIToggle m_Toggle;

        private TweenPosition m_QuestTween;

        private UISprite m_DailyQuestRedPoint;
        /// <summary>
        /// Tab toggles in the order found; index i here selects page i in m_PageList, which holds
        /// only while no tab was skipped as missing.
        /// </summary>
        private List<UIToggle> m_TabToggleList;

        /// <summary>
        /// Only the quest trace and team member pages live here, at indexes 0 and 1; the gold boss
        /// page is shown and hidden separately by ShowGoldBossPage.
        /// </summary>
        private List<Engine.UI.UIComponent> m_PageList;

        private UIButton m_RequestButton;
        private UIButton m_WorldADButton;

        private UIButton m_RedPacketButton;
        private UIButton m_InviteListButton;

        protected override void Awake()
        {
            base.Awake();

            m_DailyQuestRedPoint = GetChild<UISprite>("Container/Tab1/RedPoint");

            questTracePage = AddComponentToChild<QuestTracePage>("Container/QuestTracePage");
            teamMemberPage = AddComponentToChild<TeamMemberPage>("Container/TeamInfoPage");
            goldBossPage = AddComponentToChild<GoldBossRankPage>("Container/GoldBossPage");

            // AddPageToList makes each page visible; the SetCurrentPage(0) at the end of Awake
            // then hides every page but the quest trace page.
            m_PageList = new List<Engine.UI.UIComponent>();
            AddPageToList(questTracePage);
            AddPageToList(teamMemberPage);

            m_TabToggleList = new List<UIToggle>();
            // Tabs are named Tab1 and Tab2, so index i maps to child Tab(i+1); a missing tab is
            // skipped, which shifts any later tab down one index.
            for (int i = 0; i < 2; i++)
            {
                UIToggle toggle = GetChild<UIToggle>("Container/Tab" + (i + 1));
                if (toggle == null) continue;
                EventDelegate.Add(toggle.onChange, this.OnToggleTabStateChanged);
                m_TabToggleList.Add(toggle);
            }

            m_Toggle = GetChild<UIToggle>("Container/ShowButton");
            m_QuestTween = GetChild<TweenPosition>("Container");
            // m_Toggle and m_QuestTween are used without null checks here and in the handlers, so
            // the ShowButton and the Container tween must exist.
            EventDelegate.Add(m_Toggle.onChange, this.OnToggleShowStateChanged);

            m_RequestButton = GetChild<UIButton>("Container/RequestButton");
            // The request and world AD buttons start hidden until their show methods are called;
            // the red packet and invite list buttons keep their prefab visibility.
            ShowRequestButton(false);
            if (m_RequestButton != null)
            {
                EventDelegate.Add(m_RequestButton.onClick, OnRequestButtonClicked);
            }

            m_WorldADButton = GetChild<UIButton>("Container/WorldADButton");
            ShowWorldADButton(false);
            if (m_WorldADButton != null)
            {
                EventDelegate.Add(m_WorldADButton.onClick, OnWorldADButtonClicked);
            }

            m_RedPacketButton = GetChild<UIButton>("Container/RedPacketButton");
            if (m_RedPacketButton != null)
            {
                EventDelegate.Add(m_RedPacketButton.onClick, OnRedPacketButtonClicked);
            }

            m_InviteListButton = GetChild<UIButton>("Container/InviteListButton");
            if (null != m_InviteListButton)
            {
                EventDelegate.Add(m_InviteListButton.onClick, OnInviteListButtonClicked);
            }
            SetCurrentPage(0);
        }

        public void ManualTriggerQuest()
        {
            // Uses the page type's implicit bool conversion, so a page that was never attached
            // does nothing.
            if (questTracePage )
            {
                questTracePage.ManualTriggerQuest();
            }
        }
		
        /// <summary>
        /// True shows the gold boss page and hides the tabs and both tabbed pages; false hides it,
        /// brings back the tabs, reselects tab 0 and forces the quest trace page visible.
        /// </summary>
        public void ShowGoldBossPage( bool b )
        {
            if(goldBossPage != null)
            {
                goldBossPage.isVisible = b;
            }

            foreach (var toggle in m_TabToggleList)
            {
                if (toggle != null)
                {
                    toggle.isVisible = !b;
                }
            }
            
            if(b)
            {
                if (teamMemberPage != null)
                {
                    teamMemberPage.isVisible = false;
                }

                if (questTracePage != null)
                {
                    questTracePage.isVisible = false;
                }
            }
            else
            {
                // On an active dialog this turns tab 0 on, whose onChange runs SetCurrentPage(0);
                // the explicit visibility below also covers the inactive case, where only toggle
                // states are written.
                SetCurSelPage( 0 );

                if (questTracePage != null)
                {
                    questTracePage.isVisible = true;
                }
            }
        }

        public void ShowRedPacketButton(bool bshow)
        {
            if(m_RedPacketButton != null)
            {
                m_RedPacketButton.isVisible = bshow;
            }
        }

        void OnRedPacketButtonClicked()
        {
            RedPacketLogic.Instance().OpenRedPacketListDialog();
        }

        void OnRequestButtonClicked()
        {
            RequestLogic.Instance().OpenRequestListDialog();
        }

        void OnWorldADButtonClicked()
        {
            TeamGameLevelLogic.Instance().OnClickTeamWorldADButton();
        }

        public void ShowRequestButton(bool bshow)
        {
            if (m_RequestButton != null)
            {
                m_RequestButton.isVisible = bshow;
            }
        }

        public void ShowWorldADButton( bool b )
        {
            if (m_WorldADButton != null)
            {
                m_WorldADButton.isVisible = b;
            }
        }

        private void AddPageToList(Engine.UI.UIComponent page)
        {
            page.isVisible = true;
            m_PageList.Add(page);
        }

        /// <summary>
        /// Runs for each toggle whose state changes, so switching tabs calls it once for the tab
        /// turned off and once for the tab turned on; only the second call passes the value check.
        /// </summary>
        private void OnToggleTabStateChanged()
        {
            UIToggle toggle = UIToggle.current;
            if (!toggle.value) return;

            int index = m_TabToggleList.IndexOf(toggle);
            // A toggle not in m_TabToggleList is ignored rather than hiding every page.
            if (index == -1)
            {
                return;
            }

            SetCurrentPage(index);
        }

        /// <summary>
        /// Indexes at or past the tab count are ignored, e.g. 2 with two tabs returns at once.
        /// </summary>
        public void SetCurSelPage( int idx )
        {
            if(idx >= m_TabToggleList.Count)
                return;

            // On an active dialog, turning one tab on is enough; its onChange runs the tab
            // handler, which switches the page.
            if(NGUITools.GetActive(this))
            {
                m_TabToggleList[idx].value = true;
            }
            else
            {
                // While inactive, every tab is written directly: with idx 1 and two tabs, Tab1
                // becomes false and Tab2 true. optionCanBeNone is on only during the write so a
                // toggle may be set false, then restored.
                for (int i = 0; i < m_TabToggleList.Count; i++)
                {
                    UIToggle toggle = m_TabToggleList[i];
                    if (toggle == null) continue;
                    toggle.optionCanBeNone = true;
                    toggle.value = (i == idx);
                    toggle.optionCanBeNone = false;
                }
            }
        }

        /// <summary>
        /// Shows exactly the page whose index matches and hides the rest; an index outside the list
        /// hides all pages.
        /// </summary>
        private void SetCurrentPage(int index)
        {
            for (int i = 0, cnt = m_PageList.Count; i < cnt; i++)
            {
                m_PageList[i].isVisible = (i == index);
            }
        }
		
        private void OnToggleShowStateChanged()
        {
            if (m_Toggle.value)
            {
                m_QuestTween.PlayForward();
            }
            else
            {
                m_QuestTween.PlayReverse();                
            }
        }

        /// <summary>
        /// Writing the toggle value goes through its onChange handler, which plays the tween
        /// forward or in reverse.
        /// </summary>
        public void ShowQuestTrace(bool value)
        {
            m_Toggle.value = value;
        }

        public void SetDailyQuestRedPointVisible(bool bShow)
        {            
            if (m_DailyQuestRedPoint != null)
            {                
                m_DailyQuestRedPoint.isVisible = bShow;
            }            
        }

        public override void Clear()
        {
            base.Clear();
            // Also empties the team member page's member list after the base dialog clears.
            teamMemberPage.RemoveAllTeamMember();
        }

        public void ShowInvite(bool bShow)
        {
            if(null != teamMemberPage)
            {
                teamMemberPage.ShowInvite(bShow);
            }
        }

        public void ShowInviteList(bool bShow)
        {
            if(null != m_InviteListButton)
            {
                m_InviteListButton.isVisible = bShow;
            }
        }

        void OnInviteListButtonClicked()
        {
            CallTeamMemberLogic.Instance().OpenCallTeamMemberDialog();
        }
    }
}
