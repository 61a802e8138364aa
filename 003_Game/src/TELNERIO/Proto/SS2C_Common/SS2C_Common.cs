/*
 * Holds only groups of int constants and no message classes, naming codes for AoI enter flags,
 * combat, dialogs, relive, transfers, rewards and other results. Each group is a plain class of
 * const int, so values from different groups are interchangeable ints and nothing checks that a
 * value belongs to its group. Most groups start at 0 with an INVALID or UNKNOWN member. A few end
 * in a MAX or COUNT member one past the last real value.
 */
using global::System;
using global::System.Text;
using global::System.Collections;
using global::System.Collections.Generic;
using global::PKit;

namespace TELNERIO.Proto.SS2C_Common {
    /// <summary>
    /// The values are distinct powers of two, so they can be combined: both together give 3, and
    /// each can be tested with a bitwise AND.
    /// </summary>
    public class PlayerAoIEnterFlagMask {
        public const int HAS_INVITE_COUNT = 1;
        public const int DRESS_VISIBLE = 2;
    }


    /// <summary>
    /// Fifteen codes from UNKNOWN at 0 to MP_CURE at 14, with no gaps.
    /// </summary>
    public class CombatResultValueType {
        public const int UNKNOWN = 0;
        public const int NORMAL = 1;
        public const int MISS = 2;
        public const int CRITICAL = 3;
        public const int DODGE = 4;
        public const int IMMUNITY = 5;
        public const int ABSORB = 6;
        public const int REFLECT = 7;
        public const int PENETRATE = 8;
        public const int HEAL = 9;
        public const int HEAL_CRIT = 10;
        public const int POWER = 11;
        public const int POWER_CRIT = 12;
        public const int MP_DAMAGE = 13;
        public const int MP_CURE = 14;
    }


    /// <summary>
    /// COUNT = 5 equals the number of values before it, SKILL through COMMON, so it can size an
    /// array indexed by these codes.
    /// </summary>
    public class CombatResultType {
        public const int SKILL = 0;
        public const int BUFF = 1;
        public const int ITEM = 2;
        public const int NPC = 3;
        public const int COMMON = 4;
        public const int COUNT = 5;
    }


    public class DialogTargetType {
        public const int INVALID = 0;
        public const int NPC = 1;
        public const int ITEM = 2;
        public const int OPMODEL = 3;
    }


    /// <summary>
    /// Ten codes, INVALID at 0 through SECURICAR at 9.
    /// </summary>
    public class DialogDataType {
        public const int INVALID = 0;
        public const int TEXT = 1;
        public const int QUEST = 2;
        public const int RANDOM_SHOP = 3;
        public const int COLLECT = 4;
        public const int EMPLOY_COLLECT = 5;
        public const int STATION = 6;
        public const int SECRET_LAND = 7;
        public const int CHALLENGE = 8;
        public const int SECURICAR = 9;
    }


    public class ReliveFailedReason {
        public const int INVALID = 0;
        public const int SMONEY_NOT_ENOUGH = 1;
        public const int MONEY_NOT_ENOUGH = 2;
        public const int CAMP_CD = 3;
        public const int ITEM_NOT_ENOUGH = 4;
        public const int RELIVE_COUNT_NOT_ENOUGH = 5;
    }


    public class ClickNpcFailedReason {
        public const int INVALID = 0;
        public const int DISTANCE_LIMIT = 1;
    }


