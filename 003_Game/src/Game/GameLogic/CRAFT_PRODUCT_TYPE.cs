using TELNERIO.Common.CraftProductDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Craft product kinds, as the protocol numbers them.
    /// </summary>
    public enum CRAFT_PRODUCT_TYPE
    {
        REMOVE_HOLE_INLAY = ProductType.PICK_GEM,
    }
}
