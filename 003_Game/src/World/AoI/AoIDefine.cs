/*
 * Gives AoI code its own names for values set by the shared protocol and common definitions:
 * property ids, unit status and forbid masks, combat relations and NPC quest marks all take their
 * values from those definitions, so a number from a message compares or casts straight to these
 * names. The only local numbers are the attachment and entity flag bits and the pick level one
 * above Entity.PRIORITY_HIGH. The members that are masks sit on uint enums so they can be tested
 * against a status word with bitwise AND, and the combat relations are int constants so that
 * several names can share one value.
 */
using Engine;
using TELNERIO.Common.ObjectDef;
using TELNERIO.Common.QuestDef;
using TELNERIO.Common.UnitStatusDef;
using TELNERIO.Proto.PropertyDispatch;

namespace World.AoI
{
    /// <summary>
    /// Role property ids, as the server dispatches them (DispatchBaseData.pro_type): the values of
    /// DispatchPropertyType under the names MainPlayer reads them by.
    /// </summary>
    public enum RolePropID
    {
        /// <summary>
        /// Each member equals its DispatchPropertyType value, so a DispatchBaseData.pro_type casts
        /// to RolePropID with no lookup table; adding a property means adding the matching
        /// DispatchPropertyType member here.
        /// </summary>
        RPID_STR = DispatchPropertyType.DPT_STR,
        RPID_AGI = DispatchPropertyType.DPT_AGI,
        RPID_VIT = DispatchPropertyType.DPT_VIT,
        RPID_SPI = DispatchPropertyType.DPT_SPI,
        RPID_INT = DispatchPropertyType.DPT_INT,
        RPID_MAG = DispatchPropertyType.DPT_MAG,
        RPID_HP = DispatchPropertyType.DPT_HP,
        RPID_HP_MAX = DispatchPropertyType.DPT_HP_MAX,
        RPID_HP_REGEN = DispatchPropertyType.DPT_HP_REGEN,
        RPID_MP = DispatchPropertyType.DPT_MP,
        RPID_MP_MAX = DispatchPropertyType.DPT_MP_MAX,
        RPID_MP_REGEN = DispatchPropertyType.DPT_MP_REGEN,
        RPID_POWER = DispatchPropertyType.DPT_POWER,
        RPID_POWER_MAX = DispatchPropertyType.DPT_POWER_MAX,
        RPID_POWER_REGEN = DispatchPropertyType.DPT_POWER_REGEN,
        RPID_EF = DispatchPropertyType.DPT_EF,
        RPID_EF_MAX = DispatchPropertyType.DPT_EF_MAX,
        RPID_EF_REGEN = DispatchPropertyType.DPT_EF_REGEN,
        RPID_MELEE_ATTACK = DispatchPropertyType.DPT_MELEE_ATTACK,
        RPID_MAGIC_ATTACK = DispatchPropertyType.DPT_MAGIC_ATTACK,
        RPID_MAGIC_CURE = DispatchPropertyType.DPT_MAGIC_CURE,
        /// <summary>
        /// This member has no RPID_ prefix, unlike its neighbours, so code must use it by this
        /// exact name.
        /// </summary>
        MAGIC_CURE_REDUCE_RATE = DispatchPropertyType.DPT_MAGIC_CURE_REDUCE_RATE,
        RPID_MELEE_ARMOR = DispatchPropertyType.DPT_MELEE_ARMOR,
        RPID_MAGIC_ARMOR = DispatchPropertyType.DPT_MAGIC_ARMOR,
        RPID_MELEE_ATTACK_HIT_VALUE = DispatchPropertyType.DPT_MELEE_ATTACK_HIT_VALUE,
        RPID_MAGIC_ATTACK_HIT_VALUE = DispatchPropertyType.DPT_MAGIC_ATTACK_HIT_VALUE,
        RPID_DODGE_VALUE = DispatchPropertyType.DPT_DODGE_VALUE,
        RPID_MELEE_CRITICAL_VALUE = DispatchPropertyType.DPT_MELEE_CRITICAL_VALUE,
        RPID_MAGIC_CRITICAL_VALUE = DispatchPropertyType.DPT_MAGIC_CRITICAL_VALUE,
        RPID_CRITICAL_REDUCE_VALUE = DispatchPropertyType.DPT_CRITICAL_REDUCE_VALUE,
        RPID_CRITICAL_DAMAGE_VALUE = DispatchPropertyType.DPT_CRITICAL_DAMAGE_VALUE,
        RPID_CRITICAL_DAMAGE_REDUCR_VALUE = DispatchPropertyType.DPT_CRITICAL_DAMAGE_REDUCE_VALUE,
        RPID_CHALLENGE_VALUE = DispatchPropertyType.DPT_CHALLENGE_VALUE,
        RPID_MOVE_SPEED = DispatchPropertyType.DPT_MOVE_SPEED,
        RPID_ATTACK_FREQUENCY = DispatchPropertyType.DPT_ATTACK_FREQUENCY,
        RPID_THEW_MAX = DispatchPropertyType.DPT_THEW_MAX,
        /// <summary>
        /// The names here do not follow the dispatch names: RPID_GENERGY_MAX holds DPT_VIGOUR_MAX
        /// and RPID_NEIGONG_MAX holds DPT_VIM_MAX, so a search by the dispatch name will not find
        /// them.
        /// </summary>
        RPID_GENERGY_MAX = DispatchPropertyType.DPT_VIGOUR_MAX,
        RPID_NEIGONG_MAX = DispatchPropertyType.DPT_VIM_MAX,
        /// <summary>
        /// The three current values, without the RPID_ prefix, pair with the *_MAX members just
        /// above them.
        /// </summary>
        THEW = DispatchPropertyType.DPT_THEW,
        GENERGY = DispatchPropertyType.DPT_VIGOUR,
        NEIGONG = DispatchPropertyType.DPT_VIM,
        RPID_LEVEL = DispatchPropertyType.DPT_LEVEL,
        RPID_INJURY_VALUE = DispatchPropertyType.DPT_INJURY_VALUE,
        RPID_JUSTICE_VALUE = DispatchPropertyType.DPT_JUSTICE_VALUE,
        RPID_PRE_JUSTICE_VALUE = DispatchPropertyType.DPT_PRE_JUSTICE_VALUE,
        RPID_EXP = DispatchPropertyType.DPT_EXP,
        RPID_FAME = DispatchPropertyType.DPT_FAME,
        RPID_SOCIAL = DispatchPropertyType.DPT_SOCIAL,
        RPID_LUCKY = DispatchPropertyType.DPT_LUCKY,
        RPID_MONEY = DispatchPropertyType.DPT_MONEY,
        RPID_SMONEY = DispatchPropertyType.DPT_SMONEY,
        RPID_CONTRIBUTION = DispatchPropertyType.DPT_CONTRIBUTION,
        RPID_CRIME_VALUE = DispatchPropertyType.DPT_CRIME_VALUE,
        RPID_FACTION_CREDIT_VALUE = DispatchPropertyType.DPT_FACTION_CREDIT_VALUE,
        RPID_FACTION_CONTRIBUTION_VALUE = DispatchPropertyType.DPT_FACTION_CONTRIBUTION_VALUE,
        RPID_BINDING_MONEY = DispatchPropertyType.DPT_BIND_MONEY,
        RPID_BINDING_SMONEY = DispatchPropertyType.DPT_BIND_SMONEY,
        RPID_LADDER_CREDIT = DispatchPropertyType.DPT_LADDER_CREDIT,
        RPID_JOB_CREDIT = DispatchPropertyType.DPT_JOB_CREDIT,
        RPID_JOB_CONTRIBUTION = DispatchPropertyType.DPT_JOB_CONTRIBUTION,
        RPID_LOGIN_DAY_COUNT = DispatchPropertyType.DPT_LOGIN_DAY_COUNT,
    }

