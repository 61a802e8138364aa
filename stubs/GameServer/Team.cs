// Stands in for the game's team server: a role builds a team and leads it; a team request (invite
// or apply) goes to the role asked, or to the leader of its team, and an accepted one joins the
// team (built for the inviter when it has none); a refusal answers the code RequestLogic reads for
// its case; a guild invite (request type 2) from a member who may invite asks the role, whose yes
// joins it to the guild (Guild.cs); the leader appoints another leader and kicks; a member quits
// (also by leaving the world). Every member hears each change (NotifyTeamInfo, NotifyTeamMate,
// NotifyTeamQuit, NotifyTeamTransferLeader). The nearby lists hold the roles and
// teams on the asker's map.
using System.Collections.Generic;
using TELNERIO.Common.Define;
using TELNERIO.Common.MediumGuildDef;
using TELNERIO.Common.RequestDef;
using TELNERIO.Common.TeamDef;
using C2OS_Common = TELNERIO.Proto.C2OS_Common;
using C2OS_Team = TELNERIO.Proto.C2OS_Team;
using C2SS_Team = TELNERIO.Proto.C2SS_Team;
using OS2C_MG = TELNERIO.Proto.OS2C_MG;
using OS2C_Team = TELNERIO.Proto.OS2C_Team;
using S2C_Common = TELNERIO.Proto.S2C_Common;
using SS2C_Team = TELNERIO.Proto.SS2C_Team;

namespace GameServer
{
    /// <summary>A team for the run: its id, leader and members in joining order.</summary>
    public sealed class TeamState
    {
        private static uint _next = 1;
        public readonly uint id = _next++;
        public ulong leader;
        public readonly List<RoleState> members = new List<RoleState>();
        /// <summary>The team level map the team is matched for (auto-match), 0 for none; whether it still takes roles by matching.</summary>
        public ushort target;
        public bool matching;
    }

    public sealed partial class Session
    {
        /// <summary>Request type of a team request; its sub types: 1 apply to join, 2 invite.</summary>
        private const ushort TEAM_REQUEST = 1, TEAM_JOIN = 1, TEAM_INVITE = 2;
        /// <summary>
        /// The refusals as RequestLogic.HandleRequestReply reads them: the role asked has a team (8104);
        /// the sender's team, or when the sender has none the team asked, is full (8111, 8106); the
        /// team asked is full (8106; 8111 to the leader answering); the request is gone (8105 to the
        /// one answering); the role asked is not online (8107).
        /// </summary>
        private const ushort REQUEST_HAS_TEAM = 9, REQUEST_FULL_SENDER = 12, REQUEST_FULL_RECEIVER = 13, REQUEST_GONE = 15, REQUEST_OFFLINE = 16;
        /// <summary>A team holds at most this many roles (the client's GlobalParameter 311).</summary>
        private const int TEAM_MAX = 5;

        private void OnRequestBuildTeam(C2OS_Team.RequestBuildTeam msg)
        {
            if (role.team != null) {
                Send(new OS2C_Team.ReplyTeamOperationFailure { err_code = OS2C_Team.TeamOperationFailureType.TOFT_HAS_TEAM });
                return;
            }
            BuildTeam(role);
        }

        private void BuildTeam(RoleState leader)
        {
            leader.team = new TeamState { leader = leader.id };
            leader.team.members.Add(leader);
            leader.session.SendTeamInfo(4);
        }

        private void SendTeamInfo(ushort status)
        {
            var info = new OS2C_Team.NotifyTeamInfo { team_id = role.team.id, member_status = status, leader_role_id = role.team.leader, team_members = new List<TeamMemberProfile>() };
            foreach (RoleState r in role.team.members) {
                if (r != role) {
                    info.team_members.Add(new TeamMemberProfile { team_id = role.team.id, role_id = r.id, name = r.name, job = r.ws.job, level = r.ws.level, is_online = r.session != null });
                }
            }
            Send(info);
        }

        private TeamMemberData Mate(RoleState r, TeamState team)
        {
            return new TeamMemberData {
                team_id = team.id, role_id = r.id, name = r.name, job = r.ws.job, level = r.ws.level, hp = r.hp, hp_max = r.hpMax,
                is_online = r.session != null, map_id = r.map, pos = new Vector2D { x = r.x, y = r.y }, combat_value = r.combatPower,
            };
        }

