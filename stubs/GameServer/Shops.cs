// Stands in for the game server's shops: buying a row of an NPC's shop (the client's Shop_Template),
// its payments (gold, diamonds, bound diamonds or items) taken and the goods put into the bag.
using System.Collections.Generic;
using TELNERIO.Proto.C2SS_Shop;
using TELNERIO.Proto.SS2C_Shop;
using ShopConsume = TELNERIO.Common.ShopDef.ConsumeType;

namespace GameServer
{
    public sealed partial class Session
    {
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
    }
}
