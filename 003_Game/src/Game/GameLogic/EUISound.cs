namespace Game.GameLogic
{
    /// <summary>
    /// Ids of the UI sounds the quest logic plays.
    /// </summary>
    public enum EUISound
    {
        QuestAccept = 71,
        QuestComplete = 72,
    }
}
