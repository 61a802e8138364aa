/*
 * Specialises the level-entry dialog for the ancient activity: it adds an introduction and a
 * remaining-time label, and it routes the enter button to ActivityGameLevelLogic instead of the
 * base enterHandle. Clear resets both extra labels after the base reset.
 */
using Engine;
using Game.GameLogic;

namespace Game.UI
{
    public class AncientGameLevelDialog : GameLevelBaseDialog
    {
        private UILabel _introduce = null;
        private UILabel _remainTime = null;

        protected override void Awake()
        {
            base.Awake();

            _introduce = GetChild<UILabel>("Introduce", true);
            _remainTime = GetChild<UILabel>("RemainTime", true);
        }

        /// <summary>
        /// Overrides the base handler, so enterHandle is not invoked for this dialog.
        /// </summary>
        protected override void OnEnterButtonClicked()
        {
            ActivityGameLevelLogic.Instance().OnClickAncientEnterButton();
        }

        public void SetIntroduce(string introduce)
        {
            if (_introduce != null)
            {
                _introduce.text = introduce;
            }
        }

        /// <summary>
        /// Formats seconds into text through TimeParser, with its arguments fixed as shown.
        /// </summary>
        public void SetRemainTime(int time)
        {
            if (_remainTime != null)
            {
                string remainTime = TimeParser.Instance().GetRemainTimeText(2, time, true);
                _remainTime.text = remainTime;
            }
        }

        /// <summary>
        /// Sets the time to 0 rather than blanking it, so the label shows the formatted text for
        /// zero time.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            SetIntroduce(string.Empty);
            SetRemainTime(0);
        }
    }
}
