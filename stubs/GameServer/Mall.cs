// Stands in for the game server's mall: its classes and pages from world.txt (mall_class,
// mall_item), one catalog and page version for the run, and buying a page's item with the currency
// the item names (diamonds, gold, bound diamonds), the item going into the bag; the auto-buy of items
// a remake lacks, priced by their diamond lines.
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.MallDef;
using TELNERIO.Common.PublicConsumeDef;
using TELNERIO.Proto.C2OS_Common;
using TELNERIO.Proto.OS2C_Common;

namespace GameServer
{
    public sealed partial class Session
    {
        private const string MALL_VERSION = "1";

        private List<MallItemData> MallPage(ushort first, ushort second)
        {
            var items = new List<MallItemData>();
            foreach (string[] v in State.world.All("mall_item")) {
                if (ushort.Parse(v[0], CultureInfo.InvariantCulture) == first && ushort.Parse(v[1], CultureInfo.InvariantCulture) == second) {
                    items.Add(new MallItemData {
                        item_template_id = uint.Parse(v[2], CultureInfo.InvariantCulture), stack_count = ushort.Parse(v[3], CultureInfo.InvariantCulture),
                        ori_price = int.Parse(v[4], CultureInfo.InvariantCulture), discount_percent = short.Parse(v[5], CultureInfo.InvariantCulture),
                        consume_type = ushort.Parse(v[6], CultureInfo.InvariantCulture),
                    });
                }
            }
            return items;
        }

        /// <summary>The class tree, or "already the latest" when the client holds this version.</summary>
        private void OnRequestMallCatalog(RequestMallCatalog msg)
        {
            if (msg.catalog_ver_str == MALL_VERSION) {
                Send(new ReplyMallCatalog { result_code = MallOptResultCode.FAIL_THE_LATEST_DATA });
                return;
            }
            var classes = new List<MallClassData>();
            foreach (string[] v in State.world.All("mall_class")) {
                classes.Add(new MallClassData { class_id = ushort.Parse(v[0], CultureInfo.InvariantCulture), parent_class_id = ushort.Parse(v[1], CultureInfo.InvariantCulture), class_name = string.Join(" ", v, 2, v.Length - 2) });
            }
            Send(new ReplyMallCatalog { result_code = MallOptResultCode.SUCCESS, mall_catalog_data = new MallCatalogData { catalog_ver_str = MALL_VERSION, class_list = classes } });
        }

        private void OnRequestMallPageData(RequestMallPageData msg)
        {
            if (msg.catalog_ver_str != MALL_VERSION) {
                Send(new ReplyMallPageData { result_code = MallOptResultCode.FAIL_INVALID_CATALOG_VER });
                return;
            }
            Send(new ReplyMallPageData {
                result_code = MallOptResultCode.SUCCESS,
                mall_page_data = new MallPageData { first_class_id = msg.first_class_id, second_class_id = msg.second_class_id, page_ver_str = MALL_VERSION, item_list = MallPage(msg.first_class_id, msg.second_class_id) },
            });
        }

        /// <summary>No item of the mall has a buying limit here.</summary>
        private void OnRequestMallLimitBuy(RequestMallLimitBuy msg)
        {
            Send(new NotifyMallLimitBuy { datum = new List<MallBuyLimitItem>() });
        }

        private void OnRequestMallLimitBuyCount(RequestMallLimitBuyCount msg)
        {
            Send(new NotifyMallLimitBuyCount { datum = new List<MallLimitItemBuyCount>() });
        }

        /// <summary>count times the page item's stack for count times its discounted price.</summary>
        private void OnRequestBuyMallItem(RequestBuyMallItem msg)
        {
            List<MallItemData> page = MallPage(msg.first_class_id, msg.second_class_id);
            if (msg.catalog_ver_str != MALL_VERSION || msg.page_ver_str != MALL_VERSION || msg.item_idx >= page.Count || msg.count == 0) {
                Send(new ReplyBuyMallItem { result_code = MallOptResultCode.FAIL_INVALID_PAGE_VER });
                return;
            }
            MallItemData item = page[msg.item_idx];
            int price = item.ori_price * item.discount_percent / 100 * msg.count;
            int result = role.FreeSlot(RoleState.BAG) == 0xFFFF ? MallOptResultCode.FAIL_FULL_BAG
                : item.consume_type == ConsumeType.MONEY ? (role.AddMoney(-price) ? MallOptResultCode.SUCCESS : MallOptResultCode.FAIL_MONEY_NOT_ENOUGH)
                : item.consume_type == ConsumeType.BIND_SMONEY ? (role.PayDiamonds(price) ? MallOptResultCode.SUCCESS : MallOptResultCode.FAIL_SMONEY_NOT_ENOUGH)
                : item.consume_type == ConsumeType.SMONEY ? (role.AddMoney(0, -price) ? MallOptResultCode.SUCCESS : MallOptResultCode.FAIL_SMONEY_NOT_ENOUGH)
                : MallOptResultCode.FAIL_SERVER_INTER;
            Send(new ReplyBuyMallItem { result_code = (ushort)result });
            if (result == MallOptResultCode.SUCCESS) {
                role.AddItem((ushort)item.item_template_id, (ushort)(item.stack_count * msg.count));
            }
        }
        /// <summary>
        /// The diamonds count of that item cost bought in its stacks from the mall (its diamonds
        /// line), or -1 when the mall doesn't sell it for diamonds.
        /// </summary>
        private int MallPrice(ushort item, int count)
        {
            foreach (string[] v in State.world.All("mall_item")) {
                if (ushort.Parse(v[2], CultureInfo.InvariantCulture) == item && ushort.Parse(v[6], CultureInfo.InvariantCulture) == ConsumeType.SMONEY) {
                    int stack = int.Parse(v[3], CultureInfo.InvariantCulture);
                    return (count + stack - 1) / stack * (int.Parse(v[4], CultureInfo.InvariantCulture) * int.Parse(v[5], CultureInfo.InvariantCulture) / 100);
                }
            }
            return -1;
        }

        /// <summary>Each item's price as MallPrice gives it.</summary>
        private void OnRequestMallTotalPrice(RequestMallTotalPrice msg)
        {
            var reply = new ReplyMallTotalPrice { client_flag_1 = msg.client_flag_1, client_flag_2 = msg.client_flag_2, datum = new List<MallReplyPriceData>() };
            foreach (MallRequestPriceData d in msg.datum) {
                reply.datum.Add(new MallReplyPriceData { item_template_id = d.item_template_id, count = d.count, total_price = MallPrice(d.item_template_id, d.count) });
            }
            Send(reply);
        }

        /// <summary>The items at the prices quoted, while they still hold and the role's diamonds pay them all.</summary>
        private void OnRequestMallAutoBuy(RequestMallAutoBuy msg)
        {
            int total = 0;
            foreach (MallRequestPriceData d in msg.datum) {
                int price = MallPrice(d.item_template_id, d.count);
                total = price < 0 || price != d.price || total < 0 ? -1 : total + price;
            }
            bool paid = total >= 0 && role.AddMoney(0, -total);
            if (paid) {
                foreach (MallRequestPriceData d in msg.datum) {
                    role.AddItem(d.item_template_id, (ushort)d.count);
                }
            }
            Send(new ReplyMallAutoBuy { client_flag_1 = msg.client_flag_1, client_flag_2 = msg.client_flag_2, is_success = paid });
        }
    }
}
