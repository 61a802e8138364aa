// Stands in for the game server's growth systems: each role's wing levels (the ten kinds of
// WingLevelType), pulses and their acupoints, achievement conditions and finished achievements,
// titles and the seal, seeded from world.txt, sent on entering or on request, raised by the
// role's requests one step at a time.
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.AchievementDef;
using TELNERIO.Common.PulseDef;
using TELNERIO.Common.SealDef;
using TELNERIO.Common.TitleDef;
using TELNERIO.Common.WingDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The levels by WingLevelType.</summary>
        public readonly List<ushort> wingLevels = new List<ushort>(new ushort[WingLevelType.MAX]);
        public bool wingWorn = true;
        public readonly List<PulseData> pulses = new List<PulseData>();
        /// <summary>Achievement conditions: (type, target) to the value reached.</summary>
        public readonly Dictionary<KeyValuePair<ushort, uint>, int> achCons = new Dictionary<KeyValuePair<ushort, uint>, int>();
        /// <summary>Finished achievements and whether their reward is taken.</summary>
        public readonly Dictionary<ushort, bool> achFinished = new Dictionary<ushort, bool>();
        public readonly List<TitleData> titles = new List<TitleData>();
        public readonly List<ushort> usingTitles = new List<ushort>();
        public SealData seal = new SealData();

        private void SeedGrowth(WorldConfig world)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            foreach (string[] v in world.All("pulse")) {
                pulses.Add(new PulseData { pulse_id = ushort.Parse(v[0], inv), cur_acupoint_id = ushort.Parse(v[1], inv), cur_level = ushort.Parse(v[2], inv) });
            }
            foreach (string[] v in world.All("ach_con")) {
                achCons[new KeyValuePair<ushort, uint>(ushort.Parse(v[0], inv), uint.Parse(v[1], inv))] = int.Parse(v[2], inv);
            }
            foreach (string[] v in world.All("ach_done")) {
                achFinished[ushort.Parse(v[0], inv)] = false;
            }
            foreach (string[] v in world.All("title")) {
                titles.Add(new TitleData { title_id = ushort.Parse(v[0], inv) });
            }
        }
    }

    public sealed partial class Session
    {
        private const ushort WING_OK = 1, PULSE_OK = 1, PULSE_PASS = 255, USE_TITLE_MAX = 1;

        /// <summary>What the client asks for between the role's data and its entering, answered on entering.</summary>
        private readonly List<PKit.Message> _askedEarly = new List<PKit.Message>();

        /// <summary>True when the role is not in the world yet: the request is kept for EnterGrowth.</summary>
        private bool Early(PKit.Message msg)
        {
            if (role == null) {
                _askedEarly.Add(msg);
            }
            return role == null;
        }

        private void EnterGrowth()
        {
            foreach (PKit.Message asked in _askedEarly) {
                _answers[asked.GetType()].Invoke(this, new object[] { asked });
            }
            _askedEarly.Clear();
            Send(new NotifyRoleTitleList { title_list = role.titles, using_title_id_list = role.usingTitles });
            Send(new NotifySealData { data = role.seal });
        }

        private void OnRequestWingData(RequestWingData msg)
        {
            if (Early(msg)) {
                return;
            }
            Send(new ReplyWingData { wing_data = new WingData { level_list = role.wingLevels } });
        }

        /// <summary>The request names a WingLevelType (the client's AddWingLevelType); that level rises by one.</summary>
        private void OnRequestAddWingLevel(RequestAddWingLevel msg)
        {
            int kind = msg.wing_level_type;
            if (kind < 0 || kind >= WingLevelType.MAX) {
                Send(new ReplyAddWingLevel { wing_level_type = msg.wing_level_type, result_code = 0 });
                return;
            }
            role.wingLevels[kind]++;
            Send(new ReplyAddWingLevel { wing_level_type = msg.wing_level_type, level_val = role.wingLevels[kind], result_code = WING_OK });
            if (kind == WingLevelType.WING_LEVEL_UP) {
                ToWorld(new NotifyWingLvChange { role_aoi_id = role.id, wing_lv = role.wingWorn ? role.wingLevels[kind] : (ushort)0 });
            }
        }

        private void OnRequestWareWing(RequestWareWing msg)
        {
            role.wingWorn = msg.is_wear;
            ToWorld(new NotifyWingLvChange { role_aoi_id = role.id, wing_lv = msg.is_wear ? role.wingLevels[WingLevelType.WING_LEVEL_UP] : (ushort)0 });
        }

        private void OnRequestPlayerPulseInfo(RequestPlayerPulseInfo msg)
        {
            if (Early(msg)) {
                return;
            }
            Send(new NotifyPlayerPulseData { pulse_list = role.pulses });
        }

        /// <summary>Passing opens the next acupoint; past the last one named in world.txt the pulse is passed (255).</summary>
        private void OnRequestPulseAction(RequestPulseAction msg)
        {
            PulseData pulse = role.pulses.Find(p => p.pulse_id == msg.pulse_id);
            if (pulse == null || pulse.cur_acupoint_id == PULSE_PASS) {
                Send(new ReplyPulseAction { pulse_id = msg.pulse_id, rlt_code = 6 });
                return;
            }
            string[] last = State.world.All("pulse").Find(v => v[0] == msg.pulse_id.ToString(CultureInfo.InvariantCulture));
            pulse.cur_acupoint_id = pulse.cur_acupoint_id >= ushort.Parse(last[3], CultureInfo.InvariantCulture) ? PULSE_PASS : (ushort)(pulse.cur_acupoint_id + 1);
            Send(new ReplyPulseAction { pulse_id = msg.pulse_id, rlt_code = PULSE_OK });
            Send(new NotifyPlayerPulseData { pulse_list = new List<PulseData> { pulse } });
        }

        private void OnRequestRoleAch(RequestRoleAch msg)
        {
            if (Early(msg)) {
                return;
            }
            var reply = new ReplyRoleAch { fin_ach_list = new List<FinAchDataClient>(), con_list = new List<ConDataClient>() };
            foreach (KeyValuePair<KeyValuePair<ushort, uint>, int> c in role.achCons) {
                reply.con_list.Add(new ConDataClient { con_type = c.Key.Key, tp_id = c.Key.Value, con_val = c.Value });
            }
            foreach (KeyValuePair<ushort, bool> f in role.achFinished) {
                reply.fin_ach_list.Add(new FinAchDataClient { ach_id = f.Key, is_taken_reward = f.Value });
            }
            Send(reply);
        }

        private void OnRequestTakeAchReward(RequestTakeAchReward msg)
        {
            bool taken;
            ushort code = !role.achFinished.TryGetValue(msg.ach_id, out taken) ? (ushort)ReplyTakeAchRewardResultCode.FAIL_UNACHIEVED
                : taken ? (ushort)ReplyTakeAchRewardResultCode.FAIL_TAKEN : (ushort)ReplyTakeAchRewardResultCode.SUCCESS;
            if (code == ReplyTakeAchRewardResultCode.SUCCESS) {
                role.achFinished[msg.ach_id] = true;
            }
            Send(new ReplyTakeAchReward { ach_id = msg.ach_id, result_code = code });
            // A reward of type TITLE (Achievement_Template RewardType1, its count the title id) gives that title.
            Dictionary<string, string> row = Tables.Row("Achievement_Template", msg.ach_id);
            if (code == ReplyTakeAchRewardResultCode.SUCCESS && row != null && Tables.Int(row, "RewardType1") == AchievementRewardType.TITLE
                && !role.titles.Exists(t => t.title_id == Tables.Int(row, "RewardCount1"))) {
                var title = new TitleData { title_id = (ushort)Tables.Int(row, "RewardCount1") };
                role.titles.Add(title);
                Send(new NotifyRoleNewTitle { new_title_data = title });
            }
        }

        private void OnRequestUseRoleTitle(RequestUseRoleTitle msg)
        {
            ushort code = !role.titles.Exists(t => t.title_id == msg.title_id) ? (ushort)ReplyUseRoleTitleResultCode.FAIL_NO_TITLE
                : !msg.is_cancel && role.usingTitles.Contains(msg.title_id) ? (ushort)ReplyUseRoleTitleResultCode.FAIL_USING
                : !msg.is_cancel && role.usingTitles.Count >= USE_TITLE_MAX ? (ushort)ReplyUseRoleTitleResultCode.FAIL_OVER_USING_MAX
                : (ushort)ReplyUseRoleTitleResultCode.SUCCESS;
            if (code == ReplyUseRoleTitleResultCode.SUCCESS) {
                if (msg.is_cancel) {
                    role.usingTitles.Remove(msg.title_id);
                } else {
                    role.usingTitles.Add(msg.title_id);
                }
            }
            Send(new ReplyUseRoleTitle { title_id = msg.title_id, is_cancel = msg.is_cancel, result_code = code });
            if (code == ReplyUseRoleTitleResultCode.SUCCESS) {
                ToWorld(new NotifyUseRoleTitle { role_aoi_id = role.id, using_title_id_list = role.usingTitles });
            }
        }

        private void OnRequestHandleSeal(RequestHandleSeal msg)
        {
            switch (msg.op_type) {
                case SealOpType.ACTIVIATE: role.seal.level = 1; role.seal.sub_level = 0; break;
                case SealOpType.RAISE_SUB_LEVEL: role.seal.sub_level++; break;
                case SealOpType.RAISE_LEVEL: role.seal.level++; role.seal.sub_level = 0; break;
                default:
                    Send(new ReplyHandleSeal { op_type = msg.op_type, result_code = SealResultCode.FAIL_UNACTIVE });
                    return;
            }
            Send(new ReplyHandleSeal { op_type = msg.op_type, result_code = SealResultCode.SUCCESS });
            Send(new NotifySealData { data = role.seal });
        }
    }
}
