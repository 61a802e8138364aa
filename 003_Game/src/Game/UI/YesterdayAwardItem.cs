/*
 * List row for one yesterday-award entry. Assign shows an icon, name, remaining count, up to
 * MAX_REWARD reward slots and two purchase buttons. Each purchase button calls
 * GameLevelLogic.OnTriggerGetMaterial with the row's id, and the flag tells the two apart.
 * Clicking a reward slot opens that item's detail view through ItemDetailLogic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Engine;
using Engine.Pool;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
	public class YesterdayAwardItem : UIListItem, IListItemListener<YesterdayAwardItemData>
	{

		public const int MAX_REWARD = 4;
		private List<UIItemSlot> _rewards = new List<UIItemSlot>();
		private ushort _id;
		private UISprite _icon;
		private UILabel _name;
		private UILabel _remain;
		private UIButton _sMoneyButton;
		private UIButton _moneyButton;
		private UILabel _sMoneyLabel;
		private UILabel _moneyLabel;

		public YesterdayAwardItem()
		{

		}

		protected override void Awake()
		{
			base.Awake();

			_icon = GetChild<UISprite>("Icon");
			_name = GetChild<UILabel>("Name");
			_remain = GetChild<UILabel>("Remain");

			// All four slots are created and subscribed without a null check, so the row template
			// must contain RewardItem0 through RewardItem3.
			for (int i = 0; i < MAX_REWARD; i++)
			{
				UIItemSlot reward = AddComponentToChild<UIItemSlot>("RewardItem" + i);
				_rewards.Add(reward);
				EventDelegate.Add(reward.onClick, OnRewardItemSlotClicked);
			}

			_sMoneyButton = GetChild<UIButton>("BySmoney");
			if ( null != _sMoneyButton)
			{
				EventDelegate.Add(_sMoneyButton.onClick, OnBuySMoneyClicked);
			}

			_moneyButton = GetChild<UIButton>("ByMoney");
			if (null != _moneyButton)
			{
				EventDelegate.Add(_moneyButton.onClick, OnBuyMoneyClicked);
			}
			
			_sMoneyLabel = GetChild<UILabel>("BySmoney/Price");
			_moneyLabel = GetChild<UILabel>("ByMoney/Price");
		}

		public void Assign(YesterdayAwardItemData data)
		{
			_id = data.id;
			SetIcon(data.icon);
			SetName(data.name);
			SetRemain(data.remain.ToString());
			// Only the first rewaord.Count slots are set. Rewards past MAX_REWARD are dropped,
			// and slots beyond the count are hidden.
			for (int i = 0; i < _rewards.Count; i++)
			{
				bool used = i < data.rewaord.Count;
				_rewards[i].gameObject.SetActive(used);
				if (used)
				{
					SetReward(i, data.rewaord[i]);
				}
			}

			// A price of 0 hides that purchase button, but its price label is still written, for
			// example "0".
			SetMoneyButtonVisible(data.consumeMoney != 0);
			SetSMoneyButtonVisible(data.consumeSMoney != 0);
			SetMoneyLabel(data.consumeMoney.ToString());
			SetSMoneyLabel(data.consumeSMoney.ToString());
		}

		private void SetMoneyLabel(string text)
		{
			if (null != _moneyLabel)
			{
				_moneyLabel.text = text;
			}
		}

		private void SetSMoneyLabel(string text)
		{
			if (null != _sMoneyLabel)
			{
				_sMoneyLabel.text = text;
			}
		}
		public void SetIcon(string iconName)
		{
			if (null != _icon)
			{
				_icon.spriteName = iconName;
			}
		}
		public void SetName(string name)
		{
			if (null != _name)
			{
				_name.text = name;
			}
		}
		public void SetRemain(string remain)
		{
			if (null != _remain)
			{
				_remain.text = remain;
			}
		}

		public void SetMoneyButtonVisible(bool visible)
		{
			if (null != _moneyButton)
			{
				_moneyButton.isVisible = visible;
			}
		}
		public void SetSMoneyButtonVisible(bool visible)
		{
			if (null != _sMoneyButton)
			{
				_sMoneyButton.isVisible = visible;
			}
		}

		/// <summary>
		/// Indices outside the created slots are ignored.
		/// </summary>
		public void SetReward(int index, ushort itemID)
		{
			if (index >= 0 && index < _rewards.Count)
			{
				UIItemSlot slot = _rewards[index];
				UIAssets.UpdateItemIcon(slot, itemID);
			}
		}

		/// <summary>
		/// false marks the SMoney button, and OnBuyMoneyClicked passes true.
		/// </summary>
		void OnBuySMoneyClicked()
		{
			GameLevelLogic.Instance().OnTriggerGetMaterial(_id, false);
		}

		void OnBuyMoneyClicked()
		{
			GameLevelLogic.Instance().OnTriggerGetMaterial(_id, true);
		}

		void OnRewardItemSlotClicked()
		{
			UIItemSlot item = UIItemSlot.current;
			// Slots without user data are skipped, so an empty or unset slot opens nothing.
			if (null == item || null == item.GetUserData())
			{
				return;
			}

			// Convert.ToUInt16 expects the user data to be a numeric value that fits a ushort. A
			// larger value or a non-numeric string throws.
			ushort itemID = Convert.ToUInt16(item.GetUserData());
			ItemDetailLogic.Instance().ShowItemDetail((uint)itemID, 0);
		}
	}
}
