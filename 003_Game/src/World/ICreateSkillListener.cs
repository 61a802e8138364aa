/*
 * Add and update callbacks for CreateSkillInst entries.
 */
namespace World
{
    public interface ICreateSkillListener
    {
        void OnCreateSkillAdd(CreateSkillInst inst);

        void OnCreateSkillUpdate(CreateSkillInst inst);
    }
}
