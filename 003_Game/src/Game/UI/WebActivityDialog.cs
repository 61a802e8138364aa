/*
 * Dialog listing web activities, with a tab page per activity kind. Awake builds a UIListCtrl of
 * WebActivityItem rows keyed by activity ID, listens for selection changes, and attaches the info,
 * first-pay and repetition pages. A selection sends its activity ID to
 * WebActivityLogic.SetCurWebActivity. Callers switch pages with ShowPage and fill them through the
 * page properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SDK.Lib;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class WebActivityDialog : Dialog
    {
        UIListCtrl mListCtrl;

        WebActivityInfoPage mInfoPage;
        DailyFirstPayPage mFirstFiePage;
        RepetitionPayPage mRepetitionPage;

        List<UIPage> mAllTabPage;

        public WebActivityDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // 构建gridview 列表
            mListCtrl = AddComponentToChild<UIListCtrl>("WebActivityPanel/Grid", true);

            GameObject item = GetChildObject("WebActivityPanel/Grid/ListItem", true);
            if (mListCtrl != null)
            {
                mListCtrl.SetListener(new ListCtrlListener<WebActivityItem, WebActivityItemData>(item, mListCtrl.gameObject));
            }

            if (mListCtrl != null)
            {
                EventDelegate.Add(mListCtrl.onChange, OnSelectedItem);
            }


            mInfoPage = this.AddComponentToChild<WebActivityInfoPage>("WebActivityInfoPage", true);
            mFirstFiePage = this.AddComponentToChild<DailyFirstPayPage>("DailyFirstPayPage", true);
            mRepetitionPage = this.AddComponentToChild<RepetitionPayPage>("RepetitionPayPage", true);

            // List order defines the ShowPage indices: 0 is the info page, 1 the daily first-pay
            // page and 2 the repetition page.
            mAllTabPage = new List<UIPage>();
            mAllTabPage.Add(mInfoPage);
            mAllTabPage.Add(mFirstFiePage);
            mAllTabPage.Add(mRepetitionPage);
        }

        public WebActivityInfoPage InfoPage { get { return mInfoPage; } }
        public DailyFirstPayPage FirstPayPage { get { return mFirstFiePage; } }
        public RepetitionPayPage RepetitionPage { get { return mRepetitionPage; } }

        public void ShowPage(int pageIndex)
        {
            // An index equal to Count passes this check and, like a negative index, matches no
            // page, so every page ends up hidden.
            if (pageIndex > mAllTabPage.Count)
            {
                return;
            }

            for (int i = 0; i < mAllTabPage.Count; i++)
            {
                // For an index from 0 to 2 exactly one page is shown. For example, ShowPage(1)
                // shows only the first-pay page and hides the other two.
                mAllTabPage[i].isVisible = i == pageIndex;
            }
        }

        private void OnSelectedItem()
        {
            UIListCtrl uiListCtrl = UIListCtrl.current;
            if (uiListCtrl == null)
            {
                return;
            }

            // The unboxing cast relies on AddWebActivity having keyed rows by the uint
            // webActivityID.
            object selUserData = uiListCtrl.GetSelItemUserData();
            WebActivityLogic.Instance().SetCurWebActivity((uint)selUserData);
        }

        public void SelectActivity(uint activityID)
        {
            if (mListCtrl != null)
            {
                int newIndex = mListCtrl.GetItemIndexByUserData(activityID, true);
                mListCtrl.SetSelItem(newIndex);
            }
        }

        public void AddWebActivity(WebActivityItemData data)
        {
            if (mListCtrl != null)
            {
                mListCtrl.AddItem(data, data.webActivityID, false);
            }
        }

        public void RemoveAllWebActivity()
        {
            if (mListCtrl != null)
            {
                mListCtrl.RemoveAllItem();
            }
        }

        public void RemoveOneWebActivity(uint activityID)
        {
            if (mListCtrl != null)
            {
                mListCtrl.RemoveItemByUserData((object)activityID, false);
            }
        }

        /// <summary>
        /// Update-or-insert keyed by webActivityID. A negative index adds a new row; otherwise the
        /// row at that index is refilled in place.
        /// </summary>
        public void UpdateWebActivity(WebActivityItemData data)
        {
            int oldIdx = mListCtrl.GetItemIndexByUserData(data.webActivityID, false);
            if (oldIdx < 0)
            {
                AddWebActivity(data);
            }
            else
            {
                if (mListCtrl != null)
                {
                    mListCtrl.UpdateItemAt(oldIdx, data);
                }
            }
        }
    }
}
