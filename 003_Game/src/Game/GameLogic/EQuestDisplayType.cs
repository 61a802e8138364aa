namespace Game.GameLogic
{
    /// <summary>
    /// Display types of the quest table that the quest trace orders and filters by.
    /// </summary>
    public enum EQuestDisplayType
    {
        QUEST_MAIN = 1,
        QUEST_LOOP,
        QUEST_LOOP_OFFICIAL,
        QUEST_FACTION_LOOP,
        QUEST_WEAK_FACTION,
        QUEST_TRACE_DAILYGOAL,
    }
}
