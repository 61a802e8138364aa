/*
 * Auction sale page with a top-level catalog list, a sub-catalog list, and buy, search, sort and
 * page-spin controls; each list is built from a template row under its panel. User actions are not
 * handled here; they are forwarded to the AuctionLogic singleton. Page state comes in through the
 * public setters: list contents, selections, the sort label and page counts. Awake must run first,
 * because it creates the list controls and their listeners, and each setter does nothing while its
 * control is null.
 */
using Engine;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
	public class AuctionSalePage : AuctionBasePage
	{
		private ListCtrlListener<AuctionCatalogItem, AuctionCatalogItemData>	m_listenCatalog;
		private UIListCtrl														m_catalogList;
        private UIButton                                                        m_btnSearch;
        private UIButton                                                        m_btnBuy;
		private ListCtrlListener<AuctionSubCatalogItem, AuctionSubCatalogItemData>	m_listenSubCatalog;
		
		private UIListCtrl														m_subCatalogList;
		
        private UISpinButton                                                    m_pageCount;
        private UIButton                                                        m_btnSort;
        private UILabel                                                         m_labSort;


		public AuctionSalePage():base()
		{
		}

		override protected void Awake()
		{
			base.Awake();

			// catalog
			m_catalogList = AddComponentToChild<UIListCtrl>("CatalogListPanel/CatalogList", true);
            GameObject li = GetChildObject("CatalogListPanel/CatalogList/ListItem", true);
			// The listener gets the template row object and the list's own object, and ties
			// AuctionCatalogItem rows to AuctionCatalogItemData records.
			m_listenCatalog = new ListCtrlListener<AuctionCatalogItem, AuctionCatalogItemData>(li, m_catalogList.gameObject);
			m_catalogList.SetListener(m_listenCatalog);

            m_btnSearch = GetChild<UIButton>("SearchButton", true);

			// buy
            m_btnBuy = GetChild<UIButton>("BuyButton", true);
			if (m_btnBuy != null)
			{
				EventDelegate.Add(m_btnBuy.onClick, OnTriggerBuy);
			}

            if (m_btnSearch != null)
            {
                EventDelegate.Add(m_btnSearch.onClick, OnTriggerSearch);
            }

			// sub catalog
            m_subCatalogList = AddComponentToChild<UIListCtrl>("SubCatalogListPanel/ItemList", true);
            li = GetChildObject("SubCatalogListPanel/ItemList/ListItem", true);
            m_listenSubCatalog = new ListCtrlListener<AuctionSubCatalogItem, AuctionSubCatalogItemData>(li, m_subCatalogList.gameObject);
            m_subCatalogList.SetListener(m_listenSubCatalog);

			ShowSaleItem(false);
			// A selected sub-catalog row reports its id to AuctionLogic. The catalog list has no
			// onChange hook here, because its rows report clicks themselves through
			// AuctionCatalogItem.OnTriggerButton.
			EventDelegate.Add(m_subCatalogList.onChange, SubCatalogSelected);

            m_btnSort = GetChild<UIButton>("SortButton", true);
            m_labSort = GetChild<UILabel>("SortButton/Label", true);
            if(m_btnSort != null)
            {
                EventDelegate.Add(m_btnSort.onClick, OnClickedSortButton);
            }

            // 页数选择
            m_pageCount = AddComponentToChild<UISpinButton>("PageCount", true);
            if (m_pageCount != null)
            {
                // The spin value argument is ignored, and each press only asks AuctionLogic for
                // the previous or next page. The displayed page changes only through SetCurPage
                // and SetTotalPage.
                m_pageCount.decreaseHandle = OnSetLastPage;
                m_pageCount.increaseHandle = OnSetNextPage;
            }
            m_pageCount.SetShowType(1);
		}

        private void OnClickedSortButton()
        {
            // The sort choice is made outside this page; the page only shows a label, set through
            // SetSortType.
            Game.GameLogic.AuctionLogic.Instance().OpenSortDialog();
        }

        public void SetSortType(string sortType)
        {
            if (m_labSort != null)
            {
                m_labSort.text = sortType;
            }
        }

        /// <summary>
        /// Reads the popup list that raised the event and clears UIPopupList.current before
        /// forwarding its data as a sort index. The data must be a boxed int, or the cast throws.
        /// </summary>
        private void OnSortButton()
        {
            UIPopupList pl = UIPopupList.current;

            if (pl == null)
            {
                return;
            }

            object o = pl.data;
            UIPopupList.current = null;
            Game.GameLogic.AuctionLogic.Instance().OnTriggerSort((int)o);
        }

        /// <summary>
        /// Selects the row whose user data equals catalog. The id is boxed as ushort, which matches
        /// the unboxing in AuctionCatalogItemData.IsUserDataEqual.
        /// </summary>
        public void SetSelectCatalog(ushort catalog)
        {
            if (m_catalogList != null)
            {
                int index = m_catalogList.GetItemIndexByUserData(catalog, true);
                m_catalogList.SetSelItem(index);
            }
        }

        public void SetSelectSubCatalog(ushort subCatalog)
        {
            if (m_subCatalogList != null)
            {
                int index = m_subCatalogList.GetItemIndexByUserData(subCatalog, true);
                m_subCatalogList.SetSelItem(index);
            }
        }

		private void OnCatalogSelected()
		{
            ushort catalog = (ushort)m_catalogList.GetSelItemUserData();
            Game.GameLogic.AuctionLogic.Instance().OnTriggerAuctionCatalog(catalog);
		}

        private void SubCatalogSelected()
        {
            // The selected row's user data is the subCatalog id stored by AddSubCatalog, so it
            // unboxes as ushort.
            ushort catalog = (ushort)m_subCatalogList.GetSelItemUserData();
            Game.GameLogic.AuctionLogic.Instance().OnTriggerAuctionSubCatalog(catalog);
        }


		public void ShowSubCatalog(bool bShow)
		{
            if (m_subCatalogList != null)
                m_subCatalogList.isVisible = bShow;
		}

	    public void AddCatalog(AuctionCatalogItemData data)
	    {
	        if (m_catalogList == null) return;
	        // Duplicate guard: if a row with this catalog id already exists, the new record goes
	        // back to the pool instead of being added. Either way, the caller gives up data.
	        // Example: adding catalog 3 twice keeps the first row and pools the second record.
	        int index = m_catalogList.GetItemIndexByUserData(data.catalog, false);
            if (index != -1)
            {
	            data.ToPool();
	            return;
            }
	        m_catalogList.AddItem(data, data.catalog, false);
	    }

		public void RemoveAllCatalog()
		{
			if (m_catalogList != null)
			{
				m_catalogList.RemoveAllItem();
			}
		}
		public void RemoveAllSubCatalog()
		{
			if (m_subCatalogList != null)
			{
				m_subCatalogList.RemoveAllItem();
			}
		}

		/// <summary>
		/// Unlike AddCatalog, this adds with no duplicate check.
		/// </summary>
		public void AddSubCatalog(AuctionSubCatalogItemData data)
		{
			if (m_subCatalogList != null)
			{
				m_subCatalogList.AddItem(data, data.subCatalog, false);
			}
		}

        // 删除
        public override void Clear()
        {
            // Runs the base page clear first, then empties only the sub-catalog list, so the
            // catalog rows stay in place across a Clear.
            base.Clear();

            // only need clear sub catalog list
            RemoveAllSubCatalog();
        }

        /// <summary>
        /// Sets the spin button's upper bound; SetCurPage sets its current value.
        /// </summary>
        public void SetTotalPage(int count)
        {
            if (m_pageCount != null)
            {
                m_pageCount.SetMaxCount(count);
            }
        }

        public void SetCurPage(int pageIndex)
        {
            if (m_pageCount != null)
                m_pageCount.SetCurCount(pageIndex);
        }

        private void OnSetLastPage(int value)
        {
            Game.GameLogic.AuctionLogic.Instance().OnTriggerPreSalePage();
        }
        private void OnSetNextPage(int value)
        {
            Game.GameLogic.AuctionLogic.Instance().OnTriggerNextSalePage();
        }

        private void OnTriggerSearch()
        {

        }

		private void OnTriggerBuy()
		{
			Game.GameLogic.AuctionLogic.Instance().OnTriggerBuy();
		}
	}
}
