namespace Game.GameLogic
{
    /// <summary>
    /// CombatPropertyEnd is the length of a combat template's property array.
    /// </summary>
    public enum ENUM_CombatPropertyType
    {
        CombatPropertyEnd = (int)EProperty.PPTY_ATT_MAX,
    }
}
