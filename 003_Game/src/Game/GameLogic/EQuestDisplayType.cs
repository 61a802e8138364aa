namespace Game.GameLogic
{
    /// <summary>
    /// Display types of the quest table that the quest trace orders and filters by; the official
    /// (domain) loop is the table's own (QuestDef.QuestDisplayType.OFFICIAL).
    /// </summary>
    public enum EQuestDisplayType
    {
        QUEST_MAIN = 1,
        QUEST_LOOP = 2,
        QUEST_LOOP_OFFICIAL = TELNERIO.Common.QuestDef.QuestDisplayType.OFFICIAL,
        QUEST_FACTION_LOOP = 4,
        QUEST_WEAK_FACTION = 5,
        QUEST_TRACE_DAILYGOAL = 6,
    }
}
