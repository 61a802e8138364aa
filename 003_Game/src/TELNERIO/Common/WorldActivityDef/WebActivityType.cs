/*
 * WebActivityType codes for world activities that raise a multiplier: 1 for experience, 2 for
 * public spell experience and 3 for loot roll rate, with 0 reserved.
 */
using TELNERIO.Common; 
using TELNERIO.Common.Define; 

namespace TELNERIO.Common.WorldActivityDef
{
    using PKit;

    public class WebActivityType
    {
        public const int NONE					= 0; // 保留
        public const int EXP_MULTI				= 1; // 人物经验倍数(治愈提升)
        public const int PUBLIC_SPELL_EXP_MULTI = 2; // 修炼经验倍数(绝世潜能)
        public const int LOOT_ROLL_MULTI = 3;        //怪爆宝率倍数(潜力激发)
    }
} // namespace TY.Common.WorldActivityDef
