// Stands in for the game server's game levels and activities: the drama levels (world.txt
// drama_level lines: entering moves the role to the level's map, killing its monsters clears it and
// brings the role back; a cleared level sweeps), the team levels (team_level lines: the team goes
// in together while its entries last, a clear uses one), the ancient maze (the day's time in it), the daily and material levels (their
// entries a day, Role_LimitProperty, more bought; a material level's cool-down, material_cd lines,
// cleared for diamonds; yesterday's unused entries, material_left lines, taken for their price), the world activities' times (world_activity lines),
// the exam while its activity is open (exam_question lines), the activity list's transfers
// (ui_activity lines), the gold boss (gold_boss lines: on its map a role scores the hp of the
// monsters it kills, ranked; the boss's death ends it with each role's score and rank, the reward
// (the client's BattleField_Reward, Activity_RankReward and NPC_KillInfo gifts) taken, the role leaves), the blood fight (blood_fight lines: on its map a role hunts its quest's
// monsters, each kill scoring, the last one ends it; the reward taken, the role leaves), the evil and
// blood fights' entrances (Enter, from the countdown or the invite's entrance, uses one of the entries a day, Role_LimitProperty, more bought at the
// price the client shows), the evil shadow's fight (evil_fight lines: as the blood fight's), the PK king's
// arena (kills of roles score; ranks, its end with activity 17's, the reward), the factions (a role
// joins justice (1) or evil (-1) or leaves (0); its daily gift), the faction battlefield (battlefield lines: while its
// world activity is open a role of a faction enters it on its side, each kill there scores for the role
// and its side (its monsters come back as a field's), the first side to reach the winning score ends it; the reward taken, the role leaves; its big map's places), the treasure hunt (treasure_hunt and treasure lines: a hunt hides the
// treasures on a map, a role digs them up one by one and gets what each holds; with no free hunt
// left one is paid; a special hunt has its own (treasure_special line) and price; an undug hunt is refreshed, paid), the world tech branches (wtech lines), the ladder (its ranks held by roles or, when none
// holds one, by the rank's guard of the client's Ladder_Template; targets, challenges (more bought) and their
// victory rewards, kings and reports).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TELNERIO.Common.ExamDef;
using TELNERIO.Common.GameLevelDef;
using TELNERIO.Common.LadderInst;
using TELNERIO.Common.LootDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Common.TreasureHuntDef;
using TELNERIO.Common.WorldActivityDef;
using TELNERIO.Proto.C2S_Ladder;
using TELNERIO.Proto.C2SS_BattleField;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.C2OS_Common;
using TELNERIO.Proto.C2WS_WorldTech;
using TELNERIO.Proto.C2SS_Shop;
using TELNERIO.Proto.OS2C_Common;
using TELNERIO.Proto.PropertyDispatch;
using TELNERIO.Proto.S2C_BattleField;
using TELNERIO.Proto.S2C_Ladder;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.WS2C_WorldTech;
using C2S_Exam = TELNERIO.Proto.C2S_Exam;
using S2C_Exam = TELNERIO.Proto.S2C_Exam;

namespace GameServer
{
    public sealed partial class ServerState
    {
        private ulong[] _ladder;
        /// <summary>When the server started: world activity times count from it.</summary>
        public readonly int started = Now();

        /// <summary>
        /// The world activity of that type as world.txt times it ("world_activity type begin end",
        /// seconds from the server's start), or null.
        /// </summary>
        public WorldActivityTime WorldActivity(ushort type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            string[] v = world.All("world_activity").Find(a => a[0] == type.ToString(inv));
            return v == null ? null : new WorldActivityTime {
                world_activity_type = type, begin_time = (uint)(started + int.Parse(v[1], inv)), end_time = (uint)(started + int.Parse(v[2], inv)),
            };
        }

        public bool WorldActivityOpen(ushort type)
        {
            WorldActivityTime t = WorldActivity(type);
            return t != null && t.begin_time <= Now() && Now() < t.end_time;
        }

        /// <summary>
        /// The ladder's ranks (world.txt "ladder_ranks"), index 0 the first: the role id holding
        /// each, 0 for its guard. With sync held.
        /// </summary>
        public ulong[] Ladder()
        {
            if (_ladder == null) {
                _ladder = new ulong[int.Parse(world.All("ladder_ranks")[0][0], CultureInfo.InvariantCulture)];
            }
            return _ladder;
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>The ladder challenges left, the ladder points won and the role's ladder battle reports.</summary>
        public int ladderChallenges, ladderCredit;
        public readonly List<LadderReport> ladderReports = new List<LadderReport>();

        /// <summary>The role's use of each drama level (by id and mode), the level it is in and since when, where it came from.</summary>
        public readonly Dictionary<uint, DramaGLData> dramaLevels = new Dictionary<uint, DramaGLData>();
        public string[] inDrama;
        /// <summary>The exam: started, the questions answered, right, the exp and money won.</summary>
        public bool examStarted;
        public int examAnswered, examRight;
        public uint examExp, examMoney;
        public int dramaStart;
        /// <summary>The role's kills and score in the blood fight it is in, and in the evil shadow's fight.</summary>
        public int bloodKills, bloodScore, evilKills, evilScore;
        /// <summary>The role's free treasure hunts and free special hunts left, and its hunt (null: none).</summary>
        public int treasureHunts, specialHunts;
        public TreasureHuntData treasure;
        /// <summary>The hp of the monsters the role killed on the gold boss map it is on; whether its boss fell with the role there, the reward not yet taken.</summary>
        public int goldBossScore;
        public bool goldBossOver;
        /// <summary>The role's faction level: above 0 justice, below 0 evil, 0 none.</summary>
        public short faction;
        public int fightScore;
        /// <summary>The role's PK king score and kills since its last death on the PK map it is on; whether its end was told it, the reward not yet taken.</summary>
        public int pkScore, pkCombo;
        public bool pkOver, pkRewarded;
        public uint fightReachTime;
        public bool fightRewarded;
        /// <summary>The battlefield's end as told to the role: the winning side (0 a draw) and the role's rank; rank 0 while it goes on.</summary>
        public ushort fightWin;
        public int fightRank;
        public ushort dramaReturnMap;
        public float dramaReturnX, dramaReturnY;
        /// <summary>The seconds spent in the ancient maze before the role's last arrival there, and when that was.</summary>
        public int ancientSpent, ancientSince;
        /// <summary>The material levels' entries left unused yesterday, by material id.</summary>
        public readonly Dictionary<ushort, ushort> materialLeft = new Dictionary<ushort, ushort>();
        /// <summary>When each material level's cool-down ends (server seconds), by level id.</summary>
        public readonly Dictionary<int, int> materialCds = new Dictionary<int, int>();
        /// <summary>The role's uses of each team level, by its map.</summary>
        public readonly Dictionary<ushort, ushort> teamLevels = new Dictionary<ushort, ushort>();

        private void SeedTreasure(WorldConfig world)
        {
            List<string[]> hunt = world.All("treasure_hunt");
            treasureHunts = hunt.Count == 0 ? 0 : int.Parse(hunt[0][6], CultureInfo.InvariantCulture);
            List<string[]> special = world.All("treasure_special");
            specialHunts = special.Count == 0 ? 0 : int.Parse(special[0][0], CultureInfo.InvariantCulture);
        }

        /// <summary>Ladder points reach the role, and the client hears its new value.</summary>
        public void AddLadderCredit(int add)
        {
            ladderCredit += add;
            session?.Send(new NotifyClientUpdataProperty { obj_pro_data = new List<DispatchBaseData> { new DispatchBaseData { pro_type = DispatchPropertyType.DPT_LADDER_CREDIT, pro_value = ladderCredit } } });
        }

        private void SeedMaterialLeft(WorldConfig world)
        {
            foreach (string[] v in world.All("material_left")) {
                materialLeft[ushort.Parse(v[0], CultureInfo.InvariantCulture)] = ushort.Parse(v[1], CultureInfo.InvariantCulture);
            }
        }

        private void SeedLadder(WorldConfig world)
        {
            ladderChallenges = int.Parse(world.All("ladder_challenges")[0][0], CultureInfo.InvariantCulture);
        }
    }

    public sealed partial class Session
    {
        /// <summary>The role limit the client reads its challenges left from.</summary>
        private const ushort LADDER_CHALLENGES_LIMIT = 122;
        /// <summary>How many ranks above its own a role may challenge.</summary>
        private const int LADDER_TARGETS = 3;
        /// <summary>The activity types the reward tables name the battlefield, the evil shadow, the blood fight, the PK king and the gold boss by.</summary>
        private const int BATTLEFIELD_ACTIVITY = 1, EVIL_FIGHT_ACTIVITY = 2, BLOOD_FIGHT_ACTIVITY = 3, PK_KING_ACTIVITY = 4, GOLD_BOSS_ACTIVITY = 7;

        private void FillLevels(RoleState state, RoleData data)
        {
            data.ladder_credit = state.ladderCredit;
        }

        private void EnterLevels()
        {
            SendLadderChallenges();
            Send(new NotifyDramaGLDataList { datum = new List<DramaGLData>(role.dramaLevels.Values) });
            var open = new NotifyWorldActivityList { world_activity_list = new List<WorldActivityDataForC>() };
            foreach (string[] v in State.world.All("world_activity")) {
                ushort type = ushort.Parse(v[0], CultureInfo.InvariantCulture);
                if (State.WorldActivityOpen(type)) {
                    open.world_activity_list.Add(new WorldActivityDataForC { EffectType = type });
                }
            }
            Send(open);
        }

