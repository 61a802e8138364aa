/*
 * Shows one mall item for purchase, lets the player pick a quantity and keeps the total-price
 * label equal to the chosen count times the unit price. Awake binds the child widgets and hooks
 * the max, buy and spin-button events. The caller then fills the item fields and calls SetPrice,
 * SetMaxCount and SetCurCount, and each price or count change recomputes the total. The buy button
 * passes only the chosen count to MallLogic, which holds the rest of the purchase context.
 */
using Ark4;
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Game;
using Game.GameLogic;

namespace Game.UI
{
	public class MallBuyDialog : Dialog
	{
		private UIItemSlot m_ItemSlot;
		private UILabel m_ItemLevel;
		private UILabel m_ItemJob;
		private UILabel m_ItemType;
		private UITextList m_ItemDesc;
		private UISpinButton m_ItemCount;
		private UIButton m_MaxCountButton;
		private UILabel m_TotalPrice;
		private UIButton m_BuyButton;
		private UISprite m_PriceIcon;
		/// <summary>
		/// Unit price set by SetPrice; until that call it stays 0, so every recomputed total shows
		/// 0.
		/// </summary>
		private int m_Price = 0;
		
		public MallBuyDialog()
		{}
		
		protected override void Awake()
		{
			base.Awake();

			m_ItemSlot = AddComponentToChild<UIItemSlot>("ItemIcon",true);
			m_ItemLevel = GetChild<UILabel>("ItemLevel", true);
			m_ItemJob = GetChild<UILabel>("ItemJob", true);
			m_ItemType = GetChild<UILabel>("ItemType", true);
			m_ItemDesc = GetChild<UITextList>("ItemDesc", true);
			m_ItemCount = AddComponentToChild<UISpinButton>("ItemCount", true);
			m_MaxCountButton = GetChild<UIButton>("MaxButton", true);
			m_TotalPrice = GetChild<UILabel>("TotalPrice", true);
			m_BuyButton = GetChild<UIButton>("BuyButton", true);
			m_PriceIcon = GetChild<UISprite>("PriceIcon", true);

			if (m_MaxCountButton != null)
			{
				EventDelegate.Add(m_MaxCountButton.onClick, OnClickedMaxCount);
			}

			if (m_BuyButton != null)
			{
				EventDelegate.Add(m_BuyButton.onClick, OnClickedBuyButton);
			}

			if (m_ItemCount != null)
			{
				m_ItemCount.decreaseHandle = OnDecreaseChange;
				// Both the decrease and increase callbacks go to the same handler, which ignores
				// the passed value and recomputes the total from the spin button's current count.
				m_ItemCount.increaseHandle = OnDecreaseChange;
			}
		}
		
		private void OnClickedMaxCount()
		{
			if (m_ItemCount != null)
			{
				m_ItemCount.SetToMaxCount();

				// Recomputed right after jumping to the maximum so the label matches the new
				// count.
				UpDateTotalPrice();
			}
		}

		private void OnClickedBuyButton()
		{
			int count = 0;
			if (m_ItemCount == null)
			{
				// Without a spin button the purchase falls back to a single item.
				count = 1;
			}
			else
			{
				count = m_ItemCount.GetCurCount();
			}

			MallLogic.Instance().OnClickedBuyOfBuyDialog(count);
		}

		private void OnDecreaseChange(int value)
		{
			UpDateTotalPrice();
		}

		public void SetItemSlot(UIAtlas itemAltas, string icon, string quality, string qualityFX, string strOwnCount = "")
		{
			if (m_ItemSlot != null)
			{
				m_ItemSlot.SetAtlas(itemAltas);
				m_ItemSlot.SetIcon(icon);
				m_ItemSlot.SetQuality(quality);
				m_ItemSlot.SetCount(strOwnCount);
				m_ItemSlot.SetQualityFX(qualityFX);
			}
		}

		public void SetItemLevel(string level)
		{
			if (m_ItemLevel != null)
			{
				m_ItemLevel.text = level;
			}
		}

		public void SetItemJob(string job)
		{
			if (m_ItemJob != null)
			{
				m_ItemJob.text = job;
			}
		}

		public void SetItemType(string type)
		{
			if (m_ItemType != null)
			{
				m_ItemType.text = type;
			}
		}

		public void AddItemDesc(string text)
		{
			if (m_ItemDesc != null)
			{
				m_ItemDesc.Add(text);
			}
		}

		public void DeleteItemDesc()
		{
			if (m_ItemDesc != null)
			{
				m_ItemDesc.Clear();
			}
		}

		public void SetMaxCount(int maxCount)
		{
			if (m_ItemCount != null)
			{
				m_ItemCount.SetMaxCount(maxCount);
			}
		}

		public void SetCurCount(int curCount)
		{
			if (m_ItemCount != null)
			{
				m_ItemCount.SetCurCount(curCount);

				// Setting the count from outside also refreshes the total, so calling SetPrice
				// before or after SetCurCount ends with the same label.
				UpDateTotalPrice();
			}
		}

		public void SetPriceIcon(string icon)
		{
			if (m_PriceIcon != null)
			{
				m_PriceIcon.spriteName = icon;
			}
		}

		public void SetPrice(int price)
		{
			m_Price = price;
			UpDateTotalPrice();
		}

		private void UpDateTotalPrice()
		{
			if (m_ItemCount != null)
			{
				// Example: a current count of 3 at a unit price of 50 gives 150, shown as "150".
				// With no spin button the label is left untouched.
				int totalMoney = m_ItemCount.GetCurCount() * m_Price;
				SetTotalPrice(string.Format("{0}", totalMoney));
			}
		}
		
		public void SetTotalPrice(string price)
		{
			if (m_TotalPrice != null)
			{
				m_TotalPrice.text = price;
			}
		}
	}
}	// namespace Game.UI
