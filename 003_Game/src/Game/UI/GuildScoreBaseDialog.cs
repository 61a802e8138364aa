/*
 * Detailed guild battle score panel. It has labels for the enemy guild, for the kill counts and
 * scores of both guilds and of the player, a countdown, and two faction name labels. Outside code
 * fills each value through its setter, and every setter skips a widget that was not found. Clear
 * blanks the score labels and zeroes the countdown, but it leaves the left and right faction names
 * as they were.
 */
using Engine;
using Engine.Utility;
using Engine.UI;

namespace Game.UI
{
	public class GuildScoreBaseDialog : Dialog
	{
		private UILabel m_EnemyGuild;
		private UIDigitCountDown m_CD;
		private UILabel m_EnemyGuildKillCount;
		private UILabel m_EnemyGuildScore;
		private UILabel m_GuildKillCount;
		private UILabel m_GuildScore;
		private UILabel m_SelfKillCount;
		private UILabel m_SelfScore;

		private UILabel m_LeftNameLable;
		private UILabel m_RightNameLable;

		public GuildScoreBaseDialog()
		{

		}

		// Awake 此函数用于初始化组件变量
		protected override void Awake()
		{
			base.Awake();

			// Any of these lookups may return null, so every setter checks its widget before
			// writing to it.
			m_EnemyGuild = GetChild<UILabel>("EnemyGuild", false);
			m_CD = AddComponentToChild<UIDigitCountDown>("CD", false);
			m_EnemyGuildKillCount = GetChild<UILabel>("EnemyGuildKillCount", false);
			m_EnemyGuildScore = GetChild<UILabel>("EnemyGuildScore", false);
			m_GuildKillCount = GetChild<UILabel>("GuildKillCount", false);
			m_GuildScore = GetChild<UILabel>("GuildScore", false);
			m_SelfKillCount = GetChild<UILabel>("SelfKillCount", false);
			m_SelfScore = GetChild<UILabel>("SelfScore", false);

			m_LeftNameLable = GetChild<UILabel>("Left", false);
			m_RightNameLable = GetChild<UILabel>("Right", false);
		}

		public void SetEnemyGuild(string value)
		{
			if(m_EnemyGuild != null)
			{
				m_EnemyGuild.text = value;
			}
		}

		/// <summary>
		/// remainTime is handed to UIDigitCountDown, which runs the countdown; Clear passes 0.
		/// </summary>
		public void SetCD(int remainTime)
		{
			if(m_CD != null)
			{
				m_CD.SetRemainTime(remainTime);
			}
		}

		public void SetEnemyGuildKillCount(string value)
		{
			if(m_EnemyGuildKillCount != null)
			{
				m_EnemyGuildKillCount.text = value;
			}
		}

		public void SetEnemyGuildScore(string value)
		{
			if(m_EnemyGuildScore != null)
			{
				m_EnemyGuildScore.text = value;
			}
		}

		public void SetGuildKillCount(string value)
		{
			if(m_GuildKillCount != null)
			{
				m_GuildKillCount.text = value;
			}
		}

		public void SetGuildScore(string value)
		{
			if(m_GuildScore != null)
			{
				m_GuildScore.text = value;
			}
		}

		public void SetSelfKillCount(string value)
		{
			if(m_SelfKillCount != null)
			{
				m_SelfKillCount.text = value;
			}
		}

		public void SetSelfScore(string value)
		{
			if(m_SelfScore != null)
			{
				m_SelfScore.text = value;
			}
		}

		public override void Clear()
		{
			// Base clearing runs first, then every score label is blanked and the countdown is set
			// to 0.
			base.Clear();
			SetEnemyGuild(string.Empty);
			SetCD(0);
			SetEnemyGuildKillCount(string.Empty);
			SetEnemyGuildScore(string.Empty);
			SetGuildKillCount(string.Empty);
			SetGuildScore(string.Empty);
			SetSelfKillCount(string.Empty);
			SetSelfScore(string.Empty);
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
