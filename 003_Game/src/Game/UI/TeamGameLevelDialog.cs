/*
 * Team-level dialog built on GameLevelBaseDialog. It adds player-count, match-info and
 * match-button labels, plus match and go-to-team buttons. Match and enter clicks go to
 * TeamGameLevelLogic, while the team button opens the team dialog through TeamLogic. Clear extends
 * the base reset by blanking the count labels.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;

namespace Game.UI
{
	public class TeamGameLevelDialog : GameLevelBaseDialog
	{
		private UILabel _playerCountLabel;
		private UILabel _remainCountLabel;
		private UILabel _matchInfoLabel;
		private UILabel _matchLabel;
		private UIButton _matchButton;
		private UIButton _toTeamButton;

		public TeamGameLevelDialog()
		{
		}

		protected override void Awake()
		{
			base.Awake();
			
			_playerCountLabel = GetChild<UILabel>("PlayerCount");

			_remainCountLabel = GetChild<UILabel>("RemainCount");

			_matchInfoLabel = GetChild<UILabel>("MatchInfo");
			_matchLabel = GetChild<UILabel>("MatchButton/Label");

			_matchButton = GetChild<UIButton>("MatchButton");
			_toTeamButton = GetChild<UIButton>("GotoTeam");
			if (null != _matchButton)
			{
				EventDelegate.Add(_matchButton.onClick, OnClickMatchButton);
			}

			if (null != _toTeamButton)
			{
				EventDelegate.Add(_toTeamButton.onClick, OnClickToTeam);
			}
		}

		void OnClickToTeam()
		{
			GameLogic.TeamLogic.Instance().OpenTeamDialog();
		}
		
		private void OnClickMatchButton()
		{
			GameLogic.TeamGameLevelLogic.Instance().OnClickedTeamMatchButton();
		}
		
		protected override void OnEnterButtonClicked()
		{
			GameLogic.TeamGameLevelLogic.Instance().OnClickedTeamEnterButton();
		}

		/// <summary>
		/// Shows or hides the matching-in-progress info label; the match button's caption is set
		/// separately through SetMatchLabel.
		/// </summary>
		public void SetMatchingVisible(bool visible)
		{
			if (null != _matchInfoLabel)
			{
				_matchInfoLabel.isVisible = visible;
			}
		}

		public void SetMatchLabel(string text)
		{
			if (null != _matchLabel)
			{
				_matchLabel.text = text;
			}
		}
		
		public void SetPlayerCount(string text)
		{
			if (null != _playerCountLabel)
			{
				_playerCountLabel.text = text;
			}
		}

		/// <summary>
		/// The base reset runs first, and then the player and remaining count text are blanked.
		/// </summary>
		public override void Clear()
		{
			base.Clear();

			SetPlayerCount(string.Empty);
			SetRemainCount(string.Empty);
		}
	}
}
