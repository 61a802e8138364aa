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
        /// <summary>A shop's currency short ({0} its name); NO_MATERIAL (1009) takes no name. 7105: the gap in the shop codes.</summary>
        public const int TIPS_COMM_ENOUGH_CONSUMPTION = 7105;
        public const int TIPS_WORD_BUY_CONFIRM = SystemInfoID.MALL_BUY_ITEM;
    }
}
