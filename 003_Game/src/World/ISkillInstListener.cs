/*
 * Skill callbacks: cooldown ends for normal attack, active-config and god weapon skills, a CD
 * notice, add, update, removal by ID, and understand-count changes.
 */
namespace World
{
    public interface ISkillInstListener
    {
        void OnNormalAttackCDEnd();

        void OnActiveConfigSkillCDEnd(SkillInstEx skillInst);

        void OnNotifySkillCD(SkillInstEx skillInst);

        void OnSkillAdd(SkillInstEx skillInst);

        void OnSkillUpdate(SkillInstEx skillInst);

        void OnSkillRemove(ushort id);

        void OnSkillUnderstandCountChange(ushort id, uint count);

        void OnGodWeaponSkillCDEnd(SkillInstEx skillInst);
    }
}
