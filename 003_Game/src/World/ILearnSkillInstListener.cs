/*
 * Learned-skill callbacks; updates also pass the previous skill ID, and removal passes the ID with
 * its base template, so listeners can find an entry under its old ID.
 */
namespace World
{
    public interface ILearnSkillInstListener
    {
        void OnCreateSpellAdd(SkillInstEx skillInst);
        void OnLearnSkillInstAdd(SkillInstEx skillInst);

        void OnLearnSkillInstUpdate(SkillInstEx skillInst, ushort oldSkillID);

        void OnLearnSkillInstRemove(ushort id, ushort skillTemplateBase);
    }
}
