/*
 * Material-level dialog built on GameLevelBaseDialog. It adds a remaining-count label, a cooldown
 * countdown, and buy, clear-cooldown and multi-enter buttons. Each button click calls the
 * MaterialGameLevelLogic singleton. The plain enter button from the base dialog requests a single
 * entry. The logic pushes state back through the setters, and each setter is a no-op if its widget
 * is missing.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;

namespace Game.UI
{
	public class MaterialGameLevelDialog : GameLevelBaseDialog
	{
		private UILabel _remainCountLabel;
		private UIDigitCountDown _cdTime;
		private UIButton _buyButton;
		private UIButton _clearCDButton;
		private UIButton _consumeEnterButton;
		private UILabel _consumeLabel;
		
		public MaterialGameLevelDialog()
		{
		}

		protected override void Awake()
		{
			base.Awake();

			_remainCountLabel = GetChild<UILabel>("RemainCount");

			// The countdown component is attached to the CDTime child rather than looked up, so it
			// exists whenever that child does.
			_cdTime = AddComponentToChild<UIDigitCountDown>("CDTime");
			
			_buyButton = GetChild<UIButton>("BuyButton");
			if (null != _buyButton)
			{
				EventDelegate.Add(_buyButton.onClick, OnClickBuyButton);
			}

			_clearCDButton = GetChild<UIButton>("ClearCDButton");
			if (null != _clearCDButton)
			{
				EventDelegate.Add(_clearCDButton.onClick, OnClickClearCDButton);
			}

			// The label is the child of ConsumeEnterButton. SetMultiEnterLabel changes that
			// button's caption.
			_consumeLabel = GetChild<UILabel>("ConsumeEnterButton/Label");
			_consumeEnterButton = GetChild<UIButton>("ConsumeEnterButton");
			if (null != _consumeEnterButton)
			{
				EventDelegate.Add(_consumeEnterButton.onClick, OnClickConsumeEnterButton);
			}
		}

		void OnClickClearCDButton()
		{
			GameLogic.MaterialGameLevelLogic.Instance().OnTriggerClearCDBtn();
		}

		/// <summary>
		/// The consume button requests a multi entry, while the inherited enter button below
		/// requests one.
		/// </summary>
		void OnClickConsumeEnterButton()
		{
			GameLogic.MaterialGameLevelLogic.Instance().RequestMultiEnter();
		}

		public void ConsumeEnterButtonVisible(bool visible)
		{
			if (null != _consumeEnterButton)
			{
				_consumeEnterButton.isVisible = visible;
			}
		}
		
		private void OnClickBuyButton()
		{
			GameLogic.MaterialGameLevelLogic.Instance().OnTriggerBuyCount();
		}
		
		protected override void OnEnterButtonClicked()
		{
			GameLogic.MaterialGameLevelLogic.Instance().RequestOneEnter();
		}

		/// <summary>
		/// The time is given in seconds and passed straight to the countdown.
		/// </summary>
		public void SetCDTime(int secondTime)
		{
			if (null != _cdTime)
			{
				_cdTime.SetRemainTime(secondTime);
			}
		}

		public void ShowClearCDButton(bool visible)
		{
			if (null != _clearCDButton)
			{
				_clearCDButton.isVisible = visible;
			}
		}

		public void ShowConsumeEnterButton(bool visible)
		{
			if (null != _consumeEnterButton)
			{
				_consumeEnterButton.isVisible = visible;
			}
		}

		public void SetMultiEnterLabel(string text)
		{
			if (null != _consumeLabel)
			{
				_consumeLabel.text = text;
			}
		}
	}
}
