/*
 * Score panel dialog that shows rank, score and combo text in three labels found under fixed child
 * paths, and forwards expand-button clicks to ActivityGameLevelLogic. The setters only take effect
 * after Awake has run, and each one does nothing when its label was not found. Clear sets all
 * three labels back to empty text, and a subclass can override the expand handler to send a
 * different flag.
 */
using Engine.UI;

using Game.GameLogic;

namespace Game.UI
{
    public class ActivityBaseScoreDialog : Dialog
    {
        private UILabel m_labelMyRank = null;
        private UILabel m_labelMyScore = null;
        private UILabel m_labelCombo = null;
        private UIButton m_btnExpand = null;

        public ActivityBaseScoreDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_labelMyRank = this.GetChild<UILabel>("MyRank", true);
            m_labelMyScore = this.GetChild<UILabel>("MyScore", true);
            m_labelCombo = this.GetChild<UILabel>("ComboCount", true);
            m_btnExpand = this.GetChild<UIButton>("ExpandButton", true);
            // The expand button is optional; without it no click handler is registered, and the
            // dialog still works for display.
            if (null != m_btnExpand)
            {
                EventDelegate.Add(m_btnExpand.onClick, this.OnExpandButtonClicked);
            }
        }

        /// <summary>
        /// Virtual so a derived dialog can report a different flag; this base version passes true.
        /// </summary>
        protected virtual void OnExpandButtonClicked()
        {
            ActivityGameLevelLogic.Instance().OnClickExpandButton(true);
        }

        public void SetMyRank(string szText)
        {
            if (null != m_labelMyRank)
            {
                m_labelMyRank.text = szText;
            }
        }

        public void SetMyScore(string szText)
        {
            if (null != m_labelMyScore)
            {
                m_labelMyScore.text = szText;
            }
        }

        public void SetComboCount(string szText)
        {
            if (null != m_labelCombo)
            {
                m_labelCombo.text = szText;
            }
        }

        public override void Clear()
        {
            base.Clear();

            this.SetMyRank(string.Empty);
            this.SetMyScore(string.Empty);
            this.SetComboCount(string.Empty);
        }
    }
}
