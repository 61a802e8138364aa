/*
 * Base for dialogs that show one of several UIPage children at a time, switched by an optional
 * UITabBar on the child "ButtonBar". Subclasses register pages with AddPage in display order, and
 * a page's position in that list is the index that the tab bar and ShowPage use. A tab change from
 * the bar runs OnShowPage, which shows the page, calls the subclass hook OnTabBarChange and then
 * records the index. An IPageIndexListener can map logic indexes to UI indexes, and the default
 * mapping returns the index unchanged.
 */
using System.Collections.Generic;
using Engine.UI;

namespace Game.UI
{
    public abstract class PageDialog : Dialog
    {
        private UITabBar m_cTabBar;

        private List<UIPage> m_pPages;

        protected int _preSelPageIndex = -1;

        private int m_iPageCount;

        private IPageIndexListener m_pPageIndexListener;

        protected virtual void OnClickPageButton(int iIndex)
        {
        }

        /// <summary>
        /// The tab bar is optional: every method that uses it checks for null, so a dialog without
        /// a "ButtonBar" child still switches pages through ShowPage.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_pPageIndexListener = new DefaultPageIndex();
            m_cTabBar = this.AddComponentToChild<UITabBar>("ButtonBar", false);
            if (m_cTabBar != null)
            {
                m_cTabBar.onTabChange = new UITabBar.OnTabChange(OnShowPage);
                // A tab index of -1 is filtered out, so OnClickPageButton only receives real tab
                // indexes.
                m_cTabBar.onClickPageButton = delegate (int iTab) { if (-1 != iTab) { OnClickPageButton(iTab); } };
            }
            m_pPages = new List<UIPage>();
        }

        public void SetIndexListener(IPageIndexListener listener)
        {
            m_pPageIndexListener = listener;
        }

        /// <summary>
        /// Passing null to SetIndexListener makes both conversions fall back to returning the index
        /// unchanged, the same as DefaultPageIndex.
        /// </summary>
        protected int GetUIIndexByLogicIndex(int index)
        {
            if (m_pPageIndexListener != null)
            {
                return m_pPageIndexListener.GetPageIndexByLogicIndex(index);
            }
            return index;
        }

        protected int GetLogicIndexByUIIndex(int index)
        {
            if (m_pPageIndexListener != null)
            {
                return m_pPageIndexListener.GetLogicIndexByPageIndex(index);
            }
            return index;
        }

        public void ShowTabButton(int iTab, bool bShow)
        {
            if (m_cTabBar != null)
            {
                m_cTabBar.ShowTabButton(iTab, bShow);
            }
        }

        protected void SetPageCount(int iCount)
        {
            m_iPageCount = iCount;
        }

        public void ShowRedPoint(int index, bool bShow)
        {
            if (m_cTabBar != null)
            {
                m_cTabBar.ShowRedPoint(index, bShow);
            }
        }

        private void OnShowPage(int iIndex)
        {
            if (iIndex == -1) return;
            ShowPage(iIndex);
            OnTabBarChange(iIndex);
            // Recorded after OnTabBarChange, so the hook can still read the previously selected
            // index from _preSelPageIndex.
            _preSelPageIndex = iIndex;
        }

        protected abstract void OnTabBarChange(int iIndex);

        public void SetCurSelPage(int iTab)
        {
            if (m_cTabBar != null)
            {
                m_cTabBar.SetCurSelPage(iTab);
            }
            ShowPage(iTab);
        }

        public int GetCurSelPage()
        {
            if (m_cTabBar != null)
            {
                return m_cTabBar.GetCurSelPage();
            }
            return -1;
        }

        public void EnableTab(int iTab, bool bEnable)
        {
            if (m_cTabBar != null)
            {
                m_cTabBar.EnableTab(iTab, bEnable);
            }
        }

        /// <summary>
        /// Makes exactly the page at iIndex visible and hides the rest; an index outside the list,
        /// such as -1, hides every page.
        /// </summary>
        public void ShowPage(int iIndex)
        {
            int iCount = m_pPages.Count;
            for (int i = 0; i < iCount; i++)
            {
                m_pPages[i].isVisible = (i == iIndex);
            }
        }

        /// <summary>
        /// Null is ignored and duplicates are not checked. Each page is cleared and linked to this
        /// dialog so that UIPage.Close and IsShow can reach it, and it stays visible until the
        /// first ShowPage call.
        /// </summary>
        protected void AddPage(UIPage comp)
        {
            if (comp == null) return;
            comp.isVisible = true;
            comp.Clear();
            comp.SetOwnDialog(this);
            m_pPages.Add(comp);
        }

        public override void Clear()
        {
            base.Clear();

            if (m_cTabBar != null)
            {
                m_cTabBar.Clear();
            }
            if (m_pPages != null)
            {
                foreach (var page in m_pPages)
                {
                    if (page != null)
                    {
                        page.Clear();
                    }
                }
            }
        }

        private class DefaultPageIndex : IPageIndexListener
        {
            public int GetLogicIndexByPageIndex(int pageIndex)
            {
                return pageIndex;
            }

            public int GetPageIndexByLogicIndex(int logicIndex)
            {
                return logicIndex;
            }
        }
    }
}
