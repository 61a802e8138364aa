using TELNERIO.Common.PublicActionDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Public action ids the ladder pays with.
    /// </summary>
    public enum consume_source
    {
        cs_ladder_challenge_count_buy = PublicActionType.BUY_LADDER_BATTLE_COUNT,
    }
}
