/*
 * Weekly schedule dialog: seven day markers and a list of WeekActivityListItem rows keyed by each
 * row's key text. Awake collects the markers Week1 to Week7, skipping missing ones, and sets up
 * the list template. SetWeek shows only the marker at the given zero-based position and hides the
 * others.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class WeekActivityDialog : Dialog
    {
        private UIListCtrl m_activityList = null;
        private List<UISprite> m_weekList = null;

        public WeekActivityDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_weekList = new List<UISprite>();
            for (int iWeek = 0; iWeek < 7; ++iWeek)
            {
                // Names are 1-based: iWeek 0 looks up Select/Week1.
                UISprite sprite = GetChild<UISprite>("Select/Week" + (iWeek + 1), true);
                if (null == sprite)
                {
                    continue;
                }

                m_weekList.Add(sprite);
            }

            m_activityList = AddComponentToChild<UIListCtrl>("ActivityPanel/List", true);
            if (null != m_activityList)
            {
                GameObject activityItem = GetChildObject("ActivityPanel/List/ListItem", true);
                if (null != activityItem)
                {
                    m_activityList.SetListener(new ListCtrlListener<WeekActivityListItem, WeekActivityListItemData>(activityItem, m_activityList.gameObject));
                }
            }
        }

        public void RemoveAllActivity()
        {
            if (null != m_activityList)
            {
                m_activityList.RemoveAllItem();
            }
        }

        public void AddActivity(WeekActivityListItemData data)
        {
            if (null != m_activityList)
            {
                // The row's key text is its list key, the same value WeekActivityListItemData
                // compares in IsUserDataEqual.
                m_activityList.AddItem(data, data.key);
            }
        }

        /// <summary>
        /// Zero-based: SetWeek(0) shows Week1's sprite. A value outside 0 to count minus 1 hides
        /// every marker. If a marker was missing, positions after it move down by one.
        /// </summary>
        public void SetWeek(int iWeek)
        {
            for (int i = 0; i < m_weekList.Count; ++i)
            {
                UISprite sprite = m_weekList[i];
                if (null == sprite)
                {
                    continue;
                }

                sprite.isVisible = (i == iWeek);
            }
        }
    }
}
