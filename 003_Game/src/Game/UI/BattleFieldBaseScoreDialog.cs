/*
 * Shared base for the battlefield score dialogs. Awake looks up four score labels and an expand
 * button, and there is one string setter per label. Expand clicks go to BattleFieldLogic. Each
 * setter does nothing when its label was not found.
 */
using Engine.UI;

namespace Game.UI
{
	public class BattleFieldBaseScoreDialog : Dialog
	{
        private UILabel     labMyRank;
        private UILabel     labMyScore;
        private UILabel     labBlueScore;
        private UILabel     labRedScore;
        private UIButton    btnSwitch;

		public BattleFieldBaseScoreDialog():
			base()
		{
		}

		override protected void Awake()
		{
			base.Awake();
            labMyRank = GetChild<UILabel>("MyRank", true);
            labMyScore = GetChild<UILabel>("MyScore", true);
            labBlueScore = GetChild<UILabel>("BlueScore", true);
            labRedScore = GetChild<UILabel>("RedScore", true);

            btnSwitch = GetChild<UIButton>("ExpandButton", true);
            if (btnSwitch != null)
            {
                EventDelegate.Add(btnSwitch.onClick, OnTriggerSwitch);
            }
		}

        /// <summary>
        /// Bound to the ExpandButton click; BattleFieldLogic decides what the switch does.
        /// </summary>
        public void OnTriggerSwitch()
        {
            Game.GameLogic.BattleFieldLogic.Instance().OnTriggerSwitchScoreDialog();
        }
        public void SetMyRank(string content)
        {
            if (labMyRank != null)
            {
                labMyRank.text = content;
            }
        }
        public void SetMyScore(string content)
        {
            if (labMyScore != null)
            {
                labMyScore.text = content;
            }
        }
        public void SetBlueScore(string content)
        {
            if (labBlueScore != null)
            {
                labBlueScore.text = content;
            }
        }
        public void SetRedScore(string content)
        {
            if (labRedScore != null)
            {
                labRedScore.text = content;
            }
        }
	}
}
