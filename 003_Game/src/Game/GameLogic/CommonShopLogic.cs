/*
 * Singleton bridge that forwards shop data from shop code to a ShopDialog registered through
 * SetShopDialog. Every forwarding setter drops its input unless a dialog is set and currently
 * showing, so callers can call these methods at any time. Page size is fixed at 6, and
 * IsExcludeItem returns false, so no item is excluded.
 */
using UnityEngine;
using PKit;

using Game.UI;

using Data;
using World.AoI;
using Game.GameLogic;

namespace Game.GameLogic
{
    internal class CommonShopLogic : IShopLogicListener
    {
		/// <summary>
		/// Items shown per shop page, returned by GetCountPerPage.
		/// </summary>
		private const int c_dwShopCountPerPage = 6;

        private static CommonShopLogic s_cpShopLogic;
		
		private Game.UI.ShopDialog m_cpShopDialog;


		public CommonShopLogic() 
		{
		}

		public static CommonShopLogic Instance() 
		{
            if (s_cpShopLogic == null)
                s_cpShopLogic = new CommonShopLogic();
			return s_cpShopLogic;
		}

        public void SetShopDialog(Game.UI.ShopDialog cpShopDialog) 
		{
			m_cpShopDialog = cpShopDialog;
		}

        public bool IsExcludeItem(Data.TradeShopTemplate xShopItem)
        {
            return false;
        }

		/// <summary>
		/// Safe to call before SetShopDialog: a null dialog counts as not shown.
		/// </summary>
		public bool IsShopShow() 
		{
			return m_cpShopDialog != null && m_cpShopDialog.IsShow();
		}

		public int GetCountPerPage()
		{
			return c_dwShopCountPerPage;
		}

		/// <summary>
		/// Each setter below follows the same rule: it is ignored while the shop is hidden, so
		/// values set then are not replayed when it opens.
		/// </summary>
		public void SetTotalPage(int nPageCount)
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.SetTotalPage(nPageCount);
		}

		public void SetCurPage(int nPageIndex)
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.SetCurPage(nPageIndex);
		}

		public void SetTitle(string strTitle)
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.SetTitle(strTitle);
		}

		public void SetIntroduce(string strIntroduce)
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.SetShopIntroduce(strIntroduce);
		}

		public void SetMainConsumeName(string strConsumeName)
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.SetMainConsumeName(strConsumeName);
		}

		public void SetOwnConsume(string strConsumeCount)
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.SetOwnConsume(strConsumeCount);
		}

		public void AddShopItem(ShopItemData shopItemData)
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.AddShopItem(shopItemData);
		}

		public void RemoveAllShopItem()
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.RemoveAllShopItem();
		}

		public void UpdateShopItem(ShopItemData shopItemData) 
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.UpdateShopItem(shopItemData);
		}

		/// <summary>
		/// Clears the dialog's contents only while it is showing. The dialog reference itself is
		/// kept.
		/// </summary>
		public void Clear() 
		{
			if (!IsShopShow())
				return;

			m_cpShopDialog.Clear();
		}
	};
}
