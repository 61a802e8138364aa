namespace Game.GameLogic
{
    /// <summary>
    /// System info ids of the item operation replies; SystemInfoID values where it names them, the rest from 20201.
    /// </summary>
    public static class GlobalSystemInfoID
    {
        public const int BAG_CAN_NOT_PUT_NEW_ITEM = SystemInfoID.ITEM_BAG_FULL;
        public const int ITEM_EXPIRED = SystemInfoID.ITEM_EXPIRED;
        public const int JOB_OR_GROUP_DONT_FIT = SystemInfoID.ITEM_USE_JOB_LIMIT;
        public const int LEVEL_NOT_ENOUGH = SystemInfoID.ITEM_USE_LOW_LEVEL;
        public const int PARTIAL_STACK_FULL = 20201;
        public const int REGION_IS_NOT_OPEN = 20202;
        public const int SEX_DONT_FIT = 20203;
    }
}
