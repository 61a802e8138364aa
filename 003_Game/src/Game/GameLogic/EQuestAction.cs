namespace Game.GameLogic
{
    /// <summary>
    /// What a quest detail's action does at its NPC: accept or submit the quest.
    /// </summary>
    public enum EQuestAction
    {
        QUEST_ACTION_ACCEPT = 1,
        QUEST_ACTION_SUMBMIT = 2,
    }
}
