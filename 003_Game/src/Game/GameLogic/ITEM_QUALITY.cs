using TELNERIO.Common.ItemDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Item qualities; gold is the orange frame.
    /// </summary>
    public enum ITEM_QUALITY
    {
        GOLD = ItemQuality.ORANGE,
    }
}
