namespace Game.GameLogic
{
    /// <summary>
    /// Combat stats in the order of CombatTemplate.data; MAX is their count.
    /// </summary>
    public enum PROPERTY
    {
        MAX = 35,
    }
}
