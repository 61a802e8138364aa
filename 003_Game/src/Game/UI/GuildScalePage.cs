/*
 * Guild scale upgrade page. Its labels show the current and next scale with their member counts
 * and the cost of upgrading with guild funds or with SMoney. The two buttons forward the chosen
 * payment path to GuildLogic. All values arrive from outside as ready-made strings, and each
 * setter does nothing if its label was not found.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
using GameData;

namespace Game.UI
{
	public class GuildScalePage : GuildBasePage
	{
		private UILabel m_CurScaleLabel;
		private UILabel m_CurMemberCountLabel;
		private UILabel m_NextScaleLabel;
		private UILabel m_NextMemberCountLabel;

		private UIButton m_UseFund;
		private UIButton m_UseSMoney;
		private UILabel m_ConsumeFund;
		private UILabel m_ConsumeSMoney;
		

		public GuildScalePage()
		{
			
		}
		
		// Awake 此函数用于初始化组件变量
		protected override void Awake()
		{
			base.Awake();
			
			// Components

			m_CurScaleLabel = GetChild<UILabel>("CurScale", true);
			m_CurMemberCountLabel = GetChild<UILabel>("CurMemberCount", true);
			m_NextScaleLabel = GetChild<UILabel>("NextScale", true);
			m_NextMemberCountLabel = GetChild<UILabel>("NextMemberCount", true);

			m_UseFund = GetChild<UIButton>("UseFund", true);
			m_UseSMoney = GetChild<UIButton>("UseSMoney", true);
			m_ConsumeFund = GetChild<UILabel>("ConsumeFund", true);             //军团金币
			m_ConsumeSMoney = GetChild<UILabel>("ConsumeSMoney", true);           //钻石

			// Events

			if(m_UseFund != null)
			{
				// Each button is wired only if it was found, so a layout without one of them still
				// offers the other payment path.
				EventDelegate.Add(m_UseFund.onClick, OnUseFundButtonClick);
			}

			if (m_UseSMoney != null)
			{
				EventDelegate.Add(m_UseSMoney.onClick, OnUseSMoneyButtonClick);
			}
		}

        /// <summary>
        /// Text is written as given; any number formatting happens in the caller.
        /// </summary>
        public void SetConsumeFund(string consumefund)
        {
            if (m_ConsumeFund != null)
            {
                m_ConsumeFund.text = consumefund;
            }
        }

        public void SetConsumeSMoney(string consumesmoney)
        {
            if (m_ConsumeSMoney != null)
            {
                m_ConsumeSMoney.text = consumesmoney;
            }
        }

		
		// event
		
		private void OnUseFundButtonClick()
		{
			// Starts the fund-based upgrade; the choice of payment type is the only data this page
			// passes on.
			GuildLogic.Instance().OnTriggerScaleWithFund();
		}

		private void OnUseSMoneyButtonClick()
		{
			GuildLogic.Instance().OnTriggerScaleWithSMoney();
		}
		//公会规模
		public void SetCurScale(string value)
		{
			if(m_CurScaleLabel != null)
			{
				m_CurScaleLabel.text = value;
			}
		}

		public void SetCurMemberCount(string value)
		{
			if(m_CurMemberCountLabel != null)
			{
				m_CurMemberCountLabel.text = value;
			}
		}

		public void SetNextScale(string value)
		{
			if(m_NextScaleLabel != null)
			{
				m_NextScaleLabel.text = value;
			}
		}

		public void SetNextMemberCount(string value)
		{
			if(m_NextMemberCountLabel != null)
			{
				m_NextMemberCountLabel.text = value;
			}
		}
	}
}
