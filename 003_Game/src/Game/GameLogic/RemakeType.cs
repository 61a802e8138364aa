using CraftProductType = TELNERIO.Common.CraftProductDef.ProductType;

namespace Game.GameLogic
{
    /// <summary>
    /// Craft product types of the wing upgrades; the six stone types follow
    /// cost_star_stone_strengthen1 in slot order.
    /// </summary>
    public enum RemakeType
    {
        cost_wing_strengthen = CraftProductType.WING_STRENGTHEN,
        cost_wing_levelup = CraftProductType.WING_LEVEL_UP,
        cost_star_stone_strengthen1 = CraftProductType.STONE_STRENGTHEN_1,
        cost_wing_soul = CraftProductType.WING_ADD_SOUL,
        cost_wing_ghost = CraftProductType.WING_ADD_GHOST,
    }
}
