/*
 * Pet casting hooks: a notice that a skill can be cast, and CheckCastTarget, which returns the
 * target ID to use.
 */
namespace World.AoI
{
    public interface IPetSkillCastListener
    {
        void OnCanCastSkill(Pet pet);

        ulong CheckCastTarget(Data.SkillTemplate skillTemplate, ulong target);
    }
}