        /// <summary>A world tech branch's techs as world.txt gives them ("wtech branch tech exp").</summary>
        private void OnRequestWTechBranch(RequestWTechBranch msg)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            var reply = new ReplyWTechBranch { branch = msg.branch, insts = new List<TELNERIO.Common.WorldTechDef.WTechInst>() };
            foreach (string[] v in State.world.All("wtech")) {
                if (v[0] == msg.branch.ToString(inv)) {
                    reply.insts.Add(new TELNERIO.Common.WorldTechDef.WTechInst { tech_id = ushort.Parse(v[1], inv), exp = uint.Parse(v[2], inv) });
                }
            }
            Send(reply);
        }

        /// <summary>
        /// Join in the activity list: the role goes to the activity's place ("ui_activity id map x y");
        /// the Enter of an evil or blood fight's entrance (its Activity_Info id) takes one of its entries, as its countdown's Enter does.
        /// </summary>
        private void OnRequestUIActivityTransfer(RequestUIActivityTransfer msg)
        {
            ushort[] fight = Array.Find(new[] { EVIL_FIGHT, BLOOD_FIGHT }, f => f[0] == msg.id);
            if (fight != null) {
                TransferFight(fight);
                return;
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            string[] v = State.world.All("ui_activity").Find(a => a[0] == msg.id.ToString(inv));
            if (v != null) {
                ChangeMap(ushort.Parse(v[1], inv), float.Parse(v[2], inv), float.Parse(v[3], inv));
            }
        }

        private void OnRequestWorldActivityTime(RequestWorldActivityTime msg)
        {
            var reply = new ReplyWorldActivityTime { world_activity_time_list = new List<WorldActivityTime>() };
            foreach (RequestWorldActivity a in msg.world_activity_type_list) {
                WorldActivityTime t = State.WorldActivity(a.effect_type);
                if (t != null) {
                    t.sub_type = a.effect_sub_type;
                    reply.world_activity_time_list.Add(t);
                }
            }
            Send(reply);
        }

        /// <summary>The exam's questions: "exam_question id answer exp money" (the exp and money a right answer wins, given at once).</summary>
        private List<string[]> ExamQuestions => State.world.All("exam_question");

        private ushort ExamQuestionId(int index)
        {
            return index < ExamQuestions.Count ? ushort.Parse(ExamQuestions[index][0], CultureInfo.InvariantCulture) : (ushort)0;
        }

        /// <summary>The exam starts once for a role, while its world activity (32) is open.</summary>
        private void OnRequestStartExam(C2S_Exam.RequestStartExam msg)
        {
            bool ok = State.WorldActivityOpen(32) && !role.examStarted && ExamQuestions.Count > 0;
            role.examStarted |= ok;
            Send(new S2C_Exam.ReplyStartExam { result = (ushort)(ok ? 1 : 0), next_question_id = ok ? ExamQuestionId(0) : (ushort)0 });
        }

        private void OnRequestCommitAnswer(C2S_Exam.RequestCommitAnswer msg)
        {
            if (!role.examStarted || role.examAnswered >= ExamQuestions.Count) {
                return;
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            string[] q = ExamQuestions[role.examAnswered++];
            bool right = msg.select_id == ushort.Parse(q[1], inv);
            if (right) {
                role.examRight++;
                int exp = int.Parse(q[2], inv), money = int.Parse(q[3], inv);
                role.examExp += (uint)exp;
                role.examMoney += (uint)money;
                QuestReward(exp, money);
            }
            Send(new S2C_Exam.ReplyCommitAnswer {
                is_success = right, next_question_id = ExamQuestionId(role.examAnswered), total_exp = role.examExp, total_money = role.examMoney,
            });
        }

        /// <summary>The roles of this run that took the exam, most right answers first, and the asker's place.</summary>
        private void OnRequestLastExamData(C2S_Exam.RequestLastExamData msg)
        {
            var ranked = new List<RoleState>(State.Roles()).FindAll(r => r.examStarted);
            ranked.Sort((a, b) => b.examRight.CompareTo(a.examRight));
            var reply = new S2C_Exam.ReplyLastExamData { roles = new List<ExamRankRoleInfo>(), my_rank = (ushort)(ranked.IndexOf(role) + 1), last_exam_time = (uint)State.started };
            foreach (RoleState r in ranked) {
                reply.roles.Add(new ExamRankRoleInfo { role_name = r.name, anser_right_count = (ushort)r.examRight });
            }
            Send(reply);
        }

        /// <summary>Enters a drama level the role has uses of left, or sweeps one it cleared fast enough.</summary>
        private void OnRequestUseDramaGL(RequestUseDramaGL msg)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            string[] level = State.world.All("drama_level").Find(v => v[0] == msg.gl_id.ToString(inv) && v[1] == msg.gl_mode.ToString(inv));
            uint key = ((uint)msg.gl_id << 8) | msg.gl_mode;
            if (!role.dramaLevels.TryGetValue(key, out DramaGLData data)) {
                data = new DramaGLData { id = msg.gl_id, mode = msg.gl_mode };
            }
            if (level == null || data.use_count >= int.Parse(level[5], inv) || role.inDrama != null) {
                Send(new NotifySweepDramaGLFail { gl_id = msg.gl_id, gl_mode = msg.gl_mode, err_code = 23 });
                return;
            }
            if (msg.is_sweep) {
                if (data.best_pass_time == 0 || data.best_pass_time >= int.Parse(level[6], inv)) {
                    Send(new NotifySweepDramaGLFail { gl_id = msg.gl_id, gl_mode = msg.gl_mode, err_code = 22 });
                    return;
                }
                data.use_count++;
                role.dramaLevels[key] = data;
                Send(new NotifyDramaGLDataChange { data = data, reason = 4 });
                return;
            }
            role.inDrama = level;
            role.dramaStart = ServerState.Now();
            role.dramaReturnMap = role.map;
            role.dramaReturnX = role.x;
            role.dramaReturnY = role.y;
            ChangeMap(ushort.Parse(level[2], inv), float.Parse(level[3], inv), float.Parse(level[4], inv));
        }

        /// <summary>
        /// A team level ("team_level map x y"): the asker goes in, and the other members of its
        /// team are invited (NotifyInvite2EnterInstNormal) to follow it there; none goes while a
        /// member can't, each such member listed with the code the client names it by: 13 no
        /// entries left, 12 elsewhere (offline or on another map than the asker's).
        /// </summary>
        private void OnRequestEnterTeamInstNormal(TELNERIO.Proto.C2WS_Common.RequestEnterTeamInstNormal msg)
        {
            var reply = new ReplyEnterTeamInstNormal { map_id = msg.map_id, unmatch_members = new List<TELNERIO.Common.TeamDef.UnmatchTeamMember>() };
            ushort from = role.map;
            foreach (RoleState r in role.team != null ? role.team.members : new List<RoleState> { role }) {
                ushort code = TeamLevelEntriesLeft(r, msg.map_id) <= 0 ? (ushort)13 : r.session == null || r.map != from ? (ushort)12 : (ushort)0;
                if (code != 0) {
                    reply.unmatch_members.Add(new TELNERIO.Common.TeamDef.UnmatchTeamMember { member_id = r.id, err_code = code });
                }
            }
            Send(reply);
            if (reply.unmatch_members.Count > 0) {
                return;
            }
            if (!EnterTeamLevel(msg.map_id) || role.team == null) {
                return;
            }
            foreach (RoleState r in role.team.members) {
                if (r != role) {
                    r.session.Send(new TELNERIO.Proto.SS2C_Team.NotifyInvite2EnterInstNormal { map_id = msg.map_id, map_inst_id = role.team.id });
                }
            }
        }

        /// <summary>
        /// A member takes its invitation: it follows its team's leader into the level the leader is
        /// in; without a team ERR_NO_TEAM, with a leader not there ERR_TEAM_LEADER_NO_INST_NORMAL.
        /// </summary>
        private void OnRequestEnterInstNormal(RequestEnterInstNormal msg)
        {
            RoleState leader = role.team?.members.Find(r => r.id == role.team.leader);
            if (leader == null || leader.map != msg.map_id) {
                Send(new NotifyTransferResult { rlt_type = (ushort)(leader == null ? TransferResultType.ERR_NO_TEAM : TransferResultType.ERR_TEAM_LEADER_NO_INST_NORMAL) });
                return;
            }
            EnterTeamLevel(msg.map_id);
        }

        /// <summary>To the team level of that map while the role has entries left (else refused as FAIL_USE_COUNT); false when world.txt has none.</summary>
        private bool EnterTeamLevel(ushort map)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            string[] level = State.world.All("team_level").Find(v => v[0] == map.ToString(inv));
            if (level != null && TeamLevelEntriesLeft(role, map) <= 0) {
                Send(new NotifyTransferResult { rlt_type = TransferResultType.FAIL_USE_COUNT });
                return false;
            }
            if (level != null) {
                ChangeMap(map, float.Parse(level[1], inv), float.Parse(level[2], inv));
            }
            return level != null;
        }

        /// <summary>The team level's uses a day (its GameLevel_Template row's GameLevelCount) less that role's uses.</summary>
        private static int TeamLevelEntriesLeft(RoleState r, ushort map)
        {
            Dictionary<string, string> row = Tables.Rows("GameLevel_Template").Find(t => Tables.Int(t, "GameLevelType") == 2 && Tables.Int(t, "MapID") == map);
            return Tables.Int(row, "GameLevelCount") - (r.teamLevels.TryGetValue(map, out ushort used) ? used : 0);
        }

