namespace Data
{
    /// <summary>
    /// Role limit counters (RoleLimitManager.GetRoleLimitData) under the names the skill code uses,
    /// as RoleDef.LimitPropertyType numbers them.
    /// </summary>
    public class WorldLimitData
    {
        /// <summary>
        /// The self-created skill research tries left.
        /// </summary>
        public const int SELF_SKILL_COUNT = TELNERIO.Common.RoleDef.LimitPropertyType.SELF_CREATE_SKILL_RESEARCH_LEFT_COUNT;
    }
}
