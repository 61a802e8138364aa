namespace Game.GameLogic
{
    /// <summary>
    /// Wing remake pages that give a combat template, as WingRemakeLogic numbers them; the star
    /// stone positions of WingCombatData start at WING_COMBAT_STONE_1.
    /// </summary>
    public enum WING_COMBAT_TYPE
    {
        WING_COMBAT_WING = WingRemakeLogic.PAGE_STRENGTHEN,
        WING_COMBAT_STONE_1 = WingRemakeLogic.PAGE_STONE_STRENGTHEN,
        WING_COMBAT_SOUL = WingRemakeLogic.PAGE_SOUL,
        WING_COMBAT_GHOST = WingRemakeLogic.PAGE_GHOST,
    }
}
