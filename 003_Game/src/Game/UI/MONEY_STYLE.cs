using TELNERIO.Common.PublicActionDef;

namespace Game.UI
{
    /// <summary>
    /// Currency of a reward tier's consume, numbered as PublicActionConsumeType (the category that
    /// CommercialLogic.GetActionConsumeValue hands back).
    /// </summary>
    public enum MONEY_STYLE : ushort
    {
        SMONEY = PublicActionConsumeType.SMONEY,
        MONEY = PublicActionConsumeType.MONEY,
        BINDSMONEY = PublicActionConsumeType.BIND_SMONEY,
    }
}
