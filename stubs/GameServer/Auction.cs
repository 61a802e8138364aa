// Stands in for the game server's auction house: the listings (seeded from world.txt, then what
// roles list), searched by the client's catalogs (Auction_Catalog: item class and subclass), bought
// at their fixed price in diamonds, listed from the bag for a fee, and cancelled back to the bag.
using System.Collections.Generic;
using TELNERIO.Common.AuctionDef;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Proto.C2OS_Auction;
using TELNERIO.Proto.OS2C_Auction;

namespace GameServer
{
    public sealed partial class Session
    {
        private const ushort AUCTION_ITEM = 1;

        private sealed class Listing
        {
            public ulong seller;
            public AuctionProfile profile;
            public ItemInstData item;
        }

        private static List<Listing> _listings;

        /// <summary>The auction house, seeded on first use from world.txt ("auction TEMPLATE COUNT PRICE").</summary>
        private List<Listing> Listings()
        {
            if (_listings == null) {
                _listings = new List<Listing>();
                foreach (string[] v in State.world.All("auction")) {
                    var item = new ItemInstData { inst_id = RoleState.NewItemId(), template_id = ushort.Parse(v[0]), stack_count = ushort.Parse(v[1]) };
                    AddListing(0, item, int.Parse(v[2]));
                }
            }
            return _listings;
        }

        /// <summary>A listing is known by its item's instance id (the client keys details so).</summary>
        private Listing AddListing(ulong seller, ItemInstData item, int price)
        {
            var listing = new Listing {
                seller = seller, item = item,
                profile = new AuctionProfile {
                    pay_type = 1, auction_id = new AuctionID { auction_type = AUCTION_ITEM, inst_id = item.inst_id },
                    template_id = item.template_id, stack = item.stack_count, fixed_price = price, bidder_price = price,
                    remain_auction_time = 24 * 3600,
                },
            };
            _listings.Add(listing);
            return listing;
        }

        private Listing FindListing(AuctionID id)
        {
            return Listings().Find(l => l.profile.auction_id.inst_id == id.inst_id && l.profile.auction_id.auction_type == id.auction_type);
        }

        private static AuctionItemData AuctionData(Listing l)
        {
            return new AuctionItemData { profile = l.profile, item_detail = new AuctionItemDetail { item_inst = l.item, begin_time = (uint)ServerState.Now() } };
        }

        /// <summary>The listings whose item's class and subclass the catalog row files under the asked catalog and sub-catalog.</summary>
        private void OnRequestQueryAuctionProfile(RequestQueryAuctionProfile msg)
        {
            var datum = new List<AuctionProfile>();
            foreach (Listing l in Listings()) {
                ushort template = l.item.template_id;
                int cls = Tables.Int("Item_Template", template, "ItemClass"), sub = Tables.Int("Item_Template", template, "ItemSubclass");
                foreach (Dictionary<string, string> row in Tables.Rows("Auction_Catalog")) {
                    if (Tables.Int(row, "AuctionClass") == cls && Tables.Int(row, "AuctionSubClass") == sub
                        && Tables.Int(row, "Catalog") == msg.rule.catalog && (msg.rule.sub_catalog == 0 || Tables.Int(row, "SubCatalog") == msg.rule.sub_catalog)) {
                        datum.Add(l.profile);
                        break;
                    }
                }
            }
            Send(new ReplyQueryAuctionProfile { rule = msg.rule, datum = datum, is_finished = true });
        }

        private void OnRequestQueryAuctionDetail(RequestQueryAuctionDetail msg)
        {
            var details = new List<AuctionItemDetail>();
            foreach (AuctionID id in msg.auction_id_list) {
                Listing l = FindListing(id);
                if (l != null) details.Add(AuctionData(l).item_detail);
            }
            Send(new ReplyQueryAuctionDetail { auction_item_detail_list = details });
        }

        private void OnRequestQueryMyAuction(RequestQueryMyAuction msg)
        {
            var mine = new List<AuctionItemData>();
            foreach (Listing l in Listings()) {
                if (l.seller == role.id) mine.Add(AuctionData(l));
            }
            Send(new ReplyQueryMyAuction { auction_item_list = mine, is_finished = true });
        }

