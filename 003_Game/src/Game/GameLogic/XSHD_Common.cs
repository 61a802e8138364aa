namespace Game.GameLogic
{
    /// <summary>
    /// System info ids of the gift use replies.
    /// </summary>
    public static class XSHD_Common
    {
        public enum SYSTEM_INFO_ENUM
        {
            NOT_ENOUGH_BAG_SPACE_USER_GIFT = SystemInfoID.ITEM_BAG_FULL,
            ALREADY_GET_FIRST_CHARGE = 20401,
        }
    }
}
