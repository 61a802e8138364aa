// Stands in for the game's social server: the name lookup over every role of the run; each
// role's friends, foes and blocked roles (adding, removing, viewing, with their online state from
// the sessions, and NotifyOnOffLine to the roles that list it when it enters or leaves); red
// packets (the sender pays count shares of gold, the other roles in the world are told, each
// takes one share once, as bound gold, while shares remain); couples and brotherhoods (the
// leader of a team asks, every other member is asked and, once all agree, the bond holds them
// all: a couple is two roles, of opposite sex while Public_SystemParameter 27 says so; the one who
// asks pays the ceremony, Social_Party, and one couple ring or brotherhood wine, once the bond holds);
// the role's money as mails and red packets change it.
using System.Collections.Generic;
using TELNERIO.Common.FriendDef;
using TELNERIO.Common.RedPacketDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.PropertyDispatch;
using C2OS_Common = TELNERIO.Proto.C2OS_Common;
using C2OS_Friend = TELNERIO.Proto.C2OS_Friend;
using C2SS_Common = TELNERIO.Proto.C2SS_Common;
using TELNERIO.Common.FamilyDef;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;
using OS2C_Common = TELNERIO.Proto.OS2C_Common;
using OS2C_Friend = TELNERIO.Proto.OS2C_Friend;

namespace GameServer
{
    public sealed partial class Session
    {
        private void OnRequestRoleList(C2OS_Common.RequestRoleList msg)
        {
            var list = new List<RoleIDAndName>();
            foreach (RoleState r in State.Roles()) {
                if (r.name == msg.target_name) {
                    list.Add(new RoleIDAndName { role_id = r.id, name = r.name, platform_flag = msg.target_platform_flag, portal_flag = r.ws.portal_flag });
                }
            }
            Send(new OS2C_Common.ReplyRoleList { role_list = list });
        }

        private static PersonalRelationData Relation(RoleState r)
        {
            return new PersonalRelationData {
                role_id = r.id, role_name = r.name, sex = r.ws.sex, level = r.ws.level, job = r.ws.job, map_id = r.map, online = r.session != null, combat_value = (uint)r.combatPower,
            };
        }

        private List<ulong> Relations(int type)
        {
            List<ulong> list;
            if (!role.relations.TryGetValue(type, out list)) {
                list = role.relations[type] = new List<ulong>();
            }
            return list;
        }

        private void OnRequestHandlePersonalRelation(C2OS_Friend.RequestHandlePersonalRelation msg)
        {
            RoleState target = null;
            foreach (RoleState r in State.Roles()) {
                if (r.id == msg.target_id) {
                    target = r;
                }
            }
            if (target == null || target == role) {
                return;
            }
            List<ulong> list = Relations(msg.personal_relation_type);
            list.Remove(target.id);
            if (msg.is_add) {
                list.Add(target.id);
            }
            Send(new OS2C_Friend.ReplyHandlePersonalRelation { result_code = 1, personal_relation_type = msg.personal_relation_type, is_add = msg.is_add, pr_data = Relation(target) });
        }

        private void OnRequestViewPersonalRelation(C2OS_Friend.RequestViewPersonalRelation msg)
        {
            var players = new List<PersonalRelationData>();
            foreach (RoleState r in State.Roles()) {
                if (Relations(msg.personal_relation_type).Contains(r.id)) {
                    players.Add(Relation(r));
                }
            }
            Send(new OS2C_Friend.ReplyViewPersonalRelation { personal_relation_type = msg.personal_relation_type, players = players });
        }

        private void OnRequestViewPersonalRelationChange(C2OS_Friend.RequestViewPersonalRelationChange msg)
        {
            var changes = new List<OS2C_Friend.PersonalRelationChange>();
            foreach (RoleState r in State.Roles()) {
                if (msg.roles.Contains(r.id)) {
                    changes.Add(new OS2C_Friend.PersonalRelationChange { role_id = r.id, level = r.ws.level, map_id = r.map, combat_value = (uint)r.combatPower });
                }
            }
            Send(new OS2C_Friend.ReplyViewPersonalRelationChange { personal_relation_type = msg.personal_relation_type, role_changes = changes });
        }

