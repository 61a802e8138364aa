// Stands in for the game server's shops: buying a row of an NPC's shop (the client's Shop_Template),
// its payments (gold, diamonds, bound diamonds or items) taken and the goods put into the bag; the
// black market (random shop 1, open while world activity 18 is): one row of each Shop_Random group
// drawn by its Rate for each role, bought while its stock lasts, so many buys a day
// (Role_LimitProperty 126); the push offers (world.txt push_rule lines) each role sees, their free
// ones taken for their diamonds so often a day; a paid one is never granted here (no run pays).
using System;
using System.Collections.Generic;
using TELNERIO.Common.PublicActionDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Common.ShopDef;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.C2SS_Shop;
using TELNERIO.Proto.SS2C_Shop;
using ShopConsume = TELNERIO.Common.ShopDef.ConsumeType;
using TELNERIO.Common.AccuratePushDef;
using TELNERIO.Proto.C2S_AccuratePush;
using TELNERIO.Proto.S2C_AccuratePush;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The random shops' goods drawn for the role (Shop_Random sequence id, stock left), by shop.</summary>
        public readonly Dictionary<ushort, List<RandomShopBinData>> randomShops = new Dictionary<ushort, List<RandomShopBinData>>();
        /// <summary>The counted limits used (a Role_LimitProperty type: the times used).</summary>
        public readonly Dictionary<ushort, int> limitsUsed = new Dictionary<ushort, int>();
        /// <summary>How often the role has bought each push offer (by rule id), today and in all.</summary>
        public readonly Dictionary<uint, RoleDataForAccuratePush> pushBuys = new Dictionary<uint, RoleDataForAccuratePush>();

        public int LimitUsed(ushort type)
        {
            int n;
            return limitsUsed.TryGetValue(type, out n) ? n : 0;
        }
    }

    public sealed partial class Session
    {
        private static readonly Random _draw = new Random();
        /// <summary>The world activity that opens random shop 1, the black market.</summary>
        private const ushort BLACK_MARKET_ACTIVITY = 18;

        private bool RandomShopOpen(ushort shop)
        {
            return State.WorldActivityOpen(shop == 1 ? BLACK_MARKET_ACTIVITY : (ushort)0);
        }

        /// <summary>The role's goods of the random shop, drawn on first asking: of each group's rows one, by Rate.</summary>
        private List<RandomShopBinData> RandomShop(ushort shop)
        {
            List<RandomShopBinData> goods;
            if (role.randomShops.TryGetValue(shop, out goods)) {
                return goods;
            }
            goods = new List<RandomShopBinData>();
            var groups = new SortedDictionary<int, List<Dictionary<string, string>>>();
            foreach (Dictionary<string, string> row in Tables.Rows("Shop_Random")) {
                if (Tables.Int(row, "ShopID") == shop) {
                    int group = Tables.Int(row, "GroupID");
                    if (!groups.ContainsKey(group)) groups[group] = new List<Dictionary<string, string>>();
                    groups[group].Add(row);
                }
            }
            foreach (List<Dictionary<string, string>> rows in groups.Values) {
                int total = 0;
                foreach (Dictionary<string, string> row in rows) total += Tables.Int(row, "Rate");
                int pick = _draw.Next(Math.Max(total, 1));
                foreach (Dictionary<string, string> row in rows) {
                    pick -= Tables.Int(row, "Rate");
                    if (pick < 0 || row == rows[rows.Count - 1]) {
                        goods.Add(new RandomShopBinData { template_id = (ushort)Tables.Int(row, "SequenceID"), left_count = Tables.Int(row, "ItemStockCount") });
                        break;
                    }
                }
            }
            role.randomShops[shop] = goods;
            return goods;
        }

        /// <summary>The goods while the shop is open; none while it is closed.</summary>
        private void OnRequestOpenRandomShop(RequestOpenRandomShop msg)
        {
            Send(new ReplyOpenRanodmShop { shop_id = msg.shop_id, data_vec = RandomShopOpen(msg.shop_id) ? RandomShop(msg.shop_id) : new List<RandomShopBinData>() });
        }

        /// <summary>
        /// A manual refresh of an open random shop while refreshes are left today (Role_LimitProperty
        /// 128): paid with the n-th refresh's price in public action 50's currency, its goods drawn
        /// anew. The goods as they are when it isn't paid.
        /// </summary>
        private void OnRequestRefreshRandomShop(RequestRefreshRandomShop msg)
        {
            ushort counter = LimitPropertyType.RANDOM_SHOP_REFRESHED_COUNT;
            Dictionary<string, string> consume = ActionRow("Public_ActionConsume", PublicActionType.RAND_SHOP_MANUAL_REFRESH);
            int n = role.LimitUsed(counter) + 1;
            int price = consume == null ? 0 : Tables.Formula(Tables.Int(consume, "FormulaID"), n), type = consume == null ? 0 : Tables.Int(consume, "ConsumeType");
            bool paid = consume != null && RandomShopOpen(msg.shop_id) && n <= Tables.Int("Role_LimitProperty", counter, "UpperLimitValue")
                && PayIn(type, price);
            if (paid) {
                role.limitsUsed[counter] = n;
                role.randomShops.Remove(msg.shop_id);
                SendLimit(counter, n);
            }
            Send(new ReplyOpenRanodmShop { shop_id = msg.shop_id, data_vec = RandomShopOpen(msg.shop_id) ? RandomShop(msg.shop_id) : new List<RandomShopBinData>() });
        }

        /// <summary>One of the goods at that slot, while the shop is open, it has stock and the role buys left today.</summary>
        private void OnRequestRandomShopBuy(RequestRandomShopBuy msg)
        {
            List<RandomShopBinData> goods = RandomShop(msg.shop_id);
            RandomShopBinData bin = msg.slot < goods.Count ? goods[msg.slot] : null;
            Dictionary<string, string> row = bin == null ? null : Tables.Row("Shop_Random", bin.template_id);
            int result = row == null || !RandomShopOpen(msg.shop_id) || role.LimitUsed(LimitPropertyType.RANDOM_SHOP_BUY_COUNT) >= Tables.Int("Role_LimitProperty", LimitPropertyType.RANDOM_SHOP_BUY_COUNT, "UpperLimitValue") ? ResultType.NOTHING
                : bin.left_count <= 0 ? ResultType.STOCK_LIMIT
                : PayShopRow(row);
            if (result == ResultType.SUCCESS) {
                bin.left_count--;
                role.limitsUsed[LimitPropertyType.RANDOM_SHOP_BUY_COUNT] = role.LimitUsed(LimitPropertyType.RANDOM_SHOP_BUY_COUNT) + 1;
            }
            Send(new ReplyBuyRandomShopResult { result_type = (ushort)result, shop_id = msg.shop_id, slot = msg.slot, count = (ushort)(bin == null ? 0 : bin.left_count) });
            if (result == ResultType.SUCCESS) {
                role.AddItem((ushort)Tables.Int(row, "ItemTemplateID"), (ushort)Tables.Int(row, "ItemStackCount"));
                SendLimit(LimitPropertyType.RANDOM_SHOP_BUY_COUNT, role.LimitUsed(LimitPropertyType.RANDOM_SHOP_BUY_COUNT));
            }
        }

        /// <summary>
        /// The result of paying a shop row's two payments (ConsumeType1/2, ConsumeID1/2,
        /// ConsumeValue1/2): nothing is taken unless the role has them all.
        /// </summary>
        private int PayShopRow(Dictionary<string, string> row)
        {
            for (int i = 1; i <= 2; i++) {
                int type = Tables.Int(row, "ConsumeType" + i), value = Tables.Int(row, "ConsumeValue" + i);
                int result = type == ShopConsume.INVALID ? ResultType.SUCCESS
                    : type == ShopConsume.MONEY ? (role.money >= value ? ResultType.SUCCESS : ResultType.MONEY_LIMIT)
                    : type == ShopConsume.SMONEY ? (role.smoney + role.bindSmoney >= value ? ResultType.SUCCESS : ResultType.SMONEY_LIMIT)
                    : type == ShopConsume.BIND_SMONEY ? (role.bindSmoney >= value ? ResultType.SUCCESS : ResultType.SMONEY_LIMIT)
                    : type == ShopConsume.ITEM ? (role.CountItem((ushort)Tables.Int(row, "ConsumeID" + i)) >= value ? ResultType.SUCCESS : ResultType.ITEM_LIMIT)
                    : ResultType.NOTHING;
                if (result != ResultType.SUCCESS) {
                    return result;
                }
            }
            if (role.FreeSlot(RoleState.BAG) == 0xFFFF) {
                return ResultType.BAG_LIMIT;
            }
            for (int i = 1; i <= 2; i++) {
                int type = Tables.Int(row, "ConsumeType" + i), value = Tables.Int(row, "ConsumeValue" + i);
                if (type == ShopConsume.MONEY) role.AddMoney(-value);
                else if (type == ShopConsume.SMONEY) role.PayDiamonds(value);
                else if (type == ShopConsume.BIND_SMONEY) role.AddMoney(0, 0, -value);
                else if (type == ShopConsume.ITEM) role.TakeItems((ushort)Tables.Int(row, "ConsumeID" + i), value);
            }
            return ResultType.SUCCESS;
        }

        /// <summary>The shop's row at that slot, for its item, gives its stack for its payments.</summary>
        private void OnRequestShopBuy(RequestShopBuy msg)
        {
            Dictionary<string, string> row = Tables.Rows("Shop_Template").Find(r => Tables.Int(r, "ShopID") == msg.shop_id && Tables.Int(r, "Slot") == msg.slot);
            int result = row == null || Tables.Int(row, "ItemTemplateID") != msg.item_template_id ? ResultType.NOTHING : PayShopRow(row);
            Send(new ReplyShopBuyResult { result_type = (ushort)result });
            if (result == ResultType.SUCCESS) {
                role.AddItem((ushort)msg.item_template_id, (ushort)Tables.Int(row, "ItemStackCount"));
            }
        }

        /// <summary>
        /// Pays a price in that kind of money (PublicActionConsumeType) from what the client checks
        /// it against (CommercialLogic.getOwnValue): diamonds from the unbound ones, bound diamonds
        /// from both, the bound ones first; false, nothing paid, when short or another kind.
        /// </summary>
        private bool PayIn(int type, int price)
        {
            return type == PublicActionConsumeType.SMONEY ? role.AddMoney(0, -price)
                : type == PublicActionConsumeType.MONEY ? role.AddMoney(-price)
                : type == PublicActionConsumeType.BIND_SMONEY && role.PayDiamonds(price);
        }

        /// <summary>
        /// The row of an action table for the action at the highest Level not above the role's; of a
        /// cost table, in the first currency that has one (diamonds, gold, bound diamonds), as the client picks it.
        /// </summary>
        private Dictionary<string, string> ActionRow(string table, int action)
        {
            Dictionary<string, string> best = null;
            foreach (Dictionary<string, string> row in Tables.Rows(table)) {
                if (Tables.Int(row, "ActionType") == action && Tables.Int(row, "Level") <= role.ws.level && (best == null || Tables.Int(row, "ConsumeType") < Tables.Int(best, "ConsumeType")
                    || (Tables.Int(row, "ConsumeType") == Tables.Int(best, "ConsumeType") && Tables.Int(row, "Level") > Tables.Int(best, "Level")))) {
                    best = row;
                }
            }
            return best;
        }

        /// <summary>
        /// An exchange (public action 36 + i, its uses counted in limit 118 + i, its free uses in
        /// 170 + i): free while free uses are left, else paid with the n-th use's price in the
        /// action's currency while uses are left (5 none left, 1 too few diamonds, 2 too little
        /// gold); it gives the action's gold. False for another public action (Guild.cs answers those).
        /// </summary>
        private bool Exchange(ushort action)
        {
            int i = action - PublicActionType.EXCHANGE_1;
            Dictionary<string, string> consume = ActionRow("Public_ActionConsume", action), gain = ActionRow("Public_ActionGain", action);
            if (i < 0 || i > 2) {
                return false;
            }
            if (consume == null || gain == null) {
                Send(new ReplyPublicAction { public_action_type = action, public_action_result_code = 8 });
                return true;
            }
            ushort used = (ushort)(LimitPropertyType.EXCHANGE_1_COUNT + i), free = (ushort)(LimitPropertyType.EXCHANGE_FREE_COUNT_1 + i);
            bool isFree = role.LimitUsed(free) < Tables.Int("Role_LimitProperty", free, "UpperLimitValue");
            int n = role.LimitUsed(used) + 1;
            int price = isFree ? 0 : Tables.Formula(Tables.Int(consume, "FormulaID"), n);
            int type = Tables.Int(consume, "ConsumeType");
            int result = !isFree && n > Tables.Int("Role_LimitProperty", used, "UpperLimitValue") ? 5
                : type != PublicActionConsumeType.SMONEY && type != PublicActionConsumeType.MONEY && type != PublicActionConsumeType.BIND_SMONEY ? 8
                : PayIn(type, price) ? 0 : type == PublicActionConsumeType.MONEY ? 2 : 1;
            if (result == 0) {
                ushort counter = isFree ? free : used;
                role.limitsUsed[counter] = role.LimitUsed(counter) + 1;
                role.AddMoney(Tables.Int(gain, "GainMoney"));
                SendLimit(counter, role.limitsUsed[counter]);
            }
            Send(new ReplyPublicAction { public_action_type = action, public_action_result_code = (ushort)result });
            return true;
        }

        /// <summary>When the stand-in started: the push offers and the web activities last their hours from then.</summary>
        private static readonly int _pushStart = ServerState.Now();

        /// <summary>The push offers: world.txt push_rule lines (rule, gift type, look, diamonds, price, original price, a day, hours, text).</summary>
        private List<AccuratePushRuleForClient> PushRules()
        {
            return State.world.All("push_rule").ConvertAll(v => new AccuratePushRuleForClient {
                rule_id = uint.Parse(v[0]), client_gift_type = uint.Parse(v[1]), client_display_id = uint.Parse(v[2]), smoney = uint.Parse(v[3]),
                real_rmb = uint.Parse(v[4]), original_rmb = uint.Parse(v[5]), limit_by_count_daily = uint.Parse(v[6]),
                start_effect_time = (uint)_pushStart, stop_effect_time = (uint)(_pushStart + int.Parse(v[7]) * 3600), client_display_content = string.Join(" ", v, 8, v.Length - 8),
            });
        }

        private RoleDataForAccuratePush PushBuys(uint rule)
        {
            RoleDataForAccuratePush buys;
            if (!role.pushBuys.TryGetValue(rule, out buys)) {
                role.pushBuys[rule] = buys = new RoleDataForAccuratePush { rule_id = rule };
            }
            return buys;
        }

        /// <summary>The role's offers and how often it bought each.</summary>
        private void EnterAccuratePush()
        {
            Send(new NotifyRoleAccuratePushData { datas = PushRules().ConvertAll(r => new RoleDataForAccuratePushForClient {
                rule_id = r.rule_id, client_gift_type = r.client_gift_type,
                buyed_count_daily = PushBuys(r.rule_id).buyed_count_daily, buyed_count_in_effect_time = PushBuys(r.rule_id).buyed_count_in_effect_time,
            }) });
        }

        private void OnRequestRefreshRoleAccuratePushData(RequestRefreshRoleAccuratePushData msg)
        {
            EnterAccuratePush();
        }

        private void OnRequestAccuratePushRule(RequestAccuratePushRule msg)
        {
            Send(new ReplyAccuratePushRule { rules = PushRules().FindAll(r => msg.rule_ids.Contains(r.rule_id)) });
        }

        /// <summary>A free offer (no price) gives its diamonds while today's buys are below its limit (0: none); else result 0.</summary>
        private void OnRequestAccuratePushFreeBuy(RequestAccuratePushFreeBuy msg)
        {
            AccuratePushRuleForClient rule = PushRules().Find(r => r.rule_id == msg.rule_id);
            RoleDataForAccuratePush buys = PushBuys(msg.rule_id);
            bool ok = rule != null && rule.real_rmb == 0 && (rule.limit_by_count_daily == 0 || buys.buyed_count_daily < rule.limit_by_count_daily);
            if (ok) {
                buys.buyed_count_daily++;
                buys.buyed_count_in_effect_time++;
                role.AddMoney(0, (int)rule.smoney);
            }
            Send(new NotifyAccuratePushBuyResult { result = (ushort)(ok ? 1 : 0), data = buys });
        }
    }
}
