using TELNERIO.Common.CombatDataDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Combat template kinds, as the protocol numbers them.
    /// </summary>
    public enum CombatStatsTabel
    {
        JOBSKILL = CombatType.SPECIAL_JOB_SKILL,
    }
}