        private void EnterSocial()
        {
            TellOnOffLine(true);
        }

        private void LeaveSocial()
        {
            TellOnOffLine(false);
        }

        /// <summary>Tells the online roles that list this one that it came online or went offline.</summary>
        private void TellOnOffLine(bool online)
        {
            foreach (Session s in State.online.Values) {
                foreach (var kv in s.role.relations) {
                    if (s != this && kv.Value.Contains(role.id)) {
                        s.Send(new OS2C_Friend.NotifyOnOffLine { personal_relation_type = (ushort)kv.Key, role_id = role.id, role_name = role.name, sex = role.ws.sex, job = role.ws.job, online = online, combat_value = (uint)role.combatPower });
                    }
                }
            }
        }

        /// <summary>The red packets of the run with shares left, and who took one of each.</summary>
        private static readonly List<RedPacketData> _redPackets = new List<RedPacketData>();
        private static readonly Dictionary<uint, List<ulong>> _redPacketTakers = new Dictionary<uint, List<ulong>>();
        private static uint _nextRedPacket = 1;

        private void OnRequestGiveRedPacket(C2OS_Common.RequestGiveRedPacket msg)
        {
            long cost = (long)msg.bind_smoney * msg.count;
            if (msg.bind_smoney <= 0 || msg.count == 0 || cost > role.smoney) {
                return;
            }
            GiveMoney(0, -(int)cost, 0);
            var packet = new RedPacketData { ser_id = _nextRedPacket++, type = 1, sender_name = role.name, bind_smoney = msg.bind_smoney, count = (int)msg.count, names = new List<string> { role.name } };
            _redPackets.Add(packet);
            _redPacketTakers[packet.ser_id] = new List<ulong> { role.id };
            foreach (Session s in State.online.Values) {
                if (s != this) {
                    s.Send(new OS2C_Common.NotifyRedPacket { data = packet });
                }
            }
        }

        private void OnRequestTakeRedPacket(C2OS_Common.RequestTakeRedPacket msg)
        {
            RedPacketData packet = _redPackets.Find(p => p.ser_id == msg.ser_id);
            if (packet == null || _redPacketTakers[packet.ser_id].Contains(role.id)) {
                Send(new OS2C_Common.ReplyTakeRedPacket { ser_id = msg.ser_id, result_code = 2 });
                return;
            }
            _redPacketTakers[packet.ser_id].Add(role.id);
            if (--packet.count == 0) {
                _redPackets.Remove(packet);
            }
            GiveMoney(0, 0, packet.bind_smoney);
            Send(new OS2C_Common.ReplyTakeRedPacket { ser_id = msg.ser_id, result_code = 1 });
        }

        private void OnRequestBuildFamily(C2SS_Common.RequestBuildFamily msg)
        {
            TeamState team = role.team;
            var partners = team == null || team.leader != role.id ? null : team.members.FindAll(r => r != role && r.session != null);
            if (partners == null || partners.Count == 0 || (msg.family_member_type == 1 && (partners.Count != 1 || (partners[0].ws.sex == role.ws.sex && SameSexCouplesBarred())))) {
                Send(new SS2C_Common.ReplyBuildFamily { family_member_type = msg.family_member_type, party_id = msg.party_id, result_code = 8, result_names = new List<string>() });
                return;
            }
            ushort cost = PayCeremony(msg.family_member_type, msg.party_id, partners, false);
            if (cost != 1) {
                Send(new SS2C_Common.ReplyBuildFamily { family_member_type = msg.family_member_type, party_id = msg.party_id, result_code = cost, result_names = new List<string> { role.name } });
                return;
            }
            var bonded = team.members.FindAll(r => r.families.ContainsKey(msg.family_member_type));
            if (bonded.Count > 0) {
                Send(new SS2C_Common.ReplyBuildFamily { family_member_type = msg.family_member_type, party_id = msg.party_id, result_code = 5, result_names = bonded.ConvertAll(r => r.name) });
                return;
            }
            role.familyAsked = new List<RoleState>(partners);
            foreach (RoleState r in partners) {
                r.session.Send(new SS2C_Common.NotifyBuildFamily { family_member_type = msg.family_member_type, party_id = msg.party_id, host_role_id = role.id });
            }
        }

