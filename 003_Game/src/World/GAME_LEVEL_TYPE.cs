namespace World
{
    /// <summary>
    /// Game level types beside GameLevelDef.GLType: the team instance type, the value GLType
    /// leaves out between Material (5) and DAILY (7).
    /// </summary>
    public enum GAME_LEVEL_TYPE : ushort
    {
        TEAM = 6,
    }
}
