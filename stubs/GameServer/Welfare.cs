// Stands in for the game server's gifts and recharges: which reward gifts each role has taken
// (by gift type and condition) and what it has recharged, answered when the client asks on
// entering; a gift pack (the client's Item_Gift) given; the VIP gifts, from the VIP level the
// recharges reach (VIP_Level). No run pays: the recharge record stays empty.
using System;
using System.Collections.Generic;
using TELNERIO.Common.ItemGiftDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The conditions of each gift type whose gift the role has taken.</summary>
        public readonly Dictionary<ushort, List<uint>> giftsTaken = new Dictionary<ushort, List<uint>>();
        /// <summary>The days of this month signed (bit day-1), the last sign-in (unix seconds).</summary>
        public int monthSign;
        public uint lastSign;
        /// <summary>The goods bought, one bit a goods id; only a payment sets one.</summary>
        public ulong recharged;
        /// <summary>The VIP levels whose gift the role has taken, one bit a level.</summary>
        public uint vipGifts;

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
        /// bound diamonds and gold. False (nothing given) when there is no such pack or the bag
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
            if (role.lastSign == 0 || last.Month != now.Month || last.Year != now.Year) {
                role.monthSign = 0;
            }
            role.monthSign |= 1 << (now.Day - 1);
            role.lastSign = (uint)ServerState.Now();
            Send(new ReplySignIn { result_code = 1, month_sign = role.monthSign, last_sign_time = role.lastSign });
            foreach (Dictionary<string, string> row in Tables.Rows("Sign_Gift")) {
                if (Tables.Int(row, "Month") == now.Month && Tables.Int(row, "Day") == now.Day && Tables.Int(row, "RewardType") == TELNERIO.Common.SignInDef.RewardType.ITEM) {
                    role.AddItem((ushort)Tables.Int(row, "RewardID"), (ushort)Tables.Int(row, "RewardValue"));
                }
            }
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
    }
}
