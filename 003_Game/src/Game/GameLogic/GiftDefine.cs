using TELNERIO.Common.ItemGiftDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Kinds of a dynamic gift entry; index of GlobalStringData.GIFT_TYPE_TEXT and GIFT_TYPE_ICON.
    /// </summary>
    public static class GiftDefine
    {
        public enum GIFT_TYPE
        {
            NONE = GiftType.INVALID,
            ITEM_TEMPLATE = GiftType.ITEM,
            ADD_SCORE_GIFT = GiftType.MAX,
            SMALL_RIDE,
            FRAGMENT_TEMPLATE,
            ADD_ITEM_UTILITY,
        }
    }
}
