// Stands in for the game server's world units and combat: the NPCs and monsters of each map
// (seeded from world.txt, shared by every role on the map), their entering the view of a role on
// its map, NPC talk (RequestClickNpc, NotifyDialogAction -> NotifyDialog); the role's skills and
// skill bar, casting (chant, hit, damage, cool-down, buff), a monster hitting back, death, loot and
// its pick-up, revival (in place paid as Public_Consume 1 says), and the PvP mode (a skill hits another role its mode lets it attack).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using TELNERIO.Common.BuffInstDef;
using TELNERIO.Common.Define;
using TELNERIO.Common.LootDef;
using TELNERIO.Common.PVP;
using TELNERIO.Common.ShortcutDef;
using TELNERIO.Common.SkillInstDef;
using TELNERIO.Common.UnitCDDef;
using TELNERIO.Common.UnitStatusDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.C2SS_Loot;
using TELNERIO.Proto.C2SS_PVP;
using TELNERIO.Proto.C2SS_SkillCast;
using TELNERIO.Proto.PropertyDispatch;
using TELNERIO.Proto.S2C_Common;
using TELNERIO.Proto.SS2C_Buff;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.SS2C_Loot;
using TELNERIO.Proto.SS2C_MartialArt;
using TELNERIO.Proto.SS2C_PVP;
using TELNERIO.Proto.SS2C_Shortcut;
using TELNERIO.Proto.SS2C_SkillCast;

namespace GameServer
{
    /// <summary>An NPC or monster on a map, as world.txt puts it there.</summary>
    public sealed class MapNpc
    {
        public ulong aoi;
        public ushort map;
        public ushort template;
        public float x;
        public float y;
        public short level;
        public int hp;
        public int hpMax;
        /// <summary>The damage of its hit on a role that attacks it; 0: it doesn't fight back.</summary>
        public int attack;
        /// <summary>Its first NPC_Dialog text when clicked; 0: it has no talk.</summary>
        public ushort talk;
        /// <summary>The damage each role did it since it last came up (Rankings.cs: its damage list).</summary>
        public readonly Dictionary<ulong, int> damageBy = new Dictionary<ulong, int>();

        public bool dead => hp <= 0;
    }

    public sealed partial class ServerState
    {
        private List<MapNpc> _npcs;

        /// <summary>
        /// Every NPC and monster of every map, from world.txt's npc lines: "npc map template x y
        /// level hp attack talk"; aoi ids from 100 on, in file order. With sync held.
        /// </summary>
        public List<MapNpc> Npcs()
        {
            if (_npcs == null) {
                _npcs = new List<MapNpc>();
                CultureInfo inv = CultureInfo.InvariantCulture;
                foreach (string[] v in world.All("npc")) {
                    int hp = int.Parse(v[5], inv);
                    _npcs.Add(new MapNpc {
                        aoi = 100 + (ulong)_npcs.Count, map = ushort.Parse(v[0], inv), template = ushort.Parse(v[1], inv),
                        x = float.Parse(v[2], inv), y = float.Parse(v[3], inv), level = short.Parse(v[4], inv),
                        hp = hp, hpMax = hp, attack = int.Parse(v[6], inv), talk = ushort.Parse(v[7], inv),
                    });
                }
            }
            return _npcs;
        }

        /// <summary>The NPC of that aoi id, or null. With sync held.</summary>
        public MapNpc Npc(ulong aoi)
        {
            return Npcs().Find(n => n.aoi == aoi);
        }

        /// <summary>
        /// The talk line whose text is this one: "talk text option:next ...", each option an
        /// NPC_Dialog text leading to the next text. Null when there is none (a text without options).
        /// </summary>
        public string[] Talk(ushort text)
        {
            return world.All("talk").Find(v => v[0] == text.ToString(CultureInfo.InvariantCulture));
        }
    }

    public sealed partial class Session
    {
        /// <summary>The NPC_Dialog text the role is shown now, and its depth in the talk.</summary>
        private ushort _talkText;
        private ushort _talkLevel;

        /// <summary>
        /// The NPCs and monsters of the role's map enter its view; an instance (a fight: Map_Logic
        /// MapType other than a field map's) entered with no other role there is a new one, its
        /// killed monsters back.
        /// </summary>
        private void ArriveNpcs()
        {
            bool fresh = !FieldMap(role.map) && !State.online.Values.Any(s => s != this && s.role != null && s.role.map == role.map);
            foreach (MapNpc npc in State.Npcs()) {
                if (fresh && npc.map == role.map && npc.dead) {
                    State.drops.RemoveAll(d => d.npc == npc);
                    npc.hp = npc.hpMax;
                    npc.damageBy.Clear();
                }
                if (npc.map == role.map && !npc.dead) {
                    Send(NpcEnter(npc));
                }
            }
        }

