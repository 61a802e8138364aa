/*
 * Keeps the consignment tab of the auction dialog in step with the player's bag and the player's
 * own listings. It registers with ConsignmentManager as listener. Bag events mostly set a dirty
 * flag, which OnEnter or UpdateCore turn into a full rebuild of the bag list. Auction events edit
 * single sale rows at once. SetAuction and SetConsignmentPage must be called before events can
 * reach the UI, and OnDialogDispose drops the page and marks the bag list dirty for the next
 * dialog.
 */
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
	public class AuctionConsignmentLogic : AuctionCore, IAuctionListener
	{
		private ConsignmentPage _consignmentPage;
		/// <summary>
		/// Starts true so the first OnEnter builds the bag list; it is set again whenever the bag
		/// changes while a rebuild cannot run.
		/// </summary>
		private bool m_consignmentDirty = true;

		public AuctionConsignmentLogic()
		{
			ConsignmentManager.Instance().SetListener(this);
		}

		public void SetConsignmentPage(ConsignmentPage page)
		{
			_consignmentPage = page;
			SetAuctionBasePage(page);
		}

		public override void OnDialogDispose()
		{
			base.OnDialogDispose();
			_consignmentPage = null;
			m_consignmentDirty = true;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// The request for the player's own consignments is sent only once, because the flag
			// lives on ConsignmentManager and survives this object's dispose and re-entry.
			if(!ConsignmentManager.Instance().GetHasRequestConsignment())
			{
				ConsignmentManager.Instance().SetHasRequestConsignment(true);
				AuctionLogic.Instance().RequestMyConsignment();
			}
			if(m_consignmentDirty)
			{
				UpdateBagItem();
			}
			// Sale rows are rebuilt on every entry from ConsignmentManager's dictionary, whether
			// or not the bag list was dirty.
			UpdateSaleItem();
		}

		protected override void UpdateCore(float delta)
		{
			base.UpdateCore(delta);
			// The bag rebuild waits until the dialog is shown.
			if(m_consignmentDirty && _auctionDialog != null && _auctionDialog.IsShow())
			{
				m_consignmentDirty = false;
				UpdateBagItem();
			}
		}

		private void UpdateBagItem()
		{
			// Clearing the flag here covers the OnEnter and OnBagItemChange callers as well as
			// UpdateCore.
			m_consignmentDirty = false;
			if(_consignmentPage != null)
			{
				_consignmentPage.RemoveAllBagItem();

				List<ItemInst> bagItems = BagManager.Instance().Container;
				// Only listable items get a row: null slots, bound items and items whose class and
				// subclass have no auction template are skipped. Each row carries only the item's
				// global index.
				foreach(var item in bagItems)
				{
					if(item == null)
					{
						continue;
					}
					if (item.IsBinding())
					{
						continue;
					}
					AuctionTemplate at = AuctionTemplateData.Instance().GetAuctionTemplateByItemType(item.itemTemplate.ItemClass, item.itemTemplate.ItemSubclass, false);
					if(at == null)
					{
						continue;
					}
					ConsignmentBagItemData data = SimplePool<ConsignmentBagItemData>.FromPool();
					data.globalIndex = item.global_index;
					_consignmentPage.AddBagItem(data);
				}
			}
		}

		public void OnBagItemRemove(ushort globalIndex)
		{
			// While the dialog is visible the single row is removed at once; otherwise the whole
			// list is rebuilt later.
			if(_auctionDialog != null && _auctionDialog.IsShow())
			{
				_consignmentPage.RemoveBagItem(globalIndex);
			}
			else
			{
				m_consignmentDirty = true;
			}
		}

		public void OnBagItemChange()
		{
			m_consignmentDirty = true;
			if(_auctionDialog != null && _auctionDialog.IsShow())
			{
				UpdateBagItem();
			}
		}

		/// <summary>
		/// An added item only marks the list dirty, so it appears on the next visible UpdateCore or
		/// the next OnEnter.
		/// </summary>
		public void OnBagItemAdd()
		{
			m_consignmentDirty = true;
		}

		/// <summary>
		/// Adds one row for the new listing and switches the page from the empty background to the
		/// sale list.
		/// </summary>
		public void OnAuctionAdd(AuctionInst inst)
		{
			if(_auctionDialog != null)
			{
				AuctionSaleItemData data = SimplePool<AuctionSaleItemData>.FromPool();
				UpdateAuctionItemData(inst, data);
				_consignmentPage.AddSaleItem(data);
				_consignmentPage.ShowNoItemBackground(false);
				_consignmentPage.ShowSaleItem(true);
				UpdateConsignmentCount();
			}
		}

		public void OnAuctionRemove(ushort auctionType, ulong auctionID)
		{
			if(_auctionDialog != null)
			{
				string auctionIDKey = AuctionInstManager.GetAuctionIDKey(auctionType, auctionID);
				_consignmentPage.RemoveSaleItem(auctionIDKey);
			}
			// Called even without a dialog, since UpdateConsignmentCount checks for one itself;
			// removing the last listing brings back the empty background through the zero count.
			UpdateConsignmentCount();
		}

		public void OnAuctionUpdate(AuctionInst inst)
		{
		}

		public void OnAuctionRemoveAll()
		{
			if(_auctionDialog != null)
			{
				_consignmentPage.RemoveAllSaleItem();
				UpdateConsignmentCount();
			}
		}

		private void UpdateConsignmentCount()
		{
			if(_auctionDialog != null)
			{
				int maxCount = ConsignmentManager.Instance().GetMaxConsignmentCount();
				int count = ConsignmentManager.Instance().AuctionInstDict.Count;
				// Shown as count against maximum, e.g. 2 listings out of 5, through the shared
				// two-value format.
				string consignmentCount = string.Format(GlobalStringData.TWO_VALUE_FORMAT, count, maxCount);
				_consignmentPage.SetConsignmentCount(consignmentCount);
				// Only the zero case changes visibility here; OnAuctionAdd and UpdateSaleItem turn
				// the list back on.
				if(count == 0)
				{
					OnNoAuctionItem();
				}
			}
		}

		private void UpdateSaleItem()
		{
			if(_consignmentPage != null)
			{
				_consignmentPage.RemoveAllSaleItem();

				// Null dictionary entries do not count, so a dictionary holding only nulls shows
				// the empty background.
				bool hasItem = false;
				Dictionary<string, AuctionInst> dict = ConsignmentManager.Instance().AuctionInstDict;
				foreach(var it in dict)
				{
					AuctionInst inst = it.Value;
					if(inst == null)
					{
						continue;
					}
					hasItem = true;
					AddSaleItem(inst, false);
				}
				
				_consignmentPage.ShowNoItemBackground(!hasItem);
				_consignmentPage.ShowSaleItem(hasItem);
				UpdateConsignmentCount();
			}
		}

		/// <summary>
		/// With update false a new row is appended; with true the page is asked to refresh the
		/// existing row with the same auction ID key.
		/// </summary>
		private void AddSaleItem(AuctionInst inst, bool update)
		{
			AuctionSaleItemData data = SimplePool<AuctionSaleItemData>.FromPool();
			UpdateAuctionItemData(inst, data);
			if(update)
			{
				_consignmentPage.UpdateSaleItem(data);
			}
			else
			{
				_consignmentPage.AddSaleItem(data);
			}
		}
	}
}
