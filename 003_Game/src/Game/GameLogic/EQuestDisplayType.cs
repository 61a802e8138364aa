using TELNERIO.Common.QuestDef;

namespace Game.GameLogic
{
    /// <summary>
    /// The quest table's display types (QuestDef.QuestDisplayType) that the quest trace orders and
    /// filters by: the main quests (COMMON), the daily loop (DAILY, the table's 3), the official
    /// (domain) loop (OFFICIAL), the faction loop and its weak side's escort (JUSTICE,
    /// WEAK_FACTION_JUSTICE) that the trace puts next to the main quests, and the daily goals'
    /// quests (ACTIVITY).
    /// </summary>
    public enum EQuestDisplayType
    {
        QUEST_MAIN = QuestDisplayType.COMMON,
        QUEST_LOOP = QuestDisplayType.DAILY,
        QUEST_LOOP_OFFICIAL = QuestDisplayType.OFFICIAL,
        QUEST_FACTION_LOOP = QuestDisplayType.JUSTICE,
        QUEST_WEAK_FACTION = QuestDisplayType.WEAK_FACTION_JUSTICE,
        QUEST_TRACE_DAILYGOAL = QuestDisplayType.ACTIVITY,
    }
}
