/*
 * Read-only view of a crafting product template: consumed materials, money costs, success and
 * extra rates, and the level, item-level and star-level requirements.
 */
using System.Collections.Generic;
using Utils.CVS;

namespace Data
{
    public interface IProductTemplateListener
    {
        List<CraftProductConsume> GetConsume();
        int GetReqMoney();
        int GetReqSMoney();
        ushort GetSuccessRate();
        ushort GetExtraRate();
        ushort GetReqLevel();
        ushort GetReqItemLevel();
        ushort GetReqStarLevel();
    }
}
