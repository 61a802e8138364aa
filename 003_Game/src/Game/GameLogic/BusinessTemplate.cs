using TELNERIO.Common.PublicActionDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Public action ids the loop quests pay with.
    /// </summary>
    public static class BusinessTemplate
    {
        public const ushort ACTION_SUBMIT_QUEST = PublicActionType.BUY_FINISH_QUEST_SMONEY;
        public const ushort ACTION_REFRESH_FACTION = PublicActionType.FRESH_FACTION_QUEST;
        public const ushort ACTION_REFRESH_DAILY = PublicActionType.FRESH_DAILY_QUEST;
    }
}
