/*
 * Builds a tab bar from the children of its own transform and routes all selection through their
 * UIToggles. In Awake, each direct child holding a toggle becomes a tab. Its toggle joins one
 * exclusive group and is wired to this bar's handlers. SetCurSelPage only switches a toggle on.
 * The toggle's onChange then reaches OnToggleChange, which records mCurSel and raises onTabChange.
 * Clicks take a separate path through each tab's UIButton to OnTabClick. A tab's index is its
 * position in mTabs, so children without a toggle are skipped and take no index.
 */
namespace Engine.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Row of tab buttons: each child with a UIToggle is a tab, in child order. Choosing a tab raises
    /// onTabChange with its index, clicking one raises onClickPageButton; a tab's RedPoint child is
    /// its red dot.
    /// </summary>
    public class UITabBar : UIComponent
    {
        public delegate void OnTabChange(int index);

        public OnTabChange onTabChange;
        public Callback<int> onClickPageButton;

        private List<UIToggle> mTabs = new List<UIToggle>();
        /// <summary>
        /// -1 means no tab is selected; it stays so until a toggle turns on, and Clear sets it
        /// back.
        /// </summary>
        private int mCurSel = -1;

        protected override void Awake()
        {
            base.Awake();
            foreach (Transform child in transform)
            {
                // Searches the child and its descendants, inactive ones included, so a tab hidden
                // at start is still registered; only the first toggle found under a child counts.
                UIToggle toggle = child.GetComponentInChildren<UIToggle>(true);
                if (toggle == null)
                {
                    continue;
                }
                // The tabs of one bar are exclusive.
                if (toggle.group == 0)
                {
                    // Gives every tab of this bar the same group number, the bar's instance ID; a
                    // group already set on a toggle is kept as it is.
                    toggle.group = GetInstanceID();
                }
                EventDelegate.Add(toggle.onChange, OnToggleChange);
                UIButton button = toggle.GetComponent<UIButton>();
                if (button != null)
                {
                    EventDelegate.Add(button.onClick, OnTabClick);
                }
                mTabs.Add(toggle);
            }
        }

        public int GetCurSelPage()
        {
            return mCurSel;
        }

        /// <summary>
        /// Selects the tab; onTabChange runs when the selection changes.
        /// </summary>
        public void SetCurSelPage(int index)
        {
            if (index < 0 || index >= mTabs.Count)
            {
                return;
            }
            // Turning the toggle on fires its onChange, which reaches OnToggleChange; that handler
            // sets mCurSel and raises onTabChange. An out-of-range index does nothing.
            mTabs[index].value = true;
        }

        public void EnableTab(int index, bool enable)
        {
            if (index < 0 || index >= mTabs.Count)
            {
                return;
            }
            mTabs[index].enabled = enable;
            UIButton button = mTabs[index].GetComponent<UIButton>();
            if (button != null)
            {
                button.isEnabled = enable;
            }
        }

        public void ShowTabButton(int index, bool show)
        {
            if (index >= 0 && index < mTabs.Count)
            {
                // Hides the bar's direct child that holds the tab, so a toggle nested deeper is
                // hidden together with its whole tab.
                Tab(index).gameObject.SetActive(show);
            }
        }

        public void ShowRedPoint(int index, bool show)
        {
            if (index < 0 || index >= mTabs.Count)
            {
                return;
            }
            // Find looks by name only among the direct children of the tab's child; a tab without
            // a RedPoint child is left alone.
            Transform redPoint = Tab(index).Find("RedPoint");
            if (redPoint != null)
            {
                redPoint.gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// No tab selected.
        /// </summary>
        public void Clear()
        {
            mCurSel = -1;
            foreach (UIToggle toggle in mTabs)
            {
                // Allowing "none" for a moment lets each toggle be switched off even inside its
                // exclusive group; the toggle's own setting is restored right after.
                bool canBeNone = toggle.optionCanBeNone;
                toggle.optionCanBeNone = true;
                toggle.value = false;
                toggle.optionCanBeNone = canBeNone;
            }
        }

        /// <summary>
        /// The tab's own child of the bar.
        /// </summary>
        private Transform Tab(int index)
        {
            Transform t = mTabs[index].transform;
            // Climbs from the toggle to the ancestor whose parent is the bar; if the toggle is not
            // under the bar, it stops at the scene root.
            while (t.parent != null && t.parent != transform)
            {
                t = t.parent;
            }
            return t;
        }

        private void OnToggleChange()
        {
            // One handler serves every tab, so UIToggle.current tells which toggle is firing.
            UIToggle toggle = UIToggle.current;
            int index = mTabs.IndexOf(toggle);
            // Ignores off events, such as the old tab of the group turning off, and a repeat of
            // the current tab, so onTabChange fires once per new selection.
            if (index < 0 || !toggle.value || index == mCurSel)
            {
                return;
            }
            mCurSel = index;
            if (onTabChange != null)
            {
                onTabChange(index);
            }
        }

        private void OnTabClick()
        {
            if (onClickPageButton != null)
            {
                // The index is -1 when the clicked button's toggle is not one of mTabs.
                onClickPageButton(mTabs.IndexOf(UIButton.current.GetComponent<UIToggle>()));
            }
        }
    }
}