    /// <summary>
    /// MAX = 27 is one past TYPE_FEAST = 26. A new type added before it must take 27 and move MAX
    /// to 28 to keep that relation.
    /// </summary>
    public class TransferType {
        public const int TYPE_INVALID = 0;
        public const int TYPE_NORMAL = 1;
        public const int TYPE_RELIVE = 2;
        public const int TYPE_SECRET_LAND = 3;
        public const int TYPE_CHALLENGE = 4;
        public const int TYPE_VIP_SECRET_LAND = 5;
        public const int TYPE_VIP_CHALLENGE = 6;
        public const int TYPE_GUILD_INSTANCE = 7;
        public const int TYPE_PUBLIC_BATTLEFIELD = 8;
        public const int TYPE_BATTLE_FIELD = 9;
        public const int TYPE_GUILD_PUBLIC_INSTANCE = 10;
        public const int TYPE_FIGHT = 11;
        public const int TYPE_DRAMA = 12;
        public const int TYPE_WORLD = 13;
        public const int TYPE_LADDER = 14;
        public const int TYPE_VIP3_FIGHT = 15;
        public const int TYPE_VIP6_FIGHT = 16;
        public const int TYPE_ANCIENT = 17;
        public const int TYPE_EVIL = 18;
        public const int TYPE_BLOOD = 19;
        public const int TYPE_PK_KING = 20;
        public const int TYPE_MATERIAL = 21;
        public const int TYPE_PICK_UP_MONEY = 22;
        public const int TYPE_DAILY = 23;
        public const int TYPE_GOLD_BOSS = 24;
        public const int TYPE_LIGHT_MOUNTAIN = 25;
        public const int TYPE_FEAST = 26;
        public const int MAX = 27;
    }


    /// <summary>
    /// SUCCESS is 1, not 0; MAX = 39 is one past FAIL_TEAM_ONLINE_LIMIT = 38, the last failure
    /// code.
    /// </summary>
    public class TransferResultType {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int MIN_LEVEL_LIMIT = 2;
        public const int MAX_LEVEL_LIMIT = 3;
        public const int WTECH_LIMIT = 4;
        public const int FAILED_FOR_INJAIL = 5;
        public const int FAILED_FOR_SECURICAR = 6;
        public const int FAILED_FOR_PK_COMBAT = 7;
        public const int FAILED_FOR_NOT_HAVE_MANOR = 8;
        public const int FAILED_FOR_IN_BATTLEFIELD = 9;
        public const int FAILED_FOR_MAP_CD = 10;
        public const int FAILED_FOR_PUBLIC_SECRET_LAND_CD = 11;
        public const int FAILED_FOR_CHALLENGE_LAND_CD = 12;
        public const int ERR_NO_TEAM = 13;
        public const int ERR_TEAM_LEADER = 14;
        public const int ERR_TEAM_LEADER_NO_INST_NORMAL = 15;
        public const int ERR_IN_INST_WITH_TEAM_LEADER = 16;
        public const int FAIL_FIGHT_TICKET_LIMIT = 17;
        public const int FAIL_FIGHT_NO_TARGET_MAP = 18;
        public const int FAILED_FOR_VIP_SECRET_LAND_CD = 19;
        public const int FAILED_FOR_VIP_CHALLENGE_LAND_CD = 20;
        public const int MAP_TIME_LIMIT = 21;
        public const int FAIL_QUEST = 22;
        public const int FAIL_USE_COUNT = 23;
        public const int FAIL_ROLE_LEVEL = 24;
        public const int FAIL_PASS_TIME = 25;
        public const int FAIL_FACTION_LIMIT = 26;
        public const int FAIL_GAME_TIME_LIMIT = 27;
        public const int FAIL_SMONEY_LIMIT = 28;
        public const int FAIL_MONEY_LIMIT = 29;
        public const int FAIL_VIP_LEVEL_LIMIT = 30;
        public const int FAIL_ENTER_TIME_LIMIT = 31;
        public const int FAIL_NO_TP = 32;
        public const int FAIL_ITEM_LIMIT = 33;
        public const int FAIL_IN_CALC = 34;
        public const int FAIL_TARGET_NOT_EXIST = 35;
        public const int FAIL_TEAM_SIZE_LIMIT = 36;
        public const int FAIL_INST_TO_INST = 37;
        public const int FAIL_TEAM_ONLINE_LIMIT = 38;
        public const int MAX = 39;
    }


