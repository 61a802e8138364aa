// Stands in for the game's team server: a role builds a team and leads it, invites another role
// (the request goes to it; its answer joins it), appoints a leader, kicks and quits; every member
// hears each change (NotifyTeamInfo, NotifyTeamMate, NotifyTeamQuit, NotifyTeamTransferLeader).
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A team for the run: its id, leader and members in joining order.</summary>
    public sealed class TeamState
    {
        public uint id;
        public ulong leader;
        public readonly List<RoleState> members = new List<RoleState>();
    }

    public sealed partial class RoleState
    {
        /// <summary>The role's team, or null.</summary>
        public TeamState team;
    }
}
