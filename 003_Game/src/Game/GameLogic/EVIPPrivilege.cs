namespace Game.GameLogic
{
    /// <summary>
    /// VIP privilege ids the quest logic asks VIPDataManager about.
    /// </summary>
    public enum EVIPPrivilege
    {
        FREE_QUEST_TRANSFER = 20,
    }
}
