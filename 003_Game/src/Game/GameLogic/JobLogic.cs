/*
 * Drives the job dialog and its two tabs. The panel is loaded on the first open. Each open
 * registers the dialog with GUIDialogManager, hands it to JobQuestLogic, sets the job name and
 * icon, and restores the last tab. The info tab is drawn from the current and next job level
 * templates and the player's fame and credit, while the quest tab is filled through JobQuestLogic
 * and LoopQuestLogic. The red dot is cached in _showRedPoint, read from JobQuestLogic, and pushed
 * to the quest tab and the system button.
 */
using UnityEngine;
using World.AoI;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Job dialog logic: the job info page (level, title, fame towards the next level, credit,
    /// the job shop) and the job quest page, whose view is JobQuestLogic.
    /// </summary>
    public class JobLogic : LogicBase
    {
        /// <summary>
        /// These tab indexes are used by SetCurSelPage, ShowRedPoint and OnTriggerJobPage.
        /// </summary>
        public const int PAGE_INFO = 0;
        public const int PAGE_QUEST = 1;

        private static JobLogic s_instance;
        private JobDialog _dialog;
        private int _curPage = PAGE_INFO;
        private bool _showRedPoint;

        public static JobLogic Instance()
        {
            return s_instance ?? (s_instance = new JobLogic());
        }

        public override void Clear()
        {
            base.Clear();
            // Resets to the info tab with no red dot, after base.Clear has run.
            _showRedPoint = false;
            _curPage = PAGE_INFO;
        }

        /// <summary>
        /// The first open loads the panel; the load callback creates and shows the dialog.
        /// </summary>
        public void OpenJobDialog()
        {
            if (_dialog == null)
            {
                UIAssets.LoadUIPanel(UIAssets.JOB, OnPanelLoaded);
                return;
            }
            _dialog.Show();
        }

        public void CloseJobDialog()
        {
            if (_dialog != null)
            {
                _dialog.Close();
            }
        }

        private void OnPanelLoaded(float progress)
        {
            if (progress < 1f)
            {
                return;
            }
            // This guard makes a repeated completed load reuse the existing dialog.
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<JobDialog>(UIAssets.JOB, "JobDialog");
                if (_dialog == null)
                {
                    return;
                }
                AddDialog(_dialog);
                _dialog.openDialogHandle += OnOpenDialog;
                _dialog.disposeHandle += OnDisposeDialog;
            }
            _dialog.Show();
        }

        private void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(_dialog, true);
            // The quest logic gets the dialog before any tab is drawn, because the quest tab's
            // updates go through JobQuestLogic's page reference.
            JobQuestLogic.Instance().SetQuestDialog(_dialog);
            ushort job = MainPlayer.Instance().GetJob();
            // A job outside the name table leaves the job name and icon unset.
            if (job < GlobalStringData.ROLE_JOB_NAME.Length)
            {
                _dialog.SetJobType(GlobalStringData.ROLE_JOB_NAME[job]);
                _dialog.SetJobIcon(GlobalStringData.ROLE_JOB_ICON[job]);
            }
            _dialog.SetCurSelPage(_curPage);
            OnTriggerJobPage(_curPage);
            UpdateJobRedPoint();
        }

        private void OnDisposeDialog()
        {
            // Clearing the quest logic's reference first stops it from writing into the disposed
            // page.
            JobQuestLogic.Instance().SetQuestDialog(null);
            _dialog = null;
        }

        /// <summary>
        /// The quest page is filled through LoopQuestLogic; the info page is filled here.
        /// </summary>
        public void OnTriggerJobPage(int index)
        {
            _curPage = index;
            // Any index other than PAGE_QUEST is treated as the info tab.
            if (index == PAGE_QUEST)
            {
                JobQuestLogic.Instance().UpdateRule();
                LoopQuestLogic.Instance().UpdateCanAcceptUI(LoopQuestLogic.QUEST_JOB);
            }
            else
            {
                UpdateJobInfoPage();
            }
        }

        public JobLevelTemplate GetCurJobLevelTemplate()
        {
            MainPlayer player = MainPlayer.Instance();
            return JobLevelData.Instance().GetJobLevelTemplate(player.GetJob(), player.GetJobLevel(), false);
        }

        public void OnRoleLevelChange()
        {
            JobQuestLogic.Instance().RefreshRedPoint();
            UpdateJobInfoPage();
        }

        /// <summary>
        /// At the top job level the next-level texts stay empty and the bar is full.
        /// </summary>
        public void UpdateJobInfoPage()
        {
            if (_dialog == null || !_dialog.IsShow() || _dialog.InfoPage == null)
            {
                return;
            }
            JobInfoPage page = _dialog.InfoPage;
            MainPlayer player = MainPlayer.Instance();
            JobLevelTemplate cur = GetCurJobLevelTemplate();
            // The next template is looked up one level higher; null means there is no next level.
            JobLevelTemplate next = JobLevelData.Instance().GetJobLevelTemplate(player.GetJob(), (ushort)(player.GetJobLevel() + 1), false);
            int fame = player.GetJobFame();

            page.SetJobLevel(string.Format(GlobalStringData.JOB_LEVEL, player.GetJobLevel()));
            page.SetJobLevelName(cur != null ? string.Format(GlobalStringData.JOB_TITLE_FORMAT, cur.LevelName) : string.Empty);
            page.SetJobProperty(cur != null ? cur.JobLevelText : string.Empty);
            page.SetNextJobLevel(next != null ? string.Format(GlobalStringData.JOB_NEXT_LEVEL, next.JobLevel) : string.Empty);
            page.SetNextJobLevelName(next != null ? string.Format(GlobalStringData.JOB_NEXT_NAME, next.LevelName) : string.Empty);
            page.SetNextJobProperty(next != null ? next.JobLevelText : string.Empty);
            // At the top level the target shown is the player's own fame, so the text reads fame
            // over fame.
            page.SetJobFameText(string.Format(GlobalStringData.JOB_FAME_FORMAT, fame, next != null ? next.LevelValue : (uint)fame));
            // Example: fame 300 against a next level needing 1200 gives 0.25. Fame above the
            // target clamps to 1, and a zero target counts as a full bar instead of dividing by
            // zero.
            page.SetJobProgress(next != null && next.LevelValue > 0 ? Mathf.Clamp01((float)fame / next.LevelValue) : 1f);
            page.SetJobCredit(string.Format(GlobalStringData.JOB_CREDIT_FORMAT, player.GetJobCredit()));
        }

        public bool GetJobRedPoint()
        {
            return _showRedPoint;
        }

        /// <summary>
        /// Called by JobQuestLogic when its red dot changes; the quest tab and the system button
        /// follow it.
        /// </summary>
        public void UpdateJobRedPoint()
        {
            // This reads the cached flag, so JobQuestLogic must store its new value before calling
            // here.
            _showRedPoint = JobQuestLogic.Instance().IsShowRedPoint();
            if (_dialog != null)
            {
                _dialog.ShowRedPoint(PAGE_QUEST, _showRedPoint);
            }
            // The system button is refreshed even while the dialog is closed.
            SystemButtonLogic.Instance().UpdateOneSystemButton(SystemButtonLogic.JOB);
        }

        /// <summary>
        /// The job shop is the one of the player's current job level.
        /// </summary>
        public void OnOpenShopDialog()
        {
            // No shop opens when the current job level has no template.
            JobLevelTemplate template = GetCurJobLevelTemplate();
            if (template != null)
            {
                ShopLogic.Instance().OpenShopDialog(template.JobShopID);
            }
        }
    }
}
