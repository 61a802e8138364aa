namespace Game.GameLogic
{
    /// <summary>
    /// Activity info IDs of the activity entrance dialog (GetUIActivityInfoID of the activity
    /// logics).
    /// </summary>
    public enum TYPE
    {
        Faction = 6,
    }
}