        /// <summary>Buying out: the price in diamonds goes to the seller, the item into the buyer's bag.</summary>
        private void OnRequestGivePrice(RequestGivePrice msg)
        {
            Listing l = FindListing(msg.auction_id);
            int result = l == null ? AuctionResultCode.FAIL_NOT_FOUND_AUCTION
                : l.seller == role.id ? AuctionResultCode.FAIL_BID_SELF_AUCTION
                : msg.price < l.profile.fixed_price ? AuctionResultCode.FAIL_INVALID_BID_PRICE
                : role.FreeSlot(RoleState.BAG) == 0xFFFF ? AuctionResultCode.FAIL_SERVER_INNER
                : !role.AddMoney(0, -l.profile.fixed_price) ? AuctionResultCode.FAIL_NO_ENOUGH_SMONEY
                : AuctionResultCode.SUCCESS;
            Send(new ReplyGivePrice { result_code = (ushort)result, auction_id = msg.auction_id, cur_bidder_price = msg.price });
            if (result != AuctionResultCode.SUCCESS) {
                return;
            }
            _listings.Remove(l);
            role.AddItem(l.item.template_id, l.item.stack_count);
            Send(new NotifyAuctionItemChange { auction_event = AuctionEvent.DEAL_BUY, auction_item_data = AuctionData(l) });
            foreach (RoleState seller in State.Roles()) {
                if (seller.id == l.seller) {
                    seller.AddMoney(0, l.profile.fixed_price);
                    if (seller.session != null) seller.session.Send(new NotifyAuctionItemChange { auction_event = AuctionEvent.DEAL_SELL, auction_item_data = AuctionData(l) });
                }
            }
        }

        /// <summary>Listing a bag item at a fixed price in diamonds, for the fee of Public_GlobalParameter 92.</summary>
        private void OnRequestGiveItemAuction(RequestGiveItemAuction msg)
        {
            ItemInstData inst;
            role.items.TryGetValue(msg.bag_item_slot_id, out inst);
            int mine = Listings().FindAll(l => l.seller == role.id).Count;
            int fee = Tables.Int("Public_GlobalParameter", 92, "Parameter");
            int result = inst == null || inst.global_index / 1000 != RoleState.BAG ? AuctionResultCode.FAIL_INVALID_ITEM
                : (inst.status_flag & 0x8000) != 0 ? AuctionResultCode.FAIL_BIND_ITEM
                : mine >= Tables.Int("Public_GlobalParameter", 88, "Parameter") ? AuctionResultCode.FAIL_AUCTION_MAX
                : msg.fixed_price < Tables.Int("Public_GlobalParameter", 251, "Parameter") || msg.fixed_price <= 0 ? AuctionResultCode.FAIL_INVALID_AUCTION_SMONEY_PRICE
                : !role.PayDiamonds(fee) ? AuctionResultCode.FAIL_NO_ENOUGH_SMONEY
                : AuctionResultCode.SUCCESS;
            Send(new ReplyGiveItemAuction { result_code = (ushort)result, bag_item_slot_id = msg.bag_item_slot_id });
            if (result != AuctionResultCode.SUCCESS) {
                return;
            }
            var item = new ItemInstData { inst_id = inst.inst_id, template_id = inst.template_id, stack_count = inst.stack_count, status_flag = inst.status_flag, strengthen_level = inst.strengthen_level };
            role.TakeItem(inst.global_index, inst.stack_count);
            Listing listing = AddListing(role.id, item, msg.fixed_price);
            Send(new NotifyAuctionItemChange { auction_event = AuctionEvent.NEW_AUCTION, auction_item_data = AuctionData(listing) });
        }

        /// <summary>Taking one's own listing off sale: the item back into the bag.</summary>
        private void OnRequestCancelAuction(RequestCancelAuction msg)
        {
            Listing l = FindListing(msg.auction_id);
            if (l == null || l.seller != role.id || role.FreeSlot(RoleState.BAG) == 0xFFFF) {
                Log("cancel refused: " + (l == null ? "no such listing" : l.seller != role.id ? "not the seller's" : "bag full"));
                return;
            }
            _listings.Remove(l);
            role.AddItem(l.item.template_id, l.item.stack_count);
            Send(new NotifyAuctionItemChange { auction_event = AuctionEvent.CANCEL_SELL, auction_item_data = AuctionData(l) });
        }
    }
}
