using TELNERIO.Common.PayRechargeDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Goods types of the pay table, as the protocol numbers them.
    /// </summary>
    public enum PAY_COMMODITY_TYPE
    {
        MONTH_CARD = PayRechargeGoodsType.MONTHLY_CARD,
        QUARTER_CARD = PayRechargeGoodsType.WEEKLY_CARD,
        EVER_CARD = PayRechargeGoodsType.EVER_CARD,
    }
}
