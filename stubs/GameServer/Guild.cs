// Stands in for the game server's guild service: the guilds made in this run (name, faction,
// leader, bulletin, scale, fund, members with their titles, join applications), the guild list by
// page, create (paid as Public_Consume 3 says), apply and answer, member lists, bulletin, rename, titles, leader, kick and quit;
// the manor war between two guilds; what one member does reaches every member online.
using System.Collections.Generic;
using System.Linq;
using TELNERIO.Common.MediumGuildDef;
using TELNERIO.Common.PublicActionDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Common.WorldActivityDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.PropertyDispatch;
using TELNERIO.Proto.SS2C_Common;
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
        /// <summary>The leader's setting: an application joins at once.</summary>
        public bool autoPass;
        /// <summary>The activities started by hand (MediumGuild_Activity), by id: how often this week.</summary>
        public readonly Dictionary<ushort, ushort> activityStarts = new Dictionary<ushort, ushort>();
        /// <summary>Members in join order, with their title level (MGTitleLevelType).</summary>
        public readonly Dictionary<ulong, ushort> titles = new Dictionary<ulong, ushort>();
        /// <summary>Tech levels by tech id (MediumGuild_Technology); a tech not here is at level 0.</summary>
        public readonly Dictionary<ushort, ushort> techs = new Dictionary<ushort, ushort>();
        /// <summary>The manor's posts (MediumGuild_NpcPosition) with their guards, by post id.</summary>
        public readonly Dictionary<ushort, MGManorNpcData> posts = new Dictionary<ushort, MGManorNpcData>();
        /// <summary>The roles that applied, in order.</summary>
        public readonly List<ulong> applicants = new List<ulong>();
        /// <summary>The guild of its manor war (it declared on it, or was declared on by it), 0 for none.</summary>
        public ulong warTarget;
        /// <summary>It declared its manor war (rather than being declared on): the guild list shows it as one not declared on.</summary>
        public bool warDeclarer;
        /// <summary>Its members' kills of its war target's members in the manor war.</summary>
        public int warKills;
        /// <summary>Its members' war score: the hp of the war target's members they killed (as the battlefield's kills score).</summary>
        public int warScore;
    }

    public sealed partial class RoleState
    {
        /// <summary>The role's guild id, 0 for none.</summary>
        public ulong guild;
        /// <summary>The contribution the guild prays earned (their count is Role_LimitProperty MG_PRAY_COUNT's, Shops.cs limitsUsed).</summary>
        public int contribution;
        /// <summary>The guild whose manor the role entered last (its own, or in the war its war target's).</summary>
        public ulong manorGuild;
        /// <summary>The role's kills in its guild's manor war.</summary>
        public int warKills;
        /// <summary>The role's score in its guild's manor war: the hp of the roles it killed there.</summary>
        public int warScore;

        private void SeedGuild(WorldConfig world)
        {
        }
    }

    public sealed partial class Session
    {
        private const int GUILD_PAGE_SIZE = 8, PRAY_ACTION_LOW = 33, PRAY_ACTION_HIGH = 35, BUILD_CONSUME = 3;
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
                tech_effect_sum_data_list = g.techs.Select(t => Tables.Int(TechRow(t.Key, t.Value), "TechnologyEffectType")).Distinct()
                    .Select(e => new MGTechEffectData { TechnologyEffectType = (ushort)e, TechnologyEffectValue = (uint)TechEffect(g, e) }).ToList(),
                friend_list = new List<MGProfileForClient>(), enemy_list = new List<MGProfileForClient>(),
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
            // Founding costs Public_Consume 3 (GuildCreateLogic's CONSUME_ID); short, nothing is paid.
            Dictionary<string, string> cost = Consume(BUILD_CONSUME);
            if (cost != null && !PayConsume(cost)) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_BUILD, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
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
                    population = (ushort)g.titles.Count, population_max = (ushort)MemberMax(g), tenet = "", faction_level = g.faction,
                    mg_manor_war_status = ManorWarStatus(g, true),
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
                mg_status = (ushort)((g.nameRepeat ? MGStatusType.NAME_REPEAT : 0) | (g.autoPass ? MGStatusType.AUTO_PASS_JOIN_APPLICATION : 0)), mg_manor_war_status = ManorWarStatus(g),
                combat_value = g.titles.Keys.Sum(id => RoleById(id).combatPower),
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
            } else if (g.autoPass && g.titles.Count < MemberMax(g)) {
                Send(new ReplytMGJoin { mg_id = g.id });
                JoinGuild(g, role);
                return;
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
            if (g.titles.Count >= MemberMax(g)) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.max_member });
                return;
            }
            JoinGuild(g, r);
        }

        /// <summary>The leader sets whether an application joins at once (the client keeps the setting itself; MGInfo's mg_status carries it).</summary>
        private void OnRequestSetAutoPassJoinApplication(RequestSetAutoPassJoinApplication msg)
        {
            GuildState g = MyGuild();
            if (g == null || g.leader != role.id) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_AUTO_PASS_JOIN_APPLICATION, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            g.autoPass = msg.is_set;
        }

        /// <summary>The role joins the guild as a plain member: every member hears it, the role gets its profile.</summary>
        private void JoinGuild(GuildState g, RoleState r)
        {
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

        private static Dictionary<string, string> TechRow(ushort tech, ushort level)
        {
            return Tables.Rows("MediumGuild_Technology").Find(r => Tables.Int(r, "TechnologyID") == tech && Tables.Int(r, "TechnologyLevel") == level);
        }

        private static ushort TechLevel(GuildState g, ushort tech)
        {
            ushort level;
            return g.techs.TryGetValue(tech, out level) ? level : (ushort)0;
        }

        private void OnRequestTechList(RequestTechList msg)
        {
            GuildState g = MyGuild();
            var reply = new ReplyTechList { tech_list = new List<MGTechInfo>() };
            if (g != null) {
                foreach (KeyValuePair<ushort, ushort> t in g.techs) {
                    reply.tech_list.Add(new MGTechInfo { tech_id = t.Key, tech_level = t.Value });
                }
            }
            Send(reply);
        }

        /// <summary>
        /// The tech's row at its level gives the cost of the next (the guild's fund; wood, ore and
        /// jade the guild never gains here) and what it needs; the sum of the tech effects of that
        /// type reaches every member.
        /// </summary>
        private void OnRequestLevelUpTech(RequestLevelUpTech msg)
        {
            GuildState g = MyGuild();
            ushort level = g == null ? (ushort)0 : TechLevel(g, msg.tech_id);
            Dictionary<string, string> row = TechRow(msg.tech_id, level);
            ushort op = MGOpType.MGOT_LEVEL_UP_TECH;
            if (g == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_LEVEL_UP_TECH) == 0 || row == null
                || TechRow(msg.tech_id, (ushort)(level + 1)) == null || g.scale < Tables.Int(row, "ReqScaleLevel")
                || TechLevel(g, (ushort)Tables.Int(row, "PreTechnologyID")) < Tables.Int(row, "PreTechnologyLevel")
                || Tables.Int(row, "LevelUpResource1") + Tables.Int(row, "LevelUpResource2") + Tables.Int(row, "LevelUpResource3") > 0) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            int cost = Tables.Int(row, "LevelUpMoney");
            if (g.fund < cost) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_fund });
                return;
            }
            g.fund -= cost;
            g.techs[msg.tech_id] = ++level;
            ToGuild(g, new NotifyTechLevelUp { tech_id = msg.tech_id, tech_level = level, mg_fund = g.fund });
            ushort effect = (ushort)Tables.Int(row, "TechnologyEffectType");
            ToGuild(g, new NotifyMGTechEffectSumData { data = new MGTechEffectData { TechnologyEffectType = effect, TechnologyEffectValue = (uint)TechEffect(g, effect) } });
        }

        /// <summary>The sum of the guild's tech effects of that type, each at its tech's level.</summary>
        private static int TechEffect(GuildState g, int effect)
        {
            int sum = 0;
            foreach (KeyValuePair<ushort, ushort> t in g.techs) {
                Dictionary<string, string> at = TechRow(t.Key, t.Value);
                if (at != null && Tables.Int(at, "TechnologyEffectType") == effect) {
                    sum += Tables.Int(at, "TechnologyEffectValue");
                }
            }
            return sum;
        }

        /// <summary>The guild's member limit as the client counts it: its scale's MemberCountLimit and its techs' population effect.</summary>
        private static int MemberMax(GuildState g)
        {
            return Tables.Int("MediumGuild_Scale", g.scale, "MemberCountLimit") + TechEffect(g, MediumGuildTechEffectType.MGTET_ADD_POPULATION_MAX);
        }

        /// <summary>The scale's row (MediumGuild_Scale) gives the cost of the next one, in the guild's fund or the role's diamonds.</summary>
        private void OnRequestLevelUpScale(RequestLevelUpScale msg)
        {
            GuildState g = MyGuild();
            Dictionary<string, string> row = Tables.Row("MediumGuild_Scale", g == null ? 0 : g.scale);
            ushort op = MGOpType.MGOT_LEVEL_UP_SCALE;
            if (g == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_LEVEL_UP_MEDIUM_GUILD) == 0 || row == null
                || Tables.Row("MediumGuild_Scale", g.scale + 1) == null) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (msg.cost_type == MediumGuildFundType.MGFT_MG_FUND) {
                if (g.fund < Tables.Int(row, "ConsumeFund")) {
                    Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_fund });
                    return;
                }
                g.fund -= Tables.Int(row, "ConsumeFund");
                ToGuild(g, new NotifyChangeFund { fund = g.fund });
            } else if (!role.AddMoney(0, -Tables.Int(row, "ConsumeSmoney"))) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_smoney });
                return;
            }
            g.scale++;
            ToGuild(g, new NotifyLevelUpScale { scale_level = g.scale, role_id = role.id, role_name = role.name });
        }

        /// <summary>
        /// Takes a public action's cost in that kind of money (PublicActionConsumeType): SUCCESS, or
        /// the kind's not-enough code with nothing taken.
        /// </summary>
        private ushort PayActionCost(int kind, int cost)
        {
            return role.AddMoney(kind == PublicActionConsumeType.MONEY ? -cost : 0, kind == PublicActionConsumeType.SMONEY ? -cost : 0, kind == PublicActionConsumeType.BIND_SMONEY ? -cost : 0) ? (ushort)PublicActionReultCode.SUCCESS
                : kind == PublicActionConsumeType.MONEY ? (ushort)PublicActionReultCode.FAIL_NO_ENOUGH_MONEY
                : kind == PublicActionConsumeType.SMONEY ? (ushort)PublicActionReultCode.FAIL_NO_ENOUGH_SMONEY : (ushort)PublicActionReultCode.FAIL_NO_ENOUGH_BIND_SMONEY;
        }

        /// <summary>
        /// A public action but the pet egg draws and the exchanges (the guild prays, Public_ActionConsume/Gain): the count of its role limit
        /// (Role_LimitProperty), its cost by the row's formula (Public_ActionFormula) in the money the
        /// client chose, the gains: the role's gold and contribution, the guild's fund.
        /// </summary>
        private void OnRequestPublicAction(RequestPublicAction msg)
        {
            if (DrawPetEgg(msg.public_action_type) || Exchange(msg.public_action_type) || BuySpellExp(msg.public_action_type)) {
                return;
            }
            var reply = new ReplyPublicAction { public_action_type = msg.public_action_type };
            Dictionary<string, string> consume = null, gain = null;
            foreach (Dictionary<string, string> r in Tables.Rows("Public_ActionConsume")) {
                if (Tables.Int(r, "ActionType") == msg.public_action_type && Tables.Int(r, "ConsumeType") == msg.public_consume_type && Tables.Int(r, "Level") <= role.ws.level) {
                    consume = r;
                }
            }
            foreach (Dictionary<string, string> r in Tables.Rows("Public_ActionGain")) {
                if (Tables.Int(r, "ActionType") == msg.public_action_type && Tables.Int(r, "Level") <= role.ws.level) {
                    gain = r;
                }
            }
            GuildState g = MyGuild();
            bool pray = msg.public_action_type >= PRAY_ACTION_LOW && msg.public_action_type <= PRAY_ACTION_HIGH;
            if (consume == null || gain == null || (pray && (g == null || role.LimitUsed(LimitPropertyType.MG_PRAY_COUNT) >= Tables.Int("Role_LimitProperty", LimitPropertyType.MG_PRAY_COUNT, "UpperLimitValue")))) {
                reply.public_action_result_code = PublicActionReultCode.FAIL_OVER_ACTION_MAX;
                Send(reply);
                return;
            }
            int count = (pray ? role.LimitUsed(LimitPropertyType.MG_PRAY_COUNT) : 0) + 1;
            int cost = Tables.Formula(Tables.Int(consume, "FormulaID"), count);
            reply.public_action_result_code = PayActionCost(msg.public_consume_type, cost);
            if (reply.public_action_result_code != PublicActionReultCode.SUCCESS) {
                Send(reply);
                return;
            }
            role.AddMoney(Tables.Int(gain, "GainMoney"));
            if (pray) {
                role.limitsUsed[LimitPropertyType.MG_PRAY_COUNT] = count;
                SendLimit(LimitPropertyType.MG_PRAY_COUNT, count);
            }
            if (Tables.Int(gain, "GainContribute") != 0) {
                role.contribution += Tables.Int(gain, "GainContribute");
                Send(new NotifyClientUpdataProperty { obj_pro_data = new List<DispatchBaseData> { new DispatchBaseData { pro_type = DispatchPropertyType.DPT_CONTRIBUTION, pro_value = role.contribution } } });
            }
            if (g != null && Tables.Int(gain, "MediumGuildGainValue") != 0) {
                g.fund += Tables.Int(gain, "MediumGuildGainValue");
                ToGuild(g, new NotifyChangeFund { fund = g.fund });
            }
            Send(reply);
        }

        private const ushort MANOR_NPC_READY = 1, MANOR_NPC_ACTIVE = 3, MANOR_EVENT_GUARD_OUT = 6;

        private static int ManorMap()
        {
            return Tables.Int("Public_GlobalParameter", 122, "Parameter");
        }

        /// <summary>The guild whose manor the role is in (NotifyEnterScene instance_guild_id), on the manor map.</summary>
        private ulong InstanceGuild()
        {
            return role.map != 0 && role.map == ManorMap() ? role.manorGuild : 0;
        }

        /// <summary>The level of the tech tree's root, the first tech that needs none (the manor's altar).</summary>
        private static ushort RootTechLevel(GuildState g)
        {
            Dictionary<string, string> root = Tables.Rows("MediumGuild_Technology").Find(r => Tables.Int(r, "PreTechnologyID") == 0);
            return root == null ? (ushort)0 : TechLevel(g, (ushort)Tables.Int(root, "TechnologyID"));
        }

        private MGManorNpcData Post(GuildState g, ushort id)
        {
            MGManorNpcData post;
            if (!g.posts.TryGetValue(id, out post) && Tables.Row("MediumGuild_NpcPosition", id) != null) {
                g.posts[id] = post = new MGManorNpcData { pos_id = id, npc_status = MANOR_NPC_READY };
            }
            return post;
        }

        private void OnRequestManorInfo(RequestManorInfo msg)
        {
            GuildState g = MyGuild();
            if (g == null) {
                Send(new ReplyMGOp { op_result = (ushort)ReplyMGOp.mg_operators.not_in_mg });
                return;
            }
            var data = new MGManorData { map_id = (ushort)ManorMap(), mg_id = g.id, npc_list = new List<MGManorNpcData>() };
            foreach (Dictionary<string, string> r in Tables.Rows("MediumGuild_NpcPosition")) {
                data.npc_list.Add(Post(g, (ushort)Tables.Int(r, "PositionID")));
            }
            Send(new ReplyManorInfo { has_manor = true, mg_manor_data = data, root_tech_level = RootTechLevel(g) });
        }

        /// <summary>
        /// The guild's activities (MediumGuild_Activity) its scale and techs have opened, with how
        /// often each was started this week (one started stays started).
        /// </summary>
        private void OnRequestMGActivityList(RequestMGActivityList msg)
        {
            GuildState g = MyGuild();
            var reply = new ReplyMGActivityList { mg_activity_list = new List<MediumGuildActivityData>() };
            foreach (Dictionary<string, string> a in OpenActivities(g)) {
                ushort id = (ushort)Tables.Int(a, "ActivityID"), started;
                g.activityStarts.TryGetValue(id, out started);
                reply.mg_activity_list.Add(new MediumGuildActivityData { ActivityID = id, started_count = started, is_started = started > 0 });
            }
            Send(reply);
        }

        private List<Dictionary<string, string>> OpenActivities(GuildState g)
        {
            return g == null ? new List<Dictionary<string, string>>() : Tables.Rows("MediumGuild_Activity").FindAll(a => Tables.Int(a, "PreScaleLevel") <= g.scale
                && System.Array.TrueForAll(new[] { "1", "2" }, i => Tables.Int(a, "PreTechnologyID" + i) == 0
                    || TechLevel(g, (ushort)Tables.Int(a, "PreTechnologyID" + i)) >= Tables.Int(a, "PreTechnologyLevel" + i)));
        }

        /// <summary>
        /// A member with the right starts an opened activity that is not running, in its time
        /// (world_activity MG_ACTIVITY), with starts left this week (MaxCount): its ConsumeMoney
        /// comes from the guild's fund, and every member hears it started.
        /// </summary>
        private void OnRequestStartMGActivity(RequestStartMGActivity msg)
        {
            GuildState g = MyGuild();
            Dictionary<string, string> a = OpenActivities(g).Find(r => Tables.Int(r, "ActivityID") == msg.ActivityID);
            ushort started = 0, op = MGOpType.MGOT_MANUAL_START_MG_ACTIVITY;
            if (a == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_MANUAL_START_ACTIVITY) == 0 || g.activityStarts.TryGetValue(msg.ActivityID, out started)
                    || started >= Tables.Int(a, "MaxCount") || !State.WorldActivityOpen(WorldActivityType.MG_ACTIVITY)) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (g.fund < Tables.Int(a, "ConsumeMoney")) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_fund });
                return;
            }
            g.fund -= Tables.Int(a, "ConsumeMoney");
            g.activityStarts[msg.ActivityID] = ++started;
            ToGuild(g, new NotifyChangeFund { fund = g.fund });
            ToGuild(g, new NotifyMGActivityStart { ActivityID = msg.ActivityID, is_start = true, started_count = started, role_name = role.name });
        }

        /// <summary>
        /// A guard of a type the post employs (EmployValue bits), at the root tech's level
        /// (MediumGuild_Npc), paid from the guild's fund, stands at a ready post.
        /// </summary>
        private void OnRequestBuyGuard(RequestBuyGuard msg)
        {
            GuildState g = MyGuild();
            MGManorNpcData post = g == null ? null : Post(g, msg.pos_id);
            ushort level = g == null ? (ushort)0 : RootTechLevel(g);
            Dictionary<string, string> guard = Tables.Rows("MediumGuild_Npc").Find(r => Tables.Int(r, "NpcType") == msg.npc_type && Tables.Int(r, "TechLevel") == level);
            ushort op = MGOpType.MGOT_BUY_MANOR_GUARD;
            if (post == null || guard == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_BUY_MANOR_GUARD) == 0
                || post.npc_status != MANOR_NPC_READY || (Tables.Int("MediumGuild_NpcPosition", msg.pos_id, "EmployValue") & msg.npc_type) == 0) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (g.fund < Tables.Int(guard, "ConsumeMoney")) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_fund });
                return;
            }
            g.fund -= Tables.Int(guard, "ConsumeMoney");
            post.npc_type = (ushort)msg.npc_type;
            post.npc_template = (ushort)Tables.Int(guard, "NpcTemplate");
            post.npc_status = MANOR_NPC_ACTIVE;
            ToGuild(g, new NotifyChangeFund { fund = g.fund });
            ToGuild(g, new NotifyManorNpcEvent {
                position_id = post.pos_id, event_type = MANOR_EVENT_GUARD_OUT, param1 = post.npc_template.ToString(System.Globalization.CultureInfo.InvariantCulture),
                param2 = "", param3 = "", param4 = "", param5 = "", param6 = "",
            });
        }

        /// <summary>
        /// A member enters its own guild's manor, or while the manor war is open its war target's: the
        /// manor map, where world.txt's map_spawn puts a role.
        /// </summary>
        private void OnRequestEnterGuildInst(RequestEnterGuildInst msg)
        {
            GuildState g = MyGuild();
            if (g == null || Spawn(ManorMap()) == null || (msg.guild_id != g.id && (msg.guild_id != g.warTarget || ManorWarStatus(g) != MGManorWarStatusType.OPENED))) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_ENTER_MG_MANOR, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            role.manorGuild = msg.guild_id;
            ChangeMapToSpawn((ushort)ManorMap());
        }

        /// <summary>
        /// The guild's manor war status (MGManorWarStatusType) by world-activity time: with a war
        /// target, declared until the war (world_activity OPEN_GUILD_FIGHT) begins, open while it
        /// lasts, finished after; without one, at peace (it may declare and be declared on) while the
        /// declaring (DECLARE_GUILD_FIGHT) is open, else not yet its time. As the guild list shows
        /// it, a guild that declared its war has no war declared on it.
        /// </summary>
        private ushort ManorWarStatus(GuildState g, bool listed = false)
        {
            if (g.warTarget == 0 || (listed && g.warDeclarer)) {
                return State.WorldActivityOpen(WorldActivityType.DECLARE_GUILD_FIGHT) ? (ushort)MGManorWarStatusType.PEACE : (ushort)MGManorWarStatusType.DECLARE_NOT_TIME;
            }
            WorldActivityTime war = State.WorldActivity(WorldActivityType.OPEN_GUILD_FIGHT);
            return war == null || ServerState.Now() < war.begin_time ? (ushort)MGManorWarStatusType.DECLARED
                : ServerState.Now() < war.end_time ? (ushort)MGManorWarStatusType.OPENED : (ushort)MGManorWarStatusType.FINISHED;
        }

        /// <summary>
        /// A guild with the right declares war on another guild, both at peace, paying
        /// Public_GlobalParameter 8120 (GUILD_MANOR_WAR_CONSUME_FUND) from its fund; the members of
        /// both guilds hear it, each told the other guild. When the war's time (world_activity
        /// OPEN_GUILD_FIGHT) ends, both hear that it is over.
        /// </summary>
        private void OnRequestDeclareWarManor(RequestDeclareWarManor msg)
        {
            GuildState g = MyGuild(), target;
            ushort op = MGOpType.MGOT_DECLARE_WAR_MANOR;
            if (g == null || !_guilds.TryGetValue(msg.tar_mg_id, out target) || target == g
                || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_DECLARE_MANOR_WAR) == 0
                || ManorWarStatus(g) != MGManorWarStatusType.PEACE || ManorWarStatus(target) != MGManorWarStatusType.PEACE) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            int cost = Tables.Int("Public_GlobalParameter", 8120, "Parameter");
            if (g.fund < cost) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_fund });
                return;
            }
            g.fund -= cost;
            g.warTarget = target.id;
            target.warTarget = g.id;
            g.warDeclarer = true;
            ToGuild(g, new NotifyChangeFund { fund = g.fund });
            ToGuild(g, new NotifyDeclareWarManor { mg_id = target.id, mg_name = target.name });
            ToGuild(target, new NotifyDeclareWarManor { is_target = true, mg_id = g.id, mg_name = g.name });
            WorldActivityTime war = State.WorldActivity(WorldActivityType.OPEN_GUILD_FIGHT);
            if (war != null) {
                System.Threading.Tasks.Task.Delay(System.TimeSpan.FromSeconds(System.Math.Max(0, (int)war.end_time - ServerState.Now()))).ContinueWith(_ => {
                    lock (State.sync) {
                        foreach (GuildState side in new[] { g, target }) {
                            ToGuild(side, new NotifyMGWarFightFinished());
                            ToGuild(side, new NotifyMGWarFinish());
                        }
                    }
                });
            }
        }

        /// <summary>The other guild of the role's guild's manor war (domain 0), null for none.</summary>
        private GuildState WarTarget()
        {
            GuildState g = MyGuild(), target;
            return g != null && _guilds.TryGetValue(g.warTarget, out target) ? target : null;
        }

        private void OnRequestMGWarTargetData(RequestMGWarTargetData msg)
        {
            GuildState target = msg.domain_id == 0 ? WarTarget() : null;
            Send(new ReplyMGWarTargetData { domain_id = msg.domain_id, mg_id = target == null ? 0 : target.id, mg_name = target == null ? "" : target.name });
        }

        /// <summary>The manor war's sides, their kills and scores.</summary>
        private void OnRequestViewMGWarData(RequestViewMGWarData msg)
        {
            GuildState target = msg.domain_id == 0 ? WarTarget() : null;
            var reply = new ReplyViewMGWarData { domain_id = msg.domain_id, tar_mg_name = "" };
            if (target != null) {
                reply.tar_mg_id = target.id;
                reply.tar_mg_name = target.name;
                reply.mg_kill = MyGuild().warKills;
                reply.tar_mg_kill = target.warKills;
                reply.your_kill = role.warKills;
                reply.mg_score = MyGuild().warScore;
                reply.tar_mg_score = target.warScore;
                reply.your_score = role.warScore;
            }
            Send(reply);
        }

        /// <summary>
        /// A kill in the open manor war, on the manor map, of a member of the war target: the
        /// role's and its guild's kills, and the foe's hp as their score (as a battlefield kill
        /// scores), the role's shown to it (domain 0, the manor).
        /// </summary>
        partial void KilledRole(RoleState foe)
        {
            GuildState g = MyGuild();
            if (g != null && foe.guild == g.warTarget && role.map == ManorMap() && ManorWarStatus(g) == MGManorWarStatusType.OPENED) {
                g.warKills++;
                Send(new NotifyYourMGWarKill { domain_id = 0, your_kill = ++role.warKills });
                g.warScore += foe.hpMax;
                Send(new NotifyYourMGWarScore { domain_id = 0, your_score = role.warScore += foe.hpMax });
            }
        }

        /// <summary>A domain (Domain_Template) a guild holds: the guild, the guild that declared war on it and its bid.</summary>
        private sealed class DomainHold
        {
            public ulong owner, attacker;
            public int bid;
        }

        /// <summary>The domains held, by domain id.</summary>
        private static readonly Dictionary<ushort, DomainHold> _domains = new Dictionary<ushort, DomainHold>();

        private DomainProfileData DomainProfile(ushort domain)
        {
            DomainHold hold;
            GuildState g = null;
            if (_domains.TryGetValue(domain, out hold)) {
                _guilds.TryGetValue(hold.owner, out g);
            }
            return new DomainProfileData {
                domain_id = domain, mg_id = g == null ? 0 : g.id, mg_name = g == null ? "" : g.name, mg_faction_level = g == null ? (short)0 : g.faction,
                is_real_occupied = g != null, war_status = hold != null && hold.attacker != 0 ? (ushort)MGManorWarStatusType.DECLARED : (ushort)MGManorWarStatusType.PEACE,
            };
        }

        /// <summary>Tells each member of the guild the domains it holds.</summary>
        private void SendGuildDomains(GuildState g)
        {
            var list = new List<ushort>();
            foreach (KeyValuePair<ushort, DomainHold> d in _domains) {
                if (d.Value.owner == g.id) {
                    list.Add(d.Key);
                }
            }
            ToGuild(g, new NotifyYourMGDomainList { domain_list = list });
        }

        private void OnRequestDomainList(RequestDomainList msg)
        {
            var reply = new ReplyDomainList { domains = new List<DomainProfileData>() };
            foreach (ushort domain in _domains.Keys) {
                reply.domains.Add(DomainProfile(domain));
            }
            Send(reply);
        }

        private void OnRequestDomainInfo(RequestDomainInfo msg)
        {
            DomainProfileData profile = DomainProfile(msg.domain_id);
            GuildState g, attacker = null;
            DomainHold hold;
            RoleState leader = _guilds.TryGetValue(profile.mg_id, out g) ? RoleById(g.leader) : null;
            if (_domains.TryGetValue(msg.domain_id, out hold)) {
                _guilds.TryGetValue(hold.attacker, out attacker);
            }
            Send(new ReplyDomainInfo { domain_id = msg.domain_id, domain_detail_data = new DomainDetailData {
                profile = profile, mg_leader_name = leader == null ? "" : leader.name,
                attack_mg_id = attacker == null ? 0 : attacker.id, attack_mg_name = attacker == null ? "" : attacker.name, bid_mg_fund = attacker == null ? 0 : hold.bid,
            } });
        }

        /// <summary>
        /// While the declaring is open (world_activity DECLARE_DOMAIN_FIGHT), a guild with the right
        /// takes a domain no guild holds, paying its OccupyFund from the guild's fund; on another
        /// guild's domain it declares war with a bid from its fund: at least the domain's
        /// DomainWarCost, or the standing bid and Public_GlobalParameter 8135 more.
        /// </summary>
        private void OnRequestDeclareWarDomain(RequestDeclareWarDomain msg)
        {
            GuildState g = MyGuild();
            Dictionary<string, string> row = Tables.Row("Domain_Template", msg.domain_id);
            ushort op = MGOpType.MGOT_DECLARE_WAR_DOMAIN;
            DomainHold hold;
            _domains.TryGetValue(msg.domain_id, out hold);
            if (g == null || row == null || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_DECLARE_DOMAIN_WAR) == 0
                || !State.WorldActivityOpen(WorldActivityType.DECLARE_DOMAIN_FIGHT) || (hold != null && (hold.owner == g.id || hold.attacker == g.id))) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            if (hold != null) {
                int least = hold.attacker == 0 ? Tables.Int(row, "DomainWarCost") : hold.bid + Tables.Int("Public_GlobalParameter", 8135, "Parameter");
                if (msg.bid_mg_fund < least || g.fund < msg.bid_mg_fund) {
                    Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_fund });
                    return;
                }
                g.fund -= msg.bid_mg_fund;
                hold.attacker = g.id;
                hold.bid = msg.bid_mg_fund;
                ToGuild(g, new NotifyChangeFund { fund = g.fund });
                ToGuild(g, new NotifyDomainDeclareSuccess { domain_id = msg.domain_id, bid_mg_fund = hold.bid, is_real_occupied = true });
                return;
            }
            if (g.fund < Tables.Int(row, "OccupyFund")) {
                Send(new ReplyMGOp { op_type = op, op_result = (ushort)ReplyMGOp.mg_operators.not_enough_fund });
                return;
            }
            g.fund -= Tables.Int(row, "OccupyFund");
            _domains[msg.domain_id] = new DomainHold { owner = g.id };
            ToGuild(g, new NotifyChangeFund { fund = g.fund });
            ToGuild(g, new NotifyDomainDeclareSuccess { domain_id = msg.domain_id });
            SendGuildDomains(g);
        }

        /// <summary>A member of the guild that holds the domain goes to its map (Domain_Template MapID, where world.txt's map_spawn puts a role).</summary>
        private void OnRequestEnterDomain(RequestEnterDomain msg)
        {
            GuildState g = MyGuild();
            DomainHold hold;
            ushort map = (ushort)Tables.Int("Domain_Template", msg.domain_id, "MapID");
            if (g == null || Spawn(map) == null || !_domains.TryGetValue(msg.domain_id, out hold) || hold.owner != g.id) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_ENTER_DOMAIN, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            ChangeMapToSpawn(map);
        }

        /// <summary>
        /// A member of the guild that holds the domain takes its daily reward once (its count is
        /// Role_LimitProperty TAKE_REWARD_COUNT_DOMAIN_1's, one a domain from there on): the
        /// domain's DailyFund goes to the guild's fund.
        /// </summary>
        private void OnRequestTakeDomainReward(RequestTakeDomainReward msg)
        {
            GuildState g = MyGuild();
            DomainHold hold;
            ushort counter = (ushort)(LimitPropertyType.TAKE_REWARD_COUNT_DOMAIN_1 + msg.domain_id - 1);
            if (g == null || msg.domain_id == 0 || !_domains.TryGetValue(msg.domain_id, out hold) || hold.owner != g.id || role.LimitUsed(counter) > 0) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_TAKE_DOMAIN_REWARD, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            role.limitsUsed[counter] = 1;
            SendLimit(counter, 1);
            g.fund += Tables.Int("Domain_Template", msg.domain_id, "DailyFund");
            ToGuild(g, new NotifyChangeFund { fund = g.fund });
        }

        /// <summary>While giving up is open (world_activity GIVE_UP_DOMAIN) a guild with the right lets its domain go.</summary>
        private void OnRequestGiveUpDomain(RequestGiveUpDomain msg)
        {
            GuildState g = MyGuild();
            DomainHold hold;
            if (g == null || !_domains.TryGetValue(msg.domain_id, out hold) || hold.owner != g.id
                || (Authority(g.titles[role.id]) & MediumGuildAuthorityValue.MGAV_GIVE_UP_DOMAIN) == 0 || !State.WorldActivityOpen(WorldActivityType.GIVE_UP_DOMAIN)) {
                Send(new ReplyMGOp { op_type = MGOpType.MGOT_GIVE_UP_DOMAIN, op_result = (ushort)ReplyMGOp.mg_operators.unable_to_do });
                return;
            }
            _domains.Remove(msg.domain_id);
            ToGuild(g, new NotifyGiveUpDomain { domain_id = msg.domain_id });
            SendGuildDomains(g);
        }
    }
}
