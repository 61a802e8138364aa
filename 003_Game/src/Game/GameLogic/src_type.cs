using TELNERIO.Common.PublicActionDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Public action ids the ladder checks.
    /// </summary>
    public enum src_type
    {
        s_ladder_challenge_count_buy = PublicActionType.BUY_LADDER_BATTLE_COUNT,
    }
}