        private void OnNotifyAnswerBuildFamily(C2SS_Common.NotifyAnswerBuildFamily msg)
        {
            if (!State.online.TryGetValue(msg.host_role_id, out Session host) || host.role.familyAsked == null || !host.role.familyAsked.Contains(role)) {
                return;
            }
            if (!msg.is_agree) {
                host.role.familyAsked = null;
                host.Send(new SS2C_Common.ReplyBuildFamily { family_member_type = msg.family_member_type, party_id = msg.party_id, result_code = 12, result_names = new List<string> { role.name } });
                return;
            }
            host.role.familyAsked.Remove(role);
            role.familyAgreed = true;
            if (host.role.familyAsked.Count > 0) {
                return;
            }
            host.role.familyAsked = null;
            var members = host.role.team.members.FindAll(r => r == host.role || r.familyAgreed);
            ushort paid = host.PayCeremony(msg.family_member_type, msg.party_id, members.FindAll(r => r != host.role), true);
            if (paid != 1) {
                members.ForEach(r => r.familyAgreed = false);
                host.Send(new SS2C_Common.ReplyBuildFamily { family_member_type = msg.family_member_type, party_id = msg.party_id, result_code = paid, result_names = new List<string> { host.role.name } });
                return;
            }
            foreach (RoleState r in members) {
                r.familyAgreed = false;
                r.families[msg.family_member_type] = members;
            }
            host.Send(new SS2C_Common.ReplyBuildFamily { family_member_type = msg.family_member_type, party_id = msg.party_id, result_code = 1, result_names = new List<string>() });
            members[0].familyBuilt = (uint)ServerState.Now();
            foreach (RoleState r in members) {
                r.session?.Send(new SS2C_Common.NotifyFamilyMemberList { family_data = FamilyData(r, msg.family_member_type), family_event = 2 });
            }
        }

        /// <summary>Whether the server's switch (Public_SystemParameter 27) bars a couple of one sex.</summary>
        private static bool SameSexCouplesBarred()
        {
            return Tables.Int("Public_SystemParameter", 27, "zhCN") != 0;
        }

        /// <summary>
        /// The ceremony's cost for the role asking (Social_Party: its gold or diamonds, times
        /// Public_GlobalParameter 8212 for a couple of one sex when that is above 1) and the item the
        /// bond needs (8202 the couple ring, 8208 the brotherhood wine): 1 when the role has them, and
        /// then, when take, they are taken; else 2 (gold), 3 (diamonds) or 9 (the item), nothing taken.
        /// </summary>
        private ushort PayCeremony(ushort type, ushort party, List<RoleState> partners, bool take)
        {
            Dictionary<string, string> row = Tables.Rows("Social_Party").Find(r => Tables.Int(r, "SocialType") == type && Tables.Int(r, "PartyID") == party);
            if (row == null) {
                return 8;
            }
            int times = Tables.Int("Public_GlobalParameter", 8212, "Parameter");
            if (type != 1 || partners[0].ws.sex != role.ws.sex || times <= 1) {
                times = 1;
            }
            int gold = Tables.Int(row, "ConsumeMoney") * times, diamonds = Tables.Int(row, "ConsumeSMoney") * times;
            ushort item = (ushort)Tables.Int("Public_GlobalParameter", type == 1 ? 8202 : 8208, "Parameter");
            ushort code = role.money < gold ? (ushort)2 : role.smoney < diamonds ? (ushort)3 : role.CountItem(item) < 1 ? (ushort)9 : (ushort)1;
            if (code == 1 && take) {
                role.AddMoney(-gold, -diamonds);
                role.TakeItems(item, 1);
            }
            return code;
        }

        private void OnRequestFamilyMemberList(C2SS_Common.RequestFamilyMemberList msg)
        {
            if (role.families.ContainsKey(msg.family_member_type)) {
                Send(new SS2C_Common.NotifyFamilyMemberList { family_data = FamilyData(role, msg.family_member_type) });
            }
        }

