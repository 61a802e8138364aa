namespace Game.GameLogic
{
    /// <summary>
    /// A battlefield result as FactionBattleFieldManager keeps it.
    /// </summary>
    public enum EFactionBattleResult
    {
        Win = 0,
        Draw = 1,
        Fail = 2,
    }
}
