// Stands in for the game server's gifts and recharges: which reward gifts each role has taken
// (by gift type and condition) and what it has recharged, answered when the client asks on
// entering; a gift pack (the client's Item_Gift) given; the VIP gifts, from the VIP level the
// recharges reach (VIP_Level); the level and online gifts (Gift_Template types 2 and 1) while the
// role's level and its seconds online today reach their condition; the 7-day gifts, one for each
// day of the first seven the role logged in on; the exchange codes of world.txt (gift_code lines),
// which the client sends to the gift-code URL (GiftCodes, on the HTTP port under /giftcode/), each
// giving its pack once a role; the web activities (world.txt web_activity lines), whose reward a
// role (its gift pack) takes once for each time its progress reaches the target (the equipment
// strengthen levels in all, as the client counts them). No run pays: the recharge record stays empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TELNERIO.Common.ItemGiftDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.SS2C_RedeemCode;
using TELNERIO.Common.OperatingActivitiesDef;
using TELNERIO.Proto.C2S_OperatingActivities;
using TELNERIO.Proto.S2C_OperatingActivities;
using RequestDynamicGiftDetail = TELNERIO.Proto.C2OS_Common.RequestDynamicGiftDetail;
using ReplyDynamicGiftDetail = TELNERIO.Proto.OS2C_Common.ReplyDynamicGiftDetail;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The conditions of each gift type whose gift the role has taken.</summary>
        public readonly Dictionary<ushort, List<uint>> giftsTaken = new Dictionary<ushort, List<uint>>();
        /// <summary>The days of this month signed (bit day-1), the last sign-in (unix seconds).</summary>
        public int monthSign;
        public uint lastSign;
        /// <summary>The missed days signed afterwards this month; the time the invest plan was bought (0: not bought).</summary>
        public ushort addSigns;
        /// <summary>The month (year * 12 + month) the signed days are of.</summary>
        public int signMonth;
        public uint investPlanBought;
        /// <summary>The goods bought, one bit a goods id; only a payment sets one.</summary>
        public ulong recharged;
        /// <summary>The VIP levels whose gift the role has taken, one bit a level.</summary>
        public uint vipGifts;
        /// <summary>When the role first came (unix seconds); the seconds it was online before this entering, and when it entered.</summary>
        public int created, onlineBefore, entered;
        /// <summary>The 7-day login bits: bit d the role logged in on its day d (1 to 7), bit 16 + d that day's gift taken.</summary>
        public uint sevenLogin;
        /// <summary>The exchange codes the role has used.</summary>
        public readonly HashSet<string> codesUsed = new HashSet<string>();
        /// <summary>How often the role has taken each web activity's reward (by sequence id).</summary>
        public readonly Dictionary<uint, uint> webRewards = new Dictionary<uint, uint>();

        private void SeedWelfare(WorldConfig world)
        {
            created = ServerState.Now();
        }

        /// <summary>The seconds the role has been online (the stand-in's day is its run).</summary>
        public int OnlineToday()
        {
            return onlineBefore + (session == null ? 0 : ServerState.Now() - entered);
        }

        /// <summary>The gift of that Gift_Template type and condition given once (giftsTaken); false when there is none, it was taken or the pack can't be given.</summary>
        public bool TakeGift(ushort type, uint condition)
        {
            Dictionary<string, string> gift = Tables.Rows("Gift_Template").Find(r => Tables.Int(r, "GetGiftType") == type && Tables.Int(r, "GetCondition") == condition);
            List<uint> taken;
            if (!giftsTaken.TryGetValue(type, out taken)) {
                giftsTaken[type] = taken = new List<uint>();
            }
            if (gift == null || taken.Contains(condition) || !GiveGift(Tables.Int(gift, "GiftID"))) {
                return false;
            }
            taken.Add(condition);
            return true;
        }

        /// <summary>The highest VIP_Level whose Recharge the VipValue of the goods bought (Pay_Template) reaches.</summary>
        public int VipLevel()
        {
            int total = 0, level = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("Pay_Template")) {
                int goods = Tables.Int(row, "GoodsID");
                if (goods < 64 && (recharged & (1ul << goods)) != 0) total += Tables.Int(row, "VipValue");
            }
            foreach (Dictionary<string, string> row in Tables.Rows("VIP_Level")) {
                if (Tables.Int(row, "Recharge") <= total) level = Math.Max(level, Tables.Int(row, "Level"));
            }
            return level;
        }

        /// <summary>
        /// Gives the gift pack (Item_Gift, the role's job or every job's row): its items, diamonds,
        /// bound diamonds, gold, exp and ladder points. False (nothing given) when there is no such pack or the bag
        /// has too few free cells for its items.
        /// </summary>
        public bool GiveGift(int gift)
        {
            Dictionary<string, string> pack = Tables.Rows("Item_Gift").Find(r => Tables.Int(r, "GiftID") == gift && Tables.Int(r, "Job") == ws.job)
                ?? Tables.Rows("Item_Gift").Find(r => Tables.Int(r, "GiftID") == gift && Tables.Int(r, "Job") == 0);
            if (pack == null) {
                return false;
            }
            int cells = 0, free = 0;
            for (int i = 1; i <= 8; i++) {
                if (Tables.Int(pack, "Type" + i) == GiftType.ITEM) cells++;
            }
            for (ushort slot = 0; slot < slots[BAG]; slot++) {
                if (!items.ContainsKey((ushort)(BAG * 1000 + slot))) free++;
            }
            if (free < cells) {
                return false;
            }
            for (int i = 1; i <= 8; i++) {
                int type = Tables.Int(pack, "Type" + i), id = Tables.Int(pack, "ID" + i), value = Tables.Int(pack, "Value" + i);
                if (type == GiftType.ITEM) AddItem((ushort)id, (ushort)value);
                else if (type == GiftType.MONEY) AddMoney(value);
                else if (type == GiftType.SMONEY) AddMoney(0, value);
                else if (type == GiftType.BIND_SMONEY) AddMoney(0, 0, value);
                else if (type == GiftType.EXP) AddExp(value);
                else if (type == GiftType.LADDER_CREDIT) AddLadderCredit(value);
            }
            return true;
        }
    }

    public sealed partial class Session
    {
        /// <summary>The role whose NotifyRoleData went last: the client asks for its gifts before it is in the world.</summary>
        private RoleState _entering;

        private void FillWelfare(RoleState state, TELNERIO.Common.RoleDef.RoleData data)
        {
            _entering = state;
        }

        private void OnRequestRewardGiftData(RequestRewardGiftData msg)
        {
            List<uint> taken;
            (role ?? _entering).giftsTaken.TryGetValue(msg.get_gift_type, out taken);
            Send(new NotifyRewardGiftData { get_gift_type = msg.get_gift_type, taken_condition_list = taken ?? new List<uint>() });
        }

        /// <summary>
        /// Signing in marks today in the month's mask and gives today's Sign_Gift item; a second
        /// sign-in the same day is refused (2).
        /// </summary>
        private void OnRequestSignIn(RequestSignIn msg)
        {
            DateTime now = DateTime.Now;
            DateTime last = DateTimeOffset.FromUnixTimeSeconds(role.lastSign).LocalDateTime;
            if (role.lastSign != 0 && last.Date == now.Date) {
                Send(new ReplySignIn { result_code = 2, month_sign = role.monthSign, last_sign_time = role.lastSign });
                return;
            }
            NewSignMonth(now);
            role.monthSign |= 1 << (now.Day - 1);
            role.lastSign = (uint)ServerState.Now();
            Send(new ReplySignIn { result_code = 1, month_sign = role.monthSign, last_sign_time = role.lastSign, add_sign_count = role.addSigns });
            GiveSignGift(now.Month, now.Day);
        }

        /// <summary>A new month's sign-ins start with none signed and none made up.</summary>
        private void NewSignMonth(DateTime now)
        {
            if (role.signMonth != now.Year * 12 + now.Month) {
                role.signMonth = now.Year * 12 + now.Month;
                role.monthSign = 0;
                role.addSigns = 0;
            }
        }

        private void GiveSignGift(int month, int day)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("Sign_Gift")) {
                if (Tables.Int(row, "Month") == month && Tables.Int(row, "Day") == day && Tables.Int(row, "RewardType") == TELNERIO.Common.SignInDef.RewardType.ITEM) {
                    role.AddItem((ushort)Tables.Int(row, "RewardID"), (ushort)Tables.Int(row, "RewardValue"));
                }
            }
        }

        /// <summary>
        /// Signing a missed day (the sign-in page's make-up) marks the first day of this month before
        /// today not signed and gives its Sign_Gift, paid by public action 43 at the make-ups so far
        /// + 1; refused (2) with no missed day or too little money.
        /// </summary>
        private void OnRequestAddSingInCount(RequestAddSingInCount msg)
        {
            DateTime now = DateTime.Now;
            NewSignMonth(now);
            int day = 1;
            while (day < now.Day && (role.monthSign & (1 << (day - 1))) != 0) {
                day++;
            }
            int type, price = ActionPrice(TELNERIO.Common.PublicActionDef.PublicActionType.ADD_SIGNIN, (int)role.addSigns + 1, out type);
            if (day >= now.Day || !PayIn(type, price)) {
                Send(new ReplySignIn { result_code = 2, month_sign = role.monthSign, last_sign_time = role.lastSign, add_sign_count = role.addSigns });
                return;
            }
            role.monthSign |= 1 << (day - 1);
            role.addSigns++;
            Send(new ReplySignIn { result_code = 1, month_sign = role.monthSign, last_sign_time = role.lastSign, add_sign_count = role.addSigns });
            GiveSignGift(now.Month, day);
        }

        /// <summary>
        /// The invest plan (the welfare page's buy) is bought once for Public_GlobalParameter 9651
        /// diamonds, paid from the unbound ones as the client checks them; the client hears the time
        /// bought, from which its days' gifts count. Bought already or too few diamonds: nothing changes.
        /// </summary>
        private void OnRequestBuyInvestPlan(TELNERIO.Proto.C2SS_Shop.RequestBuyInvestPlan msg)
        {
            if (role.investPlanBought != 0 || !role.AddMoney(0, -Tables.Int("Public_GlobalParameter", 9651, "Parameter"))) {
                Log("invest plan refused: bought already or too few diamonds");
                return;
            }
            role.investPlanBought = (uint)ServerState.Now();
            Send(new TELNERIO.Proto.S2C_Common.NotifyInvestPlanBuyTime { buy_time = role.investPlanBought });
        }

        private void OnRequestRolePayRechargeData(RequestRolePayRechargeData msg)
        {
            Send(new ReplyRolePayRechargeData { role_pay_recharge_data = (role ?? _entering).recharged });
        }

        /// <summary>
        /// A VIP level's gift (Gift_Template type 3 of that level, its Item_Gift pack) once, at that
        /// VIP level or above; below it, or taken already, refused (the taken mask unchanged).
        /// </summary>
        private void OnRequestGetVIPGift(RequestGetVIPGift msg)
        {
            Dictionary<string, string> gift = Tables.Rows("Gift_Template").Find(r => Tables.Int(r, "GetGiftType") == 3 && Tables.Int(r, "GetCondition") == msg.vip_level);
            bool ok = gift != null && msg.vip_level <= role.VipLevel() && msg.vip_level < 32 && (role.vipGifts & (1u << msg.vip_level)) == 0 && role.GiveGift(Tables.Int(gift, "GiftID"));
            if (ok) {
                role.vipGifts |= 1u << msg.vip_level;
            }
            Send(new ReplyGetVIPGift { vip_gift_type = msg.vip_gift_type, result_code = (ushort)(ok ? 1 : 0), vip_gift_get_value = role.vipGifts });
        }

        /// <summary>The role's day since it came marks its 7-day login bit; its seconds online are counted from now and told every 30 seconds.</summary>
        private void EnterWelfare()
        {
            int day = (ServerState.Now() - role.created) / 86400 + 1;
            if (day <= 7) {
                role.sevenLogin |= 1u << day;
            }
            Send(new NotifySevenLoinData { last_effect_time = (uint)role.created, seven_login_data = role.sevenLogin });
            role.entered = ServerState.Now();
            PushOnlineTime(role, role.entered);
        }

        private void PushOnlineTime(RoleState r, int entered)
        {
            if (r.session != this || r.entered != entered) {
                return;
            }
            Send(new NotifyRoleOLDailyTime { online_daily_time = (uint)r.OnlineToday() });
            Task.Delay(30000).ContinueWith(_ => { lock (State.sync) { PushOnlineTime(r, entered); } });
        }

        private void LeaveWelfare()
        {
            role.onlineBefore = role.OnlineToday();
            role.entered = 0;
        }

        /// <summary>
        /// A level gift (type 2) once the role's level, an online gift (type 1) once its seconds
        /// online reach the condition, an invest plan gift (16) once the plan bought reaches its day
        /// as the client counts them (the day bought is the first); other kinds are not held (unpaid,
        /// no liveness). Refused: result 1.
        /// </summary>
        private void OnRequestTakeRewardGift(RequestTakeRewardGift msg)
        {
            bool holds = msg.get_gift_type == GetGiftType.LEVEL ? role.ws.level >= msg.condition
                : msg.get_gift_type == GetGiftType.ONLINE ? role.OnlineToday() >= msg.condition
                : msg.get_gift_type == GetGiftType.INVEST_PLAN && role.investPlanBought != 0
                    && (Math.Max(10, ServerState.Now() - (int)role.investPlanBought) + 86399) / 86400 >= msg.condition;
            bool ok = holds && role.TakeGift(msg.get_gift_type, msg.condition);
            Send(new ReplyTakeRewardGift { result_code = (ushort)(ok ? 0 : 1), get_gift_type = msg.get_gift_type, condition = msg.condition });
        }

        /// <summary>A day's 7-day gift (Gift_Template type 9) once the role logged in on that day; the login bits told back either way.</summary>
        private void OnRequestSevenLoginReward(RequestSevenLoginReward msg)
        {
            if (msg.day >= 1 && msg.day <= 7 && (role.sevenLogin & (1u << msg.day)) != 0 && (role.sevenLogin & (1u << (16 + msg.day))) == 0 && role.TakeGift(9, msg.day)) {
                role.sevenLogin |= 1u << (16 + msg.day);
            }
            Send(new NotifySevenLoinData { last_effect_time = (uint)role.created, seven_login_data = role.sevenLogin });
        }

        /// <summary>
        /// An exchange code the client sent to the gift-code URL, for its role: a code world.txt
        /// names ("gift_code CODE gift") gives its pack once (ReplyUseRedeemCode 0), a second time
        /// is refused (2), a pack that can't be given (bag full) too (3). False for a code world.txt
        /// doesn't name.
        /// </summary>
        public bool UseGiftCode(string code)
        {
            string[] line = State.world.All("gift_code").Find(v => v[0] == code);
            if (line == null) {
                return false;
            }
            int result = role.codesUsed.Contains(code) ? 2 : !role.GiveGift(int.Parse(line[1], CultureInfo.InvariantCulture)) ? 3 : 0;
            if (result == 0) {
                role.codesUsed.Add(code);
            }
            Send(new ReplyUseRedeemCode { result_code = (ushort)result });
            return true;
        }

        /// <summary>
        /// The web activities: world.txt web_activity lines (sequence id, type, hours it lasts from
        /// the server's start, rewards in all (0: no limit), condition type, its two params, its
        /// reward: a gift pack (Item_Gift) as the dynamic gift, name).
        /// </summary>
        private List<OperatingActivityInst> WebActivities()
        {
            return State.world.All("web_activity").ConvertAll(v => new OperatingActivityInst {
                sequence_id = uint.Parse(v[0]), activity_type = ushort.Parse(v[1]), start_time = (uint)_pushStart, finish_time = (uint)(_pushStart + int.Parse(v[2]) * 3600),
                get_reward_count = int.Parse(v[3]), name = string.Join(" ", v, 8, v.Length - 8),
                con_params = new List<ConditionParam> { new ConditionParam { type = ushort.Parse(v[4]), param1 = int.Parse(v[5]), param2 = int.Parse(v[6]), dynamic_gift_id = uint.Parse(v[7]) } },
            });
        }

        /// <summary>A dynamic gift's contents: the gift pack's (Item_Gift) gifts for the role's job.</summary>
        private void OnRequestDynamicGiftDetail(RequestDynamicGiftDetail msg)
        {
            Dictionary<string, string> pack = Tables.Rows("Item_Gift").Find(r => Tables.Int(r, "GiftID") == msg.gift_id && Tables.Int(r, "Job") == role.ws.job)
                ?? Tables.Rows("Item_Gift").Find(r => Tables.Int(r, "GiftID") == msg.gift_id && Tables.Int(r, "Job") == 0);
            var gifts = new List<DynamicGiftDetailData>();
            for (int i = 1; pack != null && i <= 8; i++) {
                if (Tables.Int(pack, "Type" + i) != 0) gifts.Add(new DynamicGiftDetailData { gift_type = (ushort)Tables.Int(pack, "Type" + i), id = (uint)Tables.Int(pack, "ID" + i), val = (uint)Tables.Int(pack, "Value" + i) });
            }
            Send(new ReplyDynamicGiftDetail { data = new DynamicGiftData { dynamic_gift_id = msg.gift_id, gift_list = gifts } });
        }

        /// <summary>The role's progress in a condition: the strengthen levels of its worn equipment in all (ConditionType 12).</summary>
        private int WebProgress(ushort condition)
        {
            int n = 0;
            foreach (var inst in role.items.Values) {
                if (condition == ConditionType.EQUIP_STRENGTHEN_LEVEL && inst.global_index / 1000 == RoleState.EQUIP) n += inst.strengthen_level;
            }
            return n;
        }

        private PlayerActivityInst WebPlayerData(OperatingActivityInst a)
        {
            uint taken;
            role.webRewards.TryGetValue(a.sequence_id, out taken);
            return new PlayerActivityInst { sequence_id = a.sequence_id, values = new List<int> { WebProgress(a.con_params[0].type) }, rewarded_count = new List<uint> { taken } };
        }

        private void EnterWebActivities()
        {
            List<OperatingActivityInst> all = WebActivities();
            Send(new NotifyInit { activities = all, player_activities = all.ConvertAll(WebPlayerData) });
        }

        /// <summary>The reward while the rewards taken are fewer than the progress's whole targets and the limit in all.</summary>
        private void OnRequestActivityReward(RequestActivityReward msg)
        {
            OperatingActivityInst a = WebActivities().Find(x => x.sequence_id == msg.sequence_id);
            bool ok = false;
            if (a != null && msg.con_param_index == 0) {
                ConditionParam c = a.con_params[0];
                uint taken;
                role.webRewards.TryGetValue(a.sequence_id, out taken);
                ok = c.param2 > 0 && taken < WebProgress(c.type) / c.param2 && (a.get_reward_count == 0 || taken < a.get_reward_count)
                    && role.GiveGift((int)c.dynamic_gift_id);
                if (ok) role.webRewards[a.sequence_id] = taken + 1;
            }
            Send(new ReplyActivityReward { is_success = ok, activity = a == null ? new PlayerActivityInst { sequence_id = msg.sequence_id, values = new List<int>(), rewarded_count = new List<uint>() } : WebPlayerData(a) });
        }
    }

    /// <summary>
    /// Stands in for the gift-code service: GET http://127.0.0.1:<http>/giftcode/?code=..&role=<hex
    /// role id>&.. (the client's query, its sign left as it is) answers "invalid code" for a code
    /// world.txt doesn't name, else "ok", the result going to the role's session.
    /// </summary>
    public sealed class GiftCodes : HttpService
    {
        private readonly ServerState _state;

        public GiftCodes(int port, ServerState state) : base("http://127.0.0.1:" + port + "/giftcode/")
        {
            _state = state;
        }

        protected override void Answer(HttpListenerContext context)
        {
            string code = (context.Request.QueryString["code"] ?? "").Trim().ToUpperInvariant();
            ulong role;
            Session session = null;
            bool known = false;
            lock (_state.sync) {
                if (ulong.TryParse(context.Request.QueryString["role"], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out role)) {
                    _state.online.TryGetValue(role, out session);
                }
                known = session != null && session.UseGiftCode(code);
            }
            byte[] body = Encoding.UTF8.GetBytes(known ? "ok" : "invalid code");
            Reply(context, body, "-> gift code " + code + ": " + (known ? "ok" : "invalid code"), "gift code answer");
        }
    }
}
