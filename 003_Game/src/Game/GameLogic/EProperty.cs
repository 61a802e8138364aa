namespace Game.GameLogic
{
    /// <summary>
    /// Indexes into a combat template's property array, in the order of the protocol's
    /// CombatTemplateData stats (STR first, PublicSpellExp last).
    /// </summary>
    public enum EProperty
    {
        PPTY_PHYSICAL_HARM_UP = 13,
        PPTY_MAGIC_HARM_UP = 14,
        PPTY_PHYSICAL_HURT_REDUCE_VALUE = 17,
        PPTY_MAGIC_HURT_REDUCE_VALUE = 18,
        PPTY_STRIKE_V_IN_REDUCE_V = 22,
        PPTY_STRIKE_V_OUT_REDUCE_V = 23,
        PPTY_ATT_MAX = 35,
    }
}