        private void EnterTeamLevels()
        {
            var list = new NotifyTeamInstGLDataList { datum = new List<TeamInstGLData>() };
            foreach (KeyValuePair<ushort, ushort> used in role.teamLevels) {
                list.datum.Add(new TeamInstGLData { map_id = used.Key, use_count = used.Value });
            }
            Send(list);
        }

        /// <summary>The level of GameLevel_Template of that type and id (mode 1), or null.</summary>
        private static Dictionary<string, string> LevelRow(int type, int id)
        {
            return Tables.Rows("GameLevel_Template").Find(r => Tables.Int(r, "GameLevelType") == type && Tables.Int(r, "GameLevelID") == id && Tables.Int(r, "GameLevelMode") == 1);
        }

        /// <summary>
        /// A counted level's entries left, as the client counts them: its entries a day (its
        /// GameLevelCount, a Role_LimitProperty) and those bought (its LimitPropertyID), less those used.
        /// </summary>
        private int LevelEntriesLeft(Dictionary<string, string> level)
        {
            ushort used = (ushort)Tables.Int(level, "GameLevelCount"), bought = (ushort)Tables.Int(level, "LimitPropertyID");
            return Tables.Int("Role_LimitProperty", used, "UpperLimitValue") + (bought == 0 ? 0 : role.LimitUsed(bought)) - role.LimitUsed(used);
        }

        /// <summary>Uses that many of the level's entries and takes the role to its map (where a map_spawn line puts it, else its middle).</summary>
        private void UseLevelEntries(Dictionary<string, string> level, int count)
        {
            ushort used = (ushort)Tables.Int(level, "GameLevelCount"), map = (ushort)Tables.Int(level, "MapID");
            role.limitsUsed[used] = role.LimitUsed(used) + count;
            SendLimit(used, role.LimitUsed(used));
            ChangeMapToSpawn(map);
        }

        /// <summary>A daily level's Enter (GameLevel_Template type 7): an entry used and the role on its map; with none left refused as FAIL_USE_COUNT.</summary>
        private void OnRequestEnterDailyMap(RequestEnterDailyMap msg)
        {
            Dictionary<string, string> level = LevelRow(GLType.DAILY, msg.daily_id);
            if (level != null && LevelEntriesLeft(level) <= 0) {
                Send(new NotifyTransferResult { rlt_type = TransferResultType.FAIL_USE_COUNT });
            } else if (level != null) {
                UseLevelEntries(level, 1);
            }
        }

        /// <summary>The ancient maze's map (GameLevel_Template type 3, the one the client's ancient tab opens).</summary>
        private static ushort AncientMap()
        {
            return (ushort)Tables.Int(LevelRow(GLType.ANCIENT, 1), "MapID");
        }

        /// <summary>The seconds the role has spent in the ancient maze, the time on the map counted while it is there.</summary>
        private int AncientSpent()
        {
            return role.ancientSpent + (role.map == AncientMap() ? ServerState.Now() - role.ancientSince : 0);
        }

        private void EnterAncient()
        {
            Send(new NotifyAncientGameTime { ancient_game_time = (uint)AncientSpent() });
        }

        private void ArriveAncient()
        {
            role.ancientSince = ServerState.Now();
        }

        private void DepartAncient()
        {
            if (role.map == AncientMap()) {
                role.ancientSpent = AncientSpent();
                EnterAncient();
            }
        }

        /// <summary>
        /// The ancient maze's Enter: while the day's maze time (Public_GlobalParameter 355, the
        /// client's ACTIVITY_GAMELEVEL_ACTIVITY_TIME) is not spent, the role goes to its map (where a
        /// map_spawn line puts it, else its middle); else refused as FAIL_GAME_TIME_LIMIT.
        /// </summary>
        private void OnRequestTransferAncient(RequestTransferAncient msg)
        {
            ushort map = AncientMap();
            if (AncientSpent() >= Tables.Int("Public_GlobalParameter", 355, "Parameter")) {
                Send(new NotifyTransferResult { rlt_type = TransferResultType.FAIL_GAME_TIME_LIMIT });
            } else if (map != 0 && role.map != map) {
                ChangeMapToSpawn(map);
            }
        }

        /// <summary>The client's cool-down type of material level 1 (level n's is 20 + n - 1).</summary>
        private const ushort MATERIAL_CD = 20, VIP_CD_CHALLENGE = 14, VIP_CD_SECRET_LAND = 15;

        /// <summary>The seconds left of a material level's cool-down.</summary>
        private int MaterialCdLeft(int id)
        {
            return role.materialCds.TryGetValue(id, out int end) ? Math.Max(0, end - ServerState.Now()) : 0;
        }

        private void SendMaterialCd(int id)
        {
            uint ms = (uint)MaterialCdLeft(id) * 1000;
            Send(new TELNERIO.Proto.S2C_Common.NotifyRoleCDs { cds = new List<TELNERIO.Common.UnitCDDef.ProtoUnitCD> {
                new TELNERIO.Common.UnitCDDef.ProtoUnitCD { type = (ushort)(MATERIAL_CD + id - 1), remain_cd = ms, max_cd = ms } } });
        }

        /// <summary>A cool-down's clearing price: public action CLEAR_CD for its minutes left (at least one), as the client's CDLogic prices it.</summary>
        private int ClearCdPrice(int seconds)
        {
            return ActionPrice(TELNERIO.Common.PublicActionDef.PublicActionType.CLEAR_CD, Math.Max(1, (seconds + 59) / 60), out int type);
        }

        /// <summary>
        /// A material level's Enter (GameLevel_Template type 5) for one entry or several at once
        /// (consume_multi): while entries are left, paid in diamonds as the client's notice shows it
        /// (several at once, or over the cool-down: Public_GlobalParameter 73 + 2(n - 1) times
        /// 74 + 2(n - 1) hundredths, and the cool-down's clearing), the entries used and the role
        /// on its map; entering starts the level's cool-down (world.txt material_cd). Refused as
        /// FAIL_USE_COUNT, FAILED_FOR_MAP_CD (not cleared) or FAIL_SMONEY_LIMIT.
        /// </summary>
        private void OnRequestEnterMaterialMap(RequestEnterMaterialMap msg)
        {
            Dictionary<string, string> level = LevelRow(GLType.Material, msg.material_id);
            int multi = Math.Max(1, (int)msg.consume_multi), cd = MaterialCdLeft(msg.material_id);
            if (level == null || multi > 3) {
                return;
            }
            Func<int, int> parameter = id => Tables.Int("Public_GlobalParameter", id, "Parameter");
            int price = (multi > 1 || msg.is_clear_cd ? parameter(73 + 2 * (multi - 1)) * (parameter(74 + 2 * (multi - 1)) / 100) : 0) + (cd > 0 ? ClearCdPrice(cd) : 0);
            int code = LevelEntriesLeft(level) < multi ? TransferResultType.FAIL_USE_COUNT : cd > 0 && !msg.is_clear_cd ? TransferResultType.FAILED_FOR_MAP_CD
                : !role.PayDiamonds(price) ? TransferResultType.FAIL_SMONEY_LIMIT : 0;
            if (code != 0) {
                Send(new NotifyTransferResult { rlt_type = (ushort)code });
                return;
            }
            string[] wait = State.world.All("material_cd").Find(v => v[0] == msg.material_id.ToString(CultureInfo.InvariantCulture));
            role.materialCds[msg.material_id] = ServerState.Now() + (wait == null ? 0 : int.Parse(wait[1], CultureInfo.InvariantCulture));
            SendMaterialCd(msg.material_id);
            UseLevelEntries(level, multi);
        }

        /// <summary>
        /// A material level's entry bought while buys are left today (its LimitPropertyID's
        /// UpperLimitValue), at its PublicActionID's price for the buy's number, as the client's
        /// notice prices it; the client hears the bought count (no reply is registered; short of the price nothing changes).
        /// </summary>
        private void OnRequestBuyEnterMaterialMapCount(RequestBuyEnterMaterialMapCount msg)
        {
            Dictionary<string, string> level = LevelRow(GLType.Material, msg.material_id);
            ushort bought = (ushort)Tables.Int(level, "LimitPropertyID");
            int type, price = ActionPrice(Tables.Int(level, "PublicActionID"), role.LimitUsed(bought) + 1, out type);
            if (level != null && bought != 0 && role.LimitUsed(bought) < Tables.Int("Role_LimitProperty", bought, "UpperLimitValue") && PayIn(type, price)) {
                role.limitsUsed[bought] = role.LimitUsed(bought) + 1;
                SendLimit(bought, role.LimitUsed(bought));
            }
        }

        /// <summary>The material levels' entries the role left unused yesterday (world.txt material_left lines), by material id.</summary>
        private void EnterMaterialLeft()
        {
            var list = new NotifyRoleMaterialLeft { material_left_list = new List<RoleMaterialLeftData>() };
            foreach (KeyValuePair<ushort, ushort> left in role.materialLeft) {
                list.material_left_list.Add(new RoleMaterialLeftData { material_id = left.Key, left_count = left.Value });
            }
            Send(list);
        }