        /// <summary>The role that hurt the monster most (the top line of its damage rank), 0 for none.</summary>
        private static ulong TopDamage(MapNpc npc)
        {
            ulong top = 0;
            foreach (KeyValuePair<ulong, int> d in npc.damageBy) {
                if (top == 0 || d.Value > npc.damageBy[top]) {
                    top = d.Key;
                }
            }
            return top;
        }

        private static NotifyNpcAoIEnter NpcEnter(MapNpc npc)
        {
            return new NotifyNpcAoIEnter {
                aoi_id = npc.aoi, template_id = npc.template, level = npc.level, hp = npc.hp, hp_max = npc.hpMax,
                move_data = new MoveData { location = new Location { pos = new Vector2D { x = npc.x, y = npc.y } } },
            };
        }

        private void OnRequestClickNpc(RequestClickNpc msg)
        {
            MapNpc npc = State.Npc(msg.npc_aoi_id);
            if (npc == null || npc.map != role.map || npc.dead || QuestClickNpc(npc.aoi, npc.template) || npc.talk == 0) {
                return;
            }
            _talkLevel = 0;
            SendTalk(npc, npc.talk);
        }

        /// <summary>The option (menu level in the high byte, its number from 1 in the low one) leads to its next text.</summary>
        private void OnNotifyDialogAction(NotifyDialogAction msg)
        {
            MapNpc npc = State.Npc(msg.target_id);
            string[] talk = State.Talk(_talkText);
            int option = msg.option & 0xFF;
            if (npc == null || talk == null || (msg.option >> 8) != _talkLevel || option < 1 || option >= talk.Length) {
                return;
            }
            _talkLevel++;
            SendTalk(npc, ushort.Parse(talk[option].Split(':')[1], CultureInfo.InvariantCulture));
        }

        /// <summary>The text and its options.</summary>
        private void SendTalk(MapNpc npc, ushort text)
        {
            _talkText = text;
            var datas = new List<DialogData>();
            string[] talk = State.Talk(text);
            for (int i = 1; talk != null && i < talk.Length; i++) {
                datas.Add(new DialogData { type = 1, id = ushort.Parse(talk[i].Split(':')[0], CultureInfo.InvariantCulture), option = (ushort)i });
            }
            Send(new NotifyDialog { target_type = 1, target_id = npc.aoi, menu_level = _talkLevel, text_id = text, datas = datas });
            OnTalkShown(text);
            OpenRepository(npc, text);
        }
    }
}

namespace GameServer
{
    /// <summary>A skill the role knows, from world.txt's skill lines.</summary>
    public sealed class RoleSkill
    {
        public ushort id;
        public ushort slot;
        public int damage;
        public int cd;
        public int chant;
        public ushort buff;
        public int buffTime;
    }

    /// <summary>A drop of a dead monster waiting for its role to pick it up.</summary>
    public sealed class Drop
    {
        public MapNpc npc;
        public ulong role;
        public LootItem item;
    }

    public sealed partial class RoleState
    {
        public int hp;
        public int hpMax;
        public readonly List<RoleSkill> skills = new List<RoleSkill>();
        /// <summary>When each skill is ready again, by skill id.</summary>
        public readonly Dictionary<ushort, DateTime> ready = new Dictionary<ushort, DateTime>();
        /// <summary>The PvP mode (1 &lt;&lt; PVPModeIndex); peace at first.</summary>
        public ushort pvpMode = 1;
        /// <summary>The chant under way (its skill's act waits for it), or null.</summary>
        public object chant;
        public uint nextBuff = 1;
        /// <summary>The role rides its ready ride (its ride skill cast, until it gets off).</summary>
        public bool riding;

        /// <summary>
        /// "skill id slot damage cd chant buff buffTime": a skill the role knows, its skill bar slot
        /// (0-2 normal attacks, 3-6 actives), its damage, cool-down and chant in ms, and the buff it
        /// puts on the caster (0: none) for buffTime ms.
        /// </summary>
        private void SeedCombat(WorldConfig world)
        {
            hp = hpMax = world.hp;
            CultureInfo inv = CultureInfo.InvariantCulture;
            foreach (string[] v in world.All("skill")) {
                skills.Add(new RoleSkill {
                    id = ushort.Parse(v[0], inv), slot = ushort.Parse(v[1], inv), damage = int.Parse(v[2], inv), cd = int.Parse(v[3], inv),
                    chant = int.Parse(v[4], inv), buff = ushort.Parse(v[5], inv), buffTime = int.Parse(v[6], inv),
                });
            }
        }

