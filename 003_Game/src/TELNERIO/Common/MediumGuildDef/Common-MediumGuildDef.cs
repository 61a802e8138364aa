/*
 * Gathers guild limits and codes as constants: name, bulletin and tenet length caps, list page
 * sizes, manor NPC limits, title levels, tech effect kinds and fund types. It holds only
 * constants, with no Struct records or methods.
 */
using System;
using PKit;

namespace TELNERIO.Common.MediumGuildDef {
    public class _ {
        // 无需客户端显示，不append入表
        public const UInt16 MG_NAME_LENGTH_MAX = 30;
        public const UInt16 MG_BULLETIN_LENGTH_MAX = 300;
        public const UInt16 MG_TENET_LENGTH_MAX = 50;
        /// <summary>
        /// The two page sizes differ: a guild list page holds 5 entries and a member page holds 10.
        /// </summary>
        public const UInt16 MG_NUM_MAX_PER_PAGE_IN_LIST = 5;
        public const UInt16 MG_MEMBER_NUM_MAX_PER_PAGE = 10;
        public const UInt16 MG_NPC_TECH_ID = 1; //基地npc上的menu对应的 ，功能NPC 上MENU对应的仕途为军队，此处定义与表强相关
        public const UInt16 MG_MANOR_NPC_MAX = 16; //基地最多的npc数目
        /// <summary>
        /// Friend and enemy counts are each capped at 2.
        /// </summary>
        public const UInt16 MG_FRIEND_COUNT_MAX = 2;
        public const UInt16 MG_ENEMY_COUNT_MAX = 2;
        /// <summary>
        /// At 255 this id sits far above MG_MANOR_NPC_MAX of 16, so it stays outside the 0 to 16
        /// range.
        /// </summary>
        public const UInt16 MG_MANOR_BEAST_POS_ID = 255; // 庄园神兽比较特殊占用的表现npc的空间
        public const UInt16 MG_MANOR_BEAST_NPC_TYPE = 1; // 庄园神兽比较特殊占用的表现npc的空间上的NPC类型
        public const UInt16 MG_DOMAIN_TOTAL = 15; /*最大15家*/
    }

    /// <summary>
    /// Levels run from 1 to 5 and then jump to 99 for LEADER, so any comparison by size still ranks
    /// the leader above every other title.
    /// </summary>
    public class MGTitleLevelType {
        public const int INVALID = 0;
        public const int NOBODY = 1;
        public const int BIG_PERSON = 2;
        public const int CAPTAIN = 3;
        public const int OLD_HAND = 4;
        public const int VICE_LEADER = 5;
        public const int LEADER = 99;
    }

    /// <summary>
    /// Effect codes run from 1 to 33, with MGTET_INVALID at 0; MGTET_MAX is 34, one past the last
    /// code.
    /// </summary>
    public class MediumGuildTechEffectType {
        public const int MGTET_INVALID = 0;
        public const int MGTET_ADD_POPULATION_MAX = 1;
        public const int MGTET_ADD_MEMBER_EXP = 2;
        public const int MGTET_ADD_MEMBER_SPELL_EXP = 3;
        public const int MGTET_ADD_MEMBER_PUBLIC_SPELL_EXP = 4;
        public const int MGTET_ADD_MEMBER_VIGOUR_MAX = 5;
        public const int MGTET_ADD_MEMBER_VIM_MAX = 6;
        public const int MGTET_ADD_MEMBER_FAME = 7;
        public const int MGTET_ADD_MEMBER_CREDIT = 8;
        public const int MGTET_ADD_MEMBER_EF = 9;
        public const int MGTET_ADD_MEMBER_TRANSMIT = 10;
        public const int MGTET_ADD_MEMBER_BREATH = 11;
        public const int MGTET_ADD_MEMBER_STR = 12;
        public const int MGTET_ADD_MEMBER_VIT = 13;
        public const int MGTET_ADD_MEMBER_AGI = 14;
        public const int MGTET_ADD_MEMBER_MAG = 15;
        public const int MGTET_ADD_MEMBER_SPI = 16;
        public const int MGTET_ADD_MEMBER_INT = 17;
        public const int MGTET_ADD_JUSTICE = 18;
        public const int MGTET_ADD_MEMBER_MONEY = 19;
        public const int MGTET_ADD_MEMBER_MG_CONTRIBUTION = 20;
        public const int MGTET_ADD_MEMBER_JOB_VALUE = 21;
        public const int MGTET_ADD_MEMBER_ATTACK = 22;
        public const int MGTET_ADD_MEMBER_MELEE_ARMOR = 23;
        public const int MGTET_ADD_MEMBER_MAGIC_ARMOR = 24;
        public const int MGTET_ADD_MEMBER_HP_MAX = 25;
        public const int MGTET_ADD_MEMBER_POWER_MAX = 26;
        public const int MGTET_ADD_MEMBER_POWER_REGEN = 27;
        public const int MGTET_ADD_MEMBER_ATTACK_HIT = 28;
        public const int MGTET_ADD_MEMBER_DODGE_VALUE = 29;
        public const int MGTET_ADD_MEMBER_CRITICAL = 30;
        public const int MGTET_ADD_MEMBER_CRITICAL_REDUCE = 31;
        public const int MGTET_ADD_MG_DOMAIN_COUNT = 32;
        public const int MGTET_ADD_MG_SCALE = 33;
        public const int MGTET_MAX = 34;
    }

    /// <summary>
    /// Fund kinds run from 1 to 4, with 0 as MGFT_INVALID.
    /// </summary>
    public class MediumGuildFundType {
        public const int MGFT_INVALID = 0;
        public const int MGFT_SMONEY = 1;
        public const int MGFT_MONEY = 2;
        public const int MGFT_NOT_BIND_SMONEY = 3;
        public const int MGFT_MG_FUND = 4;
    }
}
