/*
 * Defines eleven battle-field message types, numbered consecutively from 3550 to 3560, with
 * AutoTransferStart first and AutoTransferEnd last. The requests between them cover arena
 * unregistration, battle-field and arena data, challenge-race data and start time, vice-champion
 * appointment, and speaking bans. Every class follows one pattern: a constant __MSGID__,
 * messageID() returning that number as a literal, a constant version hash, and a static metadata
 * array that lists each payload field after a one-byte code. Requests with no fields have an empty
 * metadata array.
 */
namespace TELNERIO.Proto.C2WS_BattleField {
    // 战场-自动传输开始
    public class AutoTransferStart : PKit.Message {
        public const ushort __MSGID__ = 3550;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 3550;
        }
        public const uint __VHASH__ = 2589779283;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 解报名城战
    public class RequestUnRegisterArena : PKit.Message {
        public const ushort __MSGID__ = 3551;
        public ushort battle_field_id;
        /// <summary>
        /// A single ushort field gives a two-entry array: code 12, then "battle_field_id".
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)12, "battle_field_id"};
        public override ushort messageID() {
            return 3551;
        }
        public const uint __VHASH__ = 3197392662;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 战场-请求竞技场战场数据
    public class RequestBattleFieldData : PKit.Message {
        public const ushort __MSGID__ = 3552;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 3552;
        }
        /// <summary>
        /// Each class here has its own hash, except the AutoTransfer pair, whose hashes repeat
        /// across namespaces.
        /// </summary>
        public const uint __VHASH__ = 3782179414;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    /// <summary>
    /// Sits at 3553, between the battle-field and challenge-race requests, and declares no fields.
    /// Its metadata array is empty, so only its ID and hash set it apart from the other empty
    /// requests.
    /// </summary>
    public class RequestArenaData : PKit.Message {
        public const ushort __MSGID__ = 3553;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 3553;
        }
        public const uint __VHASH__ = 1802117873;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请擂台赛数据
    public class RequestChallengeRaceData : PKit.Message {
        public const ushort __MSGID__ = 3554;
        public uint season_time1;
        public uint season_time2;
        /// <summary>
        /// Both season fields are uint and take code 14, with season_time1 listed before
        /// season_time2.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)14, "season_time1", (byte)14, "season_time2"};
        public override ushort messageID() {
            return 3554;
        }
        public const uint __VHASH__ = 3633210032;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请任命副冠军
    public class RequestAppointViceChampion : PKit.Message {
        public const ushort __MSGID__ = 3555;
        public ulong tar_role_id;
        public string tar_role_name;
        /// <summary>
        /// Pairs the ulong tar_role_id (code 16) with the string tar_role_name (code 31).
        /// RequestBanSpeak below uses the same two fields and codes under a different ID and hash.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)16, "tar_role_id", (byte)31, "tar_role_name"};
        public override ushort messageID() {
            return 3555;
        }
        public const uint __VHASH__ = 2614612015;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 请求下发禁言玩家列表
    public class RequestBanSpeakRoles : PKit.Message {
        public const ushort __MSGID__ = 3556;
        public uint version;
        /// <summary>
        /// version is a uint with code 14 and is the only field this request declares.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)14, "version"};
        public override ushort messageID() {
            return 3556;
        }
        public const uint __VHASH__ = 3827565273;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请禁言
    public class RequestBanSpeak : PKit.Message {
        public const ushort __MSGID__ = 3557;
        public ulong tar_role_id;
        public string tar_role_name;
        public static readonly object[] __META__ = new object[] {(byte)16, "tar_role_id", (byte)31, "tar_role_name"};
        public override ushort messageID() {
            return 3557;
        }
        public const uint __VHASH__ = 2598517990;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请解除禁言
    public class RequestUnBanSpeak : PKit.Message {
        public const ushort __MSGID__ = 3558;
        public ulong tar_role_id;
        /// <summary>
        /// Only the role id is listed, not the name that RequestBanSpeak includes, so this array
        /// has two entries rather than four.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)16, "tar_role_id"};
        public override ushort messageID() {
            return 3558;
        }
        public const uint __VHASH__ = 422431773;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请擂台赛开始时间
    public class RequestChallengeBeginTime : PKit.Message {
        public const ushort __MSGID__ = 3559;
        /// <summary>
        /// Declares no payload fields, so ID 3559 is all that identifies this request.
        /// </summary>
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 3559;
        }
        public const uint __VHASH__ = 2569039321;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 战场-自动传输结束
    public class AutoTransferEnd : PKit.Message {
        public const ushort __MSGID__ = 3560;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 3560;
        }
        /// <summary>
        /// Shares its hash with every other AutoTransferEnd shown, so ID 3560 is what marks the end
        /// of this namespace's run.
        /// </summary>
        public const uint __VHASH__ = 2296468483;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
