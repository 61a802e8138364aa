// Stands in for the game server's gifts and recharges: which reward gifts each role has taken
// (by gift type and condition) and what it has recharged, answered when the client asks on
// entering. No run pays: the recharge record stays empty.
using System.Collections.Generic;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The conditions of each gift type whose gift the role has taken.</summary>
        public readonly Dictionary<ushort, List<uint>> giftsTaken = new Dictionary<ushort, List<uint>>();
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

        private void OnRequestRolePayRechargeData(RequestRolePayRechargeData msg)
        {
            Send(new ReplyRolePayRechargeData { role_pay_recharge_data = (role ?? _entering).recharged });
        }
    }
}
