/*
 * Declares the skill-casting codes and messages: three classes of int constants (SkillCastResult,
 * CopyResult and CollectResult) and three messages with IDs 7200 to 7202. ReplyCastSkill pairs a
 * skill_id with a ushort skill_result, and NotifyBreakChant carries a single ulong chant_aoi_id.
 * The message classes use the literal messageID, versionHash and static __META__ pattern.
 */
namespace TELNERIO.Proto.SS2C_SkillCast
{
    /// <summary>
    /// 技能释放结果
    /// </summary>
    public class SkillCastResult
    {
        /// <summary>
        /// Codes run without gaps from 0 to 66, with 0 as ERROR_UNKNOWN and 1 as SUCCESS. Unlike
        /// ResultType, there is no MAX member, and every value fits a ushort.
        /// </summary>
        public const int ERROR_UNKNOWN = 0;

        public const int SUCCESS = 1;

        public const int AIS_LOST = 2;

        public const int UNLEARN = 3;

        public const int CHANTING = 4;

        public const int TETANIC = 5;

        public const int FORBIDDEN = 6;

        public const int CD = 7;

        public const int AREA_LIMITED = 8;

        public const int TARGET_NOT_EXIST = 9;

        public const int TARGET_MISMATCH = 10;

        public const int OVER_DISTANCE = 11;

        public const int BLOCKED = 12;

        public const int HP_NOT_ENOUGH = 13;

        public const int MP_NOT_ENOUGH = 14;

        public const int POWER_NOT_ENOUGH = 15;

        public const int THEW_NOT_ENOUGH = 16;

        public const int ITEM_NOT_ENOUGH = 17;

        public const int NO_SELF_BUFF = 18;

        public const int NO_TARGET_BUFF = 19;

        public const int NOT_MOVE_CHANT = 20;

        public const int TARGET_PROTECT = 21;

        public const int ITEM_EXPIRE = 22;

        public const int ITEM_LOCKED = 23;

        public const int CANT_ATTACK_PLAYER_FOR_LEVEL_LIMIT = 24;

        public const int CANT_ATTACK_LOW_LEVEL_PLAYER = 25;

        /// <summary>
        /// Codes are grouped by name prefix in contiguous blocks: TB_ 26 to 30, RIDE_ 31 to 34,
        /// THINK_ 38 to 43, MFG_ 44 to 49, PRODUCT_ 50 to 51, COMPOSE_ 52 to 60 and ITEM_COMPOSE_
        /// 63 to 66. Each value is a literal, so inserting a code in the middle would mean
        /// renumbering every later one.
        /// </summary>
        public const int TB_UNIT_NOT_PLAYER = 26; // 目标不是玩家

        public const int TB_CASTER_NOT_HUNKER = 27; // 施法者未蹲监禁

        public const int TB_TAR_NOT_HUNKER = 28; // 目标未蹲监禁

        public const int TB_CASTER_TRANSMIT_LIMIT = 29;

        public const int TB_TAR_BREATH_LIMIT = 30;

        public const int RIDE_NOT_SET_RIDE = 31;

        public const int RIDE_MAP_LIMIT = 32;

        public const int RIDE_STATUS_LIMIT = 33;

        public const int RIDE_SKILL_LEVEL_LIMIT = 34;

        public const int PET_FULL = 35;

        public const int NO_PET_SKILL_RESERVED = 36;

        public const int ATTACK_INTERVAL_LIMIT = 37; // 攻击间隔限制

        public const int THINK_SPELL_UNLEARN = 38; // 法术未学习

        public const int THINK_EF_NOT_ENOUGH = 39; // 悟道度不足

        /// <summary>
        /// Shortages of money appear under several codes, one per prefix group (40, 45, 52 and 63,
        /// and likewise 41, 46, 53 and 64 for silver), so a check has to use the code of the right
        /// group.
        /// </summary>
        public const int THINK_MONEY_NOT_ENOUGH = 40; // 金钱不足

        public const int THINK_SMONEY_NOT_ENOUGH = 41; // 银两不足

        public const int THINK_NOT_HUNKER = 42;

        public const int THINK_UNDERSTAND_EMPTY = 43; // 法术领悟值为空

        public const int MFG_SKILL_UNLEARN = 44; // 生活技能未学习

        public const int MFG_MONEY_LIMIT = 45; // 金钱不足

        public const int MFG_SMONEY_LIMIT = 46; // 银两不足

        public const int MFG_VIM_LIMIT = 47; // 活力不足

        public const int MFG_VIGOUR_LIMIT = 48; // 精力不足

        public const int MFG_BAG_FULL = 49; // 包裹空间不足

        public const int PRODUCT_REQUEST_ITEM_INVALID = 50; // 需求物品无效

        public const int PRODUCT_BAG_FULL = 51; // 加工包裹空间不足

        public const int COMPOSE_MONEY_LIMIT = 52; // 金钱不足