    /// <summary>
    /// Unit properties that change a unit's look. The server dispatches no camp property
    /// (DispatchPropertyType ends at DPT_LOGIN_DAY_COUNT), so its id comes after them.
    /// </summary>
    public enum OBJ_UINT32_PROPERTY
    {
        /// <summary>
        /// The camp id stays apart from every RolePropID only while DPT_LOGIN_DAY_COUNT is the last
        /// dispatch value; if that value is N, OUP_CAMP is N + 1.
        /// </summary>
        OUP_CAMP = DispatchPropertyType.DPT_LOGIN_DAY_COUNT + 1,
    }

    /// <summary>
    /// Logic status bits of a unit (the server's logic_status word): the UnitLogicStatus masks.
    /// </summary>
    public enum UNIT_LOGIC_STATUS : uint
    {
        /// <summary>
        /// Each member is a mask, so a unit's state is read by testing the logic_status word, e.g.
        /// (status &amp; (uint)ULS_DEAD) != 0, and one word can hold several states at once.
        /// </summary>
        ULS_DEAD = UnitLogicStatus.DEAD,
        ULS_SCENE_PROTECTED = UnitLogicStatus.SCENE_PROTECTED,
        /// <summary>
        /// ULS_BORN and ULS_RETREAT take the NPC_BORN and NPC_RETREAT masks, so their names drop
        /// the NPC part of the common names.
        /// </summary>
        ULS_BORN = UnitLogicStatus.NPC_BORN,
        ULS_COMBAT = UnitLogicStatus.COMBAT,
        ULS_RIDE = UnitLogicStatus.RIDE,
        ULS_HUNKER = UnitLogicStatus.HUNKER,
        ULS_STALL = UnitLogicStatus.STALL,
        ULS_TRADE = UnitLogicStatus.TRADE,
        ULS_DUEL = UnitLogicStatus.DUEL,
        ULS_STUN = UnitLogicStatus.STUN,
        ULS_HIBERNATE = UnitLogicStatus.HIBERNATE,
        ULS_SILENCE = UnitLogicStatus.SILENCE,
        ULS_FROZEN = UnitLogicStatus.FROZEN,
        ULS_INVINCIBLE = UnitLogicStatus.INVINCIBLE,
        ULS_TETANIC = UnitLogicStatus.TETANIC,
        ULS_RETREAT = UnitLogicStatus.NPC_RETREAT,
        ULS_CHAKRA = UnitLogicStatus.CHAKRA,
        ULS_KNOCKDOWN = UnitLogicStatus.KNOCK_DOWN,
        ULS_KNOCKFLY = UnitLogicStatus.KNOCK_FLY,
        ULS_INTERACTIVE = UnitLogicStatus.INTERACTIVE,
        ULS_INSTANT = UnitLogicStatus.INSTANT_CAST,
        ULS_FIRST_ATTACK = UnitLogicStatus.FIRST_ATTACK,
        ULS_SPRINT = UnitLogicStatus.SPRINT,
        ULS_VIP = UnitLogicStatus.VIP_TRIAL,
        ULS_PK_COMBAT = UnitLogicStatus.PK_COMBAT,
    }

