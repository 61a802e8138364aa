using TELNERIO.Common.RoleDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Role limit ids of the card gift counters.
    /// </summary>
    public static class LimitStatus
    {
        public enum Enum
        {
            GET_MONTH_CARD_GIFT = LimitPropertyType.TAKE_REWARD_COUND_MONTH_CARD,
            GET_QUARTER_CARD_GIFT = LimitPropertyType.TAKE_REWARD_COUND_WEEK_CARD,
            GET_EVER_CARD_GIFT = LimitPropertyType.EVER_CARD_TAKE_GIFT_COUNT,
        }
    }
}
