/*
 * Two-page exam dialog: page 0 holds ExamPage and page 1 ExamRankPage, and both are exposed
 * through properties for callers to fill. Tab changes and the cancel button are not handled
 * locally but forwarded to ExamLogic.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class ExamDialog : PageDialog
    {

        private ExamPage m_pageExam;
        private ExamRankPage m_pageRank;
        private UIButton m_CancelButton;
        public ExamDialog()
        {

        }
        protected override void Awake()
        {
            // The page count is set before base.Awake runs. Pages are added in tab order, so index
            // 0 is the exam page and index 1 the rank page.
            SetPageCount(2);
            base.Awake();
            m_pageExam = AddComponentToChild<ExamPage>("ExamPage", true);
            m_pageRank = AddComponentToChild<ExamRankPage>("RankPage", true);

            m_CancelButton = GetChild<UIButton>("CancelButton", true);
            if (m_CancelButton != null)
                EventDelegate.Add(m_CancelButton.onClick, OnCancelExam);
            AddPage(m_pageExam);
            AddPage(m_pageRank);
            ShowPage(0);

        }

        private void OnCancelExam()
        {
            ExamLogic.Instance().OnTriggerCancel();
        }

        /// <summary>
        /// Only reports the tab index to ExamLogic; the base handler is not called, so any page
        /// switching rests on that logic.
        /// </summary>
        protected override void OnTabBarChange(int nIndex)
        {
            ExamLogic.Instance().OnSelExamPage(nIndex);
        }

        public ExamPage ExamPage
        {
            get
            {
                return m_pageExam;
            }
        }

        public ExamRankPage RankPage
        {
            get
            {
                return m_pageRank;
            }
        }
    }
}
