using TELNERIO.Common.PublicConsumeDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Money kinds, numbered as the protocol's ConsumeType.
    /// </summary>
    public enum EMoneyType
    {
        EMT_SMoney = ConsumeType.SMONEY,
        EMT_Money = ConsumeType.MONEY,
    }
}
