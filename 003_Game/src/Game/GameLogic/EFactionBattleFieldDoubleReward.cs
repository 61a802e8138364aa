namespace Game.GameLogic
{
    /// <summary>
    /// Reward multiplier options of the faction battlefield result, by button index; 0 is the plain
    /// reward.
    /// </summary>
    public enum EFactionBattleFieldDoubleReward
    {
        CommercialPlus3Enable = 1,
        CommercialPlus5Enable = 2,
    }
}
