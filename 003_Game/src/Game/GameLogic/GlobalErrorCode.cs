namespace Game.GameLogic
{
    /// <summary>
    /// System info ids of the job skill and skill thinking messages; SystemInfoID values where it names them, the rest from 20701.
    /// </summary>
    public static class GlobalErrorCode
    {
        public enum SystemInfo
        {
            NO_ENOUGH_SPELL_EXP = SystemInfoID.SPELL_NO_ENOUGH_PAPER,
            NEVER_THINKINN_SKILL = SystemInfoID.SKILL_EMPTY_THINK_SKILL,
            RESEARCH_NO_COUNT = SystemInfoID.SKILL_RESEARCH_NO_ENOUGH,
            THINKING_SKILL_NO_COMBAT_VALUE = SystemInfoID.SKILL_NO_ENOUGH_CONBAT,
            JOB_SKILL_MIN_LEVEL = 20701,
            JOB_SKILL_NO_LEVEL = 20702,
            HAS_RESEARCH_SKILL = 20703,
            THINKING_SKILL_TIP = 20704,
        }
    }
}
