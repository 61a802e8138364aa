namespace Game.GameLogic
{
    /// <summary>
    /// Game level IDs by how the level recurs; the activity one is the first level of its type.
    /// </summary>
    public enum GAMELEVEL_CYCLE_TYPE : ushort
    {
        ACTIVITY = 1,
    }
}