    public class PromptType {
        public const int INVALID = 0;
        public const int WTECH_LIMIT_EXP = 1;
        public const int MAX_LEVEL_LIMIT_EXP = 2;
    }


    public class TreasureHuntResult {
        public const int UNKNOWN = 0;
        public const int SUCCESS = 1;
        public const int SMONEY_NOT_ENOUGH = 2;
        public const int LIMIT_PROPERTY = 3;
    }


    /// <summary>
    /// MAX = 5 is one past FAIL_IN_CD = 4.
    /// </summary>
    public class ShoutResultType {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int FAIL_ITEM_LIMIT = 2;
        public const int BAN_SPEAK = 3;
        public const int FAIL_IN_CD = 4;
        public const int MAX = 5;
    }


    /// <summary>
    /// Here SUCCESS is 0 and the failure is 1, the reverse of the surrounding groups where 0 is
    /// INVALID and SUCCESS is 1. A zero value means success only in this group.
    /// </summary>
    public class UIActivityTransferResultCode {
        public const int SUCCESS = 0;
        public const int FAIL_NO_ENOUGH_SMONEY = 1;
    }


    public class StartAuxBotResult {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int PROTECT_TIME_LIMIT = 2;
    }


    /// <summary>
    /// SUCCESS = 1, followed by six failure codes from 2 to 7.
    /// </summary>
    public class SignInOpResult {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int FAIL_ALREADY_SIGNED = 2;
        public const int FAIL_TOTAL_SIGNIN_LACK = 3;
        public const int FAIL_ALREADY_REWARDED = 4;
        public const int FAIL_BAG_FULL = 5;
        public const int FAIL_PET_FULL = 6;
        public const int SMONEY_NOT_ENOUGH = 7;
    }


    /// <summary>
    /// NEUTRAL is 0, so an unset int field reads as neutral.
    /// </summary>
    public class CityOwnership {
        public const int NEUTRAL = 0;
        public const int JUSTICE = 1;
        public const int EVIL = 2;
    }


    /// <summary>
    /// Same names and values as TakeEvilRewardResultCode, TakeBloodRewardResultCode and
    /// TakePKKingRewardResultCode. As plain ints the four are interchangeable, but a change to one
    /// does not carry to the others.
    /// </summary>
    public class TakeSongJinRewardResultCode {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int FAIL_MONEY_LIMIT = 2;
        public const int FAIL_SMONEY_LIMIT = 3;
        public const int FAIL_BIND_SMONEY_LIMIT = 4;
    }


    /// <summary>
    /// INVALID at 0, then four reasons from 1 to 4.
    /// </summary>
    public class DramaGLDataChangeReason {
        public const int INVALID = 0;
        public const int FINISH = 1;
        public const int RESET = 2;
        public const int USE_ENTER = 3;
        public const int USE_SWEEP = 4;
    }


    /// <summary>
    /// INVALID at 0, then two error codes, 1 and 2.
    /// </summary>
    public class ReplyWorldTransferErrType {
        public const int INVALID = 0;
        public const int FAIL_MAP = 1;
        public const int FAIL_COST = 2;
    }


    public class TakeEvilRewardResultCode {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int FAIL_MONEY_LIMIT = 2;
        public const int FAIL_SMONEY_LIMIT = 3;
        public const int FAIL_BIND_SMONEY_LIMIT = 4;
    }


    public class TakeBloodRewardResultCode {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int FAIL_MONEY_LIMIT = 2;
        public const int FAIL_SMONEY_LIMIT = 3;
        public const int FAIL_BIND_SMONEY_LIMIT = 4;
    }


    public class TakePKKingRewardResultCode {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int FAIL_MONEY_LIMIT = 2;
        public const int FAIL_SMONEY_LIMIT = 3;
        public const int FAIL_BIND_SMONEY_LIMIT = 4;
    }


}
