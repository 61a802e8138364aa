// Stands in for the game server's growth systems: each role's wing levels (the ten kinds of
// WingLevelType), pulses and their acupoints, achievement conditions and finished achievements,
// titles, the seal and the god weapons, seeded from world.txt, sent on entering or on request,
// raised by the role's requests one step at a time, paid by the recipes the client shows; the
// role's level up and its reincarnation.
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using TELNERIO.Common.AchievementDef;
using TELNERIO.Common.PulseDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Common.SealDef;
using TELNERIO.Common.TitleDef;
using TELNERIO.Common.WingDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.PropertyDispatch;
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
        /// <summary>The faction credit the seal's steps and renewal take, and the vigour a god weapon's spell asks (world.txt faction_credit, vim).</summary>
        public int factionCredit, vim;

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
            foreach (string[] v in world.All("exp")) {
                exp = long.Parse(v[0], inv);
            }
            foreach (string[] v in world.All("faction_credit")) {
                factionCredit = int.Parse(v[0], inv);
            }
            foreach (string[] v in world.All("vim")) {
                vim = int.Parse(v[0], inv);
            }
        }

        /// <summary>Adds (or with a negative value takes) faction credit, which the client hears; false (nothing taken) when the role has too little.</summary>
        public bool AddFactionCredit(int add)
        {
            if (factionCredit + add < 0) {
                return false;
            }
            factionCredit += add;
            if (add != 0) session?.Send(new NotifyClientUpdataProperty { obj_pro_data = new List<DispatchBaseData> { new DispatchBaseData { pro_type = DispatchPropertyType.DPT_FACTION_CREDIT_VALUE, pro_value = factionCredit } } });
            return true;
        }
    }

    public sealed partial class Session
    {
        private const ushort WING_OK = 1, PULSE_OK = 1, PULSE_NO_MONEY = 2, PULSE_PASS = 255, USE_TITLE_MAX = 1;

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

        private void FillGrowth(RoleState state, TELNERIO.Common.RoleDef.RoleData data)
        {
            data.faction_credit_value = state.factionCredit;
            data.vim = state.vim;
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
            if (!PayWingLevel(kind)) {
                Send(new ReplyAddWingLevel { wing_level_type = msg.wing_level_type, level_val = role.wingLevels[kind], result_code = 0 });
                return;
            }
            role.wingLevels[kind]++;
            Send(new ReplyAddWingLevel { wing_level_type = msg.wing_level_type, level_val = role.wingLevels[kind], result_code = WING_OK });
            if (kind == WingLevelType.WING_LEVEL_UP) {
                ToWorld(new NotifyWingLvChange { role_aoi_id = role.id, wing_lv = role.wingWorn ? role.wingLevels[kind] : (ushort)0 });
            }
        }

        /// <summary>
        /// Pays a wing level's recipe (Craft_Product): a level up by the wing level (type 15), a
        /// strengthen (14) and the stones, soul and ghost (16 to 23) by their own level.
        /// </summary>
        private bool PayWingLevel(int kind)
        {
            int type = kind == WingLevelType.WING_LEVEL_UP ? TELNERIO.Common.CraftProductDef.ProductType.WING_LEVEL_UP
                : kind == WingLevelType.WING_STRENGTHEN ? TELNERIO.Common.CraftProductDef.ProductType.WING_STRENGTHEN
                : TELNERIO.Common.CraftProductDef.ProductType.STONE_STRENGTHEN_1 + kind - WingLevelType.STONE_STRENGTHEN_1;
            return role.PayRecipe(RoleState.Recipe("Craft_Product", type, role.wingLevels[kind]));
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
            Dictionary<string, string> cost = Tables.Rows("Pulse_CombatID").Find(r => Tables.Int(r, "PulseID") == pulse.pulse_id
                && Tables.Int(r, "AcupointID") == pulse.cur_acupoint_id && Tables.Int(r, "Level") == pulse.cur_level);
            if (!role.AddMoney(-Tables.Int(cost, "ConsumeMoney"))) {
                Send(new ReplyPulseAction { pulse_id = msg.pulse_id, rlt_code = PULSE_NO_MONEY });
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
            Send(new ReplyTakeAchReward { ach_id = msg.ach_id, result_code = code });
            if (code == ReplyTakeAchRewardResultCode.SUCCESS) {
                TakeAch(msg.ach_id);
            }
        }

        /// <summary>Every finished achievement's reward not yet taken, taken at once.</summary>
        private void OnRequestAutoTakeAchReward(RequestAutoTakeAchReward msg)
        {
            List<ushort> ids = role.achFinished.Where(a => !a.Value).Select(a => a.Key).ToList();
            Send(new ReplyAutoTakeAchReward { ach_id_list = ids });
            ids.ForEach(TakeAch);
        }

        /// <summary>
        /// An achievement's reward taken: its items (Achievement_Template RewardItemID1, 2), gold
        /// (a reward of type MONEY, its count the gold) and title (type TITLE, its count the title id).
        /// </summary>
        private void TakeAch(ushort id)
        {
            role.achFinished[id] = true;
            Dictionary<string, string> row = Tables.Row("Achievement_Template", id);
            foreach (string i in new[] { "1", "2" }) {
                if (Tables.Int(row, "RewardItemID" + i) != 0) {
                    role.AddItem((ushort)Tables.Int(row, "RewardItemID" + i), (ushort)Tables.Int(row, "RewardItemCount" + i));
                }
                if (Tables.Int(row, "RewardType" + i) == AchievementRewardType.MONEY) {
                    role.AddMoney(Tables.Int(row, "RewardCount" + i));
                }
                if (Tables.Int(row, "RewardType" + i) == AchievementRewardType.TITLE && !role.titles.Exists(t => t.title_id == Tables.Int(row, "RewardCount" + i))) {
                    var title = new TitleData { title_id = (ushort)Tables.Int(row, "RewardCount" + i) };
                    role.titles.Add(title);
                    Send(new NotifyRoleNewTitle { new_title_data = title });
                }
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

        /// <summary>
        /// The seal's wake, sub level and level steps by their Seal_LevelUp row (type, the role's
        /// side, the level they raise from): refused with the client's codes when woken already or
        /// not woken yet, with no row (the highest), below its role or faction level or sub level,
        /// or short of its faction credit or items; else the items and credit are taken and, by
        /// the row's success rate, the seal takes its ResultLevel. Its renewal (EXCEED): RenewSeal.
        /// </summary>
        private void OnRequestHandleSeal(RequestHandleSeal msg)
        {
            bool woken = role.seal.level != 0 || role.seal.sub_level != 0;
            if (msg.op_type == SealOpType.EXCEED) {
                RenewSeal(woken, msg.op_param);
                return;
            }
            int from = msg.op_type == SealOpType.ACTIVIATE ? 1 : msg.op_type == SealOpType.RAISE_LEVEL ? role.seal.level : role.seal.sub_level;
            Dictionary<string, string> row = Tables.Rows("Seal_LevelUp").Find(r => Tables.Int(r, "Type") == msg.op_type
                && Tables.Int(r, "Faction") == System.Math.Sign(role.faction) && Tables.Int(r, "Level") == from);
            var items = new Dictionary<ushort, int>();
            if (Tables.Int(row, "ConsumeItemID") != 0) {
                items[(ushort)Tables.Int(row, "ConsumeItemID")] = Tables.Int(row, "ConsumeItemCount");
            }
            int code = msg.op_type == SealOpType.ACTIVIATE && woken ? SealResultCode.FAIL_HAS_BEEN_ACTIVE
                : msg.op_type != SealOpType.ACTIVIATE && !woken ? SealResultCode.FAIL_UNACTIVE
                : row == null ? (msg.op_type == SealOpType.RAISE_SUB_LEVEL ? SealResultCode.FAIL_FULL_SUB_LEVEL : SealResultCode.FAIL_FULL_LEVEL)
                : Tables.Int(row, "ReqRoleLevel") > role.ws.level ? SealResultCode.FAIL_ROLE_LEVEL_LIMIT
                : Tables.Int(row, "ReqFactionLevel") > System.Math.Abs((int)role.faction) ? SealResultCode.FAIL_FACTION_LEVEL_LIMIT
                : Tables.Int(row, "ReqSubLevel") > role.seal.sub_level ? SealResultCode.FAIL_SUB_LEVEL_LIMIT
                : Tables.Int(row, "ConsumeFactionCredit") > role.factionCredit ? SealResultCode.FAIL_FACTION_CREDIT_LIMIT
                : !role.Pay(items, 0, 0) || !role.AddFactionCredit(-Tables.Int(row, "ConsumeFactionCredit")) ? SealResultCode.FAIL_ITEM_LIMIT
                : _luck.Next(10000) >= Tables.Int(row, "SuccessRate") ? SealResultCode.FAIL_BAD_LUCK : SealResultCode.SUCCESS;
            if (code != SealResultCode.SUCCESS) {
                Send(new ReplyHandleSeal { op_type = msg.op_type, result_code = (ushort)code });
                return;
            }
            if (msg.op_type == SealOpType.RAISE_SUB_LEVEL) {
                role.seal.sub_level = (ushort)Tables.Int(row, "ResultLevel");
            } else {
                role.seal.level = (ushort)Tables.Int(row, "ResultLevel");
                role.seal.sub_level = 0;
            }
            Send(new ReplyHandleSeal { op_type = msg.op_type, result_code = SealResultCode.SUCCESS });
            Send(new NotifySealData { data = role.seal });
        }

        /// <summary>
        /// A woken seal renewed for its Seal_Template row's price (the role's side, its level, the
        /// first before a level is reached), as the renewal page shows it: in faction credit or in
        /// diamonds, as the request names; short of it, the client's code for that shortage. Its time
        /// runs world.txt seal_renew seconds more, from its end while it runs, else from now.
        /// </summary>
        private void RenewSeal(bool woken, ushort cost)
        {
            Dictionary<string, string> row = Tables.Rows("Seal_Template").Find(r => Tables.Int(r, "Faction") == System.Math.Sign(role.faction)
                && Tables.Int(r, "Level") == System.Math.Max(1, (int)role.seal.level));
            int code = !woken || row == null ? SealResultCode.FAIL_UNACTIVE
                : cost == ExceedCostType.FACTION_CREDIT ? (role.AddFactionCredit(-Tables.Int(row, "ConsumeFactionCredit")) ? SealResultCode.SUCCESS : SealResultCode.FAIL_FACTION_CREDIT_LIMIT)
                : role.PayDiamonds(Tables.Int(row, "ConsumeSmoney")) ? SealResultCode.SUCCESS : SealResultCode.FAIL_SMONEY_LIMIT;
            if (code == SealResultCode.SUCCESS) {
                string[] renew = State.world.All("seal_renew").Find(v => true);
                role.seal.expire_time = (uint)(System.Math.Max(ServerState.Now(), (int)role.seal.expire_time) + (renew == null ? 0 : int.Parse(renew[0], CultureInfo.InvariantCulture)));
            }
            Send(new ReplyHandleSeal { op_type = SealOpType.EXCEED, result_code = (ushort)code });
            if (code == SealResultCode.SUCCESS) {
                Send(new NotifySealData { data = role.seal });
            }
        }
    }

    /// <summary>
    /// The god weapons (the client's GodWeapon_Template): those a role has activated, their star
    /// and spell levels, the one enabled and whether it shows; activation by the template's
    /// conditions, stars and spells paid by GodWeapon_Product.
    /// </summary>
    public sealed partial class RoleState
    {
        public readonly List<TELNERIO.Common.GodWeaponDef.GodWeaponInst> godWeapons = new List<TELNERIO.Common.GodWeaponDef.GodWeaponInst>();
        public ushort enabledGodWeapon;
        public bool godWeaponVisible = true;
    }

    public sealed partial class Session
    {
        private const int GOD_WEAPON_STAR = 1, GOD_WEAPON_SPELL = 2, ACTIVATE_BY_LEVEL = 4;

        private void EnterGodWeapons()
        {
            Send(new TELNERIO.Proto.SS2C_GodWeapon.NotifyInitGodWeapon { role_god_weapon_data = new TELNERIO.Common.GodWeaponDef.RoleGodWeaponData {
                enable_god_weapon_id = role.enabledGodWeapon, is_visible = role.godWeaponVisible, insts = role.godWeapons } });
        }

        /// <summary>A weapon is activated when either of its conditions the stand-in can tell (4: the role's level) holds.</summary>
        private void OnRequestActiveGodWeapon(TELNERIO.Proto.C2SS_GodWeapon.RequestActiveGodWeapon msg)
        {
            Dictionary<string, string> t = Tables.Row("GodWeapon_Template", msg.god_weapon_id);
            bool ok = t != null && !role.godWeapons.Exists(g => g.id == msg.god_weapon_id) && new[] { "1", "2" }.Any(i =>
                Tables.Int(t, "ActivateType" + i) == ACTIVATE_BY_LEVEL && role.ws.level >= Tables.Int(t, "ActivateTargetCount" + i));
            if (ok) {
                role.godWeapons.Add(new TELNERIO.Common.GodWeaponDef.GodWeaponInst { id = msg.god_weapon_id });
            }
            Send(new TELNERIO.Proto.SS2C_GodWeapon.ReplyActiveGodWeapon { god_weapon_id = msg.god_weapon_id, is_success = ok });
        }

        private void OnRequestUpgradeGodWeaponStar(TELNERIO.Proto.C2SS_GodWeapon.RequestUpgradeGodWeaponStar msg)
        {
            TELNERIO.Common.GodWeaponDef.GodWeaponInst w = role.godWeapons.Find(g => g.id == msg.god_weapon_id);
            Dictionary<string, string> row = w == null ? null : Tables.Rows("GodWeapon_Product").Find(r => Tables.Int(r, "Type") == GOD_WEAPON_STAR
                && Tables.Int(r, "ID") == w.id && Tables.Int(r, "Level") == w.star_level);
            bool ok = row != null && Tables.Int(row, "ReqRoleLevel") <= role.ws.level && role.PayRecipe(row);
            if (ok) {
                w.star_level = (ushort)Tables.Int(row, "ResultLevel");
            }
            Send(new TELNERIO.Proto.SS2C_GodWeapon.ReplyUpgradeGodWeaponStar { god_weapon_id = msg.god_weapon_id, star_level = w == null ? (ushort)0 : w.star_level, is_success = ok });
        }

        /// <summary>
        /// An activated god weapon's spell woken (from level 0) or raised one level by its
        /// GodWeapon_Product spell row at the spell's level, below Public_GlobalParameter 1022's
        /// highest level, for the row's role level, vigour, items and gold;
        /// null when refused.
        /// </summary>
        private TELNERIO.Common.GodWeaponDef.GodWeaponInst RaiseGodWeaponSpell(ushort id, bool wake)
        {
            TELNERIO.Common.GodWeaponDef.GodWeaponInst w = role.godWeapons.Find(g => g.id == id);
            Dictionary<string, string> row = w == null || (w.spell_level == 0) != wake || w.spell_level >= Tables.Int("Public_GlobalParameter", 1022, "Parameter") ? null
                : Tables.Rows("GodWeapon_Product").Find(r => Tables.Int(r, "Type") == GOD_WEAPON_SPELL && Tables.Int(r, "ID") == id && Tables.Int(r, "Level") == w.spell_level);
            if (row == null || Tables.Int(row, "ReqRoleLevel") > role.ws.level || Tables.Int(row, "ReqVim") > role.vim || !role.PayRecipe(row)) {
                return null;
            }
            w.spell_level = (ushort)Tables.Int(row, "ResultLevel");
            return w;
        }

        private void OnRequestActiveGodWeaponSpell(TELNERIO.Proto.C2SS_GodWeapon.RequestActiveGodWeaponSpell msg)
        {
            TELNERIO.Common.GodWeaponDef.GodWeaponInst w = RaiseGodWeaponSpell(msg.god_weapon_id, true);
            Send(new TELNERIO.Proto.SS2C_GodWeapon.ReplyActiveGodWeaponSpell { god_weapon_id = msg.god_weapon_id, spell_level = w == null ? (ushort)0 : w.spell_level, is_success = w != null });
        }

        private void OnRequestUpgradeGodWeaponSpell(TELNERIO.Proto.C2SS_GodWeapon.RequestUpgradeGodWeaponSpell msg)
        {
            TELNERIO.Common.GodWeaponDef.GodWeaponInst w = RaiseGodWeaponSpell(msg.god_weapon_id, false);
            TELNERIO.Common.GodWeaponDef.GodWeaponInst had = role.godWeapons.Find(g => g.id == msg.god_weapon_id);
            Send(new TELNERIO.Proto.SS2C_GodWeapon.ReplyUpgradeGodWeaponSpell { god_weapon_id = msg.god_weapon_id, spell_level = had == null ? (ushort)0 : had.spell_level, is_success = w != null });
        }

        private void OnRequestEnableGodWeapon(TELNERIO.Proto.C2SS_GodWeapon.RequestEnableGodWeapon msg)
        {
            bool ok = role.godWeapons.Exists(g => g.id == msg.god_weapon_id);
            if (ok) {
                role.enabledGodWeapon = msg.god_weapon_id;
            }
            Send(new TELNERIO.Proto.SS2C_GodWeapon.ReplyEnableGodWeapon { god_weapon_id = msg.god_weapon_id, is_success = ok });
        }

        private void OnRequestSetGodWeaponVisible(TELNERIO.Proto.C2SS_GodWeapon.RequestSetGodWeaponVisible msg)
        {
            role.godWeaponVisible = msg.is_visible;
            Send(new TELNERIO.Proto.SS2C_GodWeapon.ReplySetGodWeaponVisible { is_visible = msg.is_visible });
        }
    }

    /// <summary>
    /// The fates: a role's fate bag and its equipped fates (five rows of two, container 14, the
    /// bag 15: global index container * 1000 + slot), hunted from the Fate_Hunt NPCs (each paid
    /// its HuntConsumeMoney, dropping its LootID fate, passing on to the next NPC at its Rate in
    /// ten-thousandths, else back to the first), equipped, taken off and sold (Fate_LevelExp Price).
    /// </summary>
    public sealed partial class RoleState
    {
        public const ushort FATE_EQUIP = 14, FATE_BAG = 15;
        public readonly List<TELNERIO.Common.FateDef.FateData> fates = new List<TELNERIO.Common.FateDef.FateData>();
        public int huntNpc;
        /// <summary>The fate bag's open cells and the cells of them bought.</summary>
        public int fateBagSlots, fateBagExpanded;

        private void SeedFates(WorldConfig world)
        {
            fateBagSlots = Tables.Int("Public_GlobalParameter", 328, "Parameter");
            foreach (string[] v in world.All("fate_bag_slots")) {
                fateBagSlots = int.Parse(v[0], CultureInfo.InvariantCulture);
            }
        }

        public TELNERIO.Common.FateDef.FateData Fate(ushort globalIdx)
        {
            return fates.Find(f => f.global_idx == globalIdx);
        }

        /// <summary>The first free slot of a fate container as a global index, or 0.</summary>
        public ushort FreeFateSlot(ushort container, int slots)
        {
            for (int i = 0; i < slots; i++) {
                if (Fate((ushort)(container * 1000 + i)) == null) {
                    return (ushort)(container * 1000 + i);
                }
            }
            return 0;
        }
    }

    public sealed partial class Session
    {
        private const ushort FATE_OK = 1, FATE_NO_FATE = 2, FATE_NO_SLOT = 4, FATE_HIGHER_NPC = 9, FATE_NO_MONEY = 10, FATE_NO_SMONEY = 11, FATE_OVER_BAG_MAX = 14, FATE_ALL_OPEN = 0x3FF, HUNT_NPCS = 5, EQUIP_FATES = 10;

        private int FateBagSlots()
        {
            return role.fateBagSlots;
        }

        private void EnterFates()
        {
            Send(new TELNERIO.Proto.SS2C_Fate.NotifyFateBag { fates = role.fates.FindAll(f => f.global_idx / 1000 == RoleState.FATE_BAG), bag_unlock_slot_count = (ushort)FateBagSlots(), expand_count = (ushort)role.fateBagExpanded });
            Send(new TELNERIO.Proto.SS2C_Fate.NotifyFateEquip { fates = role.fates.FindAll(f => f.global_idx / 1000 == RoleState.FATE_EQUIP), fate_equip_lock_bits = FATE_ALL_OPEN });
            Send(new TELNERIO.Proto.SS2C_Fate.NotifyHuntFateNpc { hunt_fate_npc_bits = (ushort)(1 << role.huntNpc) });
        }

        private void OnRequestVisitHuntFateNpc(TELNERIO.Proto.C2SS_Fate.RequestVisitHuntFateNpc msg)
        {
            Dictionary<string, string> npc = Tables.Rows("Fate_Hunt").Find(r => Tables.Int(r, "ID") == msg.hunt_fate_npc_idx);
            ushort slot = role.FreeFateSlot(RoleState.FATE_BAG, FateBagSlots());
            ushort code = npc == null || msg.hunt_fate_npc_idx != role.huntNpc ? FATE_NO_FATE : slot == 0 ? FATE_NO_SLOT
                : !role.AddMoney(-Tables.Int(npc, "HuntConsumeMoney")) ? FATE_NO_MONEY : FATE_OK;
            var reply = new TELNERIO.Proto.SS2C_Fate.ReplyVisitHuntFateNpc { result_code = code, new_fates = new List<TELNERIO.Common.FateDef.FateData>() };
            if (code == FATE_OK) {
                var fate = new TELNERIO.Common.FateDef.FateData { global_idx = slot, fate_id = (ushort)Tables.Int(npc, "LootID"), level = 1 };
                role.fates.Add(fate);
                reply.new_fates.Add(fate);
                role.huntNpc = role.huntNpc + 1 < HUNT_NPCS && _luck.Next(10000) < Tables.Int(npc, "Rate") ? role.huntNpc + 1 : 0;
            }
            reply.hunt_fate_npc_bits = (ushort)(1 << role.huntNpc);
            Send(reply);
        }

        /// <summary>
        /// A tap on a locked fate bag cell opens it and those before it: paid as the bag's cells are
        /// (Container_Extend 15); refused past the bag's largest size (Public_GlobalParameter 328)
        /// or when the diamonds are too few.
        /// </summary>
        private void OnRequestExpandFateBag(TELNERIO.Proto.C2SS_Fate.RequestExpandFateBag msg)
        {
            int count = msg.operation_num;
            ushort code = count == 0 || role.fateBagSlots + count > Tables.Int("Public_GlobalParameter", 328, "Parameter") ? FATE_OVER_BAG_MAX
                : !role.PayExtend(RoleState.FATE_BAG, role.fateBagExpanded, count) ? FATE_NO_SMONEY : FATE_OK;
            if (code == FATE_OK) {
                role.fateBagSlots += count;
                role.fateBagExpanded += count;
            }
            Send(new TELNERIO.Proto.SS2C_Fate.ReplyExpandFateBag { result_code = code, bag_unlock_slot_count = (ushort)role.fateBagSlots, expand_count = (ushort)role.fateBagExpanded });
        }

        /// <summary>
        /// Calling a fate NPC (the hunt page's call) brings the NPC Public_GlobalParameter 326 names,
        /// for 327 diamonds paid from the unbound ones, as the client checks them; refused while that
        /// NPC or a higher one is already here, or when the diamonds are too few.
        /// </summary>
        private void OnRequestActivateHuntFateNpc(TELNERIO.Proto.C2SS_Fate.RequestActivateHuntFateNpc msg)
        {
            int called = Tables.Int("Public_GlobalParameter", 326, "Parameter");
            ushort code = role.huntNpc >= called ? FATE_HIGHER_NPC : !role.AddMoney(0, -Tables.Int("Public_GlobalParameter", 327, "Parameter")) ? FATE_NO_SMONEY : FATE_OK;
            if (code == FATE_OK) {
                role.huntNpc = called;
            }
            Send(new TELNERIO.Proto.SS2C_Fate.ReplyActivateHuntFateNpc { result_code = code });
        }

        /// <summary>Putting in moves a bag fate to the first free equip slot; taking off moves it back to the bag.</summary>
        private void OnRequestEquipFate(TELNERIO.Proto.C2SS_Fate.RequestEquipFate msg)
        {
            TELNERIO.Common.FateDef.FateData fate = role.Fate(msg.src_global_idx);
            ushort dst = msg.is_put_in ? role.FreeFateSlot(RoleState.FATE_EQUIP, EQUIP_FATES) : role.FreeFateSlot(RoleState.FATE_BAG, FateBagSlots());
            ushort code = fate == null ? FATE_NO_FATE : dst == 0 ? FATE_NO_SLOT : FATE_OK;
            if (code == FATE_OK) {
                fate.global_idx = dst;
            }
            Send(new TELNERIO.Proto.SS2C_Fate.ReplyEquipFate { result_code = code, src_global_idx = msg.src_global_idx, dst_global_idx = dst });
        }

        private void OnRequestSellFate(TELNERIO.Proto.C2SS_Fate.RequestSellFate msg)
        {
            TELNERIO.Common.FateDef.FateData fate = role.Fate(msg.global_idx);
            if (fate == null) {
                Send(new TELNERIO.Proto.SS2C_Fate.ReplySellFate { result_code = FATE_NO_FATE, global_idx_list = new List<ushort>() });
                return;
            }
            int quality = Tables.Int("Fate_Template", fate.fate_id, "Quality");
            role.fates.Remove(fate);
            role.AddMoney(Tables.Int(Tables.Rows("Fate_LevelExp").Find(r => Tables.Int(r, "Quality") == quality && Tables.Int(r, "Level") == fate.level), "Price"));
            Send(new TELNERIO.Proto.SS2C_Fate.ReplySellFate { result_code = FATE_OK, global_idx_list = new List<ushort> { msg.global_idx } });
        }

        /// <summary>
        /// An equipped fate eats bag fates: each adds its FateExp (Fate_LevelExp of its quality and
        /// level); a full level (UpperExp) rolls over while the next level has a row.
        /// </summary>
        private void ComposeFate(ushort target, List<ushort> costs)
        {
            TELNERIO.Common.FateDef.FateData tar = role.Fate(target);
            costs.RemoveAll(c => role.Fate(c) == null || c / 1000 != RoleState.FATE_BAG);
            if (tar == null || costs.Count == 0) {
                Send(new TELNERIO.Proto.SS2C_Fate.NotifyComposeFateResult { result_code = FATE_NO_FATE, result_fate = new TELNERIO.Common.FateDef.FateData(), cost_global_idx_list = new List<ushort>() });
                return;
            }
            foreach (ushort c in costs) {
                TELNERIO.Common.FateDef.FateData eaten = role.Fate(c);
                tar.exp += (uint)Tables.Int(FateLevel(eaten.fate_id, eaten.level), "FateExp");
                role.fates.Remove(eaten);
            }
            Dictionary<string, string> level;
            while ((level = FateLevel(tar.fate_id, tar.level)) != null && tar.exp >= Tables.Int(level, "UpperExp") && FateLevel(tar.fate_id, tar.level + 1) != null) {
                tar.exp -= (uint)Tables.Int(level, "UpperExp");
                tar.level++;
            }
            Send(new TELNERIO.Proto.SS2C_Fate.NotifyComposeFateResult { result_code = FATE_OK, result_fate = tar, cost_global_idx_list = costs });
        }

        private static Dictionary<string, string> FateLevel(ushort fate, int level)
        {
            int quality = Tables.Int("Fate_Template", fate, "Quality");
            return Tables.Rows("Fate_LevelExp").Find(r => Tables.Int(r, "Quality") == quality && Tables.Int(r, "Level") == level);
        }

        private void OnRequestComposeFate(TELNERIO.Proto.C2SS_Fate.RequestComposeFate msg)
        {
            ComposeFate(msg.tar_global_idx, new List<ushort> { msg.cost_global_idx });
        }

        private void OnRequestAutoComposeFate(TELNERIO.Proto.C2SS_Fate.RequestAutoComposeFate msg)
        {
            ComposeFate(msg.tar_global_idx, role.fates.FindAll(f => f.global_idx / 1000 == RoleState.FATE_BAG).ConvertAll(f => f.global_idx));
        }
    }

    /// <summary>The couple ring's quality, level and star, raised one step by the recipes Craft_Product 38, 39 and 40 at that step.</summary>
    public sealed partial class RoleState
    {
        public TELNERIO.Common.RingDef.RingData ring = new TELNERIO.Common.RingDef.RingData();
    }

    public sealed partial class Session
    {
        private const ushort RING_FAIL = TELNERIO.Common.RingDef.RingResultCode.FAIL_LIMIT_ITEM;

        private void EnterRing()
        {
            Send(new NotifyRingData { data = role.ring });
        }

        /// <summary>A raise that is paid gets the reply's success and the ring's new data; one that is not gets the reply's failure.</summary>
        private void OnRequestHandleRing(RequestHandleRing msg)
        {
            TELNERIO.Common.RingDef.RingData r = role.ring;
            int step = msg.op_type == TELNERIO.Common.RingDef.RingOpType.RAISE_QUALITY ? r.quality : msg.op_type == TELNERIO.Common.RingDef.RingOpType.RAISE_LEVEL ? r.level : r.star;
            if (msg.op_type < TELNERIO.Common.RingDef.RingOpType.RAISE_QUALITY || msg.op_type > TELNERIO.Common.RingDef.RingOpType.RAISE_STAR
                || !role.PayRecipe(RoleState.Recipe("Craft_Product", TELNERIO.Common.CraftProductDef.ProductType.RAISE_RING_QUALITY + msg.op_type - 1, step))) {
                Send(new ReplyHandleRing { op_type = msg.op_type, result_code = RING_FAIL });
                return;
            }
            switch (msg.op_type) {
                case TELNERIO.Common.RingDef.RingOpType.RAISE_QUALITY: r.quality++; break;
                case TELNERIO.Common.RingDef.RingOpType.RAISE_LEVEL: r.level++; break;
                default: r.star++; break;
            }
            Send(new ReplyHandleRing { op_type = msg.op_type, result_code = TELNERIO.Common.RingDef.RingResultCode.SUCCESS });
            Send(new NotifyRingData { data = r });
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>The spells (martial arts) the role knows, which its skills belong to.</summary>
        public readonly List<TELNERIO.Common.SpellInstDef.SpellInst> spells = new List<TELNERIO.Common.SpellInstDef.SpellInst>();

        private void SeedMartialArt(WorldConfig world)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            foreach (string[] v in world.All("spell")) {
                spells.Add(new TELNERIO.Common.SpellInstDef.SpellInst { id = ushort.Parse(v[0], inv), level = ushort.Parse(v[1], inv) });
            }
        }
    }

    public sealed partial class Session
    {
        private const ushort SKILL_LEARN_OK = 1, SKILL_LEARN_REFUSED = 2;

        /// <summary>
        /// Learns the skill's first level or raises a learned one by a level (Skill_Template; a
        /// request naming the learned level asks for its next, as the spell detail page and the
        /// automatic learning send it): it needs its spell, the role level and the gold and spell exp
        /// the client shows; the new level takes the old one's place on the skill bar, a new skill
        /// the first free active slot with its world.txt skill_damage.
        /// </summary>
        private void OnRequestUnderstandSkill(TELNERIO.Proto.C2SS_MartialArt.RequestUnderstandSkill msg)
        {
            Dictionary<string, string> row = Tables.Row("Skill_Template", msg.skill_id);
            int skillBase = Tables.Int(row, "SkillTemplateBase");
            RoleSkill had = role.skills.Find(s => Tables.Int("Skill_Template", s.id, "SkillTemplateBase") == skillBase);
            int level = had == null ? 0 : Tables.Int("Skill_Template", had.id, "SkillLevel");
            ushort id = had != null && had.id == msg.skill_id ? (ushort)Tables.Int(row, "NextSkillID") : msg.skill_id;
            row = Tables.Row("Skill_Template", id);
            int spellExp = Tables.Int(row, "UnderstandPublicSpellExp");
            bool ok = row != null && Tables.Int(row, "SkillLevel") == level + 1 && role.spells.Exists(s => s.id == Tables.Int(row, "RequiredSpell"))
                && Tables.Int(row, "RequiredLevel") <= role.ws.level && spellExp <= role.spellExp && role.AddMoney(-Tables.Int(row, "UnderstandMoney"));
            if (ok && spellExp != 0) {
                role.spellExp -= spellExp;
                Send(new TELNERIO.Proto.SS2C_MartialArt.NotifySpellExp { public_exp = role.spellExp });
            }
            if (ok && had != null) {
                had.id = id;
            } else if (ok) {
                ushort slot = 3;
                while (role.skills.Exists(s => s.slot == slot)) {
                    slot++;
                }
                string[] hit = State.world.All("skill_damage").Find(v => v[0] == id.ToString(CultureInfo.InvariantCulture));
                role.skills.Add(new RoleSkill { id = id, slot = slot, damage = hit == null ? 0 : int.Parse(hit[1], CultureInfo.InvariantCulture), cd = Tables.Int(row, "CD") });
            }
            Send(new TELNERIO.Proto.SS2C_MartialArt.NotifySkillLearn {
                inst = new TELNERIO.Common.SkillInstDef.SkillInst { id = ok ? id : msg.skill_id, is_learned = ok }, result = ok ? SKILL_LEARN_OK : SKILL_LEARN_REFUSED,
            });
        }

        /// <summary>The skill bar as the client sets it: a skill put in a slot swaps places with the one there.</summary>
        private void OnRequestModifySlotInfo(TELNERIO.Proto.C2SS_Shortcut.RequestModifySlotInfo msg)
        {
            foreach (TELNERIO.Common.ShortcutDef.SlotInfo slot in msg.slots) {
                RoleSkill skill = role.skills.Find(s => s.id == slot.obj_id);
                if (slot.slot_type != TELNERIO.Common.ShortcutDef.SlotType.SKILL || skill == null) {
                    continue;
                }
                RoleSkill there = role.skills.Find(s => s.slot == slot.slot_idx);
                if (there != null) {
                    there.slot = skill.slot;
                }
                skill.slot = slot.slot_idx;
            }
        }

        private const ushort REINCARNATION_CONSUME = 14;

        /// <summary>
        /// The role levels up once its exp reaches its level's Role_LevelExp UpperExp (the client
        /// asks when its exp bar fills, and from the reincarnation dialog); the exp above it stays.
        /// A level on a multiple of ROLE_REINCARNATE_LEVEL (Public_GlobalParameter 236) is a
        /// reincarnation, paid as Public_Consume REINCARNATION_CONSUME says for the level:
        /// NotifyReincarnationResult tells the role it is done, or that its gold or items are short
        /// (nothing paid, no level).
        /// </summary>
        private void OnRequestLevelUp(RequestLevelUp msg)
        {
            if (Early(msg)) {
                return;
            }
            Dictionary<string, string> row = Tables.Row("Role_LevelExp", role.ws.level);
            int span = Tables.Int("Public_GlobalParameter", 236, "Parameter");
            if (row == null || role.exp < Tables.Int(row, "UpperExp")) {
                return;
            }
            if (span > 0 && role.ws.level % span == 0) {
                var items = new Dictionary<ushort, int>();
                int gold, diamonds;
                if (!ConsumeCost(Consume(REINCARNATION_CONSUME), items, out gold, out diamonds) || !role.Pay(items, gold, diamonds)) {
                    Send(new NotifyReincarnationResult { result = (ushort)(role.money < gold ? ReincarnationResultType.MONEY_LIMIT : ReincarnationResultType.ITEM_LIMIT) });
                    return;
                }
                Send(new NotifyReincarnationResult { result = ReincarnationResultType.SUCCESS });
            }
            role.exp -= Tables.Int(row, "UpperExp");
            role.ws.level++;
            Send(new NotifyExp { cur_exp = role.exp });
            var level = new List<TELNERIO.Proto.PropertyDispatch.DispatchBaseData> {
                new TELNERIO.Proto.PropertyDispatch.DispatchBaseData { pro_type = TELNERIO.Proto.PropertyDispatch.DispatchPropertyType.DPT_LEVEL, pro_value = role.ws.level },
            };
            Send(new TELNERIO.Proto.PropertyDispatch.NotifyClientUpdataProperty { obj_pro_data = level });
            ToViewers(new TELNERIO.Proto.PropertyDispatch.BroadcastClientUpdataProperty { aoi_id = role.id, pro_value_array = level });
        }
    }
}
