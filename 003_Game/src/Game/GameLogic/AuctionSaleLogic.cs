/*
 * Drives the auction browse tab. It lists the market's auctions in pages of six, or, while a
 * sub-catalogue view is chosen, that template group's sub-catalogues in pages of six. It registers
 * with AuctionManager as listener, and every auction event only sets a dirty flag, which
 * UpdateCore turns into a rebuild once the dialog is shown. _showType picks which of the two lists
 * the shared _curPage and _totalPage page through. The sort type orders the auction list before
 * each page is drawn, and OnDialogDispose resets all paging, sort and view state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data;
using World.Item;
using Engine.Transaction;
using Engine.UI;
using Engine;
using Engine.Pool;
using World.Character;
using World;
using Game.UI;

namespace Game.GameLogic
{
	public class AuctionSaleLogic : AuctionCore, IAuctionListener
	{
		/// <summary>
		/// Sort type values index GlobalStringData.AUCTION_SORT_TYPE for the label and select the
		/// comparer in SortSaleItem.
		/// </summary>
		private const int SORT_TYPE_UNIT_PRICE_MIN = 0;
		private const int SORT_TYPE_UNIT_PRICE_MAX = 1;
		private const int SORT_TYPE_TOTAL_PRICE_MIN = 2;
		private const int SORT_TYPE_TOTAL_PRICE_MAX = 3;

		public const int SORT_TYPE_COUNT = 4;
		/// <summary>
		/// Rows per page, for both the auction list and the sub-catalogue list.
		/// </summary>
		private const int SALE_ITEM_COUNT_MAX = 6;
		private AuctionSalePage _salePage;
		private bool m_saleItemDirty;
		private int _curPage;
		private int _totalPage;
		private int _sortType;

		/// <summary>
		/// Snapshot of the non-null instances from AuctionManager, rebuilt and re-sorted by
		/// UpdateSaleItem; paging reads rows from it by index.
		/// </summary>
		private List<AuctionInst> _saleItemList = new List<AuctionInst>();
		/// <summary>
		/// True while the sub-catalogue list is the active view, false while auction rows are
		/// shown.
		/// </summary>
		private bool _showType = true;

		private ushort _curSubCatalog = 1;

		public AuctionSaleLogic()
		{
			AuctionManager.Instance().SetListener(this);
		}

		public override void OnDialogDispose()
		{
			base.OnDialogDispose();
			_salePage = null;
			m_saleItemDirty = true;
			_curPage = 0;
			_totalPage = 0;
			_saleItemList.Clear();
			_showType = true;
			_curSubCatalog = 1;
			_sortType = 0;
		}

		public override void OnInit()
		{
			base.OnInit();
			if(_salePage != null)
			{
				// Only the label is set here; _sortType already starts at 0, the
				// unit-price-ascending value.
				_salePage.SetSortType(GlobalStringData.AUCTION_SORT_TYPE[SORT_TYPE_UNIT_PRICE_MIN]);
			}
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// Each entry resets AuctionLogic's selection to catalogue 1 and sub-catalogue 1.
			AuctionLogic.Instance().SetSelectCatalog(1);
			AuctionLogic.Instance().SetSelectSubCatalog(1);
		}

		public void SetSalePage(AuctionSalePage page)
		{
			_salePage = page;
			SetAuctionBasePage(page);
		}

		/// <summary>
		/// Besides the base page's empty background, hides the sub-catalogue list and switches
		/// paging to the auction view.
		/// </summary>
		public override void OnNoAuctionItem()
		{
			base.OnNoAuctionItem();
			_salePage.ShowSubCatalog(false);
			_showType = false;
		}

		public void OnAuctionAdd(AuctionInst inst)
		{
			// Every auction event only marks the list dirty, so several events within one frame
			// cost a single rebuild.
			m_saleItemDirty = true;
		}

		public void OnAuctionRemove(ushort auctionType, ulong auctionID)
		{
			m_saleItemDirty = true;
		}

		public void OnAuctionUpdate(AuctionInst inst)
		{
			m_saleItemDirty = true;
		}

		public void OnAuctionRemoveAll()
		{
			m_saleItemDirty = true;
		}

		protected override void UpdateCore(float delta)
		{
			base.UpdateCore(delta);
			if(m_saleItemDirty && _auctionDialog != null && _auctionDialog.IsShow())
			{
				m_saleItemDirty = false;
				UpdateSaleItem();
			}
		}

		private void UpdateSaleItem()
		{
			if(_salePage == null)
			{
				return;
			}
			Dictionary<string, AuctionInst> dict = AuctionManager.Instance().AuctionInstDict;
			_saleItemList.Clear();
			foreach(var it in dict)
			{
				AuctionInst inst = it.Value;
				if(inst == null)
				{
					continue;
				}
				_saleItemList.Add(inst);
			}
			// Ceiling division: 13 auctions give (13 + 5) / 6 = 3 pages.
			int totalPage = ((_saleItemList.Count + SALE_ITEM_COUNT_MAX - 1)/SALE_ITEM_COUNT_MAX);
			// With no items while sub-catalogues are shown, their paging is kept as it is.
			if(totalPage == 0 && _showType)
			{
				ShowSaleItem();
				return;
			}
			// Keeps the page in range after items go away: on page 3 with 8 items left, totalPage
			// is 2 and the page becomes 2. With no items in the auction view, page and total both
			// end at 0 and ShowSaleItem only clears the rows.
			if(_curPage > totalPage)
			{
				_curPage = totalPage;
			}
			if(totalPage > 0 && _curPage == 0)
			{
				_curPage = 1;
			}
			SetTotalPage(totalPage);
			SetCurPage(_curPage);
			// Any auctions switch the tab from the sub-catalogue view to the auction list.
			if(totalPage > 0)
			{
				_salePage.ShowSubCatalog(false);
				_showType = false;
				_salePage.ShowSaleItem(true);
				_salePage.ShowNoItemBackground(false);
			}
			// Sorting must come before drawing, since ShowSaleItem takes rows by index from the
			// list.
			SortSaleItem();
			ShowSaleItem();
		}

		public void ShowSubCatalogPage(ushort subCatalog)
		{
			_curSubCatalog = subCatalog;
			_showType = true;
			// _showType is already true when the group is missing, so the early return leaves the
			// old rows and paging in place.
			AuctionTemplateGroup atg = AuctionTemplateData.Instance().GetAuctionGroup(_curSubCatalog);
			if(atg == null)
			{
				return;
			}
			_salePage.ShowSaleItem(false);
			_salePage.ShowSubCatalog(true);
			_salePage.ShowNoItemBackground(false);
			_salePage.RemoveAllSubCatalog();
			List<AuctionTemplate> atList = atg.data;
			_curSubCatalog = subCatalog;
			// A new sub-catalogue always opens on page 1 with its own page count.
			_curPage = 1;
			_totalPage = ((atList.Count + SALE_ITEM_COUNT_MAX - 1)/SALE_ITEM_COUNT_MAX);
			SetTotalPage(_totalPage);
			SetCurPage(_curPage);
			UpdateSaleSubItem();
		}

		private void UpdateSaleSubItem()
		{
			AuctionTemplateGroup atg = AuctionTemplateData.Instance().GetAuctionGroup(_curSubCatalog);
			if(atg == null)
			{
				return;
			}
			_salePage.RemoveAllSubCatalog();
			List<AuctionTemplate> atList = atg.data;
			int itemCount = atList.Count;
			if(itemCount > 0 && _curPage > 0)
			{
				// Same slicing as ShowSaleItem: page 2 of 8 templates covers indices 6 and 7.
				int first = (_curPage - 1) * SALE_ITEM_COUNT_MAX;
				int last = Mathf.Min(_curPage * SALE_ITEM_COUNT_MAX, itemCount);
				for(int i = first; i < last; i++)
				{
					AuctionTemplate at = atList[i];
					if(at == null)
					{
						continue;
					}
					AuctionSubCatalogItemData data = SimplePool<AuctionSubCatalogItemData>.FromPool();
					data.subCatalog = at.SubCatalog;
					data.subCatalogName = at.SubCatalogName;
					_salePage.AddSubCatalog(data);
				}
			}
		}

		public void OnTriggerNextPage()
		{
			// _totalPage belongs to whichever view was set up last, so the redraw follows
			// _showType.
			if(_curPage < _totalPage)
			{
				_curPage++;
				if(_showType)
				{
					UpdateSaleSubItem();
				}
				else
				{
					ShowSaleItem();
				}
			}
		}

		public void OnTriggerPrePage()
		{
			if(_curPage > 1)
			{
				_curPage--;
				if(_showType)
				{
					UpdateSaleSubItem();
				}
				else
				{
					ShowSaleItem();
				}
			}
		}

		public void SetSortType(int type)
		{
			// Choosing the current type again does nothing; otherwise the list is re-sorted and
			// the current page redrawn without going back to page 1.
			if(_sortType == type)
			{
				return;
			}
			_sortType = type;
			if(_salePage != null)
			{
				_salePage.SetSortType(GlobalStringData.AUCTION_SORT_TYPE[_sortType]);
			}
			SortSaleItem();
			ShowSaleItem();
		}

		private void SortSaleItem()
		{
			switch(_sortType)
			{
			case SORT_TYPE_UNIT_PRICE_MIN:
				_saleItemList.Sort(SortFunctionUnitPriceMin);
				break;
			case SORT_TYPE_UNIT_PRICE_MAX:
				_saleItemList.Sort(SortFunctionUnitPriceMax);
				break;
			case SORT_TYPE_TOTAL_PRICE_MIN:
				_saleItemList.Sort(SortFunctionTotalPriceMin);
				break;
			case SORT_TYPE_TOTAL_PRICE_MAX:
				_saleItemList.Sort(SortFunctionTotalPriceMax);
				break;
			default:
				Module.Log.Error("AuctionSaleLogic.SortSaleItem unknown type:" + _sortType);
				break;
			}
		}

		private void ShowSaleItem()
		{
			// Rows are only drawn while the dialog is shown; otherwise nothing is cleared and the
			// old rows stay.
			if(_auctionDialog != null && _auctionDialog.IsShow())
			{
				_salePage.RemoveAllSaleItem();
				int itemCount = _saleItemList.Count;
				if(itemCount > 0 && _curPage > 0)
				{
					// Page p covers indices from (p - 1) * 6 up to but not including min(p * 6,
					// count); page 3 of 13 items shows only index 12.
					int first = (_curPage - 1) * SALE_ITEM_COUNT_MAX;
					int last = Mathf.Min(_curPage * SALE_ITEM_COUNT_MAX, itemCount);
					for(int i = first; i < last; i++)
					{
						AuctionInst inst = _saleItemList[i];
						if(inst == null)
						{
							continue;
						}
						AuctionSaleItemData data = SimplePool<AuctionSaleItemData>.FromPool();
						UpdateAuctionItemData(inst, data);
						_salePage.AddSaleItem(data);
					}
				}
			}
		}

		private void SetTotalPage(int pageCount)
		{
			this._totalPage = pageCount;
			if(_salePage != null)
			{
				_salePage.SetTotalPage(_totalPage);
			}
		}

		private void SetCurPage(int page)
		{
			_curPage = page;
			if(_salePage != null)
			{
				_salePage.SetCurPage(_curPage);
			}
		}

		// 单价从低到高
		private int SortFunctionUnitPriceMin(AuctionInst lhs, AuctionInst rhs)
		{
			// Each comparer returns the difference cast to int, so a negative result puts lhs
			// first.
			return (int)(lhs.unitPrice - rhs.unitPrice);
		}

		// 单价从高到低
		private int SortFunctionUnitPriceMax(AuctionInst lhs, AuctionInst rhs)
		{
			return (int)(rhs.unitPrice - lhs.unitPrice);
		}

		// 总价从低到高
		private int SortFunctionTotalPriceMin(AuctionInst lhs, AuctionInst rhs)
		{
			return (int)(lhs.profile.fixed_price - rhs.profile.fixed_price);
		}

		// 总价从高到低
		private int SortFunctionTotalPriceMax(AuctionInst lhs, AuctionInst rhs)
		{
			return (int)(rhs.profile.fixed_price - lhs.profile.fixed_price);
		}
	}
}
