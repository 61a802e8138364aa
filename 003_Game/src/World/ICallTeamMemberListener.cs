/*
 * Add, remove and update callbacks for CallTeamMemberInst entries, each receiving the full
 * instance.
 */
namespace World
{
    public interface ICallTeamMemberListener
    {
        void OnCallTeamMemberAdd(CallTeamMemberInst inst);

        void OnCallTeamMemberRemove(CallTeamMemberInst inst);

        void OnCallTeamMemberUpdate(CallTeamMemberInst inst);
    }
}
