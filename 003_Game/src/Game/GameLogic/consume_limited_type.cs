namespace Game.GameLogic
{
    /// <summary>
    /// Consume notice mark types of the ladder.
    /// </summary>
    public static class consume_limited_type
    {
        public const int clt_ladder_count = ConsumeNoticeLogic.CONSUME_ADD_LADDER_BATTLE;
    }
}
