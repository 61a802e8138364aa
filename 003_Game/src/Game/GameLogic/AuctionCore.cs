/*
 * Shared base for the auction dialog's tab logics. It holds the dialog and the tab's page,
 * forwards the per-frame Update to the overridable UpdateCore, and turns an auction instance into
 * display data for a sale row. Subclasses set the page through SetAuctionBasePage, and
 * OnDialogDispose clears both references.
 */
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
	public class AuctionCore
	{
		protected AuctionDialog _auctionDialog;
		protected AuctionBasePage _auctionBasePage;

		public AuctionCore()
		{
		}

		public void SetAuction(AuctionDialog auction)
		{
			_auctionDialog = auction;
		}

		public virtual void OnDialogDispose()
		{
			_auctionDialog = null;
			_auctionBasePage = null;
		}

		public virtual void OnInit()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnLeave()
		{
		}

		/// <summary>
		/// Relies on the page set through SetAuctionBasePage.
		/// </summary>
		public virtual void OnNoAuctionItem()
		{
			_auctionBasePage.ShowNoItemBackground(true);
			_auctionBasePage.ShowSaleItem(false);
		}

		public void Update(float delta)
		{
			UpdateCore(delta);
		}

		protected void SetAuctionBasePage(AuctionBasePage page)
		{
			_auctionBasePage = page;
		}

		protected virtual void UpdateCore(float delta)
		{
		}

		protected virtual void UpdateAuctionItemData(AuctionInst inst, AuctionSaleItemData data)
		{
			// The ID key is filled in first, so it is set even when the switch below leaves the
			// rest of the row empty.
			data.auctionID = AuctionInstManager.GetAuctionIDKey(inst.profile.auction_id);
			switch(inst.profile.auction_id.auction_type)
			{
			// Only auction type 1 gets item, count and price fields; any other type is logged, and
			// the row keeps only its ID key.
			case 1:
			{
				ItemTemplate itemTemplate;
				// The instance's own template is preferred; the template table is searched by
				// template_id only when that template is missing.
				if(inst.itemInst != null && inst.itemInst.itemTemplate != null)
				{
					itemTemplate = inst.itemInst.itemTemplate;
				}
				else
				{
					itemTemplate = ItemTemplateData.Instance().GetItemTemplate(inst.profile.template_id, true);
				}
				if(itemTemplate == null)
				{
					return;
				}
				data.itemTemplateID = itemTemplate.ItemTypeID;
				data.itemCount = string.Format(GlobalStringData.AUCTION_COUNT, inst.profile.stack);
				int price = (int)inst.profile.fixed_price;
				// Unit price rounds up: a fixed_price of 100 over a stack of 3 gives 33.33, shown
				// as 34, while the total stays 100.
				int unitPrice = Mathf.CeilToInt((float)price / (float)inst.profile.stack);
				string priceString = string.Format("{0}" ,price);
				data.totalPrice = priceString;
				data.unitPrice = string.Format("{0}" ,unitPrice);
			}
			break;

			default:
				Module.Log.Error("AuctionConsignmentLogic.UpdateAuctionItemData unknown type:" + inst.profile.auction_id.auction_type);
				break;
			}
		}
	}
}