        /// <summary>The bond of a kind as the role sees it: its other members, the summons it made today.</summary>
        private static FamilyDataClient FamilyData(RoleState r, ushort type)
        {
            List<RoleState> members = r.families[type];
            ushort calls;
            r.familyCalls.TryGetValue(type, out calls);
            var data = new FamilyDataClient { family_member_type = type, family_level = 1, call_count = calls, build_time = members[0].familyBuilt, member_list = new List<FamilyMemberData>() };
            foreach (RoleState m in members) {
                if (m != r) {
                    data.member_list.Add(FamilyMember(m));
                }
            }
            return data;
        }

        private static FamilyMemberData FamilyMember(RoleState m)
        {
            return new FamilyMemberData { role_id = m.id, name = m.name, job = m.ws.job, level = m.ws.level, combat_power = m.combatPower };
        }

        /// <summary>A brotherhood holds at most this many roles (BrotherhoodLogic.CanIntakeMember: four besides the role).</summary>
        private const int BROTHERHOOD_MAX = 5;

        /// <summary>
        /// A sworn brother asks a role (found by the name lookup) into its brotherhood, the only bond
        /// that takes more (the request names no kind): the role, online (else 16) and sworn to no
        /// one (else 6), is asked (NotifyInviteJoinFamily); a full brotherhood or none is refused (8).
        /// </summary>
        private void OnRequestInviteJoinFamily(TELNERIO.Proto.C2SS_Common.RequestInviteJoinFamily msg)
        {
            List<RoleState> bond;
            Session to;
            State.online.TryGetValue(msg.tar_role_id, out to);
            ushort code = !role.families.TryGetValue(2, out bond) || bond.Count >= BROTHERHOOD_MAX ? (ushort)8 : to == null ? (ushort)16 : to.role.families.ContainsKey(2) ? (ushort)6 : (ushort)1;
            if (code != 1) {
                Send(new SS2C_Common.ReplyInviteJoinFamily { family_member_type = 2, tar_role_id = msg.tar_role_id, tar_role_name = to == null ? msg.tar_role_name : to.role.name, result_code = code });
                return;
            }
            to.role.familyInvites.Add(role.id);
            to.Send(new SS2C_Common.NotifyInviteJoinFamily { family_member_type = 2, host_role_id = role.id, host_role_name = role.name });
        }

        /// <summary>
        /// The asked role's answer: yes joins it to the brotherhood of the one who asked (every
        /// brother hears it, it gets the bond, the asker ReplyInviteJoinFamily 1); no answers the
        /// asker 12 (refused); an invite gone (the asker left or lost the bond) is 16.
        /// </summary>
        private void OnNotifyAnswerJoinFamily(TELNERIO.Proto.C2SS_Common.NotifyAnswerJoinFamily msg)
        {
            Session host;
            List<RoleState> bond = null;
            bool asked = role.familyInvites.Remove(msg.host_role_id) && State.online.TryGetValue(msg.host_role_id, out host) && host.role.families.TryGetValue(2, out bond);
            State.online.TryGetValue(msg.host_role_id, out host);
            if (!asked || !msg.is_agree) {
                if (asked) {
                    host.Send(new SS2C_Common.ReplyInviteJoinFamily { family_member_type = 2, tar_role_id = role.id, tar_role_name = role.name, result_code = 12 });
                } else {
                    Send(new SS2C_Common.ReplyAnswerJoinFamily { family_member_type = 2, host_role_id = msg.host_role_id, is_agree = msg.is_agree, result_code = 16, result_name = "" });
                }
                return;
            }
            ushort code = role.families.ContainsKey(2) ? (ushort)6 : bond.Count >= BROTHERHOOD_MAX ? (ushort)8 : (ushort)1;
            Send(new SS2C_Common.ReplyAnswerJoinFamily { family_member_type = 2, host_role_id = host.role.id, is_agree = true, result_code = code, result_name = role.name });
            if (code != 1) {
                return;
            }
            foreach (RoleState m in bond) {
                m.session?.Send(new SS2C_Common.NotifyFamilyMemberChange { family_member_type = 2, change_member = FamilyMember(role), is_add = true });
            }
            bond.Add(role);
            role.families[2] = bond;
            Send(new SS2C_Common.NotifyFamilyMemberList { family_data = FamilyData(role, 2) });
            host.Send(new SS2C_Common.ReplyInviteJoinFamily { family_member_type = 2, tar_role_id = role.id, tar_role_name = role.name, result_code = 1 });
        }

