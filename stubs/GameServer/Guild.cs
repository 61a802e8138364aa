// Stands in for the game server's guild service: the guilds made in this run (name, faction,
// leader, bulletin, scale, fund, members with their titles, join applications), the guild list by
// page, create, apply and answer, member lists, bulletin, rename, titles, leader, kick and quit;
// what one member does reaches every member online.
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;
using TELNERIO.Proto.C2OS_MG;
using TELNERIO.Proto.OS2C_MG;

namespace GameServer
{
    public sealed class GuildState
    {
        public ulong id;
        public string name;
        public short faction;
        public ulong leader;
        public string bulletin = "";
        public ushort scale = 1;
        public int fund;
        /// <summary>Another server's guild holds the name too (world.txt mg_name_taken): the leader may rename it once.</summary>
        public bool nameRepeat;
        /// <summary>Members in join order, with their title level (MGTitleLevelType).</summary>
        public readonly Dictionary<ulong, ushort> titles = new Dictionary<ulong, ushort>();
        /// <summary>The roles that applied, in order.</summary>
        public readonly List<ulong> applicants = new List<ulong>();
    }

    public sealed partial class RoleState
    {
        /// <summary>The role's guild id, 0 for none.</summary>
        public ulong guild;

        private void SeedGuild(WorldConfig world)
        {
        }
    }

    public sealed partial class Session
    {
        private const int GUILD_PAGE_SIZE = 8, GUILD_MEMBER_MAX = 50;
        private static readonly Dictionary<ulong, GuildState> _guilds = new Dictionary<ulong, GuildState>();
        private static ulong _nextGuild = 1;

        private GuildState MyGuild()
        {
            GuildState g;
            return role != null && _guilds.TryGetValue(role.guild, out g) ? g : null;
        }

        private static uint Authority(ushort title)
        {
            return title == MGTitleLevelType.LEADER ? (uint)MediumGuildAuthorityValue.MGAV_ALL
                : title == MGTitleLevelType.VICE_LEADER ? (uint)(MediumGuildAuthorityValue.MGAV_INVITATION_AND_APPLICATION_HANDLE | MediumGuildAuthorityValue.MGAV_KICK_MEMEBER | MediumGuildAuthorityValue.MGAV_PUBLISH_BULLETIN_AND_TENET)
                : 0u;
        }

        private RoleState RoleById(ulong id)
        {
            foreach (RoleState r in State.Roles()) {
                if (r.id == id) {
                    return r;
                }
            }
            return null;
        }

        /// <summary>Sends to every member of the guild who is online.</summary>
        private void ToGuild(GuildState g, PKit.Message msg)
        {
            foreach (ulong id in g.titles.Keys) {
                Session s;
                if (State.online.TryGetValue(id, out s)) {
                    s.Send(msg);
                }
            }
        }

        private void SendGuildProfile(Session to, GuildState g, bool login)
        {
            ushort title = g.titles[to.role.id];
            to.Send(new NotifyMGProfileInfo {
                mg_id = g.id, mg_name = g.name, bulletin = g.bulletin, title_level = title, authority_value = Authority(title),
                mg_faction_level = g.faction, is_login = login,
                tech_effect_sum_data_list = new List<MGTechEffectData>(), friend_list = new List<MGProfileForClient>(), enemy_list = new List<MGProfileForClient>(),
            });
        }

        private void EnterGuild()
        {
            GuildState g = MyGuild();
            if (g != null) {
                SendGuildProfile(this, g, true);
            }
        }

