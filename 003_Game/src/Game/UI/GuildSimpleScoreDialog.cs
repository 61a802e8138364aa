/*
 * Compact guild battle score view showing the player's score, kill count and the faction names.
 * Its expand button forwards to GuildScoreLogic.OnClickExpandButton, and each setter ignores a
 * label that was not found.
 */
using Engine;
using Engine.Utility;
using Engine.UI;

using Game.GameLogic;

namespace Game.UI
{
	public class GuildSimpleScoreDialog : Dialog
	{
		private UILabel m_MyScore;
		private UILabel m_KillCount;
		private UIButton m_ExpandButton;

		private UILabel m_LeftNameLable;
		private UILabel m_RightNameLable;

		public GuildSimpleScoreDialog()
		{

		}

		// Awake 此函数用于初始化组件变量
		protected override void Awake()
		{
			base.Awake();

			m_LeftNameLable = GetChild<UILabel>("Left", false);
			m_RightNameLable = GetChild<UILabel>("Right", false);

			m_MyScore = GetChild<UILabel>("MyScore", true);
			m_KillCount = GetChild<UILabel>("KillCount", true);

			m_ExpandButton = GetChild<UIButton>("ExpandButton", true);
			if(m_ExpandButton != null)
			{
				EventDelegate.Add(m_ExpandButton.onClick, OnExpandButtonClick);
			}
		}

		private void OnExpandButtonClick()
		{
			GuildScoreLogic.Instance().OnClickExpandButton();
		}

		/// <summary>
		/// The score is shown exactly as passed; the caller does any formatting.
		/// </summary>
		public void SetScore(string score)
		{
			if(m_MyScore != null)
			{
				m_MyScore.text = score;
			}
		}

		public void SetKillCount(string count)
		{
			if(m_KillCount != null)
			{
				m_KillCount.text = count;
			}
		}

		public void SetLeftFactionName(string factionname)
		{
			if(null != m_LeftNameLable)
			{
				m_LeftNameLable.text = factionname;
			}
		}

		public void SetRightFactionName(string factionname)
		{
			if (null != m_RightNameLable)
			{
				m_RightNameLable.text = factionname;
			}
		}

	}
}
