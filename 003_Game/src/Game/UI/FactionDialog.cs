/*
 * Hosts the faction tab dialog, which holds info, quest, occupation, king and weak-faction quest
 * pages registered in that order, so tab index 4 is the weak-faction quest page. Awake sets the
 * page count before the base setup, then creates the pages, adds them, and opens page 0. Tab
 * changes are not handled here; the tab index is forwarded to FactionLogic. The page properties
 * give that logic direct access to each page's setters.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
    /// <summary>
    /// 帮派主页面
    /// </summary>
    public class FactionDialog : PageDialog
    {
        private FactionInfoPage _infoPage;
        private FactionQuestPage _questPage;
        private FactionOccupyPage _occupyPage;
        private FactionKingPage _kingPage;
        private QuestDailyPage _weakFactionQuestPage;
        // 帮派商店按钮
        private UIButton _naraFactionShopButton;
        public FactionDialog()
        {
            
        }

        protected override void Awake()
        {
            // The page count is set before base.Awake so it is in place when the base setup runs.
            SetPageCount(6);
            base.Awake();

            _infoPage = AddComponentToChild<FactionInfoPage>("FactionInfoPage");
            _questPage = AddComponentToChild<FactionQuestPage>("FactionQuestPage");
            _occupyPage = AddComponentToChild<FactionOccupyPage>("FactionOccupyPage");
            _kingPage = AddComponentToChild<FactionKingPage>("FactionKingPage");
            _weakFactionQuestPage = AddComponentToChild<QuestDailyPage>("WeakFactionQuestPage");

            // 帮派商店按钮
            _naraFactionShopButton = GetChild<UIButton>("FactionShopButton", true);
            if (_naraFactionShopButton != null)
            {
                EventDelegate.Add(_naraFactionShopButton.onClick, OnFactionShopButtonClicked);
            }

            // The order of these AddPage calls fixes the tab indexes: info 0, quest 1, occupation
            // 2, king 3, weak-faction quest 4.
            AddPage(_infoPage);
            AddPage(_questPage);
            AddPage(_occupyPage);
            AddPage(_kingPage);
            AddPage(_weakFactionQuestPage);

            // Showing page 0 and then marking it selected keeps the visible page and the selected
            // tab in step at startup.
            ShowPage(0);
            SetCurSelPage(0);
        }

        // 打开帮派商店
        private void OnFactionShopButtonClicked()
        {
            MultiShopLogic.Instance().OpenFactionShop();
        }

        protected override void OnTabBarChange(int tabIndex)
        {
            // Passes the raw tab index, so FactionLogic relies on the page order set in Awake.
            FactionLogic.Instance().OnSelFactionPage(tabIndex);
        }


        // 设置“弱鸡帮派任务”页签的显示与隐藏
        public void SetWeakFactionTagVisible(bool isShow, bool keepPageSelected)
        {
            // When hiding, page 0 is selected both before and after the weak-faction tab button is
            // hidden, so page 4 is never left selected across the change.
            if (!isShow)
            {
                // 隐藏时切换显示到第一个帮派页
                SetCurSelPage(0);
            }

            // Index 4 is the weak-faction quest tab, as fixed by the AddPage order.
            ShowTabButton(4, isShow);

            if (!isShow)
            {
                // 隐藏时切换显示到第一个帮派页
                SetCurSelPage(0);
            }
            else if (keepPageSelected)
            {
                // Reselects the current page so the tab bar refreshes after the tab button becomes
                // visible. Without keepPageSelected, showing the tab leaves the selection
                // untouched.
                SetCurSelPage(GetCurSelPage());
            }
        }

        public FactionInfoPage InfoPage
        {
            get { return _infoPage; }
        }
        public FactionQuestPage QuestPage
        {
            get { return _questPage; }
        }
        public FactionOccupyPage OccupyPage
        {
            get { return _occupyPage; }
        }
        public FactionKingPage KingPage
        {
            get { return _kingPage; }
        }

        public QuestDailyPage WeakFactionQuestPage
        {
            get { return _weakFactionQuestPage; }
        }
    }
}