        private void OnRequestSubmitRequestByID(C2OS_Common.RequestSubmitRequestByID msg)
        {
            State.online.TryGetValue(msg.receiver_id, out Session to);
            if (msg.request_type == RequestType.REQUEST_MG_JOIN) {
                InviteToGuild(to == this ? null : to);
                return;
            }
            var reply = new S2C_Common.ReplySubmitRequest { result_code = 1, request_type = msg.request_type, receiver_id = msg.receiver_id };
            ushort sub = TEAM_INVITE;
            if (to == null || to == this) {
                reply.result_code = REQUEST_OFFLINE;
            } else if (role.team != null && to.role.team != null) {
                reply.result_code = REQUEST_HAS_TEAM;
            } else if (role.team == null && to.role.team != null) {
                sub = TEAM_JOIN;
                to = State.online.TryGetValue(to.role.team.leader, out Session leader) ? leader : null;
                reply.result_code = to == null ? REQUEST_OFFLINE : to.role.team.members.Count >= TEAM_MAX ? REQUEST_FULL_RECEIVER : (ushort)1;
            } else if (role.team != null && role.team.members.Count >= TEAM_MAX) {
                reply.result_code = REQUEST_FULL_SENDER;
            }
            reply.receiver_name = to == null ? "" : to.role.name;
            Send(reply);
            if (reply.result_code != 1) {
                return;
            }
            to.role.requests.Add(new[] { sub, role.id });
            to.Send(new S2C_Common.NotifyDeliverRequest {
                request_type = msg.request_type, request_sub_type = sub, sender_id = role.id, sender_name = role.name, sender_job = role.ws.job, sender_level = role.ws.level, sender_combat_value = role.combatPower,
            });
        }

        private void OnRequestAnswerRequest(C2OS_Common.RequestAnswerRequest msg)
        {
            State.online.TryGetValue(msg.sender_id, out Session from);
            if (msg.request_type == RequestType.REQUEST_MG_JOIN) {
                AnswerGuildInvite(msg, from);
                return;
            }
            ulong[] asked = role.requests.Find(r => r[0] == msg.request_sub_type && r[1] == msg.sender_id);
            if (asked == null || from == null) {
                Send(new S2C_Common.ReplyAnswerRequest { error_code = asked == null ? REQUEST_GONE : REQUEST_OFFLINE, request_type = msg.request_type, sender_id = msg.sender_id });
                return;
            }
            role.requests.Remove(asked);
            Send(new S2C_Common.ReplyAnswerRequest { error_code = 1, request_type = msg.request_type, sender_id = from.role.id, sender_name = from.role.name });
            if (!msg.is_agree) {
                return;
            }
            Session leader = msg.request_sub_type == TEAM_JOIN ? this : from;
            Session joiner = msg.request_sub_type == TEAM_JOIN ? from : this;
            if (joiner.role.team != null || (leader.role.team != null && leader.role.team.members.Count >= TEAM_MAX)) {
                ushort code = joiner.role.team != null ? REQUEST_HAS_TEAM : leader == this ? REQUEST_FULL_RECEIVER : REQUEST_FULL_SENDER;
                Send(new S2C_Common.ReplyAnswerRequest { error_code = code, request_type = msg.request_type, sender_id = from.role.id, sender_name = from.role.name });
                return;
            }
            if (leader.role.team == null) {
                BuildTeam(leader.role);
            }
            JoinTeam(leader.role.team, joiner.role);
        }

        /// <summary>The role joins the team: the members hear of it, it gets the team and each member.</summary>
        private void JoinTeam(TeamState team, RoleState joiner)
        {
            foreach (RoleState r in team.members) {
                r.session?.Send(new SS2C_Team.NotifyTeamMate { member_status = 4, team_mate = Mate(joiner, team) });
            }
            team.members.Add(joiner);
            joiner.team = team;
            joiner.session.SendTeamInfo(4);
            foreach (RoleState r in team.members) {
                if (r != joiner) {
                    joiner.session.Send(new SS2C_Team.NotifyTeamMate { member_status = 6, team_mate = Mate(r, team) });
                }
            }
        }

