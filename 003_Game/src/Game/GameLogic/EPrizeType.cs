namespace Game.GameLogic
{
    /// <summary>
    /// Prize kinds of a quest reward slot, numbered as QuestLogic.QuestReward's reward types.
    /// </summary>
    public enum EPrizeType
    {
        PRIZE_TITLE = QuestLogic.QuestReward.REWARD_TYPE_TITE,
        PRIZE_BINDSMONEY = QuestLogic.QuestReward.REWARD_TYPE_BING_SMONEY,
    }
}