        /// <summary>
        /// Yesterday's unused entries of a material level taken (the yesterday award page): paid
        /// as the client's notice shows it (MaterialLeftAwardTemplate CostMoney in gold or
        /// CostSMoney in diamonds, each times the entries left), each LootInfo item given once an
        /// entry, its count 0 (kept in the list: the page shows rows only while it holds more than
        /// one level, and reads a taken one's 0); short of the price the reply's FAIL_MONEY_LIMIT (1) or
        /// FAIL_SMONEY_LIMIT (2), nothing taken.
        /// </summary>
        private void OnRequestTakeAwardMaterialLeft(RequestTakeAwardMaterialLeft msg)
        {
            Dictionary<string, string> award = Tables.Row("MaterialLeftAwardTemplate", msg.material_id);
            ushort count = role.materialLeft.TryGetValue(msg.material_id, out ushort left) ? left : (ushort)0;
            if (award == null || count == 0) {
                return;
            }
            int price = Tables.Int(award, msg.is_cost_money ? "CostMoney" : "CostSMoney") * count;
            bool paid = msg.is_cost_money ? role.AddMoney(-price) : role.PayDiamonds(price);
            if (paid) {
                role.materialLeft[msg.material_id] = 0;
                foreach (string item in award["LootInfo"].Split(';')) {
                    if (ushort.TryParse(item, out ushort id)) {
                        role.AddItem(id, count);
                    }
                }
                EnterMaterialLeft();
            }
            Send(new ReplyTakeAwardMaterialLeft { material_id = msg.material_id, is_cost_money = msg.is_cost_money, result_code = (ushort)(paid ? 0 : msg.is_cost_money ? 1 : 2) });
        }

        /// <summary>
        /// A wait cleared at its price in diamonds as the client's notice shows it (the client's Clear CD):
        /// a material level's, the secret land's or the challenge's (kept with theirs); short of it nothing changes.
        /// </summary>
        private void OnRequestClearCD(RequestClearCD msg)
        {
            int id = msg.type - MATERIAL_CD + 1, cd = MaterialCdLeft(id);
            if (cd > 0 && role.PayDiamonds(ClearCdPrice(cd))) {
                role.materialCds[id] = 0;
                SendMaterialCd(id);
            }
        }

        /// <summary>
        /// The secret land's (VIP map type 1) or the challenge's (2) Enter (world.txt vip_map): a free
        /// entry while its Role_LimitProperty row (78, 93) has some left today, a paid one
        /// (consume_count) at public action 20 or 22 for the buy's number (counted in 100, 101),
        /// refused while its wait (the unit CD 15 or 14, cleared by RequestClearCD) lasts; refused as
        /// FAIL_USE_COUNT, the wait's code (11, 12: the client shows the entrance again) or
        /// FAIL_SMONEY_LIMIT. Each entry starts the wait.
        /// </summary>
        private void OnRequestEnterVIPMap(RequestEnterVIPMap msg)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            string[] map = State.world.All("vip_map").Find(v => v[0] == msg.vip_map_type.ToString(inv));
            if (map == null) {
                return;
            }
            bool secret = msg.vip_map_type == TELNERIO.Common.VIPMapDef.VIPMapType.SECRET_LAND;
            ushort free = (ushort)(secret ? LimitPropertyType.SECRET_LAND_USED_FREE_COUNT : LimitPropertyType.CHALLENGE_USED_FREE_COUNT);
            ushort bought = (ushort)(secret ? LimitPropertyType.SECRET_LAND_BUYED_COUNT : LimitPropertyType.CHALLENGE_BUYED_COUNT);
            // Its wait is kept with the material levels' and sent as they are: by its unit CD's offset from theirs.
            int wait = (secret ? VIP_CD_SECRET_LAND : VIP_CD_CHALLENGE) - MATERIAL_CD + 1, cd = MaterialCdLeft(wait), type = 0;
            bool paid = msg.consume_count > 0;
            ushort counter = paid ? bought : free;
            int price = paid ? ActionPrice(secret ? TELNERIO.Common.PublicActionDef.PublicActionType.BUY_SECRET_ENTER_COUNT_SMONEY : TELNERIO.Common.PublicActionDef.PublicActionType.BUY_CHALLENGE_ENTER_COUNT_SMONEY, role.LimitUsed(bought) + 1, out type) : 0;
            int code = role.LimitUsed(counter) >= Tables.Int("Role_LimitProperty", counter, "UpperLimitValue") ? TransferResultType.FAIL_USE_COUNT
                : cd > 0 ? (secret ? TransferResultType.FAILED_FOR_PUBLIC_SECRET_LAND_CD : TransferResultType.FAILED_FOR_CHALLENGE_LAND_CD)
                : !role.PayDiamonds(price) ? TransferResultType.FAIL_SMONEY_LIMIT : 0;
            if (code != 0) {
                Send(new NotifyTransferResult { rlt_type = (ushort)code });
                return;
            }
            role.limitsUsed[counter] = role.LimitUsed(counter) + 1;
            SendLimit(counter, role.LimitUsed(counter));
            role.materialCds[wait] = ServerState.Now() + int.Parse(map[4], inv);
            SendMaterialCd(wait);
            ChangeMap(ushort.Parse(map[1], inv), float.Parse(map[2], inv), float.Parse(map[3], inv));
        }

