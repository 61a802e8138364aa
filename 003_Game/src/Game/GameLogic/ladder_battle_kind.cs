namespace Game.GameLogic
{
    /// <summary>
    /// Statistics level ids of the ladder battles.
    /// </summary>
    public enum ladder_battle_kind
    {
        ret_LadderKing = 10,
    }
}
