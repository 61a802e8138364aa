namespace Game.GameLogic
{
    /// <summary>
    /// Indexes into GlobalValueData.REWARD_ITEMID: the item shown for each reward kind.
    /// </summary>
    public enum ERewardItem
    {
        ERI_Exp = 0,
        ERI_Coin = 1,
        ERI_BindSMoney = 2,
        ERI_Title = 3,
    }
}