        /// <summary>
        /// A monster of a team level dies: once none is left on its map the level is cleared, and
        /// each role there has used an entry (as a drama level's clear counts its use).
        /// </summary>
        private void TeamLevelKilled(MapNpc npc)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (npc.map != role.map || !State.world.All("team_level").Exists(v => v[0] == npc.map.ToString(inv))
                || State.Npcs().Exists(n => n.map == npc.map && !n.dead)) {
                return;
            }
            foreach (Session s in State.online.Values) {
                if (s.role != null && s.role.map == npc.map) {
                    s.role.teamLevels[npc.map] = (ushort)((s.role.teamLevels.TryGetValue(npc.map, out ushort used) ? used : 0) + 1);
                    s.Send(new NotifyTeamInstGLDataChange { data = new TeamInstGLData { map_id = npc.map, use_count = s.role.teamLevels[npc.map] } });
                }
            }
        }

        /// <summary>
        /// A monster of the drama level the role is in dies: once none is left the level is cleared
        /// (a use, the best time) and the role goes back where it came from 3 s later.
        /// </summary>
        private void DramaKilled(MapNpc npc)
        {
            string[] level = role.inDrama;
            if (level == null || npc.map != role.map || State.Npcs().Exists(n => n.map == role.map && !n.dead)) {
                return;
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            ushort id = ushort.Parse(level[0], inv), mode = ushort.Parse(level[1], inv);
            uint key = ((uint)id << 8) | mode;
            if (!role.dramaLevels.TryGetValue(key, out DramaGLData data)) {
                data = new DramaGLData { id = id, mode = mode };
            }
            ushort time = (ushort)Math.Max(1, ServerState.Now() - role.dramaStart);
            data.use_count++;
            data.best_pass_time = data.best_pass_time == 0 ? time : Math.Min(data.best_pass_time, time);
            role.dramaLevels[key] = data;
            role.inDrama = null;
            Send(new NotifyDramaGLDataChange { data = data, reason = 1 });
            RoleState back = role;
            System.Threading.Tasks.Task.Delay(3000).ContinueWith(_ => {
                lock (State.sync) {
                    if (back.session == this) {
                        ChangeMap(back.dramaReturnMap, back.dramaReturnX, back.dramaReturnY);
                    }
                }
            });
        }

        /// <summary>The gold boss of the role's map ("gold_boss map template"), or null.</summary>
        private string[] GoldBoss()
        {
            return State.world.All("gold_boss").Find(v => v[0] == role.map.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The roles on the role's map, the best score first.</summary>
        private List<RoleState> GoldBossRanks()
        {
            var ranks = new List<RoleState>();
            foreach (Session s in State.online.Values) {
                if (s.role != null && s.role.map == role.map) {
                    ranks.Add(s.role);
                }
            }
            ranks.Sort((a, b) => b.goldBossScore.CompareTo(a.goldBossScore));
            return ranks;
        }

        private void ArriveGoldBoss()
        {
            role.goldBossScore = 0;
            role.goldBossOver = false;
        }

        /// <summary>A kill on a gold boss map scores (each role there hears the names and its own rank); the boss's kill ends the fight for every role there.</summary>
        private void GoldBossKilled(MapNpc npc)
        {
            string[] boss = GoldBoss();
            if (boss == null || npc.map != role.map) {
                return;
            }
            role.goldBossScore += npc.hpMax;
            List<RoleState> ranks = GoldBossRanks();
            var names = new NotifyGoldBossRank { top_names = ranks.ConvertAll(r => r.name) };
            bool end = npc.template.ToString(CultureInfo.InvariantCulture) == boss[1];
            foreach (RoleState r in ranks) {
                r.session.Send(names);
                r.session.Send(new NotifyYourRank { your_rank = (ushort)(ranks.IndexOf(r) + 1) });
                if (end) {
                    r.goldBossOver = true;
                    r.session.Send(new NotifyGoldBossCalc {
                        kill_boss_list = KillInfos(npc.template).ConvertAll(k => (ushort)Tables.Int(k, "KillInfoID")), your_rank = ranks.IndexOf(r) + 1, your_score = r.goldBossScore,
                    });
                }
            }
        }

        /// <summary>The NPC_KillInfo rows of a boss's NPC template: its kill's ids and gifts.</summary>
        private static List<Dictionary<string, string>> KillInfos(int template)
        {
            return Tables.Rows("NPC_KillInfo").FindAll(k => Tables.Int(k, "NPCTemplateID") == template);
        }

        private void OnRequestGoldBossRank(RequestGoldBossRank msg)
        {
            List<RoleState> ranks = GoldBossRanks();
            Send(new ReplyGoldBossRank {
                top_roles = ranks.ConvertAll(r => new GoldBossRankData { name = r.name, score = r.goldBossScore }),
                your_rank = (ushort)(ranks.IndexOf(role) + 1), your_score = role.goldBossScore,
            });
        }

        /// <summary>
        /// The reward, once, of a role on a gold boss map when its boss fell, whatever it scored: its
        /// rank's gift (Activity_RankReward of activity 7), its damage's (BattleField_Reward type 7,
        /// DrawGiftID) and its boss's kill's (NPC_KillInfo KillReward), as its reward panel lists them.
        /// </summary>
        private void OnRequestTakeGoldBossReward(RequestTakeGoldBossReward msg)
        {
            bool ok = GoldBoss() != null && role.goldBossOver;
            role.goldBossOver = false;
            if (ok) {
                role.GiveGift(RankRewardGift(GOLD_BOSS_ACTIVITY, GoldBossRanks().IndexOf(role) + 1));
                role.GiveGift(FightRewardGift(GOLD_BOSS_ACTIVITY, role.goldBossScore, "DrawGiftID"));
                KillInfos(int.Parse(GoldBoss()[1], CultureInfo.InvariantCulture)).ForEach(k => role.GiveGift(Tables.Int(k, "KillReward")));
            }
            Send(new ReplyTakeGoldBossReward { result_code = (ushort)(ok ? 1 : 0) });
        }

        /// <summary>
        /// The gift in that column of BattleField_Reward's row for the activity type, the role's
        /// level and the score (the highest Level not above the role's, in it the highest Score not
        /// above the score), as the client's BattleFieldRewardData picks it; 0 without one.
        /// </summary>
        private int FightRewardGift(int type, int score, string column)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("BattleField_Reward").FindAll(r => Tables.Int(r, "Type") == type && Tables.Int(r, "Level") <= role.ws.level);
            int level = rows.Count == 0 ? -1 : rows.Max(r => Tables.Int(r, "Level"));
            Dictionary<string, string> best = null;
            foreach (Dictionary<string, string> r in rows) {
                if (Tables.Int(r, "Level") == level && Tables.Int(r, "Score") <= score && (best == null || Tables.Int(r, "Score") > Tables.Int(best, "Score"))) {
                    best = r;
                }
            }
            return Tables.Int(best, column);
        }

        /// <summary>
        /// The gift of Activity_RankReward's row for the activity type, the role's level and its rank
        /// (the highest RoleLevel not above the role's, in it the smallest Ranking not below the
        /// rank), as the client's ActivityRankRewardData picks it; 0 without one.
        /// </summary>
        private int RankRewardGift(int type, int rank)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("Activity_RankReward").FindAll(r => Tables.Int(r, "BattleType") == type && Tables.Int(r, "RoleLevel") <= role.ws.level);
            int level = rows.Count == 0 ? -1 : rows.Max(r => Tables.Int(r, "RoleLevel"));
            Dictionary<string, string> best = null;
            foreach (Dictionary<string, string> r in rows) {
                if (Tables.Int(r, "RoleLevel") == level && Tables.Int(r, "Ranking") >= rank && (best == null || Tables.Int(r, "Ranking") < Tables.Int(best, "Ranking"))) {
                    best = r;
                }
            }
            return Tables.Int(best, "GiftID");
        }

        /// <summary>Leaving an activity's map: back to where the world puts a role (already on that map: nothing).</summary>
        private void OnRequestLeaveInstance(RequestLeaveInstance msg)
        {
            if (role.map != State.world.map) {
                ChangeMap(State.world.map, State.world.x, State.world.y);
            }
        }

        /// <summary>Joining a faction (1 justice, -1 evil) or leaving it (0); every role in view of it sees the change.</summary>
        private void OnRequestJoinFaction(RequestJoinFaction msg)
        {
            role.faction = (short)Math.Sign(msg.faction);
            var change = new TELNERIO.Proto.SS2C_PVP.NotifyChangeFactionLevel { aoi_id = role.id, new_faction_level = role.faction };
            foreach (Session s in State.online.Values) {
                if (s.role != null && s.role.map == role.map) {
                    s.Send(change);
                }
            }
        }

        /// <summary>
        /// The faction's daily gift, once (role limit TAKE_FACTION_GIFT_EVERYDAY), for a role in a
        /// faction: its level's FactionGiftID (Faction_Level), as the gift dialog lists it.
        /// </summary>
        private void OnRequestTakeFactionGift(RequestTakeFactionGift msg)
        {
            bool ok = role.faction != 0 && role.LimitUsed(LimitPropertyType.TAKE_FACTION_GIFT_EVERYDAY) == 0
                && role.GiveGift(Tables.Int("Faction_Level", role.faction, "FactionGiftID"));
            if (ok) {
                role.limitsUsed[LimitPropertyType.TAKE_FACTION_GIFT_EVERYDAY] = 1;
                SendLimit(LimitPropertyType.TAKE_FACTION_GIFT_EVERYDAY, 1);
            }
            Send(new ReplyTakeFactionGift { result_code = (ushort)(ok ? 1 : 0) });
        }

        /// <summary>The faction battlefield ("battlefield map justice_x justice_y evil_x evil_y win_score"), or null.</summary>
        private static string[] BattleField(WorldConfig world)
        {
            return world.All("battlefield").Find(v => true);
        }

        /// <summary>The battlefield's side of a faction: 1000 (the client's Song) justice, 1001 evil.</summary>
        private static ushort Side(RoleState r)
        {
            return (ushort)(r.faction > 0 ? 1000 : 1001);
        }

        /// <summary>Entering the faction battlefield: a role of a faction, while its world activity (13) is open, arrives at its side's place.</summary>
        private void OnRequestEnterSongJinFightInst(RequestEnterSongJinFightInst msg)
        {
            string[] field = BattleField(State.world);
            if (field == null || role.faction == 0 || !State.WorldActivityOpen(13)) {
                return;
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            int at = role.faction > 0 ? 1 : 3;
            ChangeMap(ushort.Parse(field[0], inv), float.Parse(field[at], inv), float.Parse(field[at + 1], inv));
        }

        private List<RoleState> FightRoles()
        {
            var roles = new List<RoleState>();
            foreach (Session s in State.online.Values) {
                if (s.role != null && s.role.map == role.map) {
                    roles.Add(s.role);
                }
            }
            return roles;
        }

        private static RoleEnterSongJinFight FightEntry(RoleState r)
        {
            return new RoleEnterSongJinFight { role_id = r.id, role_name = r.name, fight_score = r.fightScore, reach_time = r.fightReachTime };
        }

        /// <summary>On the battlefield: the role's side and score, the roles already there, and the role to them.</summary>
        private void ArriveBattleField()
        {
            string[] field = BattleField(State.world);
            if (field == null || field[0] != role.map.ToString(CultureInfo.InvariantCulture)) {
                return;
            }
            role.fightScore = role.fightRank = 0;
            role.fightRewarded = false;
            role.fightReachTime = (uint)(ServerState.Now() - State.started);
            Send(new NotifyRoleSongJinFightData { song_jin_role_data_enter_scene = new TELNERIO.Common.InstFightDef.SongJinRoleDataEnterScene {
                side_type = Side(role), fight_score = role.fightScore, reach_time = role.fightReachTime } });
            var all = new NotifyRoleEnterSongJinFight { song_role_list = new List<RoleEnterSongJinFight>(), jin_role_list = new List<RoleEnterSongJinFight>() };
            var me = new NotifyRoleEnterSongJinFight { song_role_list = new List<RoleEnterSongJinFight>(), jin_role_list = new List<RoleEnterSongJinFight>() };
            (Side(role) == 1000 ? me.song_role_list : me.jin_role_list).Add(FightEntry(role));
            foreach (RoleState r in FightRoles()) {
                if (r != role) {
                    (Side(r) == 1000 ? all.song_role_list : all.jin_role_list).Add(FightEntry(r));
                    r.session.Send(me);
                }
            }
            Send(all);
            SendFightScores(new List<RoleState> { role });
        }

        private void DepartBattleField()
        {
            string[] field = BattleField(State.world);
            if (field != null && field[0] == role.map.ToString(CultureInfo.InvariantCulture)) {
                foreach (RoleState r in FightRoles()) {
                    if (r != role) {
                        r.session.Send(new NotifyRoleLeaveSongJinFight { role_id = role.id });
                    }
                }
            }
        }

        /// <summary>The big map on the battlefield: where the other roles of each side are, and the role itself.</summary>
        private void OnRequestPosListInSongJinFight(RequestPosListInSongJinFight msg)
        {
            string[] field = BattleField(State.world);
            if (field == null || field[0] != role.map.ToString(CultureInfo.InvariantCulture)) {
                return;
            }
            var reply = new NotifyPosListInSongJinFight { song = new List<SongJinRoleMapInfo>(), jin = new List<SongJinRoleMapInfo>(), self = MapInfo(role) };
            foreach (RoleState r in FightRoles()) {
                if (r != role) {
                    (Side(r) == 1000 ? reply.song : reply.jin).Add(MapInfo(r));
                }
            }
            Send(reply);
        }

        private static SongJinRoleMapInfo MapInfo(RoleState r)
        {
            return new SongJinRoleMapInfo { pos = new TELNERIO.Common.Define.Vector2D { x = r.x, y = r.y } };
        }

        /// <summary>The changed roles' scores and both sides' totals, to every role on the battlefield; returns the totals (justice, evil).</summary>
        private int[] SendFightScores(List<RoleState> changed)
        {
            int[] totals = FightTotals();
            var list = new NotifySongJinFightScroeChangeList {
                score_list = changed.ConvertAll(r => new TELNERIO.Common.InstFightDef.SongJinFightScoreClient { role_id = r.id, fight_score = r.fightScore, reach_time = r.fightReachTime }),
                song_fight_score_total = totals[0], jin_fight_score_total = totals[1],
            };
            foreach (RoleState r in FightRoles()) {
                r.session.Send(list);
            }
            return totals;
        }

        /// <summary>The scores of the two sides of the role's battlefield, justice's (the client's Song) first.</summary>
        private int[] FightTotals()
        {
            var totals = new int[2];
            foreach (RoleState r in FightRoles()) {
                totals[Side(r) == 1000 ? 0 : 1] += r.fightScore;
            }
            return totals;
        }

        /// <summary>Whether a side of the role's battlefield reached the winning score.</summary>
        private bool FightOver(string[] field)
        {
            int win = int.Parse(field[5], CultureInfo.InvariantCulture);
            int[] totals = FightTotals();
            return totals[0] >= win || totals[1] >= win;
        }

        /// <summary>The roles on the role's battlefield, the best score first, of equal scores the first to reach it.</summary>
        private List<RoleState> FightRanks()
        {
            List<RoleState> ranks = FightRoles();
            ranks.Sort((a, b) => b.fightScore != a.fightScore ? b.fightScore.CompareTo(a.fightScore) : a.fightReachTime.CompareTo(b.fightReachTime));
            return ranks;
        }

        /// <summary>A kill on the battlefield scores its hp for the role and its side; the first side to reach the winning score ends it for every role there.</summary>
        private void BattleFieldKilled(MapNpc npc)
        {
            string[] field = BattleField(State.world);
            if (field == null || npc.map != role.map || field[0] != role.map.ToString(CultureInfo.InvariantCulture) || role.fightRank > 0 || FightOver(field)) {
                return;
            }
            role.fightScore += npc.hpMax;
            role.fightReachTime = (uint)(ServerState.Now() - State.started);
            int[] totals = SendFightScores(new List<RoleState> { role });
            if (!FightOver(field)) {
                return;
            }
            ushort win = totals[0] == totals[1] ? (ushort)0 : totals[0] > totals[1] ? (ushort)1000 : (ushort)1001;
            List<RoleState> ranks = FightRanks();
            foreach (RoleState r in ranks) {
                r.fightWin = win;
                r.fightRank = ranks.IndexOf(r) + 1;
                r.session.Send(new NotifySongJinFightCalc { win_side_type = win, your_rank = (ushort)r.fightRank, your_score = r.fightScore });
            }
        }

        /// <summary>
        /// The battlefield's reward, once, for a role there when it ended, whatever it scored: BattleField_Reward type 1's
        /// gift for its score and its side's win, draw or loss, and its rank's (Activity_RankReward),
        /// as its reward panel lists them: the end as told to it, whoever has left since.
        /// </summary>
        private void OnRequestTakeFightReward(RequestTakeFightReward msg)
        {
            string[] field = BattleField(State.world);
            bool ok = field != null && field[0] == role.map.ToString(CultureInfo.InvariantCulture) && role.fightRank > 0 && !role.fightRewarded;
            role.fightRewarded = true;
            if (ok) {
                role.GiveGift(FightRewardGift(BATTLEFIELD_ACTIVITY, role.fightScore,
                    role.fightWin == 0 ? "DrawGiftID" : role.fightWin == Side(role) ? "WinGiftID" : "FailGiftID"));
                role.GiveGift(RankRewardGift(BATTLEFIELD_ACTIVITY, role.fightRank));
            }
            Send(new ReplyTakeSongJinReward { reward_type = msg.reward_multi, result_code = (ushort)(ok ? 1 : 0) });
        }

        /// <summary>The PK king activity's maps: Map_Logic MapType INST_PK_KING.</summary>
        private bool OnPKKingMap(RoleState r)
        {
            return Tables.Int("Map_Logic", r.map, "MapType") == TELNERIO.Common.MapLogicDef.MapType.INST_PK_KING;
        }

        private void ArrivePKKing()
        {
            role.pkScore = role.pkCombo = 0;
            role.pkOver = false;
        }

        /// <summary>A kill of another role on a PK king map scores its hp for the killer and ends the foe's kill run; each hears its score and run.</summary>
        private void PKKingKilled(RoleState foe)
        {
            if (!OnPKKingMap(role) || foe.map != role.map) {
                return;
            }
            role.pkScore += foe.hpMax;
            role.pkCombo++;
            foe.pkCombo = 0;
            Send(new NotifyPKKingPlayerData { score = role.pkScore, combo_kill = (ushort)role.pkCombo });
            foe.session?.Send(new NotifyPKKingPlayerData { score = foe.pkScore, combo_kill = 0 });
        }

        /// <summary>The roles on the role's PK king map, the best score first (a tie keeps the older role first).</summary>
        private List<RoleState> PKKingRanks()
        {
            List<RoleState> ranks = FightRoles();
            ranks.Sort((a, b) => b.pkScore != a.pkScore ? b.pkScore.CompareTo(a.pkScore) : a.id.CompareTo(b.id));
            return ranks;
        }

        /// <summary>
        /// The role's rank on its PK king map; once the PK king world activity (17) has closed the
        /// role is told its end (rank and score) once, which opens its reward.
        /// </summary>
        private void OnRequestPKKingMyRank(RequestPKKingMyRank msg)
        {
            if (!OnPKKingMap(role)) {
                return;
            }
            int rank = PKKingRanks().IndexOf(role) + 1;
            Send(new ReplyPKKingMyRank { your_rank = (ushort)rank });
            WorldActivityTime t = State.WorldActivity((ushort)WorldActivityType.PK_KING);
            if (t != null && ServerState.Now() >= t.end_time && !role.pkOver && !role.pkRewarded) {
                role.pkOver = true;
                Send(new NotifyPKKingCalc { your_rank = (ushort)rank, your_score = role.pkScore });
            }
        }

        /// <summary>The first five roles of the role's PK king map and their scores.</summary>
        private void OnRequestPKKingTopRank(RequestPKKingTopRank msg)
        {
            List<RoleState> ranks = OnPKKingMap(role) ? PKKingRanks() : new List<RoleState>();
            Send(new ReplyPKKingTopRank { top_5_roles = ranks.GetRange(0, Math.Min(5, ranks.Count)).ConvertAll(r => new PKKingRankData { name = r.name, score = r.pkScore }) });
        }

        /// <summary>
        /// The PK king's reward, once, for a role told its end, whatever it scored: its score's gift
        /// (BattleField_Reward of activity 4, DrawGiftID) and its rank's (Activity_RankReward), as its
        /// reward panel lists them.
        /// </summary>
        private void OnRequestTakePKKingReward(RequestTakePKKingReward msg)
        {
            bool ok = role.pkOver && OnPKKingMap(role);
            role.pkOver = false;
            if (ok) {
                role.pkRewarded = true;
                role.GiveGift(FightRewardGift(PK_KING_ACTIVITY, role.pkScore, "DrawGiftID"));
                role.GiveGift(RankRewardGift(PK_KING_ACTIVITY, PKKingRanks().IndexOf(role) + 1));
            }
            Send(new ReplyTakePKKingReward { reward_multi_type = msg.reward_multi_type, result_code = (ushort)(ok ? 1 : 0) });
        }

        /// <summary>The blood fight of the role's map ("blood_fight map quest template count"), or null.</summary>
        private string[] BloodFight()
        {
            return State.world.All("blood_fight").Find(v => v[0] == role.map.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>On the blood fight's map: the quest to hunt, nothing killed yet.</summary>
        private void ArriveBloodFight()
        {
            role.bloodKills = role.bloodScore = 0;
            SendBloodFight(BloodFight());
        }

        private void SendBloodFight(string[] fight)
        {
            if (fight != null) {
                CultureInfo inv = CultureInfo.InvariantCulture;
                Send(new NotifyBloodFightData { quest_id = ushort.Parse(fight[1], inv), npc_id = ushort.Parse(fight[2], inv), kill_npc_count = (ushort)role.bloodKills });
            }
        }

        /// <summary>A kill of the blood fight's monster scores its hp; the last one it asks for ends the fight.</summary>
        private void BloodFightKilled(MapNpc npc)
        {
            string[] fight = BloodFight();
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (fight == null || npc.map != role.map || npc.template.ToString(inv) != fight[2] || role.bloodKills >= int.Parse(fight[3], inv)) {
                return;
            }
            role.bloodKills++;
            role.bloodScore += npc.hpMax;
            SendBloodFight(fight);
            Send(new NotifyBloodFightScore { score = role.bloodScore });
            if (role.bloodKills >= int.Parse(fight[3], inv)) {
                Send(new NotifyBloodFightCalc());
            }
        }

        /// <summary>The reward of a role that ended the blood fight: BattleField_Reward type 3's gift for its score (DrawGiftID), as its result panel lists it.</summary>
        private void OnRequestTakeBloodReward(RequestTakeBloodReward msg)
        {
            string[] fight = BloodFight();
            bool ok = fight != null && role.bloodKills >= int.Parse(fight[3], CultureInfo.InvariantCulture) && role.bloodScore > 0;
            if (ok) {
                role.GiveGift(FightRewardGift(BLOOD_FIGHT_ACTIVITY, role.bloodScore, "DrawGiftID"));
            }
            role.bloodScore = 0;
            Send(new ReplyTakeBloodReward { reward_multi_type = msg.reward_multi_type, result_code = (ushort)(ok ? 1 : 0) });
        }

        /// <summary>The evil shadow's fight of the role's map ("evil_fight map template count": one round of that many of the monster), or null.</summary>
        private string[] EvilFight()
        {
            return State.world.All("evil_fight").Find(v => v[0] == role.map.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>On the evil shadow's map: its round and the monsters left, nothing killed yet.</summary>
        private void ArriveEvilFight()
        {
            role.evilKills = role.evilScore = 0;
            SendEvilFight(EvilFight());
        }

        private void SendEvilFight(string[] fight)
        {
            if (fight != null) {
                Send(new NotifyEvilFightData { total_rounds = 1, cur_round = 1, left_npc_count = (ushort)(int.Parse(fight[2], CultureInfo.InvariantCulture) - role.evilKills) });
            }
        }

        /// <summary>A kill of the evil shadow's monster scores its hp; the last one of its round ends the fight.</summary>
        private void EvilFightKilled(MapNpc npc)
        {
            string[] fight = EvilFight();
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (fight == null || npc.map != role.map || npc.template.ToString(inv) != fight[1] || role.evilKills >= int.Parse(fight[2], inv)) {
                return;
            }
            role.evilKills++;
            role.evilScore += npc.hpMax;
            SendEvilFight(fight);
            Send(new NotifyEvilFightScore { score = role.evilScore });
            if (role.evilKills >= int.Parse(fight[2], inv)) {
                Send(new NotifyEvilFightCalc());
            }
        }

        /// <summary>The reward of a role that ended the evil shadow's fight, once: BattleField_Reward type 2's gift for its score (DrawGiftID), as its result panel lists it.</summary>
        private void OnRequestTakeEvilReward(RequestTakeEvilReward msg)
        {
            string[] fight = EvilFight();
            bool ok = fight != null && role.evilKills >= int.Parse(fight[2], CultureInfo.InvariantCulture) && role.evilScore > 0;
            if (ok) {
                role.GiveGift(FightRewardGift(EVIL_FIGHT_ACTIVITY, role.evilScore, "DrawGiftID"));
            }
            role.evilScore = 0;
            Send(new ReplyTakeEvilReward { reward_multi_type = msg.reward_multi_type, result_code = (ushort)(ok ? 1 : 0) });
        }

        /// <summary>
        /// The evil fight's and the blood fight's entries: their Activity_Info id (its ui_activity
        /// line is where Enter takes a role), world activity, entries-left limit and bought-entries
        /// limit (Role_LimitProperty: the entries a day, the buys a day).
        /// </summary>
        private static readonly ushort[] EVIL_FIGHT = { 7, 14, 124, 201 }, BLOOD_FIGHT = { 8, 15, 125, 202 };

        /// <summary>A counted limit's value reaches the client.</summary>
        private void SendLimit(ushort type, int value)
        {
            Send(new NotifyUpdateRoleLimitProperty { pros = new List<LimitProperty> { new LimitProperty { pro_type = type, pro_value = (uint)value } } });
        }

        /// <summary>The fight's entries left: its entries a day and those bought, less those used (the client reads the limit as what is left).</summary>
        private int FightEntriesLeft(ushort[] fight)
        {
            return Tables.Int("Role_LimitProperty", fight[2], "UpperLimitValue") + role.LimitUsed(fight[3]) - role.LimitUsed(fight[2]);
        }

        private void EnterFightEntries()
        {
            foreach (ushort[] fight in new[] { EVIL_FIGHT, BLOOD_FIGHT }) {
                SendLimit(fight[2], FightEntriesLeft(fight));
                SendLimit(fight[3], role.LimitUsed(fight[3]));
            }
        }

        private void OnRequestTransferEvil(RequestTransferEvil msg)
        {
            TransferFight(EVIL_FIGHT);
        }

        private void OnRequestTransferBlood(RequestTransferBlood msg)
        {
            TransferFight(BLOOD_FIGHT);
        }

        /// <summary>
        /// The entrance's Enter: while the fight's world activity is open and an entry is left, the
        /// entry is used and the role goes where its ui_activity line says; refused with the
        /// transfer results the client shows (FAIL_ENTER_TIME_LIMIT, FAIL_USE_COUNT).
        /// </summary>
        private void TransferFight(ushort[] fight)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            string[] place = State.world.All("ui_activity").Find(a => a[0] == fight[0].ToString(inv));
            int code = !State.WorldActivityOpen(fight[1]) ? TransferResultType.FAIL_ENTER_TIME_LIMIT
                : FightEntriesLeft(fight) <= 0 ? TransferResultType.FAIL_USE_COUNT : place == null ? TransferResultType.FAIL_TARGET_NOT_EXIST : 0;
            if (code != 0) {
                Send(new NotifyTransferResult { rlt_type = (ushort)code });
                return;
            }
            role.limitsUsed[fight[2]] = role.LimitUsed(fight[2]) + 1;
            SendLimit(fight[2], FightEntriesLeft(fight));
            ChangeMap(ushort.Parse(place[1], inv), float.Parse(place[2], inv), float.Parse(place[3], inv));
        }

        private void OnRequestBuyEnterEvilMapCount(RequestBuyEnterEvilMapCount msg)
        {
            Send(new ReplyBuyEnterEvilMapCount { result_code = BuyFightEntry(EVIL_FIGHT) });
        }

        private void OnRequestBuyEnterBloodMapCount(RequestBuyEnterBloodMapCount msg)
        {
            Send(new ReplyBuyEnterBloodMapCount { result_code = BuyFightEntry(BLOOD_FIGHT) });
        }

        /// <summary>
        /// An entry bought while buys are left today, at the price the client's offer shows
        /// (Public_GlobalParameter 9565, diamonds, the bound ones first): 0, or the reply's
        /// FAIL_BUY_ENTER_COUNT_LIMIT (2) or FAIL_SMONEY_LIMIT (1).
        /// </summary>
        private ushort BuyFightEntry(ushort[] fight)
        {
            if (role.LimitUsed(fight[3]) >= Tables.Int("Role_LimitProperty", fight[3], "UpperLimitValue")) {
                return 2;
            }
            if (!role.PayDiamonds(Tables.Int("Public_GlobalParameter", 9565, "Parameter"))) {
                return 1;
            }
            role.limitsUsed[fight[3]] = role.LimitUsed(fight[3]) + 1;
            SendLimit(fight[3], role.LimitUsed(fight[3]));
            SendLimit(fight[2], FightEntriesLeft(fight));
            return 0;
        }

        /// <summary>
        /// The treasure hunt ("treasure_hunt begin end map level treasures digs hunts": its times in
        /// seconds from the server's start, the map its treasures lie on and their level, how many
        /// a hunt hides and a role digs, the free hunts a role has), or null.
        /// </summary>
        private string[] TreasureHunt()
        {
            List<string[]> hunt = State.world.All("treasure_hunt");
            return hunt.Count == 0 ? null : hunt[0];
        }

        private bool TreasureHuntOpen(string[] hunt)
        {
            int now = ServerState.Now();
            return hunt != null && State.started + int.Parse(hunt[0], CultureInfo.InvariantCulture) <= now
                && now < State.started + int.Parse(hunt[1], CultureInfo.InvariantCulture);
        }

        /// <summary>At entering: the free hunts and special hunts left (role limits 99 and 116) and, while it runs, the hunt's times.</summary>
        private void EnterTreasureHunt()
        {
            SendTreasureHunts();
            string[] hunt = TreasureHunt();
            if (TreasureHuntOpen(hunt)) {
                CultureInfo inv = CultureInfo.InvariantCulture;
                Send(new NotifyStartTreasureHuntActivity {
                    start_time = (uint)(State.started + int.Parse(hunt[0], inv)), finish_time = (uint)(State.started + int.Parse(hunt[1], inv)),
                });
            }
        }

        private TreasureHuntData TreasureData()
        {
            return role.treasure ?? new TreasureHuntData { treasures = new List<TreasureNode>() };
        }

        private void SendTreasureHunts()
        {
            Send(new NotifyUpdateRoleLimitProperty {
                pros = new List<LimitProperty> {
                    new LimitProperty { pro_type = LimitPropertyType.TREASUREHUNT, pro_value = (uint)role.treasureHunts },
                    new LimitProperty { pro_type = LimitPropertyType.SPECIAL_TREASURE_COUNT, pro_value = (uint)role.specialHunts },
                },
            });
        }

        /// <summary>
        /// Type 1 asks for the role's hunt; type 2 refreshes it (new places for its treasures) while
        /// none is dug yet, paid at REFRESH_TREASURE's (a special hunt's REFRESH_SPECIAL_TREASURE's)
        /// price for its next refresh, as the client's notice prices it.
        /// </summary>
        private void OnRequestTreasureHunt(RequestTreasureHunt msg)
        {
            if (msg.request_type != 2) {
                Send(new ReplyTreasureHuntData { data = TreasureData() });
                return;
            }
            bool special = role.treasure != null && role.treasure.treasure_type == 1;
            int type, price = ActionPrice(special ? TELNERIO.Common.PublicActionDef.PublicActionType.REFRESH_SPECIAL_TREASURE
                : TELNERIO.Common.PublicActionDef.PublicActionType.REFRESH_TREASURE, (role.treasure == null ? 0 : role.treasure.refresh_count) + 1, out type);
            bool ok = role.treasure != null && TreasuresDug() == 0 && PayIn(type, price);
            if (ok) {
                role.treasure.refresh_count++;
                role.treasure.srand = (uint)new Random().Next();
            }
            Send(new ReplyRefreshTreasure { result = (ushort)(ok ? 1 : 0), data = TreasureData() });
        }

        private int TreasuresDug()
        {
            return role.treasure == null ? 0 : role.treasure.treasures.FindAll(t => (t.status & TreasureStatusMask.HUNTED) != 0).Count;
        }

        /// <summary>
        /// A new hunt, while the activity runs and no digs are left in the last one: a free hunt
        /// (a special one: a free special hunt) while the role has one, else (the client's
        /// is_consume_smoney) paid at public action START_TREASUREHUNT's (START_SPECIAL_TREASUREHUNT's)
        /// first price in its money, as the client's notice prices it.
        /// </summary>
        private void OnRequestStartTreasureHunt(RequestStartTreasureHunt msg)
        {
            string[] hunt = TreasureHunt();
            CultureInfo inv = CultureInfo.InvariantCulture;
            bool special = msg.is_special_treasure;
            int type, price = ActionPrice(special ? TELNERIO.Common.PublicActionDef.PublicActionType.START_SPECIAL_TREASUREHUNT
                : TELNERIO.Common.PublicActionDef.PublicActionType.START_TREASUREHUNT, 1, out type);
            bool ok = TreasureHuntOpen(hunt) && (role.treasure == null || TreasuresDug() >= int.Parse(hunt[5], inv))
                && ((special ? role.specialHunts : role.treasureHunts) > 0 || (msg.is_consume_smoney && PayIn(type, price)));
            if (ok) {
                if (special) {
                    role.specialHunts = Math.Max(0, role.specialHunts - 1);
                } else {
                    role.treasureHunts = Math.Max(0, role.treasureHunts - 1);
                }
                SendTreasureHunts();
                role.treasure = new TreasureHuntData {
                    map_id = ushort.Parse(hunt[2], inv), level = ushort.Parse(hunt[3], inv), treasure_type = (ushort)(msg.is_special_treasure ? 1 : 0),
                    srand = (uint)new Random().Next(), treasures = new List<TreasureNode>(),
                };
                List<string[]> held = State.world.All("treasure");
                for (int i = 0; i < int.Parse(hunt[4], inv) && i < held.Count; i++) {
                    role.treasure.treasures.Add(new TreasureNode {
                        type = ushort.Parse(held[i][0], inv), type_id = uint.Parse(held[i][1], inv), count = uint.Parse(held[i][2], inv),
                    });
                }
            }
            Send(new ReplyStartTreasureHunt { result = (ushort)(ok ? 1 : 0), data = TreasureData() });
        }

        /// <summary>A dig at a spot: the next treasure not yet dug is found there, and what it holds reaches the role.</summary>
        private void OnRequestHuntTreasure(RequestHuntTreasure msg)
        {
            string[] hunt = TreasureHunt();
            if (role.treasure == null || TreasuresDug() >= int.Parse(hunt[5], CultureInfo.InvariantCulture)) {
                return;
            }
            int index = role.treasure.treasures.FindIndex(t => (t.status & TreasureStatusMask.HUNTED) == 0);
            TreasureNode node = role.treasure.treasures[index];
            node.status = TreasureStatusMask.HUNTED | TreasureStatusMask.TRUE_TREASURE;
            node.cli_hunt_idx = msg.cli_hunt_idx;
            if (node.type == LootType.LOOT_TYPE_ITEM) {
                role.AddItem((ushort)node.type_id, (ushort)node.count);
            } else if (node.type == LootType.LOOT_TYPE_MONEY) {
                role.AddMoney((int)node.count);
            } else if (node.type == LootType.LOOT_TYPE_EXP) {
                QuestReward((int)node.count, 0);
            }
            Send(new ReplyHuntTreasure { array_idx = (ushort)index, cli_hunt_idx = msg.cli_hunt_idx });
        }

        private void SendLadderChallenges()
        {
            SendLimit(LADDER_CHALLENGES_LIMIT, role.ladderChallenges);
        }

        /// <summary>The role's rank index; a role new to the ladder takes the last rank a guard holds.</summary>
        private int LadderIndex()
        {
            ulong[] ladder = State.Ladder();
            int index = Array.IndexOf(ladder, role.id);
            if (index < 0) {
                index = Array.LastIndexOf(ladder, 0ul);
                if (index >= 0) {
                    ladder[index] = role.id;
                }
            }
            return index;
        }

        /// <summary>The role holding that rank, or null for its guard.</summary>
        private RoleState LadderRole(int index)
        {
            foreach (RoleState r in State.Roles()) {
                if (r.id == State.Ladder()[index]) {
                    return r;
                }
            }
            return null;
        }

        private LadderInstForClient LadderInst(int index)
        {
            RoleState r = LadderRole(index);
            return new LadderInstForClient { role_name = r.name, level = r.ws.level, job = r.ws.job, array_idx = (ushort)index };
        }

        /// <summary>The ranks just above the role's: the guards' by index, the roles' in full.</summary>
        private void OnRequestMatchLadderTarget(RequestMatchLadderTarget msg)
        {
            int index = LadderIndex();
            var reply = new ReplyMatchLadderTarget { array_idx = (short)index, npc_array_idxs = new List<ushort>(), insts = new List<LadderInstForClient>() };
            for (int i = Math.Max(0, index - LADDER_TARGETS); i < index; i++) {
                if (State.Ladder()[i] == 0) {
                    reply.npc_array_idxs.Add((ushort)i);
                } else {
                    reply.insts.Add(LadderInst(i));
                }
            }
            Send(reply);
        }

        private void OnRequestLadderKings(RequestLadderKings msg)
        {
            var reply = new ReplyLadderKings { version_code = msg.version_code + 1, insts = new List<LadderInstForClient>() };
            for (int i = 0; i < 3 && i < State.Ladder().Length; i++) {
                if (State.Ladder()[i] != 0) {
                    reply.insts.Add(LadderInst(i));
                }
            }
            Send(reply);
        }

        private void OnRequestLadderReport(RequestLadderReport msg)
        {
            Send(new ReplyLadderReport { reports = role.ladderReports.FindAll(r => r.time > msg.start_time) });
        }

        /// <summary>The role limit the client reads the ladder challenges bought today from (its UpperLimitValue: the buys a day).</summary>
        private const ushort LADDER_BUYS_LIMIT = 121;

        /// <summary>
        /// A ladder challenge bought while buys are left today, at public action
        /// BUY_LADDER_BATTLE_COUNT's price for the buy's number, as the client's notice prices it: a
        /// challenge more. Short of the price nothing changes (the client registers no reply; its
        /// own check shows the shortfall).
        /// </summary>
        private void OnRequestBuyLadderBattleCount(RequestBuyLadderBattleCount msg)
        {
            int bought = role.LimitUsed(LADDER_BUYS_LIMIT);
            int type, price = ActionPrice(TELNERIO.Common.PublicActionDef.PublicActionType.BUY_LADDER_BATTLE_COUNT, bought + 1, out type);
            if (bought >= Tables.Int("Role_LimitProperty", LADDER_BUYS_LIMIT, "UpperLimitValue") || !PayIn(type, price)) {
                return;
            }
            role.limitsUsed[LADDER_BUYS_LIMIT] = bought + 1;
            SendLimit(LADDER_BUYS_LIMIT, bought + 1);
            role.ladderChallenges++;
            SendLadderChallenges();
        }

        /// <summary>
        /// A challenge of a rank above the role's: a guard always falls; of two roles the one of
        /// higher level wins, the defender on a tie. The winner takes the higher rank and the rank's
        /// victory reward (Ladder_Template VictoryReward, an Item_Gift pack); both get a report.
        /// </summary>
        private void OnRequestLadderBattle(RequestLadderBattle msg)
        {
            int index = LadderIndex();
            int target = msg.array_idx;
            if (role.ladderChallenges <= 0 || target >= index || index - target > LADDER_TARGETS) {
                // No challenges left is the one refusal the client has a code for; a target not
                // just above the role is refused with none (LadderBattleResult.INVALID).
                Send(new ReplyLadderBattle { result = (ushort)(role.ladderChallenges <= 0 ? (int)Game.GameLogic.rld_code_define.rld_LadderChallengeTimesRunOut : LadderBattleResult.INVALID) });
                return;
            }
            role.ladderChallenges--;
            SendLadderChallenges();
            ulong[] ladder = State.Ladder();
            RoleState defender = LadderRole(target);
            bool win = defender == null || role.ws.level > defender.ws.level;
            uint now = (uint)ServerState.Now();
            string targetName = defender == null ? "" : defender.name;
            role.ladderReports.Add(new LadderReport { is_challenge = true, array_idx = (ushort)target, target_name = targetName, new_array_idx = (short)(win ? target : -1), time = now });
            if (win) {
                ladder[target] = role.id;
                ladder[index] = defender == null ? 0 : defender.id;
                if (defender != null) {
                    defender.ladderReports.Add(new LadderReport { is_challenge = false, array_idx = (ushort)target, target_name = role.name, new_array_idx = (short)index, time = now });
                    defender.session?.Send(new NotifyLadderLevel { array_idx = (short)index });
                }
                Send(new NotifyLadderLevel { array_idx = (short)target });
                role.GiveGift(Tables.Int("Ladder_Template", target + 1, "VictoryReward"));
            } else {
                defender.ladderReports.Add(new LadderReport { is_challenge = false, array_idx = (ushort)target, target_name = role.name, new_array_idx = -1, time = now });
            }
            Send(new NotifyLadderResult { is_success = win, leave_scene_time = now });
        }
    }
}
