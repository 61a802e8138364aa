/*
 * VIP-level dialog that adds an introduction label and a consume label. Its enter click goes to
 * VIPGameLevelLogic.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;

namespace Game.UI
{
	public class VIPGameLevelDialog : GameLevelBaseDialog
	{
		private UILabel _introduceLabel;
		private UILabel _consumeLabel;

		public VIPGameLevelDialog()
		{
		}
		
		protected override void Awake()
		{
			base.Awake();

			_introduceLabel = GetChild<UILabel>("Introduce");
			_consumeLabel = GetChild<UILabel>("Consume");
		}
		
		protected override void OnEnterButtonClicked()
		{
			GameLogic.VIPGameLevelLogic.Instance().OnClickEnterButton();
		}

		public void SetIntroduce(string text)
		{
			if (null != _introduceLabel)
			{
				_introduceLabel.text = text;
			}
		}

		public void SetConsume(string text)
		{
			if (null != _consumeLabel)
			{
				_consumeLabel.text = text;
			}
		}

		public override void Clear()
		{
			base.Clear();
			
			SetIntroduce(string.Empty);
			// The consume text resets to "0" rather than empty, unlike the introduction.
			SetConsume("0");
		}
	}
}
