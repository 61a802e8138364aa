/*
 * Dialog with three tab toggles (ButtonBar/Tab1 to Tab3) and three FriendBasePage pages. Tabs and
 * pages are matched by list position: turning on tab n shows page n and reports n to FriendLogic.
 * The Friend, Foe and Shield properties let the logic fill each page, and SetCurSelPage selects a
 * tab from code.
 */
using Engine.UI;
using LitJson;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game.UI
{
    /// <summary>
    ///  好友列表
    /// </summary>
    public class FriendDialog : Dialog
    {
        /// <summary>
        /// 页签
        /// 好友，屏蔽，仇敌
        /// </summary>
        List<UIToggle> _pageToggleList;

        /// <summary>
        /// All three fields point to the same page type; only the child object each one is bound to
        /// differs.
        /// </summary>
        FriendBasePage _friendPage;
        FriendBasePage _foePage;
        FriendBasePage _shieldPage;

        /// <summary>
        /// Holds the pages in friend, foe, shield order, which is the index ShowPage and the tab
        /// positions use.
        /// </summary>
        List<FriendBasePage> _pageList; 

        public FriendDialog()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _pageToggleList = new List<UIToggle>();
            for(int i = 0; i < 3; i++)
            {
                UIToggle toggle = GetChild<UIToggle>("ButtonBar/Tab" + (i + 1));
                if(toggle == null)
                {
                    continue;
                }
                EventDelegate.Add(toggle.onChange, OnPageSelChanged);
                _pageToggleList.Add(toggle);
            }

            _friendPage = AddComponentToChild<FriendBasePage>("FriendPage");
            _foePage = AddComponentToChild<FriendBasePage>("FoePage");
            _shieldPage = AddComponentToChild<FriendBasePage>("ShieldPage");
            _pageList = new List<FriendBasePage>();
            AddPage(_friendPage);
            AddPage(_foePage);
            AddPage(_shieldPage);
        }

        public FriendBasePage Friend
        {
            get
            {
                return _friendPage;
            }
        }

        public FriendBasePage Foe
        {
            get
            {
                return _foePage;
            }
        }

        public FriendBasePage Shield
        {
            get
            {
                return _shieldPage;
            }
        }


        public void SetCurSelPage(int index)
        {
            // An index at or past the number of tabs found is ignored.
            if(index >= _pageToggleList.Count)
            {
                return;
            }
            _pageToggleList[index].value = true;
        }

        void OnPageSelChanged()
        {
            UIToggle toggle = UIToggle.current;
            // The tab being switched off also fires; only the newly selected tab continues.
            if(!toggle.value)
            {
                return;
            }
            int index = _pageToggleList.IndexOf(toggle);
            if(index == -1)
            {
                return;
            }
            // The page is shown before the logic is told, so the logic fills a page that is
            // already visible.
            ShowPage(index);
            GameLogic.FriendLogic.Instance().OnTriggerFriendPage(index);
        }

        public void ShowPage(int idx)
        {
            for(int i = 0, count = _pageList.Count; i < count; i++)
            {
                // Exactly one page stays visible; an index outside the list hides them all.
                _pageList[i].visible = i == idx;
            }
        }

        void AddPage(FriendBasePage page)
        {
            // Each page is made visible and emptied as it is registered.
            page.visible = true;
            page.Clear();
            _pageList.Add(page);
        }
    }
}