    /// <summary>
    /// What the current logic status forbids a unit: the UnitLogicStatusEffect masks.
    /// </summary>
    public enum UNIT_LOGIC_MODULE : uint
    {
        /// <summary>
        /// Also masks: a set bit in the effect word means that action is forbidden, so a test for a
        /// clear bit is a test for an allowed action.
        /// </summary>
        ULM_PICK = UnitLogicStatusEffect.FORBID_PICK,
        ULM_USE_ITEM = UnitLogicStatusEffect.FORBID_USE_ITEM,
        ULM_USE_SKILL = UnitLogicStatusEffect.FORBID_USE_SKILL,
        ULM_MOVE = UnitLogicStatusEffect.FORBID_MOVE,
        ULM_REGEN_HP = UnitLogicStatusEffect.FORBID_HP_REGEN,
        ULM_REGEN_POWER = UnitLogicStatusEffect.FORBID_POWER_REGEN,
        ULM_REGEN_MP = UnitLogicStatusEffect.FORBID_MP_REGEN,
        ULM_REGEN_THEW = UnitLogicStatusEffect.FORBID_THEW_REGEN,
        ULM_HURT = UnitLogicStatusEffect.FORBID_HURT,
        ULM_HUNKER = UnitLogicStatusEffect.FORBID_HUNKER,
        ULM_RIDE = UnitLogicStatusEffect.FORBID_RIDE,
        ULM_SPRINT = UnitLogicStatusEffect.FORBID_SPRINT,
        ULM_OP_ITEM = UnitLogicStatusEffect.FORBID_OP_ITEM,
        ULM_COMBAT_SKILL = UnitLogicStatusEffect.FORBID_COMBAT_SKILL,
    }

