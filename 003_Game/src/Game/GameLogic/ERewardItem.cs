namespace Game.GameLogic
{
    /// <summary>
    /// Indexes into GlobalValueData.REWARD_ITEMID: the item shown for each reward kind, at the
    /// index World.Item.RewardItemHelper gives that kind.
    /// </summary>
    public enum ERewardItem
    {
        ERI_Exp = World.Item.RewardItemHelper.REWARD_EXP,
        ERI_Coin = World.Item.RewardItemHelper.REWARD_MONEY,
        ERI_BindSMoney = World.Item.RewardItemHelper.REWARD_BIND_SMONEY,
        ERI_Title = World.Item.RewardItemHelper.REWARD_TITLE,
    }
}