        private void OnRequestBuildMG(RequestBuildMG msg)
        {
            string name = msg.name == null ? "" : msg.name.Trim();
            if (role.guild != 0) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_BUILD, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (name.Length == 0) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_BUILD, op_result = (ushort)ReplyMGOp.mg_operators.name_length });
                return;
            }
            foreach (GuildState other in _guilds.Values) {
                if (other.name == name) {
                    Send(new ReplyMGOp { op_type = MGOpType.MGOT_BUILD, op_result = (ushort)ReplyMGOp.mg_operators.mg_name_repeat });
                    return;
                }
            }
            var g = new GuildState { id = _nextGuild++, name = name, faction = msg.faction_level, leader = role.id, bulletin = msg.tenet ?? "",
                nameRepeat = State.world.All("mg_name_taken").Exists(v => v[0] == name) };
            g.titles[role.id] = MGTitleLevelType.LEADER;
            _guilds[g.id] = g;
            role.guild = g.id;
            foreach (GuildState other in _guilds.Values) {
                other.applicants.Remove(role.id);
            }
            Send(new NotifyBuildMG { mg_id = g.id, mg_name = g.name });
            SendGuildProfile(this, g, false);
        }

        private void OnRequestMGList(RequestMGList msg)
        {
            var all = new List<GuildState>(_guilds.Values);
            int pages = (all.Count + GUILD_PAGE_SIZE - 1) / GUILD_PAGE_SIZE;
            int page = msg.page_index < 1 ? 1 : msg.page_index;
            var reply = new ReplyMGList { mg_list = new List<OtherMGInfo>(), page_index = (ushort)page, page_max = (ushort)pages };
            for (int i = (page - 1) * GUILD_PAGE_SIZE; i < all.Count && i < page * GUILD_PAGE_SIZE; i++) {
                GuildState g = all[i];
                RoleState leader = RoleById(g.leader);
                reply.mg_list.Add(new OtherMGInfo {
                    mg_id = g.id, mg_name = g.name, leader_name = leader == null ? "" : leader.name, scale_level = g.scale,
                    population = (ushort)g.titles.Count, population_max = GUILD_MEMBER_MAX, tenet = "", faction_level = g.faction,
                });
            }
            Send(reply);
        }

        private void OnRequestMGJoinApplicationList(RequestMGJoinApplicationList msg)
        {
            var reply = new ReplyMGJoinApplicationList { mg_ids = new List<ulong>() };
            foreach (GuildState g in _guilds.Values) {
                if (g.applicants.Contains(role.id)) {
                    reply.mg_ids.Add(g.id);
                }
            }
            Send(reply);
        }

        private void OnRequestMGInfo(RequestMGInfo msg)
        {
            GuildState g = MyGuild();
            if (g == null) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.not_in_mg });
                return;
            }
            RoleState leader = RoleById(g.leader);
            Send(new ReplyMGInfo { mg_info = new MGInfo {
                mg_id = g.id, mg_name = g.name, leader_id = g.leader, leader_name = leader == null ? "" : leader.name,
                bulletin = g.bulletin, tenet = "", scale_level = g.scale, fund = g.fund, faction_level = g.faction,
                mg_status = g.nameRepeat ? (ushort)MGStatusType.NAME_REPEAT : (ushort)0,
            } });
        }

        private MGMemberInfoBase MemberBase(GuildState g, ulong id)
        {
            RoleState r = RoleById(id);
            return new MGMemberInfoBase {
                role_id = id, name = r.name, sex = r.ws.sex, job = r.ws.job, level = r.ws.level, title_level = g.titles[id],
                authority = Authority(g.titles[id]), role_logout_time = r.session == null ? (uint)ServerState.Now() : 0u,
            };
        }

        private void OnRequestMGMemberListBase(RequestMGMemberListBase msg)
        {
            GuildState g = MyGuild();
            var reply = new ReplyMGMemberListBase { member_list = new List<MGMemberInfoBase>() };
            if (g != null) {
                foreach (ulong id in g.titles.Keys) {
                    reply.member_list.Add(MemberBase(g, id));
                }
            }
            Send(reply);
        }

        private void OnRequestMGMemberListDetail(RequestMGMemberListDetail msg)
        {
            GuildState g = MyGuild();
            var reply = new ReplyMGMemberListDetail { member_list = new List<MGMemberInfoDetail>() };
            if (g != null) {
                foreach (ulong id in g.titles.Keys) {
                    if (msg.members == null || msg.members.Count == 0 || msg.members.Contains(id)) {
                        reply.member_list.Add(new MGMemberInfoDetail { role_id = id, map_id = RoleById(id).map });
                    }
                }
            }
            Send(reply);
        }

        private MGJoinApplicationForAnswer Application(RoleState r)
        {
            return new MGJoinApplicationForAnswer { role_id = r.id, name = r.name, job = r.ws.job, level = r.ws.level };
        }

        /// <summary>The guild's members who may answer applications, online.</summary>
        private void ToAnswerers(GuildState g, PKit.Message msg)
        {
            foreach (KeyValuePair<ulong, ushort> m in g.titles) {
                Session s;
                if ((Authority(m.Value) & MediumGuildAuthorityValue.MGAV_INVITATION_AND_APPLICATION_HANDLE) != 0 && State.online.TryGetValue(m.Key, out s)) {
                    s.Send(msg);
                }
            }
        }

        private void OnRequestMGJoin(RequestMGJoin msg)
        {
            GuildState g;
            if (!_guilds.TryGetValue(msg.mg_id, out g)) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.not_in_mg });
                return;
            }
            if (role.guild != 0) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (msg.is_cancel) {
                g.applicants.Remove(role.id);
            } else if (!g.applicants.Contains(role.id)) {
                g.applicants.Add(role.id);
            }
            Send(new ReplytMGJoin { mg_id = g.id, is_cancel = msg.is_cancel });
            ToAnswerers(g, new NotifyMGJoinApplication { is_cancel = msg.is_cancel, join_application = Application(role) });
        }

        private void OnRequestMGJoinApplicationListForAnswer(RequestMGJoinApplicationListForAnswer msg)
        {
            GuildState g = MyGuild();
            var reply = new ReplyMGJoinApplicationListForAnswer { join_application_list = new List<MGJoinApplicationForAnswer>() };
            if (g != null) {
                foreach (ulong id in g.applicants) {
                    reply.join_application_list.Add(Application(RoleById(id)));
                }
            }
            Send(reply);
        }

        private void OnRequestMGAnswerJoin(RequestMGAnswerJoin msg)
        {
            GuildState g = MyGuild();
            if (g == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_INVITATION_AND_APPLICATION_HANDLE) == 0) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (!g.applicants.Remove(msg.applicant_id)) {
                return;
            }
            ToAnswerers(g, new NotifyDeleteJoinApplication { applicant_id = msg.applicant_id });
            RoleState r = RoleById(msg.applicant_id);
            if (!msg.is_agree || r.guild != 0) {
                if (r.session != null && !msg.is_agree) {
                    r.session.Send(new NotifyRefuseMGJoin { mg_id = g.id, mg_name = g.name });
                }
                return;
            }
            if (g.titles.Count >= GUILD_MEMBER_MAX) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.max_member });
                return;
            }
            foreach (GuildState other in _guilds.Values) {
                other.applicants.Remove(r.id);
            }
            ToGuild(g, new NotifyJoinMG {
                role_id = r.id, name = r.name, sex = r.ws.sex, job = r.ws.job, level = r.ws.level, title_level = MGTitleLevelType.NOBODY,
                role_logout_time = r.session == null ? (uint)ServerState.Now() : 0u,
            });
            g.titles[r.id] = MGTitleLevelType.NOBODY;
            r.guild = g.id;
            if (r.session != null) {
                SendGuildProfile(r.session, g, false);
            }
        }

        private void OnRequestModBulletin(RequestModBulletin msg)
        {
            GuildState g = MyGuild();
            if (g == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_PUBLISH_BULLETIN_AND_TENET) == 0) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            g.bulletin = msg.bulletin ?? "";
            ToGuild(g, new NotifyModBulletin { bulletin = g.bulletin, role_id = role.id });
        }

        /// <summary>A member leaves (kicker 0) or is kicked: every member, and the one who left, hears it.</summary>
        private void RemoveMember(GuildState g, RoleState who, RoleState kicker)
        {
            var notice = new NotifyQuitMG { role_id = who.id, name = who.name, kicker_id = kicker == null ? 0 : kicker.id, kicker_name = kicker == null ? "" : kicker.name };
            ToGuild(g, notice);
            g.titles.Remove(who.id);
            who.guild = 0;
            if (g.titles.Count == 0) {
                _guilds.Remove(g.id);
            }
        }

        private void OnRequestQuitMG(RequestQuitMG msg)
        {
            GuildState g = MyGuild();
            if (g == null) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.not_in_mg });
                return;
            }
            if (g.leader == role.id && g.titles.Count > 1) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.leader_must_be_zero });
                return;
            }
            RemoveMember(g, role, null);
        }

        private void OnRequestKickOffMG(RequestKickOffMG msg)
        {
            GuildState g = MyGuild();
            if (g == null || !g.titles.ContainsKey(msg.role_id) || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_KICK_MEMEBER) == 0) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (msg.role_id == role.id) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.op_on_self });
                return;
            }
            RemoveMember(g, RoleById(msg.role_id), role);
        }

        private void OnRequestAppointMGLeader(RequestAppointMGLeader msg)
        {
            GuildState g = MyGuild();
            if (g == null || g.leader != role.id || !g.titles.ContainsKey(msg.role_id) || msg.role_id == role.id) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            RoleState next = RoleById(msg.role_id);
            g.leader = next.id;
            g.titles[next.id] = MGTitleLevelType.LEADER;
            g.titles[role.id] = MGTitleLevelType.NOBODY;
            ToGuild(g, new NotifyMGNewLeader { role_id = next.id, name = next.name });
            ToGuild(g, new NotifySetOfficer { tar_role_id = next.id, tar_name = next.name, op_role_id = role.id, op_name = role.name, title_level = MGTitleLevelType.LEADER, is_up = true });
            ToGuild(g, new NotifySetOfficer { tar_role_id = role.id, tar_name = role.name, op_role_id = role.id, op_name = role.name, title_level = MGTitleLevelType.NOBODY });
            foreach (ulong id in new[] { next.id, role.id }) {
                Session s;
                if (State.online.TryGetValue(id, out s)) {
                    SendGuildProfile(s, g, true);
                }
            }
        }

        /// <summary>A member's title one step up or down, between NOBODY and VICE_LEADER.</summary>
        private void OnRequestSetOfficer(RequestSetOfficer msg)
        {
            GuildState g = MyGuild();
            ushort title;
            if (g == null || !g.titles.TryGetValue(msg.target_role_id, out title) || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_SET_OFFICER) == 0
                || msg.target_role_id == g.leader) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.invalid_title });
                return;
            }
            title = (ushort)(msg.is_up ? title + 1 : title - 1);
            if (title < MGTitleLevelType.NOBODY || title > MGTitleLevelType.VICE_LEADER) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.invalid_title });
                return;
            }
            g.titles[msg.target_role_id] = title;
            RoleState target = RoleById(msg.target_role_id);
            ToGuild(g, new NotifySetOfficer { tar_role_id = target.id, tar_name = target.name, op_role_id = role.id, op_name = role.name, title_level = title, is_up = msg.is_up });
            if (target.session != null) {
                SendGuildProfile(target.session, g, true);
            }
        }

        private void OnRequestMGRename(RequestMGRename msg)
        {
            GuildState g = MyGuild();
            string name = msg.new_mg_name == null ? "" : msg.new_mg_name.Trim();
            if (g == null || g.leader != role.id || !g.nameRepeat) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (name.Length == 0) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.name_length });
                return;
            }
            foreach (GuildState other in _guilds.Values) {
                if (other.name == name) {
                    Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.mg_name_repeat });
                    return;
                }
            }
            g.name = name;
            g.nameRepeat = false;
            ToGuild(g, new NotifyMGRename { new_mg_name = name });
        }
    }
}
