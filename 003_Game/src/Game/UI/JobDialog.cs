/*
 * Two-page job window: Awake wires the job info page as tab 0 and the daily quest page as tab 1.
 * On a tab change it switches the visible page itself before telling JobLogic which index was
 * chosen. The title and icon setters do nothing when their child was not found.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.UI
{
    public class JobDialog : PageDialog
    {
        public UILabel _jobTitle;
        public UISprite _jobIcon;
        public JobInfoPage _jobInfoPage;
        public UISprite _redPoint;
        public QuestDailyPage _jobQuestPage;

        public List<UIToggle> _typeButtonList;

        public JobDialog()
        {

        }

        protected override void Awake()
        {
            SetPageCount(2);

            base.Awake();

            // The title and icon are fetched with GetChild rather than added as components, so
            // they use the widgets already present on those children.
            _jobTitle = this.GetChild<UILabel>("JobQuestTitle", true);
            _jobInfoPage = this.AddComponentToChild<JobInfoPage>("JobInfoPage", true);
            _jobQuestPage = this.AddComponentToChild<QuestDailyPage>("JobDailyPage", true);
            _jobIcon = this.GetChild<UISprite>("JobIcon", true);

            AddPage(_jobInfoPage);
            AddPage(_jobQuestPage);
        }

        public JobInfoPage InfoPage
        {
            get
            {
                return _jobInfoPage;
            }
        }

        public QuestDailyPage QuestDailyPage
        {
            get
            {
                return _jobQuestPage;
            }
        }

        protected override void OnClickPageButton(int tabIndex)
        {
            base.OnClickPageButton(tabIndex);
        }

        protected override void OnTabBarChange(int itemIndex)
        {
            // The page is shown before JobLogic is notified, so the logic handler runs with the
            // new page already visible.
            ShowPage(itemIndex);
            GameLogic.JobLogic.Instance().OnTriggerJobPage(itemIndex);
        }

        public void SetJobType(string typeString)
        {
            if(_jobTitle != null)
            {
                _jobTitle.text = typeString;
            }
        }

        public void SetJobIcon(string iconName)
        {
            if(_jobIcon != null )
            {
                _jobIcon.spriteName = iconName;
            }
        }
    }
}
