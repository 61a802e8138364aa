// Stands in for the game's social server: the role's money as mails and red packets change it.
using System.Collections.Generic;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.PropertyDispatch;

namespace GameServer
{
    public sealed partial class Session
    {
        private void FillSocial(RoleState state, RoleData data)
        {
            data.money = state.money;
            data.bind_smoney = state.bindSMoney;
        }

        /// <summary>Adds to the role's money and bound gold (negative takes) and tells its client.</summary>
        private void GiveMoney(int money, int bindSMoney)
        {
            role.money += money;
            role.bindSMoney += bindSMoney;
            var data = new List<DispatchBaseData>();
            if (money != 0) {
                data.Add(new DispatchBaseData { pro_type = DispatchPropertyType.DPT_MONEY, pro_value = role.money });
            }
            if (bindSMoney != 0) {
                data.Add(new DispatchBaseData { pro_type = DispatchPropertyType.DPT_BIND_SMONEY, pro_value = role.bindSMoney });
            }
            Send(new NotifyClientUpdataProperty { obj_pro_data = data });
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>The role's money and bound gold (world.txt money, bind_smoney).</summary>
        public int money, bindSMoney;

        private void SeedSocial(WorldConfig world)
        {
            foreach (string[] v in world.All("money")) {
                money = int.Parse(v[0]);
            }
            foreach (string[] v in world.All("bind_smoney")) {
                bindSMoney = int.Parse(v[0]);
            }
        }
    }
}
