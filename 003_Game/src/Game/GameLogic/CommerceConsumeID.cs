namespace Game.GameLogic
{
    /// <summary>
    /// Currency codes of the analytics consume events (2 = coins, the bought currency).
    /// </summary>
    public static class CommerceConsumeID
    {
        public const int Coins = 2;
    }
}