        public bool dead => hp <= 0;
    }

    public sealed partial class ServerState
    {
        /// <summary>The drops of dead monsters not yet picked up, by monster then serial number.</summary>
        public readonly List<Drop> drops = new List<Drop>();
        private ushort _serial;

        public ushort NextSerial()
        {
            return ++_serial;
        }
    }

    public sealed partial class Session
    {
        private const int RELIVE_CONSUME = 1;

        /// <summary>Every session in the world on this map (this one too).</summary>
        private List<Session> OnMap(ushort map)
        {
            var list = new List<Session>();
            foreach (Session s in State.online.Values) {
                if (s.role != null && s.role.map == map) {
                    list.Add(s);
                }
            }
            return list;
        }

        private void SendMap(ushort map, PKit.Message msg)
        {
            foreach (Session s in OnMap(map)) {
                s.Send(msg);
            }
        }

        /// <summary>The skills, the skill bar and the PvP mode; the hp kept from the last time.</summary>
        private void EnterCombat()
        {
            var skills = new List<SkillInst>();
            var slots = new List<SlotInfo>();
            foreach (RoleSkill s in role.skills) {
                skills.Add(new SkillInst { id = s.id, is_learned = true });
                slots.Add(new SlotInfo { slot_idx = s.slot, slot_type = SlotType.SKILL, obj_id = s.id });
            }
            Send(new NotifyMartialArtInit { spells = role.spells, skills = skills, public_spell_exp = role.spellExp });
            Send(new NotifyShortcutInit { slots = slots });
            Send(new NotifyClientUpdataProperty { obj_pro_data = new List<DispatchBaseData> { Hp(role.hp) } });
            Send(new NotifyChangePVPMode { aoi_id = role.id, new_mode = role.pvpMode });
        }

        private static DispatchBaseData Hp(int hp)
        {
            return new DispatchBaseData { pro_type = DispatchPropertyType.DPT_HP, pro_value = hp };
        }

        private void OnRequestCastSkill(RequestCastSkill msg)
        {
            RoleSkill skill = role.skills.Find(s => s.id == msg.skill_id);
            MapNpc npc = State.Npc(msg.op_aoi_id);
            RoleState foe = Foe(msg.op_aoi_id);
            int result = SkillCastResult.SUCCESS;
            DateTime ready;
            if (skill == null) {
                result = SkillCastResult.UNLEARN;
            } else if (role.dead) {
                result = SkillCastResult.FORBIDDEN;
            } else if (role.chant != null) {
                result = SkillCastResult.CHANTING;
            } else if (role.ready.TryGetValue(skill.id, out ready) && ready > DateTime.UtcNow) {
                result = SkillCastResult.CD;
            } else if (skill.damage > 0 && (npc == null || npc.map != role.map || npc.dead) && foe == null) {
                result = SkillCastResult.TARGET_NOT_EXIST;
            }
            Send(new ReplyCastSkill { skill_id = msg.skill_id, skill_result = (ushort)result });
            if (result != SkillCastResult.SUCCESS) {
                return;
            }
            ulong target = skill.damage <= 0 ? role.id : npc != null ? npc.aoi : foe.id;
            if (Tables.Int("Skill_Template", skill.id, "SkillCatalogue") == TELNERIO.Common.SkillDef.SkillCatalogue.RIDE) {
                Ride(role.ridePet != 0);
            }
            role.ready[skill.id] = DateTime.UtcNow.AddMilliseconds(skill.cd);
            Send(new NotifyRoleCDs { cds = new List<ProtoUnitCD> { new ProtoUnitCD { type = 3, id = skill.id, remain_cd = (uint)skill.cd, max_cd = (uint)skill.cd } } });
            SendMap(role.map, new NotifySkillCast { caster_aoi_id = role.id, op_aoi_id = target, pos = msg.pos, skill_id = skill.id });
            if (skill.chant <= 0) {
                Act(skill, npc, foe, msg.pos);
                return;
            }
            object chant = new object();
            role.chant = chant;
            Task.Delay(skill.chant).ContinueWith(_ => {
                lock (State.sync) {
                    if (role != null && role.chant == chant) {
                        role.chant = null;
                        Act(skill, npc, foe, msg.pos);
                    }
                }
            });
        }