        /// <summary>The bond's (1 couple, 2 brotherhood) Social_Level row at its level 1.</summary>
        private static Dictionary<string, string> BondLevel(ushort type)
        {
            return Tables.Rows("Social_Level").Find(r => Tables.Int(r, "SocialType") == type && Tables.Int(r, "Level") == 1);
        }

        /// <summary>
        /// A role quits its bond: at once (is_force_quit, only while a quit is pending) paying its
        /// level's DismissSMoney (Social_Level; too few diamonds 3), else its quit waits world.txt's
        /// family_quit seconds and then holds unless cancelled. Without the bond, or asking twice, 8.
        /// </summary>
        private void OnRequestQuitFamily(TELNERIO.Proto.C2SS_Common.RequestQuitFamily msg)
        {
            ushort type = msg.family_member_type;
            RoleState quitter = role;
            var reply = new SS2C_Common.ReplyQuitFamily { family_member_type = type, is_force_quit = msg.is_force_quit, result_code = 8 };
            if (!role.families.ContainsKey(type) || role.familyQuit.ContainsKey(type) != msg.is_force_quit) {
                Send(reply);
                return;
            }
            if (msg.is_force_quit) {
                Dictionary<string, string> level = BondLevel(type);
                reply.result_code = role.PayDiamonds(Tables.Int(level, "DismissSMoney")) ? (ushort)1 : (ushort)3;
                Send(reply);
                if (reply.result_code == 1) {
                    LeaveFamily(role, type);
                }
                return;
            }
            int wait = int.Parse(State.world.All("family_quit")[0][0], System.Globalization.CultureInfo.InvariantCulture), at = ServerState.Now() + wait;
            role.familyQuit[type] = at;
            reply.result_code = 1;
            reply.quit_time = (uint)at;
            Send(reply);
            System.Threading.Tasks.Task.Delay(wait * 1000).ContinueWith(_ => {
                lock (State.sync) {
                    int pending;
                    if (quitter.familyQuit.TryGetValue(type, out pending) && pending == at) {
                        quitter.session?.Send(new SS2C_Common.NotifyRoleQuitFamily { family_member_type = type });
                        LeaveFamily(quitter, type);
                    }
                }
            });
        }

        /// <summary>The role leaves the bond: the others hear it, and a bond of one is no more.</summary>
        private static void LeaveFamily(RoleState gone, ushort type)
        {
            List<RoleState> bond = gone.families[type];
            bond.Remove(gone);
            gone.families.Remove(type);
            gone.familyQuit.Remove(type);
            foreach (RoleState m in bond) {
                m.session?.Send(new SS2C_Common.NotifyFamilyMemberChange { family_member_type = type, change_member = FamilyMember(gone), is_add = false });
                if (bond.Count == 1) {
                    m.families.Remove(type);
                }
            }
        }

        private void OnRequestCancelQuitFamily(TELNERIO.Proto.C2SS_Common.RequestCancelQuitFamily msg)
        {
            Send(new SS2C_Common.ReplyCancelQuitFamily { family_member_type = msg.family_member_type, result_code = role.familyQuit.Remove(msg.family_member_type) ? (ushort)1 : (ushort)8 });
        }

        /// <summary>
        /// A bonded role on a normal map summons the others of its bond, as often a day as its
        /// level's TransferCount (Social_Level): each online one is asked (NotifyCallFamilyMember);
        /// else 8.
        /// </summary>
        private void OnRequestCallFamilyMember(TELNERIO.Proto.C2SS_Common.RequestCallFamilyMember msg)
        {
            ushort type = msg.family_member_type, used;
            List<RoleState> bond;
            role.familyCalls.TryGetValue(type, out used);
            Dictionary<string, string> level = BondLevel(type);
            if (!role.families.TryGetValue(type, out bond) || used >= Tables.Int(level, "TransferCount") || Tables.Int("Map_Logic", role.map, "MapType") != 1) {
                Send(new SS2C_Common.ReplyCallFamilyMember { family_member_type = type, result_code = 8, result_name = role.name });
                return;
            }
            role.familyCalls[type] = ++used;
            Send(new SS2C_Common.NotifyFamilyCallCountChange { family_member_type = type, call_count = used });
            Send(new SS2C_Common.ReplyCallFamilyMember { family_member_type = type, result_code = 1, result_name = "" });
            foreach (RoleState m in bond) {
                if (m != role && m.session != null) {
                    m.familyCallsFrom.Add(role.id);
                    m.session.Send(new SS2C_Common.NotifyCallFamilyMember { family_member_type = type, host_role_id = role.id });
                }
            }
        }

