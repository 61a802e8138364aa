using TELNERIO.Common.SkillDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Skill table field values the skill logic compares against, as the codes of the skill,
    /// chant, spell and target tables.
    /// </summary>
    public static class NewSkillTab
    {
        public enum SkillCatalogue
        {
            ATTACK = TELNERIO.Common.SkillDef.SkillCatalogue.NORMAL,
            HUNKER = TELNERIO.Common.SkillDef.SkillCatalogue.HUNKER,
        }

        public enum SkillType
        {
            PHYSICS = TELNERIO.Common.SkillDef.SkillType.NORMAL,
            SPELL = TELNERIO.Common.SkillDef.SkillType.ACTIVE,
        }

        // A channelled chant launches its own projectiles at each act.
        public enum ChantType
        {
            CastToFire = TELNERIO.Common.ChantDef.ChantType.CHANNEL,
        }

        public enum FlyType
        {
            Target = World.EmFlyType.FT_TARGET,
            Location = World.EmFlyType.FT_DIRECTION,
        }

        public enum SpellType
        {
            Job = TELNERIO.Common.SpellDef.SpellType.SPECIAL_JOB,
        }

        public enum ConsumeType
        {
            None = 0,
            MP = SkillConsumeType.MP,
            Power = SkillConsumeType.POWER,
            HP = SkillConsumeType.HP,
            MPPrecent = SkillConsumeType.MP_MAX_PERCENT,
            PowerPrecent = SkillConsumeType.POWER_MAX_PERCENT,
            HPPrecent = SkillConsumeType.HP_MAX_PERCENT,
            Thew = SkillConsumeType.THEW,
        }

        public enum OperateTargetType
        {
            MainChar = TELNERIO.Common.TargetDef.TargetType.SELF,
        }
    }
}
