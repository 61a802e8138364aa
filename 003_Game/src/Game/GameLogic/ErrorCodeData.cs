namespace Game.GameLogic
{
    /// <summary>
    /// System info ids of the loop quest confirmations.
    /// </summary>
    public static class ErrorCodeData
    {
        public const int ERROR_INFO_CONFIRM_REFRESH_QUEST = SystemInfoID.QUEST_REFRESH_CONSUME;
        public const int ERROR_INFO_LOOPQUEST_ALREADY_FINISH = SystemInfoID.QUEST_MAX_FINISH_COUNT;
        public const int ERROR_INFO_CONFIRM_SUBMIT_QUEST = 20501;
    }
}