        private void OnRequestBreakChant(RequestBreakChant msg)
        {
            BreakChant();
        }

        /// <summary>
        /// The chant under way breaks (asked, or by a move: the client's chants don't go on
        /// moving, Chant_Template IsMoveChant): its skill doesn't act.
        /// </summary>
        private void BreakChant()
        {
            if (role.chant != null) {
                role.chant = null;
                SendMap(role.map, new NotifyBreakChant { chant_aoi_id = role.id });
            }
        }

        /// <summary>The skill acts: its buff on the caster, its damage on the monster, which hits back or dies, or on the other role.</summary>
        private void Act(RoleSkill skill, MapNpc npc, RoleState foe, Vector2D pos)
        {
            ulong target = skill.damage <= 0 ? role.id : npc != null ? npc.aoi : foe.id;
            SendMap(role.map, new NotifySkillAct { caster_aoi_id = role.id, op_aoi_id = target, pos = pos, skill_id = skill.id });
            if (skill.buff != 0) {
                AddBuff(skill);
            }
            if (skill.damage > 0 && npc == null && foe.session != null && foe.map == role.map && !foe.dead) {
                Strike(skill, foe);
            }
            if (skill.damage <= 0 || npc == null || npc.dead) {
                return;
            }
            int damage = Math.Min(skill.damage, npc.hp);
            npc.hp -= damage;
            ulong top = TopDamage(npc);
            npc.damageBy[role.id] = (npc.damageBy.TryGetValue(role.id, out int done) ? done : 0) + damage;
            if (TopDamage(npc) != top && Tables.Int("NPC_Template", npc.template, "BelongType") == 2) {
                SendMap(role.map, new NotifyNpcTopDamage { npc_aoi_id = npc.aoi, top_damage_name = new NpcDamageName { name = role.name } });
            }
            SendMap(role.map, new NotifyCombatResult {
                caster_aoi_id = role.id, result_type = CombatResultType.COMMON, id = skill.id,
                results = new List<CombatResultNode> { new CombatResultNode { target_aoi_id = npc.aoi, value_type = CombatResultValueType.NORMAL, value = damage } },
            });
            SendMap(role.map, new BroadcastClientUpdataProperty { aoi_id = npc.aoi, pro_value_array = new List<DispatchBaseData> { Hp(npc.hp) } });
            if (npc.dead) {
                Kill(npc);
            } else if (npc.attack > 0) {
                HitBack(npc);
            }
        }

        private void AddBuff(RoleSkill skill)
        {
            var buff = new BuffInst { buff_obj_id = role.nextBuff++, buff_id = skill.buff, buff_overlie_count = 1, buff_last_time = (uint)skill.buffTime };
            ushort map = role.map;
            SendMap(map, new NotifyBuffModifier { aoi_id = role.id, buff_array = new List<BuffModifier> { new BuffModifier { op = BuffOperator.ADD, buff = buff } } });
            RoleState r = role;
            Task.Delay(skill.buffTime).ContinueWith(_ => {
                lock (State.sync) {
                    if (r.session != null && r.map == map) {
                        r.session.SendMap(map, new NotifyBuffModifier { aoi_id = r.id, buff_array = new List<BuffModifier> { new BuffModifier { op = BuffOperator.REMOVE, buff = buff } } });
                    }
                }
            });
        }

        /// <summary>The monster hits the role that attacked it by its attack; at hp 0 the role dies.</summary>
        private void HitBack(MapNpc npc)
        {
            Hurt(npc.aoi, CombatResultType.NPC, 0, npc.attack);
            if (role.dead) {
                Send(new NotifyPlayerBeKilledInfo { killer_npc_id = npc.template });
            }
        }

        /// <summary>
        /// The role's hp falls by the hit of the caster (a monster, or another role's skill),
        /// shown to it and to the others on its map; at hp 0 it dies.
        /// </summary>
        private void Hurt(ulong caster, int type, ushort skill, int hit)
        {
            int damage = Math.Min(hit, role.hp);
            role.hp -= damage;
            SendMap(role.map, new NotifyCombatResult {
                caster_aoi_id = caster, result_type = (ushort)type, id = skill,
                results = new List<CombatResultNode> { new CombatResultNode { target_aoi_id = role.id, value_type = CombatResultValueType.NORMAL, value = damage } },
            });
            Send(new NotifyClientUpdataProperty { obj_pro_data = new List<DispatchBaseData> { Hp(role.hp) } });
            ToViewers(new BroadcastClientUpdataProperty { aoi_id = role.id, pro_value_array = new List<DispatchBaseData> { Hp(role.hp) } });
            if (role.dead) {
                role.chant = null;
                SendMap(role.map, new NotifyUnitStatus { aoi_id = role.id, logic_status = UnitLogicStatus.DEAD });
            }
        }

