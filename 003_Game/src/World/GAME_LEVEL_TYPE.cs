namespace World
{
    /// <summary>
    /// Game level types beside GameLevelDef.GLType: the team instance type, GLType.NORMAL, the type
    /// the team level tab lists (GameLevel_Team).
    /// </summary>
    public enum GAME_LEVEL_TYPE : ushort
    {
        TEAM = 2,
    }
}
