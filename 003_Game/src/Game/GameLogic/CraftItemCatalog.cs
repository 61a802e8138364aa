using CraftProductType = TELNERIO.Common.CraftProductDef.ProductType;

namespace Game.GameLogic
{
    /// <summary>
    /// Craft product types whose templates mark the wing's max levels; the six stone types follow
    /// CRAFTITEM_WING_STAMINA1 in slot order.
    /// </summary>
    public enum CraftItemCatalog
    {
        CRAFTITEM_WING_HANNER = CraftProductType.WING_STRENGTHEN,
        CRAFTITEM_WING_STAMINA1 = CraftProductType.STONE_STRENGTHEN_1,
    }
}
