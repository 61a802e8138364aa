using TELNERIO.Common.RoleDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Role limit ids.
    /// </summary>
    public enum RoleLimitDef
    {
        GUILD_PRAY = LimitPropertyType.MG_PRAY_COUNT,
    }
}