    /// <summary>
    /// An AoI object's combat relation to the main player, as GetCombatRelation returns it: the
    /// ObjectCombatRelation values (an NPC template's Standpoint uses the same ones).
    /// </summary>
    public static class CombatRelation
    {
        /// <summary>
        /// These are const ints and not an enum so that several names can share one value. Because
        /// they do, two aliases of the same value cannot both be case labels in one switch.
        /// </summary>
        public const int UNMARK = ObjectCombatRelation.NONE;
        public const int COMBATRELATION_FRIENDLY = ObjectCombatRelation.FRIENDLY;
        /// <summary>
        /// COMBATRELATION_FRIENDLY, FRIEND and PLAYERS are equal, so a relation of FRIENDLY matches
        /// all three names.
        /// </summary>
        public const int FRIEND = ObjectCombatRelation.FRIENDLY;
        public const int PLAYERS = ObjectCombatRelation.FRIENDLY;
        public const int COMBATRELATION_NEUTRAL = ObjectCombatRelation.NEUTRAL;
        public const int COMBATRELATION_HOSTILE = ObjectCombatRelation.HOSTILE;
        /// <summary>
        /// COMBATRELATION_HOSTILE, ENEMY and CR_Enermy are equal in the same way.
        /// </summary>
        public const int ENEMY = ObjectCombatRelation.HOSTILE;
        public const int CR_Enermy = ObjectCombatRelation.HOSTILE;
    }

    /// <summary>
    /// The quest mark over an NPC: the QuestStatus of its best quest (can submit, can accept,
    /// accepted).
    /// </summary>
    public enum NPCQuestStatus
    {
        /// <summary>
        /// The names do not follow the QuestStatus names: CanDialogQuest is ACCEPTED and
        /// FinishedQuest is CAN_SUBMIT.
        /// </summary>
        NoneQuest = QuestStatus.NONE,
        CanAcceptQuest = QuestStatus.CAN_ACCEPT,
        CanDialogQuest = QuestStatus.ACCEPTED,
        FinishedQuest = QuestStatus.CAN_SUBMIT,
    }

    /// <summary>
    /// Attachment flags above Entity.LoadFlag's bits: the LOD levels an effect shows at, and an
    /// effect meant for the main player only.
    /// </summary>
    public enum LodFlag
    {
        Lod_High = 0x100,
        Lod_Middle = 0x200,
        /// <summary>
        /// Both LOD bits together: 0x100 | 0x200 = 0x300, so an attachment flagged this way matches
        /// a test for either level.
        /// </summary>
        Lod_High_Middle = Lod_High | Lod_Middle,
    }

    /// <summary>
    /// FLAG_ME_ONLY takes the next bit above the LOD bits, so it can share one flags word with
    /// them; Lod_High_Middle | FLAG_ME_ONLY is 0x300 | 0x400 = 0x700.
    /// </summary>
    public enum EntityFlag
    {
        FLAG_ME_ONLY = 0x400,
    }

    /// <summary>
    /// Entity pick priorities: a shown costar is picked before a hidden one.
    /// </summary>
    public enum PickLevel
    {
        /// <summary>
        /// PICK_HIGHEST is one step above Entity.PRIORITY_HIGH, and PICK_HIGH equals it, so the two
        /// levels always stay in this order.
        /// </summary>
        PICK_HIGH = Entity.PRIORITY_HIGH,
        PICK_HIGHEST = Entity.PRIORITY_HIGH + 1,
    }
}
