/*
 * Team callbacks: roster and AoI visibility changes pass TeamMember, and property changes give a
 * ushort property and a ulong value.
 */
using Net;

namespace World
{
    public interface ITeamDataListener
    {
        void OnTeamMemberDataChange(TeamMember member, ushort property, ulong value);

        void OnTeamMemberEnterAoI(TeamMember member);

        void OnTeamMemberLeaveAoI(TeamMember member);

        void OnTeamMemberAdd(TeamMember member);

        void OnMainPlayerAdd2Team(TeamMember member);

        void OnTeamMemberRemove(ulong roleID, string roleName);

        void OnTeamMemberUpdate(TeamMember member);

        void OnLeaveTeam();

        void OnTeamFull();

        /// <summary>
        /// Argument order differs: leader change is old then new, while target change is new then
        /// old.
        /// </summary>
        void OnTeamLeaderChange(ulong oldLeader, ulong newLeader);

        void OnTeamTargetChange(ushort newTarget, ushort oldTarget);
    }
}