        /// <summary>A summoned role's answer: yes takes it to the one who summoned it (ChangeMap) while both still hold the bond; a summons gone is 16.</summary>
        private void OnNotifyAnswerCallFamilyMember(TELNERIO.Proto.C2SS_Common.NotifyAnswerCallFamilyMember msg)
        {
            Session host;
            List<RoleState> bond;
            bool asked = role.familyCallsFrom.Remove(msg.host_role_id) && State.online.TryGetValue(msg.host_role_id, out host)
                && host.role.families.TryGetValue(msg.family_member_type, out bond) && bond.Contains(role);
            Send(new SS2C_Common.ReplyAnswerCallFamilyMember { family_member_type = msg.family_member_type, host_role_id = msg.host_role_id, is_agree = msg.is_agree, result_code = asked ? (ushort)1 : (ushort)16 });
            if (asked && msg.is_agree) {
                State.online.TryGetValue(msg.host_role_id, out host);
                ChangeMap(host.role.map, host.role.x, host.role.y);
            }
        }

        /// <summary>
        /// A bonded role takes its bond's daily gift (Social_Level GiftID, Item_Gift; 0 gives nothing)
        /// as often a day as Role_LimitProperty 181 (couple) or 182 (brotherhood) allows; else 8.
        /// </summary>
        private void OnRequestTakeFamilyGift(TELNERIO.Proto.C2SS_Common.RequestTakeFamilyGift msg)
        {
            ushort type = msg.family_member_type;
            ushort counter = type == 1 ? (ushort)LimitPropertyType.TAKE_COUPLE_GIFT_COUNT : (ushort)LimitPropertyType.TAKE_BROTHER_GIFT_COUNT;
            Dictionary<string, string> level = BondLevel(type);
            int gift = Tables.Int(level, "GiftID");
            bool ok = role.families.ContainsKey(type) && role.LimitUsed(counter) < Tables.Int("Role_LimitProperty", counter, "UpperLimitValue") && (gift == 0 || role.GiveGift(gift));
            if (ok) {
                role.limitsUsed[counter] = role.LimitUsed(counter) + 1;
                SendLimit(counter, role.limitsUsed[counter]);
            }
            Send(new SS2C_Common.ReplyTakeFamilyGift { family_member_type = type, result_code = ok ? (ushort)1 : (ushort)8 });
        }

        /// <summary>Adds to the role's gold, diamonds and bound diamonds (negative takes) and tells its client.</summary>
        private void GiveMoney(int money, int smoney, int bindSMoney)
        {
            role.AddMoney(money, smoney, bindSMoney);
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>The roles this one lists, by relation (1 friend, 2 blocked, 3 foe).</summary>
        public readonly Dictionary<int, List<ulong>> relations = new Dictionary<int, List<ulong>>();
        /// <summary>The role's bonds (the roles bound) by kind: 1 couple, 2 brotherhood.</summary>
        public readonly Dictionary<ushort, List<RoleState>> families = new Dictionary<ushort, List<RoleState>>();
        /// <summary>The roles asked to bond with this one that have not answered yet; whether this one agreed.</summary>
        public List<RoleState> familyAsked;
        public bool familyAgreed;
        /// <summary>When the bond this role was first of was built (server seconds).</summary>
        public uint familyBuilt;
        /// <summary>Its pending quits (when they hold, server seconds) and summons made today, by kind; who asked it into a brotherhood, who summoned it.</summary>
        public readonly Dictionary<ushort, int> familyQuit = new Dictionary<ushort, int>();
        public readonly Dictionary<ushort, ushort> familyCalls = new Dictionary<ushort, ushort>();
        public readonly HashSet<ulong> familyInvites = new HashSet<ulong>(), familyCallsFrom = new HashSet<ulong>();
    }
}