        /// <summary>
        /// A guild invite (a request of type REQUEST_MG_JOIN) from a member who may invite, to a role
        /// online with no guild (else the guild's refusal, as Guild.cs answers a join): the role is
        /// asked (NotifyDeliverRequest with the guild's name); to a role not online, REQUEST_OFFLINE.
        /// </summary>
        private void InviteToGuild(Session to)
        {
            GuildState g = MyGuild();
            if (to == null) {
                Send(new S2C_Common.ReplySubmitRequest { result_code = REQUEST_OFFLINE, request_type = RequestType.REQUEST_MG_JOIN, receiver_name = "" });
                return;
            }
            if (g == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_INVITATION_AND_APPLICATION_HANDLE) == 0 || to.role.guild != 0) {
                Send(new OS2C_MG.ReplyMGOp { op_result = (ushort)OS2C_MG.ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            Send(new S2C_Common.ReplySubmitRequest { result_code = 1, request_type = RequestType.REQUEST_MG_JOIN, receiver_id = to.role.id, receiver_name = to.role.name });
            to.role.guildInvites[role.id] = g.id;
            to.Send(new S2C_Common.NotifyDeliverRequest {
                request_type = RequestType.REQUEST_MG_JOIN, request_sub_type = RequestSubType.REQUEST_SUB_INVITATION, sender_id = role.id, sender_name = role.name,
                sender_job = role.ws.job, sender_level = role.ws.level, sender_combat_value = role.combatPower, sender_other_name = g.name,
            });
        }

        /// <summary>
        /// The invited role's answer: yes joins it to the guild that asked, if it still has no guild
        /// and the guild has room (else Guild.cs's refusal of a full guild); no is delivered to the
        /// inviter (NotifyDeliverDeclineAnswer).
        /// </summary>
        private void AnswerGuildInvite(C2OS_Common.RequestAnswerRequest msg, Session from)
        {
            ulong id;
            GuildState g;
            bool asked = role.guildInvites.TryGetValue(msg.sender_id, out id) && role.guildInvites.Remove(msg.sender_id);
            Send(new S2C_Common.ReplyAnswerRequest {
                error_code = asked ? (ushort)1 : REQUEST_GONE, request_type = msg.request_type, sender_id = msg.sender_id, sender_name = from == null ? "" : from.role.name,
            });
            if (asked && !msg.is_agree) {
                from?.Send(new S2C_Common.NotifyDeliverDeclineAnswer { request_type = msg.request_type, receiver_id = role.id, receiver_name = role.name });
            }
            if (!asked || !msg.is_agree || !_guilds.TryGetValue(id, out g) || role.guild != 0) {
                return;
            }
            if (g.titles.Count >= MemberMax(g)) {
                Send(new OS2C_MG.ReplyMGOp { op_result = (ushort)OS2C_MG.ReplyMGOp.mg_operators.max_member });
                return;
            }
            JoinGuild(g, role);
        }

        private void OnRequestQuitTeam(C2OS_Team.RequestQuitTeam msg)
        {
            if (role.team != null) {
                QuitTeam(role, 1);
            }
        }

        private void LeaveTeam()
        {
            if (role.team != null) {
                QuitTeam(role, 1);
            }
        }

        /// <summary>The role leaves its team (reason 1 quit, 2 kicked); every member hears it, the first left leads.</summary>
        private static void QuitTeam(RoleState gone, ushort reason)
        {
            TeamState team = gone.team;
            foreach (RoleState r in team.members) {
                r.session?.Send(new OS2C_Team.NotifyTeamQuit { role_id = gone.id, reason = reason });
            }
            team.members.Remove(gone);
            gone.team = null;
            if (team.leader == gone.id && team.members.Count > 0) {
                team.leader = team.members[0].id;
                foreach (RoleState r in team.members) {
                    r.session?.Send(new OS2C_Team.NotifyTeamTransferLeader { role_id = team.leader });
                }
            }
        }

        private RoleState LedMember(ulong id)
        {
            if (role.team == null || role.team.leader != role.id) {
                Send(new OS2C_Team.ReplyTeamOperationFailure { err_code = OS2C_Team.TeamOperationFailureType.TOFT_No_Authority });
                return null;
            }
            return role.team.members.Find(r => r.id == id && r != role);
        }

        private void OnRequestKickOffTeam(C2OS_Team.RequestKickOffTeam msg)
        {
            RoleState member = LedMember(msg.role_id);
            if (member != null) {
                QuitTeam(member, 2);
            }
        }

        private void OnRequestAppointTeamLeader(C2OS_Team.RequestAppointTeamLeader msg)
        {
            RoleState member = LedMember(msg.role_id);
            if (member == null) {
                return;
            }
            role.team.leader = member.id;
            foreach (RoleState r in role.team.members) {
                r.session?.Send(new OS2C_Team.NotifyTeamTransferLeader { role_id = member.id });
            }
        }

        /// <summary>
        /// Auto-match for a team level (GameLevel_Template type 2): the leader's team, or a role
        /// with none, waits for that level's map; a role with no team that asks for a map another
        /// team waits for joins that team, else a team is built for it and waits. Every member
        /// hears the target (NotifyTeamMatchTarMapID); a team that fills stops matching
        /// (NotifyTeamMatchResult with no one left out). Refusals as the client reads them: 2 not
        /// the leader, 6 the team is full, 11 the level is below the level's.
        /// </summary>
        private void OnRequestAutoTeamMatch(TELNERIO.Proto.C2SS_Team.RequestAutoTeamMatch msg)
        {
            Dictionary<string, string> level = Tables.Rows("GameLevel_Template").Find(r => Tables.Int(r, "GameLevelType") == 2 && Tables.Int(r, "MapID") == msg.map_id);
            ushort code = role.team != null && role.team.leader != role.id ? (ushort)2 : role.team != null && role.team.members.Count >= TEAM_MAX ? (ushort)6
                : level == null || role.ws.level < Tables.Int(level, "ReqLevel") ? (ushort)11 : (ushort)1;
            Send(new TELNERIO.Proto.SS2C_Team.ReplyAutoTeamMatch { map_id = msg.map_id, result_code = code });
            if (code != 1) {
                return;
            }
            TeamState waiting = null;
            foreach (Session s in State.online.Values) {
                TeamState t = s.role.team;
                if (role.team == null && t != null && t.matching && t.target == msg.map_id && t.members.Count < TEAM_MAX) {
                    waiting = t;
                }
            }
            if (waiting != null) {
                JoinTeam(waiting, role);
            } else {
                if (role.team == null) {
                    BuildTeam(role);
                }
                waiting = role.team;
                waiting.matching = true;
            }
            waiting.target = msg.map_id;
            TellTeam(waiting, new OS2C_Team.NotifyTeamMatchTarMapID { tar_map_id = msg.map_id });
            if (waiting.members.Count >= TEAM_MAX) {
                waiting.matching = false;
                TellTeam(waiting, new OS2C_Team.NotifyTeamMatchResult { tar_map_id = msg.map_id, unmatch_members = new List<UnmatchTeamMember>() });
            }
        }

        /// <summary>The leader stops its team's matching: the target is cleared for every member; a team not matching is refused (2).</summary>
        private void OnRequestStopTeamMatch(C2OS_Team.RequestStopTeamMatch msg)
        {
            TeamState team = role.team;
            if (team == null || team.leader != role.id || team.target == 0) {
                Send(new OS2C_Team.ReplyStopTeamMatch { err_code = 2 });
                return;
            }
            team.target = 0;
            team.matching = false;
            Send(new OS2C_Team.ReplyStopTeamMatch { err_code = 1 });
            TellTeam(team, new OS2C_Team.NotifyTeamMatchTarMapID { tar_map_id = 0 });
        }

        private static void TellTeam(TeamState team, PKit.Message msg)
        {
            foreach (RoleState r in team.members) {
                r.session?.Send(msg);
            }
        }

        /// <summary>
        /// The leader of a team with a target, not full, calls for members in the world channel: the
        /// other roles online not in the team hear it (NotifyTeamWorldAD). No table gives a time
        /// between calls, so none is kept (NotifyNextTeamWorldADTime and refusal 15 stay unsent).
        /// </summary>
        private void OnRequestPublishTeamWorldAD(C2OS_Team.RequestPublishTeamWorldAD msg)
        {
            TeamState team = role.team;
            if (team == null || team.leader != role.id || team.target == 0 || team.members.Count >= TEAM_MAX) {
                return;
            }
            foreach (Session s in State.online.Values) {
                if (s.role.team != team) {
                    s.Send(new OS2C_Team.NotifyTeamWorldAD { map_id = team.target, team_id = (ushort)team.id, role_name = role.name, vip_level = msg.vip_level });
                }
            }
        }

        /// <summary>
        /// A role with no team answers a team's call in the world channel: it joins that team while
        /// the team still has that target and room (else 6, as a full team), with no team of its own (else 2).
        /// </summary>
        private void OnRequestAnswerTeamWorldAD(TELNERIO.Proto.C2SS_Team.RequestAnswerTeamWorldAD msg)
        {
            TeamState team = null;
            foreach (Session s in State.online.Values) {
                if (s.role.team != null && s.role.team.id == msg.team_id) {
                    team = s.role.team;
                }
            }
            ushort code = role.team != null ? (ushort)2 : team == null || team.target != msg.map_id || team.members.Count >= TEAM_MAX ? (ushort)6 : (ushort)1;
            Send(new TELNERIO.Proto.SS2C_Team.ReplyAnswerTeamWorldAD { map_id = msg.map_id, team_id = msg.team_id, err_code = code });
            if (code == 1) {
                JoinTeam(team, role);
                Send(new OS2C_Team.NotifyTeamMatchTarMapID { tar_map_id = team.target });
            }
        }

        /// <summary>
        /// A member calls its team's other online members to its place (on a normal map), paying
        /// Public_GlobalParameter 9538 diamonds, bound ones if it has enough, else unbound: each is
        /// asked (NotifyCallTeamMember) for 60 seconds.
        /// </summary>
        private void OnRequestCallTeamMember(TELNERIO.Proto.C2SS_Common.RequestCallTeamMember msg)
        {
            int price = Tables.Int("Public_GlobalParameter", 9538, "Parameter");
            List<RoleState> called = role.team == null ? new List<RoleState>() : role.team.members.FindAll(r => r != role && r.session != null);
            if (called.Count == 0 || Tables.Int("Map_Logic", role.map, "MapType") != 1 || !(role.bindSmoney >= price ? role.AddMoney(0, 0, -price) : role.AddMoney(0, -price))) {
                return;
            }
            role.callExpires = ServerState.Now() + 60;
            foreach (RoleState r in called) {
                r.session.Send(new TELNERIO.Proto.OS2C_Common.NotifyCallTeamMember {
                    host_role_id = role.id, host_name = role.name, map_id = role.map, pos_x = (int)role.x, pos_y = (int)role.y, expire_time = (uint)role.callExpires,
                });
            }
        }

        /// <summary>
        /// A called member's answer: yes while the call stands and the caller is still in its team
        /// takes it to the caller (ChangeMap); a call gone is NotFind; no tells the caller who refused.
        /// </summary>
        private void OnNotifyAnswerCallTeamMember(TELNERIO.Proto.C2SS_Common.NotifyAnswerCallTeamMember msg)
        {
            Session host;
            bool standing = State.online.TryGetValue(msg.host_role_id, out host) && host.role.team != null && host.role.team == role.team && ServerState.Now() < host.role.callExpires;
            if (!msg.is_agree) {
                host?.Send(new TELNERIO.Proto.OS2C_Common.NotifyCallTeamMemberResponse { is_agree = false, mate_name = role.name });
                return;
            }
            var reply = new S2C_Common.ReplyAnswerCallTeamMember { host_role_id = msg.host_role_id };
            reply.result_code = (ushort)(standing ? S2C_Common.ReplyAnswerCallTeamMember.EnumResultCode.Accept : S2C_Common.ReplyAnswerCallTeamMember.EnumResultCode.NotFind);
            Send(reply);
            if (standing) {
                ChangeMap(host.role.map, host.role.x, host.role.y);
            }
        }

        private void OnRequestAOITeamList(C2SS_Team.RequestAOITeamList msg)
        {
            var teams = new List<AOITeamData>();
            foreach (Session s in State.online.Values) {
                TeamState t = s.role.team;
                if (s.role.map == role.map && t != null && t.leader == s.role.id && t != role.team) {
                    teams.Add(new AOITeamData { leader_id = s.role.id, leader_name = s.role.name, leader_level = s.role.ws.level, leader_job = s.role.ws.job, team_id = t.id, team_member_count = (ushort)t.members.Count, team_tar_map_id = t.target });
                }
            }
            Send(new SS2C_Team.ReplyAOITeamList { aoi_team_list = teams, first_pack = true, last_pack = true });
        }

        private void OnRequestAOIPlayerDataList(C2SS_Team.RequestAOIPlayerDataList msg)
        {
            var players = new List<AOIPlayerData>();
            foreach (Session s in State.online.Values) {
                if (s != this && s.role.map == role.map) {
                    players.Add(new AOIPlayerData { aoi_id = s.role.id, combat_value = s.role.combatPower });
                }
            }
            Send(new SS2C_Team.ReplyAOIPlayerDataList { players = players });
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>The role's team, or null.</summary>
        public TeamState team;
        /// <summary>The team requests waiting for this role's answer: sub type and sender id.</summary>
        public readonly List<ulong[]> requests = new List<ulong[]>();
        /// <summary>The guild invites waiting for this role's answer: the guild by the inviter's id.</summary>
        public readonly Dictionary<ulong, ulong> guildInvites = new Dictionary<ulong, ulong>();
        /// <summary>Until when the role's call to its team stands (server seconds).</summary>
        public int callExpires;
    }
}
