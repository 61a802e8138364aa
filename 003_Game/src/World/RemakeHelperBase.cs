using System.Collections.Generic;
using Data;

namespace World
{
    /// <summary>
    /// Checks that may be asked of a craft; each names the bit it reports in NotCraftCantReason.
    /// </summary>
    public enum EnableCraftBit : uint
    {
        Money = 1u << 0,
        Material = 1u << 1,
        StarLevel = 1u << 2,
        WingLevel = 1u << 3,
        RoleLevel = 1u << 4,
    }

    /// <summary>
    /// Reasons a craft is blocked, combined into one mask; 0 means it can be crafted.
    /// </summary>
    public enum NotCraftCantReason : uint
    {
        NotEnoughMoney = 1u << 0,
        NotEnoughMaterial = 1u << 1,
        NotReachSatrLv = 1u << 2,
        NotReachWingLv = 1u << 3,
        NotReachRoleLv = 1u << 4,
        TemplateNotExist = 1u << 5,
    }

    /// <summary>
    /// Shared checks of the remake helpers; each returns 0 or its NotCraftCantReason bit.
    /// </summary>
    public class RemakeHelperBase
    {
        /// <summary>
        /// 银子不足
        /// </summary>
        protected static uint CantProductByMoney(int craftID, IProductTemplateListener productTemplate)
        {
            if (productTemplate.GetReqMoney() > (long)AoI.MainPlayer.Instance().GetTotalMoney())
                return (uint)NotCraftCantReason.NotEnoughMoney;
            return 0;
        }

        /// <summary>
        /// 材料不足
        /// </summary>
        protected static uint CantProductByMaterial(int craftID, IProductTemplateListener productTemplate)
        {
            List<CraftProductConsume> consume = productTemplate.GetConsume();
            for (int i = 0; i < consume.Count; ++i)
            {
                if (Item.BagManager.Instance().GetItemCountByTemplateID(consume[i].ReqItemID) < consume[i].ReqItemCount)
                    return (uint)NotCraftCantReason.NotEnoughMaterial;
            }
            return 0;
        }

        /// <summary>
        /// 文武等级不足
        /// </summary>
        protected static uint CantProductByRoleLevel(int craftID, IProductTemplateListener productTemplate)
        {
            if (productTemplate.GetReqLevel() > AoI.MainPlayer.Instance().GetLevel())
                return (uint)NotCraftCantReason.NotReachRoleLv;
            return 0;
        }
    }
}
