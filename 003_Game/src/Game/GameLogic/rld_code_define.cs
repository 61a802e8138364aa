namespace Game.GameLogic
{
    /// <summary>
    /// Result codes of the ladder battle reply.
    /// </summary>
    public enum rld_code_define
    {
        rld_LadderChallengeTimesRunOut = 1,
        rld_SubLadderRuinsFailure = 2,
        rld_OutScoreLimit = 3,
        rld_SubLadderReliveFrequently = 4,
    }
}
