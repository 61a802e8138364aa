using CombatType = TELNERIO.Common.CombatDataDef.CombatType;

namespace Game.GameLogic
{
    /// <summary>
    /// Combat template types of the wing parts, passed to CombatTemplateData.GetCombatTemplate.
    /// </summary>
    public static class combat_formula_type
    {
        public const int COMBAT_TYPE_WING = CombatType.WING_BASE;
        public const int COMBAT_TYPE_WING_STONE = CombatType.WING_STONE;
        public const int COMBAT_TYPE_WING_SOUL = CombatType.WING_SOUL;
        public const int COMBAT_TYPE_WING_GHOST = CombatType.WING_GHOST;
    }
}
