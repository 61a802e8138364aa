/*
 * Opens the weekly activity dialog, loading its panel asset on first use, and fills it with one
 * entry per weekly activity group. The list is built once per dialog instance, on its first open,
 * while the current weekday is selected on every open. Disposing the dialog drops it and resets
 * the built flag, so the next open reloads the panel and refills the list.
 */
using Engine.Pool;
using UnityEngine;
using Game.UI;
using Game.UI;
using Data;
using System.Collections.Generic;
using VFS;
using World;

namespace Game.GameLogic
{
    public class WeekActivityLogic : LogicBase
    {
        private static WeekActivityLogic m_instance;

        private WeekActivityDialog m_weekActivityDlg;
        /// <summary>
        /// Set once the activity list has been built for the current dialog instance.
        /// </summary>
        private bool m_bLoadActivity;

        public WeekActivityLogic()
        {}

        public static WeekActivityLogic Instance()
        {
            return m_instance ?? (m_instance = new WeekActivityLogic());
        }

        public void OpenWeekActivityDialog()
        {
            if (m_weekActivityDlg == null)
            {
                UIAssets.LoadUIPanel("ActivityPanel.dat", LoadCallBack);
            }
            else
            {
                ShowWeekActivityDialog();
            }
        }

        private void LoadCallBack(float progress)
        {
            if (progress >= 1f)
            {
                ShowWeekActivityDialog();
            }
        }

        private void ShowWeekActivityDialog()
        {
            if (m_weekActivityDlg == null)
            {
                m_weekActivityDlg = UIAssets.CreateDialog<WeekActivityDialog>("ActivityPanel.dat", "WeekActivityDialog");
                if (m_weekActivityDlg == null)
                {
                    return;
                }

                AddDialog(m_weekActivityDlg);
                m_weekActivityDlg.openDialogHandle += OnOpenWeekActivityDialog;
                m_weekActivityDlg.disposeHandle += OnCloseWeekDialog;
            }

            m_weekActivityDlg.Show();
        }

        /// <summary>
        /// Registers with GUIDialogManager on every open, then selects the weekday minus one; for
        /// example, 3 becomes 2.
        /// </summary>
        void OnOpenWeekActivityDialog()
        {
            GUIDialogManager.Instance().AddDialog(m_weekActivityDlg, false);

            if (!m_bLoadActivity)
            {
                m_bLoadActivity = true;
                CreateActivity();
            }

            int week = WorldSingleton<ServerTime>.Instance().GetWeekDay();
            m_weekActivityDlg.SetWeek(week-1);
        }

        /// <summary>
        /// Adds one pooled item per group in dictionary order, holding the group key and the names
        /// of all its templates in list order.
        /// </summary>
        private void CreateActivity()
        {
            m_weekActivityDlg.RemoveAllActivity();

            Dictionary<string, WeekActivityGroup> groupList = WeekActivityData.Instance().WeekActivityList;
            foreach (KeyValuePair<string, WeekActivityGroup> group in groupList)
            {
                WeekActivityGroup activityGrp = group.Value;
                WeekActivityListItemData wa = SimplePool<WeekActivityListItemData>.FromPool();
                wa.key = group.Key;
                List<WeekActivityTemplate> activityList = activityGrp.ActivityList;
                foreach (WeekActivityTemplate info in activityList)
                {
                    wa.activityName.Add(info.ActivityName);
                }
                m_weekActivityDlg.AddActivity(wa);
            }
        }

        private void OnCloseWeekDialog()
        {
            RemoveDialog(m_weekActivityDlg);
            m_weekActivityDlg = null;
            m_bLoadActivity = false;
        }
    }
}
