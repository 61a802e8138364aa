// Stands in for the game server's gifts and recharges: which reward gifts each role has taken
// (by gift type and condition) and what it has recharged, answered when the client asks on
// entering. No run pays: the recharge record stays empty.
using System;
using System.Collections.Generic;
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
    }
}
