/*
 * A dialog hosting five wing pages: info, strengthen, stone strengthen, soul and ghost. Awake sets
 * the page count before calling base.Awake, creates each page component on its named child,
 * registers each with AddPage, and shows page 0. Tab changes are reported to WingRemakeLogic. The
 * read-only properties hand out each page so other code can fill it.
 */
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class WingRemakeDialog : PageDialog
    {
        WingInfoPage m_WingInfoPage;
        WingStrengthenPage m_WingStrengthenPage;
        WingStoneStrengthenPage m_StoneStrengthenPage;
        WingSoulPage m_WingSoulPage;
        WingGhostPage m_WingGhostPage;

        protected override void Awake()
        {
            // Called before base.Awake, and equal to the number of AddPage calls that follow.
            SetPageCount(5);

            base.Awake();

            m_WingInfoPage = AddComponentToChild<WingInfoPage>("WingInfoPage", true);
            m_WingStrengthenPage = AddComponentToChild<WingStrengthenPage>("WingStrengthenPage", true);
            m_StoneStrengthenPage = AddComponentToChild<WingStoneStrengthenPage>("StoneStrengthenPage", true);
            m_WingSoulPage = AddComponentToChild<WingSoulPage>("WingSoulPage", true);
            m_WingGhostPage = AddComponentToChild<WingGhostPage>("WingGhostPage", true);

            AddPage(m_WingInfoPage);
            AddPage(m_WingStrengthenPage);
            AddPage(m_StoneStrengthenPage);
            AddPage(m_WingSoulPage);
            AddPage(m_WingGhostPage);

            ShowPage(0);
        }

        /// <summary>
        /// The tab index supplied by PageDialog is forwarded unchanged to WingRemakeLogic. Nothing
        /// on this side switches pages.
        /// </summary>
        protected override void OnTabBarChange(int index)
        {
            WingRemakeLogic.Instance().OnTriggerRemakePage(index);
        }

        public WingInfoPage wingInfoPage
        {
            get { return m_WingInfoPage; }
        }

        public WingStrengthenPage wingStrengthenPage
        {
            get { return m_WingStrengthenPage; }
        }

        public WingStoneStrengthenPage wingStoneStrengthenPage
        {
            get { return m_StoneStrengthenPage; }
        }

        public WingSoulPage wingSoulPage
        {
            get { return m_WingSoulPage; }
        }

        public WingGhostPage wingGhostPage
        {
            get { return m_WingGhostPage; }
        }
    }
}
