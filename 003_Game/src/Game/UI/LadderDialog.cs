/*
 * Three-page ladder window. Awake caches the remaining-challenge label and the buy-more button and
 * attaches the combat report, rank and top-three page components. It registers them so the rank
 * page is tab 0, the report page tab 1 and the top-three page tab 2, then opens tab 0. Button
 * clicks and tab changes go to the LadderLogic singleton, while the properties and setters let
 * outside code fill the pages and the header.
 */
using UnityEngine;

namespace Game.UI
{
    public class LadderDialog : PageDialog
    {
        private LadderCombatReportPage mReportPage;
        private LadderRankPage mRankPage;
        private LadderKingsPage mTopThreePage;

        private UILabel mChallengeCountLabel;
        private UIButton mAddChallengeLimitButton;

        public LadderDialog()
        {
        }

        protected override void Awake()
        {
            SetPageCount(3);
            base.Awake();

            mChallengeCountLabel = this.GetChild<UILabel>("CanUseCount", true);
            mAddChallengeLimitButton = this.GetChild<UIButton>("AddLimitCount", true);
            if(mAddChallengeLimitButton != null)
            {
                EventDelegate.Add(mAddChallengeLimitButton.onClick, OnAddChallengeLimitButtonClicked);
            }

            mReportPage = this.AddComponentToChild<LadderCombatReportPage>("CombatReportPage", true);
            mRankPage = this.AddComponentToChild<LadderRankPage>("RankPage", true);
            mTopThreePage = this.AddComponentToChild<LadderKingsPage>("TopThreePage", true);

            // Tab indices come from the AddPage order, not from the order the components were
            // created: the report page is created first but added second.
            AddPage(mRankPage);
            AddPage(mReportPage);
            AddPage(mTopThreePage);

            ShowPage(0);
        }

        public LadderCombatReportPage CombatReportPage
        {
            get
            {
                return mReportPage;
            }
        }

        public LadderRankPage RankPage
        {
            get
            {
                return mRankPage;
            }
        }

        public LadderKingsPage TopThreePage
        {
            get
            {
                return mTopThreePage;
            }
        }

        private void OnAddChallengeLimitButtonClicked()
        {
            GameLogic.LadderLogic.Instance().BuyChallengeCount();
        }

        public void SetCanChallengeCount(string count)
        {
            if(mChallengeCountLabel != null)
            {
                mChallengeCountLabel.text = count;
            }
        }

        /// <summary>
        /// Hides the buy button entirely rather than disabling it.
        /// </summary>
        public void SetAddLimitButtonVisible(bool visible)
        {
            if(mAddChallengeLimitButton != null)
            {
                mAddChallengeLimitButton.isVisible = visible;
            }
        }
        
        /// <summary>
        /// Forwards the 0 to 2 tab index, in AddPage order, to LadderLogic.
        /// </summary>
        protected override void OnTabBarChange(int itemIndex)
        {
            GameLogic.LadderLogic.Instance().OnChangeTabIndex(itemIndex);
        }
    }
}
