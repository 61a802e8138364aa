namespace Game.GameLogic
{
    /// <summary>
    /// Combat property slots; MAX_TYPE is the slot count of CombatValueManager.
    /// </summary>
    public enum BaseProperty
    {
        INVALID = 0,
        MAX_TYPE = 35,
    }
}
