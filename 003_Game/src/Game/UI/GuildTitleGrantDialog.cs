/*
 * Guild title grant dialog that shows one title and its authority text. Its three buttons step to
 * the next or previous title or set the leader, each forwarding to GuildTitleGrantLogic. The
 * dialog keeps no title state of its own; display values come in through SetGuildTitle and
 * SetAuthority.
 */
using Engine;
using Engine.Utility;
using Engine.UI;

using GameData;
using GameClient;
using Game;
using Data;
using Core;

using Game.UI;
using Game.GameLogic;
using Module.Utils;

namespace Game.UI
{
	public class GuildTitleGrantDialog : Dialog
	{
		public GuildTitleGrantDialog()
		{
		}
        
		private UILabel m_GuildTitle;
		private UILabel m_AuthorityLable;
		private UIButton m_SetLeaderButton;
		private UIButton m_LevelUpButton;
		private UIButton m_LevelDownButton;
		private UIScrollView m_TitlePanel;
		// Awake 此函数用于初始化组件变量
		protected override void Awake()
		{
			base.Awake();
			
			// Components
			
			m_TitlePanel = GetChild<UIScrollView>("AuthorityPanel",true);

			m_GuildTitle = GetChild<UILabel>("GuildTitle",true);
			// The authority label lies inside the AuthorityPanel scroll view, which SetAuthority
			// resets.
			m_AuthorityLable = GetChild<UILabel>("AuthorityPanel/GuildAuthority",true);


			m_SetLeaderButton = GetChild<UIButton>("SetLeaderButton", true);
			m_LevelUpButton = GetChild<UIButton>("LevelUpButton", true);
			m_LevelDownButton = GetChild<UIButton>("LevelDownButton", true);

			if(m_LevelUpButton != null)
			{
				EventDelegate.Add(m_LevelUpButton.onClick, OnLevelUpButtonClick);
			}
			if(m_LevelDownButton != null)
			{
				EventDelegate.Add(m_LevelDownButton.onClick, OnLevelDownButtonClick);
			}
			if (m_SetLeaderButton != null)
			{
				EventDelegate.Add(m_SetLeaderButton.onClick, OnSetLeaderButtonClick);
			}
		}

		private void OnLevelUpButtonClick()
		{
			GuildTitleGrantLogic.Instance().OnTriggerNextTitle();
		}
		private void OnLevelDownButtonClick()
		{
			GuildTitleGrantLogic.Instance().OnTriggerPreTitle();
		}
		private void OnSetLeaderButtonClick()
		{
			GuildTitleGrantLogic.Instance().OnTriggerSetLeader();
		}

		/// <summary>
		/// 设置军团职位
		/// </summary>
		/// <param name="value"></param>
		public void SetGuildTitle(string value)
		{
			if (m_GuildTitle != null)
			{
				m_GuildTitle.text = value;
			}
		}
		
		/// <summary>
		/// 设置军团权限
		/// </summary>
		/// <param name="value"></param>
		public void SetAuthority(string value)
		{
			if(null != m_TitlePanel)
			{
				// The scroll position is reset before the text changes, so new authority text does
				// not start at the previous scroll offset.
				m_TitlePanel.ResetPosition();
			}
			if (m_AuthorityLable != null)
			{
				m_AuthorityLable.text = value;
			}
		}
	}
}
