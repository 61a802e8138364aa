using TELNERIO.Common.PublicActionDef;

namespace Game.GameLogic
{
    /// <summary>
    /// The paid actions the client names, as the server's PublicActionType codes.
    /// </summary>
    public enum ActionType
    {
        BUY_SPELL_EXP = PublicActionType.EXCHANGE_PUBLIC_SPELL_EXP,
        ACTION_EXCHANGE_PLATE = PublicActionType.EXCHANGE_1,
        ACTION_EXCHANGE_FIRECLOTH = PublicActionType.EXCHANGE_2,
        ACTION_EXCHANGE_OATCAKE = PublicActionType.EXCHANGE_3,
        // Three reward tiers follow this one, as with the evil and blood rewards.
        ACTION_PK_BATTLEFIELD_OPEN_REWARD_0 = PublicActionType.PK_KING_TAKE_REWARD_LOW,
    }
}
