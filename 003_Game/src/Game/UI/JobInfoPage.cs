/*
 * Job info page that caches its labels, progress bar and shop button in Awake and exposes one
 * setter per widget. Callers push already-formatted strings into the labels and a float into the
 * progress bar. The shop button routes back to JobLogic to open the shop dialog. Each setter does
 * nothing if its widget was not found, so a missing child leaves that field unchanged instead of
 * throwing.
 */
using UnityEngine;

namespace Game.UI
{
    public class JobInfoPage : UIPage
    {
        public UILabel _jobLevel;                   // 职业等级
        public UILabel _nextJobLevel;               //  下一等级
        public UILabel _jobLevelName;               //  职位名称
        public UILabel _nextJobLevelName;           //  下一等级职位名
        public UILabel _jobProperty;                // 加成属性
        public UILabel _nextJobProperty;            // 下一等级加成属性
        public UIProgressBar _jobProgressBar;       // 经验条
        public UILabel _jobProgressBarValue;        // 经验值
        public UILabel _jobCredit;                  // 功勋
        public UIButton _jobShopButton;             // 商店按钮

        public JobInfoPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            _jobLevel = this.GetChild<UILabel>("JobLevel", true);
            _nextJobLevel = this.GetChild<UILabel>("NextJobLevel", true);
            // The level-name labels are found under children named "JobName" and "NextJobName",
            // not under names ending in "LevelName".
            _jobLevelName = this.GetChild<UILabel>("JobName", true);
            _nextJobLevelName = this.GetChild<UILabel>("NextJobName", true);
            _jobProperty = this.GetChild<UILabel>("JobProperty", true);
            _nextJobProperty = this.GetChild<UILabel>("NextJobProperty", true);

            _jobProgressBar = this.GetChild<UIProgressBar>("JobProgressBar", true);
            _jobProgressBarValue = this.GetChild<UILabel>("JobProgressValue", true);
            _jobCredit = this.GetChild<UILabel>("JobCredit", true);
            _jobShopButton = this.GetChild<UIButton>("JobShopButton", true);
            if(_jobShopButton != null)
            {
                // EventDelegate.Add appends this handler to the button's onClick list, so other
                // handlers already on the list stay in place.
                EventDelegate.Add(_jobShopButton.onClick, OnShopButtonClicked);
            }
            
        }

        void OnShopButtonClicked()
        {
            GameLogic.JobLogic.Instance().OnOpenShopDialog();
        }

        public void SetJobLevelName(string name)
        {
            if(_jobLevelName != null)
            {
                _jobLevelName.text = name;
            }
        }

        public void SetNextJobLevelName(string name)
        {
            if (_nextJobLevelName != null)
            {
                _nextJobLevelName.text = name;
            }
        }

        public void SetJobLevel(string level)
        {
            if(_jobLevel != null)
            {
                _jobLevel.text = level;
            }
        }

        public void SetNextJobLevel(string level)
        {
            if (_nextJobLevel != null)
            {
                _nextJobLevel.text = level;
            }
        }

        public void SetJobProperty(string property)
        {
            if(_jobProperty != null)
            {
                _jobProperty.text = property;
            }
        }

        public void SetNextJobProperty(string property)
        {
            if (_nextJobProperty != null)
            {
                _nextJobProperty.text = property;
            }
        }

        /// <summary>
        /// Despite its name, this writes the text beside the progress bar, which is the
        /// "JobProgressValue" child.
        /// </summary>
        public void SetJobFameText(string fame)
        {
            if(_jobProgressBarValue != null)
            {
                _jobProgressBarValue.text = fame;
            }
        }

        /// <summary>
        /// The value is a fraction of a full bar: 0.25 fills a quarter and 1 fills it completely.
        /// </summary>
        public void SetJobProgress(float progress)
        {
            if(_jobProgressBar != null)
            {
                _jobProgressBar.value = progress;
            }
        }

        public void SetJobCredit(string credit)
        {
            if(_jobCredit != null)
            {
                _jobCredit.text = credit;
            }
        }
    }
}
