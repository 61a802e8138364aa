namespace Game.GameLogic
{
    /// <summary>
    /// Map types CheckTransferCondition refuses; the world behaviour check names none.
    /// </summary>
    public enum TargetConditionType
    {
        WORLD_BEHAVIOR_CHECK = 0,
    }
}