        /// <summary>
        /// The other role of that aoi id on this role's map, alive, when this role's PvP mode lets
        /// it attack it as the client's Costar.CanAttack tells it: not on a protected map (Map_Logic
        /// MapCombatType); every role, a role of the other camp (faction level of the other sign),
        /// one out of its team, or one out of its guild. Null otherwise.
        /// </summary>
        private RoleState Foe(ulong aoi)
        {
            Session s;
            if (!State.online.TryGetValue(aoi, out s) || s == this || s.role == null || s.role.map != role.map || s.role.dead
                || Tables.Int("Map_Logic", role.map, "MapCombatType") == TELNERIO.Common.MapLogicDef.MapCombatType.PROTECTED) {
                return null;
            }
            RoleState other = s.role;
            int mode = role.pvpMode;
            bool may = (mode & PVPModeModule.ALL_PLAYER) != 0
                || ((mode & PVPModeModule.NOT_CAMP) != 0 ? role.faction * other.faction < 0
                : (mode & PVPModeModule.NOT_TEAM) != 0 ? role.team == null || !role.team.members.Contains(other)
                : (mode & PVPModeModule.NOT_MEDIUMGUILD) != 0 && role.guild != 0 && role.guild != other.guild);
            return may ? other : null;
        }

        /// <summary>What else this role's kill of another role counts for (a guild war's kills): Guild.cs.</summary>
        partial void KilledRole(RoleState foe);

        /// <summary>The skill's damage on the other role; at hp 0 it dies, killed by this one (both are told).</summary>
        private void Strike(RoleSkill skill, RoleState foe)
        {
            foe.session.Hurt(role.id, CombatResultType.COMMON, skill.id, skill.damage);
            if (foe.dead) {
                foe.session.Send(new NotifyPlayerBeKilledInfo { killer_player_name = role.name });
                Send(new NotifyPlayerKillInfo { target_player_name = foe.name });
                KilledRole(foe);
                PKKingKilled(foe);
            }
        }

        /// <summary>What else a kill by this role counts for (its quests, a level's clearing): Quests.cs.</summary>
        partial void Killed(MapNpc npc);

        /// <summary>
        /// The monster dies (the killer is told of a boss's death: NPC_Template SocialLevel); its loot
        /// ("loot template money item count" lines) drops for the killer;
        /// it leaves the view 30 s later (or once its loot is picked up) and, on a field map, comes back with full hp 10 s after.
        /// </summary>
        private void Kill(MapNpc npc)
        {
            SendMap(npc.map, new NotifyUnitStatus { aoi_id = npc.aoi, logic_status = UnitLogicStatus.DEAD });
            if (Tables.Int("NPC_Template", npc.template, "SocialLevel") == TELNERIO.Common.NpcDef.NPCSocialLevel.NPCSL_BOSS) {
                Send(new NotifyPlayerKillInfo { target_npc_id = npc.template });
            }
            Killed(npc);
            var items = new List<LootItemWithWinner>();
            CultureInfo inv = CultureInfo.InvariantCulture;
            foreach (string[] v in State.world.All("loot")) {
                if (ushort.Parse(v[0], inv) != npc.template) {
                    continue;
                }
                var loot = new List<LootItem>();
                if (int.Parse(v[1], inv) > 0) {
                    loot.Add(new LootItem { loot_type = LootType.LOOT_TYPE_MONEY, count = ushort.Parse(v[1], inv) });
                }
                if (uint.Parse(v[2], inv) != 0) {
                    loot.Add(new LootItem { loot_type = LootType.LOOT_TYPE_ITEM, item_template_id = uint.Parse(v[2], inv), count = ushort.Parse(v[3], inv) });
                }
                foreach (LootItem item in loot) {
                    item.serial_number = State.NextSerial();
                    State.drops.Add(new Drop { npc = npc, role = role.id, item = item });
                    items.Add(new LootItemWithWinner { role_id = role.id, loot_item = item });
                }
            }
            if (items.Count > 0) {
                Send(new NotifyAllLootItems { npc_id = npc.aoi, loot_items = items });
            }
            Task.Delay(30000).ContinueWith(_ => {
                lock (State.sync) {
                    Vanish(npc);
                }
            });
        }

