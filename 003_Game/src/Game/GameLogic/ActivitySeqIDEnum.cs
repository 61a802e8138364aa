namespace Game.GameLogic
{
    /// <summary>
    /// Sequence ids of the activities whose red points RoleLimitLogic refreshes.
    /// </summary>
    public enum ActivitySeqIDEnum
    {
        WULING = 1,
        MOHISTS = 2,
    }
}
