using SkillCastResult = TELNERIO.Proto.SS2C_SkillCast.SkillCastResult;

namespace Game.GameLogic
{
    /// <summary>
    /// skill_result codes of ReplyCastSkill (SkillCastResult) the skill logic reacts to; the
    /// advance remake codes are the gem compose failures.
    /// </summary>
    public static class SkillErrorCode
    {
        public const int OK = SkillCastResult.SUCCESS;
        public const int COMMONCD_NOT_END = SkillCastResult.CD;
        public const int ADVANCE_REMAKE_LEVEL_NOT_ENOUGH = SkillCastResult.COMPOSE_LEVEL_DIFF;
        public const int ADVANCE_REMAKE_EQUIPTYPE_ERR = SkillCastResult.COMPOSE_TYPE_DIFF;
        public const int ADVANCE_REMAKE_COMPOSITETYPE_ERR = SkillCastResult.COMPOSE_FAILED_DRESS_GEM;
        public const int ADVANCE_REMAKE_LEVEL_EXCEED_LIMIT = SkillCastResult.COMPOSE_COUNT_LIMIT;
    }
}
