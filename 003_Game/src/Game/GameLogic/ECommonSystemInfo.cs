namespace Game.GameLogic
{
    /// <summary>
    /// System info ids of the loot messages.
    /// </summary>
    public enum ECommonSystemInfo
    {
        LOOT_BAG_FULL = SystemInfoID.ITEM_BAG_FULL,
        LOST_MONEY_FROM_KILL_RED_NAME = 20301,
    }
}
