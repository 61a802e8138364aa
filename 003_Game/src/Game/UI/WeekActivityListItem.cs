/*
 * Schedule row with a time label and seven day labels, Week1 to Week7. Awake gathers the day
 * labels, skipping missing ones. Assign writes the data's key as the time text and fills day label
 * i from activityName at index i.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class WeekActivityListItem : UIListItem, IListItemListener<WeekActivityListItemData>
    {
        private UILabel m_time = null;
        private List<UILabel> m_actName = null;

        public WeekActivityListItem()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_time = GetChild<UILabel>("Time", true);

            m_actName = new List<UILabel>();
            for (int iWeek = 0; iWeek < 7; ++iWeek)
            {
                UILabel label = GetChild<UILabel>("Week" + (iWeek + 1), true);
                if (null == label)
                {
                    continue;
                }

                m_actName.Add(label);
            }
        }

        public void Assign(WeekActivityListItemData data)
        {
            if (null != m_time)
            {
                m_time.text = data.key;
            }

            for (int iWeek = 0; iWeek < 7; ++iWeek)
            {
                // Days past the end of either the found labels or the data's names are logged and
                // skipped; with five names, days 5 and 6 log an error and keep their old text.
                if (iWeek >= m_actName.Count ||
                    iWeek >= data.activityName.Count)
                {
                    Module.Log.Error("WeekActivityListItem.Assign index out of range");
                    continue;
                }

                UILabel label = m_actName[iWeek];
                if (null == label)
                {
                    continue;
                }

                label.text = data.activityName[iWeek];
            }
        }
    }
}