        public const int COMPOSE_SMONEY_LIMIT = 53; // 银两不足

        public const int COMPOSE_COUNT_LIMIT = 54; // 镶嵌次数不足

        public const int COMPOSE_LEVEL_DIFF = 55; // 等级级差值过大

        public const int COMPOSE_TYPE_DIFF = 56; // 装备类型和宝石类型不匹配

        public const int COMPOSE_FAILED_SUPERS_GEM = 57; // 镶嵌失败，装备已镶嵌一个优质宝石

        public const int COMPOSE_FAILED_DRESS_GEM = 58; // 镶嵌失败，装备已镶嵌此宝石

        public const int COMPOSE_FAILED_LOSE_GEM = 59; // 镶嵌失败，失去该宝石

        public const int COMPOSE_FAILED_NOT_LOSE_GEM = 60; // 镶嵌失败，不更新镶嵌内含物品

        public const int STRENGTHEN_FAILED = 61; // 强化失败

        public const int REFORM_FAILED = 62; // 改造失败

        public const int ITEM_COMPOSE_MONEY_LIMIT = 63; // 金钱不足

        public const int ITEM_COMPOSE_SMONEY_LIMIT = 64; // 银两不足

        public const int ITEM_COMPOSE_BAG_FULL = 65; // 包裹空间不足

        public const int ITEM_COMPOSE_RANDOM_FAILED = 66; // 合成失败

        /// <summary>
        /// Holds no state; every member is a const and so is read through the class name.
        /// </summary>
        public SkillCastResult()
        {
        }
    }//end class

    /// <summary>
    /// 抄录结果
    /// </summary>
    public class CopyResult
    {
        /// <summary>
        /// Codes run from 0 to 10, with INVALID as 0 and SUCCESS as 1, the same opening as
        /// ResultType; there is no MAX member.
        /// </summary>
        public const int INVALID = 0;

        public const int SUCCESS = 1;

        public const int SPELL_UNLEARN = 2;

        public const int SKILL_UNLEARN = 3;

        public const int SPELL_LEVEL_LIMIT = 4;

        public const int SKILL_LEVEL_LIMIT = 5;

        public const int EF_MAX_LIMIT = 6;

        public const int EF_LIMIT = 7;

        public const int MONEY_LIMIT = 8;

        public const int ITEM_LIMIT = 9;

        public const int BAG_FULL = 10;

        public CopyResult()
        {
        }
    }//end class

    /// <summary>
    /// 采集结果类型
    /// </summary>
    public class CollectResult
    {
        /// <summary>
        /// Has no SUCCESS member: 0 is INVALID and 1 to 9 are the other outcomes, so a zero value
        /// here does not signal success.
        /// </summary>
        public const int INVALID = 0;

        public const int VIM_LIMIT = 1;

        public const int VIGOUR_LIMIT = 2;

        public const int BAG_FULL = 3;

        public const int TAR_NOT_EXIST = 4;

        public const int TAR_GROWING = 5;

        public const int TAR_DESTROYED = 6;

        public const int SKILL_UNLEARN = 7;

        public const int DISTANCE_LIMIT = 8;

        public const int TAR_ZERO_COLLECT = 9; // 采集物采集物次数为0

        public CollectResult()
        {
        }
    }//end class

    /// <summary>
    /// ID 7200 opens this namespace's range; its __VHASH__ matches the other AutoTransferStart
    /// classes.
    /// </summary>
    public class AutoTransferStart : PKit.Message
    {
        public const ushort __MSGID__ = 7200;

        public const uint __VHASH__ = 2589779283;


        public AutoTransferStart()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7200;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 释放技能应答
    /// </summary>
    public class ReplyCastSkill : PKit.Message
    {
        public const ushort __MSGID__ = 7201;

        public const uint __VHASH__ = 1619554953;

        public ushort skill_id;

        /// <summary>
        /// A ushort, so it widens implicitly to int and compares directly with int constants such
        /// as those above.
        /// </summary>
        public ushort skill_result;


        public ReplyCastSkill()
        {
        }
        /// <summary>
        /// Two ushort pairs, with skill_id first.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"skill_id" ,(byte)12,"skill_result" 
        };

        public override ushort messageID()
        {
             return  7201;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             // Returns the shared static array, so writing into it would change it for all
             // ReplyCastSkill instances.
             return __META__;
        }

    } //end class

    /// <summary>
    /// Carries only chant_aoi_id, a ulong encoded with code 16.
    /// </summary>
    public class NotifyBreakChant : PKit.Message
    {
        public const ushort __MSGID__ = 7202;

        public const uint __VHASH__ = 3359420758;

        public ulong chant_aoi_id;


        public NotifyBreakChant()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)16,"chant_aoi_id" 
        };

        public override ushort messageID()
        {
             // Literal 7202, the highest ID here, kept equal to __MSGID__ by hand.
             return  7202;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

} //end namespace
