/*
 * Dialog that shows an activity title and a digit countdown inside a container whose visibility
 * can be toggled. Awake finds the children under Container, attaches a UIDigitCountDown component
 * to the countdown child, and wires two click targets. A click on the container itself reports to
 * ActivityGameLevelLogic, and the go button asks ActivityLogic to open the activity page. Each
 * setter does nothing when its child was not found.
 */
using UnityEngine;

using Engine.UI;

using Game.GameLogic;

namespace Game.UI
{
    public class ActivityCountDownDialog : Dialog
    {
        private UILabel m_labelActivityTitle = null;
        private UIDigitCountDown m_countDown = null;
        private UIWidget m_contentContainer = null;
        private UIButton m_bg = null;
        private UIButton m_btnGoActitvity = null;

        public ActivityCountDownDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_contentContainer = this.GetChild<UIWidget>("Container", true);

            m_labelActivityTitle = this.GetChild<UILabel>("Container/ActivityTitle", true);
            m_countDown = AddComponentToChild<UIDigitCountDown>("Container/CountDown", true);
            // The container is looked up again as a UIButton, so a click anywhere on it reaches
            // OnClickActivityCDTime.
            m_bg = this.GetChild<UIButton>("Container", false);
            m_btnGoActitvity = this.GetChild<UIButton>("Container/Activity", true);

            if (null != m_bg)
            {
                EventDelegate.Add(m_bg.onClick, this.OnClickActivityCDTime);
            }
            if (null != m_btnGoActitvity)
            {
                EventDelegate.Add(m_btnGoActitvity.onClick, this.OnClickGo);
            }
        }

        private void OnClickActivityCDTime()
        {
            ActivityGameLevelLogic.Instance().OnClickedActivityCDDialog();
        }

        private void OnClickGo()
        {
            ActivityLogic.Instance().OpenActivityPage();
        }

        /// <summary>
        /// Shows or hides the whole container, title and countdown included, without changing their
        /// values.
        /// </summary>
        public void ShowContent(bool bShow)
        {
            if (null != m_contentContainer)
            {
                m_contentContainer.gameObject.SetActive(bShow);
            }
        }

        public void SetActivityTitle(string title)
        {
            if (null != m_labelActivityTitle)
            {
                m_labelActivityTitle.text = title;
            }
        }

        public void SetCountDown(int iTime)
        {
            if (null != m_countDown)
            {
                m_countDown.SetRemainTime(iTime);
            }
        }

        /// <summary>
        /// Sets the text format the countdown component uses when it renders the remaining time.
        /// </summary>
        public void SetConutDownFormat(string szFormat)
        {
            if (null != m_countDown)
            {
                m_countDown.SetTextFormat(szFormat);
            }
        }
    }
}