        /// <summary>
        /// A map whose killed monsters come back (Map_Logic MapType): a normal map, the field's, and the
        /// faction battlefield, a shared field its sides score on by kills until one reaches the
        /// winning score; not an instance's.
        /// </summary>
        private static bool FieldMap(ushort map)
        {
            int type = Tables.Int("Map_Logic", map, "MapType");
            return type <= TELNERIO.Common.MapLogicDef.MapType.NORMAL || type == TELNERIO.Common.MapLogicDef.MapType.INST_BATTLEFIELD;
        }

        /// <summary>The dead monster leaves the view, its loot with it, and on a field map comes back 10 s later (a fight's stays killed).</summary>
        private void Vanish(MapNpc npc)
        {
            if (npc.hp != 0) {
                return;
            }
            State.drops.RemoveAll(d => d.npc == npc);
            SendMap(npc.map, new NotifyAoILeave { aoi_id = npc.aoi });
            npc.hp = -1;
            if (!FieldMap(npc.map)) {
                return;
            }
            Task.Delay(10000).ContinueWith(_ => {
                lock (State.sync) {
                    if (npc.hp == -1) {
                        npc.hp = npc.hpMax;
                        npc.damageBy.Clear();
                        SendMap(npc.map, NpcEnter(npc));
                    }
                }
            });
        }
    }
}

namespace GameServer
{
    public sealed partial class Session
    {
        /// <summary>
        /// The role picks up a drop of its own: the money or item reaches it (an item only while
        /// the bag has room); the monster goes once its last drop is gone.
        /// </summary>
        private void OnRequestPickUp(RequestPickUp msg)
        {
            Drop drop = State.drops.Find(d => d.npc.aoi == msg.npc_id && d.item.serial_number == msg.serial_number && d.role == role.id);
            if (drop == null) {
                return;
            }
            State.drops.Remove(drop);
            if (drop.item.loot_type == LootType.LOOT_TYPE_MONEY) {
                role.AddMoney(drop.item.count);
            } else if (!role.AddItem((ushort)drop.item.item_template_id, drop.item.count)) {
                State.drops.Add(drop);
                return;
            }
            Send(new NotifyItemPickedUp { npc_id = msg.npc_id, serial_number = msg.serial_number });
            if (!State.drops.Exists(d => d.npc == drop.npc)) {
                Vanish(drop.npc);
            }
        }

        /// <summary>A dead role revives with full hp: in place (2, paid as Public_Consume 1 says for its level) or at the world's start (1).</summary>
        private void OnRequestRelive(RequestRelive msg)
        {
            Dictionary<string, string> cost = msg.relive_type == 1 ? null : Consume(RELIVE_CONSUME);
            if (!role.dead || cost != null && !PayConsume(cost)) {
                Send(new ReplyReliveFailed());
                return;
            }
            if (msg.relive_type == 1) {
                role.x = State.world.x;
                role.y = State.world.y;
            }
            role.hp = role.hpMax;
            SendMap(role.map, new NotifyRelive { aoi_id = role.id, relive_loc = new Location { pos = new Vector2D { x = role.x, y = role.y }, dir = role.dir } });
            SendMap(role.map, new NotifyUnitStatus { aoi_id = role.id, logic_status = 0 });
            Send(new NotifyClientUpdataProperty { obj_pro_data = new List<DispatchBaseData> { Hp(role.hp) } });
            ToViewers(new BroadcastClientUpdataProperty { aoi_id = role.id, pro_value_array = new List<DispatchBaseData> { Hp(role.hp) } });
        }

        /// <summary>Getting on (the ride skill, with a ride made ready) or off: the roles on the map see the ride status.</summary>
        private void Ride(bool on)
        {
            role.riding = on;
            SendMap(role.map, new NotifyUnitStatus { aoi_id = role.id, logic_status = on ? (uint)UnitLogicStatus.RIDE : 0 });
        }

        /// <summary>Getting off the ride (the ride toggle or skill again, or a skill that can't be used riding).</summary>
        private void OnRequestCancelRide(RequestCancelRide msg)
        {
            if (role.riding) {
                Ride(false);
            }
        }

        private void OnRequestChangePVPMode(RequestChangePVPMode msg)
        {
            role.pvpMode = msg.new_mode;
            SendMap(role.map, new NotifyChangePVPMode { aoi_id = role.id, new_mode = role.pvpMode });
        }
    }
}
