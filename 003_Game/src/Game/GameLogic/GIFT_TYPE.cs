using TELNERIO.Common.ItemGiftDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Gift get types of the cards, as the protocol numbers them.
    /// </summary>
    public enum GIFT_TYPE
    {
        VIP_GIFT = GetGiftType.MONTHLY_CARD,
        MONTH_GIFT = GetGiftType.WEEKLY_CARD,
        WEEK_GIFT = GetGiftType.EVER_CARD,
    }
}
