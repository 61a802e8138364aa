namespace Game.GameLogic
{
    /// <summary>
    /// Messages of the shops, by their SystemInfoID codes.
    /// </summary>
    public static class SystemTips
    {
        public const int TIPS_COMM_SHOP_1 = SystemInfoID.RANDOM_SHOP_CLOSE;
        public const int TIPS_COMM_SHOP_2 = SystemInfoID.RANDOM_SHOP_LACK_BUY_COUNT;
        public const int TIPS_COMM_REFRESH_SHOP = SystemInfoID.RANDOM_SHOP_REFRESH_CONSUME;
        public const int TIPS_COMM_BAG_1 = SystemInfoID.ITEM_BAG_FULL;
        public const int TIPS_COMM_ITEM_2 = SystemInfoID.AUTO_BUY_COUNT_LIMIT;
        public const int TIPS_COMM_ENOUGH_CONSUMPTION = SystemInfoID.NO_MATERIAL;
        public const int TIPS_WORD_BUY_CONFIRM = SystemInfoID.MALL_BUY_ITEM;
    }
}
