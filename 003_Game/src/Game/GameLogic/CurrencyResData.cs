using TELNERIO.Common.PublicConsumeDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Consume kinds of a public consume entry, as the protocol numbers them.
    /// </summary>
    public enum CurrencyResData
    {
        CURRENCY_RES_GOLD = ConsumeType.SMONEY,
        CURRENCY_RES_TYAEL = ConsumeType.MONEY,
        CURRENCY_RES_ITEM = ConsumeType.ITEM,
        CURRENCY_RES_PET_MATERIAL = ConsumeType.PUBLIC_SPELL,
        CURRENCY_RES_MULTI_MATERIAL = ConsumeType.EF,
        CURRENCY_RES_BOUND_GOLD = ConsumeType.BIND_SMONEY,
        CURRENCY_RES_BOUND_TYAEL = ConsumeType.ITEM_TOKEN,
    }
}
