/*
 * Declares a set of message classes, each deriving from PKit.Message and each holding a fixed
 * message ID, a uint version hash, public payload fields and a static metadata array that names
 * those fields. Every class has the same three overrides: messageID, versionHash and metaData. The
 * IDs run consecutively from 3014 to 3077 in declaration order, one per class. The constructors
 * are all empty, so each field starts at its type's default (zero, false, null or a default
 * Vector2D) until a caller assigns it. The classes have no other behaviour, and the only state
 * they share is their static constants and arrays.
 */
using System.Collections.Generic;
using TELNERIO.Common.Define;

namespace TELNERIO.Proto.C2SS_Common
{
    /// <summary>
    /// Carries one uint amount. Because the field is unsigned, it ranges from 0 to 4294967295 and
    /// cannot carry a negative value.
    /// </summary>
    public class RequestExchangeUserMoney:PKit.Message
    {
        /// <summary>
        /// The same number also appears as the literal in messageID. A changed ID must be written
        /// in both places, or the static constant and the instance method will disagree.
        /// </summary>
        public const ushort __MSGID__ = 3014;
        public const uint __VHASH__ = 4184862124;
        /// <summary>
        /// Returns a literal instead of reading __MSGID__, so every class in this file repeats its
        /// ID twice. The same rule holds for every class below.
        /// </summary>
        public override ushort messageID(){return 3014;}
        /// <summary>
        /// Unlike messageID, this reads the __VHASH__ constant, so the hash is written in only one
        /// place per class.
        /// </summary>
        public override uint versionHash(){return __VHASH__;}
        /// <summary>
        /// Returns the static array itself, not a copy. Every instance of the class hands out the
        /// same array object.
        /// </summary>
        public override object[] metaData(){return __META__;}
        /// <summary>
        /// The empty constructor leaves user_money at 0. The value only changes when a caller
        /// assigns the field.
        /// </summary>
        public RequestExchangeUserMoney()
        {
        }
        /// <summary>
        /// A public mutable field. Assign it after construction and before the message is passed
        /// on.
        /// </summary>
        public uint user_money;

        /// <summary>
        /// Each entry is a byte tag followed by the field name, in the same order as the field
        /// declarations. Throughout this file a given C# field type always carries the same tag, so
        /// a new field should reuse the tag already paired with its type. One uint field gives a
        /// two-element array.
        /// </summary>
        public static readonly object[] __META__ = new object[]
        {
            (byte)14, "user_money"
        };
    }

    /// <summary>
    /// Both fields are ushort, so each code is limited to 0 through 65535. Their metadata entries
    /// follow declaration order, giving a four-element array.
    /// </summary>
    public class RequestPublicAction:PKit.Message
    {
        public const ushort __MSGID__ = 3015;
        public const uint __VHASH__ = 2968100533;
        public override ushort messageID(){return 3015;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPublicAction()
        {
        }
        public ushort public_action_type;
        public ushort public_consume_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "public_action_type", (byte)12, "public_consume_type"
        };
    }

    /// <summary>
    /// Pairs a gift type with a VIP level, both ushort. A freshly constructed instance sends both
    /// as 0 unless they are assigned.
    /// </summary>
    public class RequestGetVIPGift:PKit.Message
    {
        public const ushort __MSGID__ = 3016;
        public const uint __VHASH__ = 4167115196;
        public override ushort messageID(){return 3016;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestGetVIPGift()
        {
        }
        public ushort vip_gift_type;
        public ushort vip_level;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "vip_gift_type", (byte)12, "vip_level"
        };
    }

    /// <summary>
    /// Carries only two bool flags, which default to false. Both use the same tag in __META__ as
    /// every other bool field in this file.
    /// </summary>
    public class RequestStartTreasureHunt:PKit.Message
    {
        public const ushort __MSGID__ = 3017;
        public const uint __VHASH__ = 1137936634;
        public override ushort messageID(){return 3017;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestStartTreasureHunt()
        {
        }
        public bool is_consume_smoney;
        public bool is_special_treasure;

        public static readonly object[] __META__ = new object[]
        {
            (byte)1, "is_consume_smoney", (byte)1, "is_special_treasure"
        };
    }

    /// <summary>
    /// Holds a single request_type code. Its two-element metadata has the same shape as
    /// RequestHuntTreasure's, differing only in the field name.
    /// </summary>
    public class RequestTreasureHunt:PKit.Message
    {
        public const ushort __MSGID__ = 3018;
        public const uint __VHASH__ = 797462560;
        public override ushort messageID(){return 3018;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTreasureHunt()
        {
        }
        public ushort request_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "request_type"
        };
    }

    /// <summary>
    /// cli_hunt_idx is a ushort, so an index above 65535 cannot be represented. An unassigned
    /// instance carries index 0.
    /// </summary>
    public class RequestHuntTreasure:PKit.Message
    {
        public const ushort __MSGID__ = 3019;
        public const uint __VHASH__ = 4175007752;
        public override ushort messageID(){return 3019;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestHuntTreasure()
        {
        }
        public ushort cli_hunt_idx;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "cli_hunt_idx"
        };
    }

    /// <summary>
    /// once_flag is a uint rather than a ushort, so its metadata uses the same tag as
    /// RequestExchangeUserMoney.user_money.
    /// </summary>
    public class RequestOnceFlagAction:PKit.Message
    {
        public const ushort __MSGID__ = 3020;
        public const uint __VHASH__ = 4220478608;
        public override ushort messageID(){return 3020;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestOnceFlagAction()
        {
        }
        public uint once_flag;

        public static readonly object[] __META__ = new object[]
        {
            (byte)14, "once_flag"
        };
    }

    /// <summary>
    /// Three ushort fields and a bool. __META__ therefore holds 4 × 2 = 8 elements, listed as
    /// vip_map_type, consume_count, vip_map_id, is_clear_cd.
    /// </summary>
    public class RequestEnterVIPMap:PKit.Message
    {
        public const ushort __MSGID__ = 3021;
        public const uint __VHASH__ = 2986095025;
        public override ushort messageID(){return 3021;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestEnterVIPMap()
        {
        }
        public ushort vip_map_type;
        public ushort consume_count;
        public ushort vip_map_id;
        /// <summary>
        /// RequestEnterMaterialMap declares a bool with the same name. The two are separate fields
        /// with separate metadata entries, and neither class affects the other.
        /// </summary>
        public bool is_clear_cd;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "vip_map_type", (byte)12, "consume_count", (byte)12, "vip_map_id", (byte)1, "is_clear_cd"
        };
    }

    /// <summary>
    /// Three ushort fields, one of them named id. RequestSystemNotice and RequestClearCD also
    /// declare an id, but typed uint and ulong. Copying either into this field needs an explicit
    /// narrowing cast.
    /// </summary>
    public class RequestUIActivityTransfer:PKit.Message
    {
        public const ushort __MSGID__ = 3022;
        public const uint __VHASH__ = 2424872098;
        public override ushort messageID(){return 3022;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestUIActivityTransfer()
        {
        }
        public ushort id;
        public ushort tag_id;
        public ushort week;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "id", (byte)12, "tag_id", (byte)12, "week"
        };
    }

    /// <summary>
    /// Has no fields, so the message carries only its ID and hash. It is the first of many
    /// payload-free classes in this file.
    /// </summary>
    public class RequestLevelUp:PKit.Message
    {
        public const ushort __MSGID__ = 3023;
        public const uint __VHASH__ = 1935932507;
        public override ushort messageID(){return 3023;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestLevelUp()
        {
        }
        /// <summary>
        /// An empty array rather than null, so metaData returns a usable zero-length array for this
        /// class. Every other field-less class follows the same pattern.
        /// </summary>
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// guild_id is a ulong. The only other ulong field in this file is RequestClearCD.id, and both
    /// use the same metadata tag.
    /// </summary>
    public class RequestEnterGuildInst:PKit.Message
    {
        public const ushort __MSGID__ = 3024;
        public const uint __VHASH__ = 4264251791;
        public override ushort messageID(){return 3024;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestEnterGuildInst()
        {
        }
        public ulong guild_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)16, "guild_id"
        };
    }

    /// <summary>
    /// Combines two bools with a Vector2D. The Vector2D entry in __META__ takes three elements
    /// instead of the usual two.
    /// </summary>
    public class RequestStartAuxBot:PKit.Message
    {
        public const ushort __MSGID__ = 3025;
        public const uint __VHASH__ = 3065113091;
        public override ushort messageID(){return 3025;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestStartAuxBot()
        {
        }
        public bool is_fixed_pos_attack;
        public bool is_protect;
        /// <summary>
        /// Vector2D is a struct type from TELNERIO.Common.Define. When left unset, pos holds its
        /// default value.
        /// </summary>
        public Vector2D pos;

        /// <summary>
        /// The pos entry is followed by typeof(Vector2D), so this array has 2 + 2 + 3 = 7 elements.
        /// Code walking it cannot assume fixed-size pairs.
        /// </summary>
        public static readonly object[] __META__ = new object[]
        {
            (byte)1, "is_fixed_pos_attack", (byte)1, "is_protect", (byte)102, "pos", typeof(Vector2D)
        };
    }

    /// <summary>
    /// Carries no fields. It shares the AuxBot naming with 3025 and 3027, but none of their
    /// payload.
    /// </summary>
    public class RequestStopAuxBot:PKit.Message
    {
        public const ushort __MSGID__ = 3026;
        public const uint __VHASH__ = 2973899197;
        public override ushort messageID(){return 3026;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestStopAuxBot()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// Carries only is_protect, the same name and type as the second field of RequestStartAuxBot.
    /// Both use the bool tag in their metadata.
    /// </summary>
    public class RequestSetAuxBotProtect:PKit.Message
    {
        public const ushort __MSGID__ = 3027;
        public const uint __VHASH__ = 1425197955;
        public override ushort messageID(){return 3027;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestSetAuxBotProtect()
        {
        }
        public bool is_protect;

        public static readonly object[] __META__ = new object[]
        {
            (byte)1, "is_protect"
        };
    }

    /// <summary>
    /// No payload. The class is distinguished from its field-less neighbours only by ID 3028 and
    /// its hash.
    /// </summary>
    public class RequestExpandAuxSkillSlot:PKit.Message
    {
        public const ushort __MSGID__ = 3028;
        public const uint __VHASH__ = 1363345021;
        public override ushort messageID(){return 3028;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestExpandAuxSkillSlot()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// No payload. The class is distinguished only by ID 3029 and its hash.
    /// </summary>
    public class RequestSignIn:PKit.Message
    {
        public const ushort __MSGID__ = 3029;
        public const uint __VHASH__ = 989336390;
        public override ushort messageID(){return 3029;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestSignIn()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// add_count is a ushort, so the value ranges from 0 to 65535. A fresh instance carries 0.
    /// </summary>
    public class RequestAddSingInCount:PKit.Message
    {
        public const ushort __MSGID__ = 3030;
        public const uint __VHASH__ = 625683284;
        public override ushort messageID(){return 3030;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestAddSingInCount()
        {
        }
        public ushort add_count;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "add_count"
        };
    }

    /// <summary>
    /// Five fields mixing int, Vector2D and uint. speed and index are signed int, so unlike most
    /// numeric fields in this file they can hold negative values.
    /// </summary>
    public class ReplySpeedChange:PKit.Message
    {
        public const ushort __MSGID__ = 3031;
        public const uint __VHASH__ = 2125008306;
        public override ushort messageID(){return 3031;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public ReplySpeedChange()
        {
        }
        public int speed;
        public Vector2D pos;
        public uint client_tick;
        public int index;
        public uint scene_obj_id;

        /// <summary>
        /// Length is 2 + 3 + 2 + 2 + 2 = 11 elements, because pos adds typeof(Vector2D) after its
        /// name. The two int fields share one tag that differs from the uint tag.
        /// </summary>
        public static readonly object[] __META__ = new object[]
        {
            (byte)13, "speed", (byte)102, "pos", typeof(Vector2D), (byte)14, "client_tick", (byte)13, "index", (byte)14, "scene_obj_id"
        };
    }

    /// <summary>
    /// Shares client_tick and scene_obj_id, both uint, with ReplySpeedChange and ReplySSPing. All
    /// three classes list the pair in the same relative order.
    /// </summary>
    public class ReplyMoveReset:PKit.Message
    {
        public const ushort __MSGID__ = 3032;
        public const uint __VHASH__ = 4138356751;
        public override ushort messageID(){return 3032;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public ReplyMoveReset()
        {
        }
        public uint client_tick;
        public uint scene_obj_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)14, "client_tick", (byte)14, "scene_obj_id"
        };
    }

    /// <summary>
    /// Adds server_tick ahead of the client_tick and scene_obj_id pair. All three fields are uint,
    /// giving a six-element metadata array.
    /// </summary>
    public class ReplySSPing:PKit.Message
    {
        public const ushort __MSGID__ = 3033;
        public const uint __VHASH__ = 3381908812;
        public override ushort messageID(){return 3033;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public ReplySSPing()
        {
        }
        public uint server_tick;
        public uint client_tick;
        public uint scene_obj_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)14, "server_tick", (byte)14, "client_tick", (byte)14, "scene_obj_id"
        };
    }

    /// <summary>
    /// fly_id is a single ushort with one two-element metadata entry, and it defaults to 0.
    /// </summary>
    public class RequestAssistFly:PKit.Message
    {
        public const ushort __MSGID__ = 3034;
        public const uint __VHASH__ = 3134493855;
        public override ushort messageID(){return 3034;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestAssistFly()
        {
        }
        public ushort fly_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "fly_id"
        };
    }

    /// <summary>
    /// The empty constructor does not create the list, so params0 starts null. Calling Add on it
    /// before assigning a list throws NullReferenceException.
    /// </summary>
    public class RequestSystemNotice:PKit.Message
    {
        public const ushort __MSGID__ = 3035;
        public const uint __VHASH__ = 3721009191;
        public override ushort messageID(){return 3035;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestSystemNotice()
        {
        }
        public uint id;
        public ushort text_pos_value;
        public List<string> params0;

        /// <summary>
        /// The list entry carries two tag bytes ahead of its name. The array holds 2 + 2 + 3 = 7
        /// elements, the same count as RequestStartAuxBot's but laid out differently.
        /// </summary>
        public static readonly object[] __META__ = new object[]
        {
            (byte)14, "id", (byte)12, "text_pos_value", (byte)111, (byte)31, "params0"
        };
    }

    /// <summary>
    /// map_id is ushort while map_inst_id is uint. Moving a uint into map_id needs an explicit
    /// cast, which in an unchecked context keeps only the low 16 bits, so 70000 becomes 70000 −
    /// 65536 = 4464.
    /// </summary>
    public class RequestEnterInstNormal:PKit.Message
    {
        public const ushort __MSGID__ = 3036;
        public const uint __VHASH__ = 3596420894;
        public override ushort messageID(){return 3036;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestEnterInstNormal()
        {
        }
        public ushort map_id;
        public uint map_inst_id;
        public ushort transfer_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "map_id", (byte)14, "map_inst_id", (byte)12, "transfer_type"
        };
    }

    /// <summary>
    /// Holds get_gift_type alone. RequestTakeRewardGift repeats the same ushort field and adds
    /// condition.
    /// </summary>
    public class RequestRewardGiftData:PKit.Message
    {
        public const ushort __MSGID__ = 3037;
        public const uint __VHASH__ = 2390396355;
        public override ushort messageID(){return 3037;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestRewardGiftData()
        {
        }
        public ushort get_gift_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "get_gift_type"
        };
    }

    /// <summary>
    /// condition is a uint declared after get_gift_type, matching its position in __META__. The two
    /// fields use different tags.
    /// </summary>
    public class RequestTakeRewardGift:PKit.Message
    {
        public const ushort __MSGID__ = 3038;
        public const uint __VHASH__ = 2137596649;
        public override ushort messageID(){return 3038;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTakeRewardGift()
        {
        }
        public ushort get_gift_type;
        public uint condition;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "get_gift_type", (byte)14, "condition"
        };
    }

    /// <summary>
    /// type is ushort and id is ulong. Their metadata tags differ accordingly, giving a
    /// four-element array.
    /// </summary>
    public class RequestClearCD:PKit.Message
    {
        public const ushort __MSGID__ = 3039;
        public const uint __VHASH__ = 2944181111;
        public override ushort messageID(){return 3039;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestClearCD()
        {
        }
        public ushort type;
        public ulong id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "type", (byte)16, "id"
        };
    }

    /// <summary>
    /// No payload. It sits beside the SongJin-named messages at 3041 and 3043, which do carry a
    /// ushort each.
    /// </summary>
    public class RequestScroeListInSongJinFight:PKit.Message
    {
        public const ushort __MSGID__ = 3040;
        public const uint __VHASH__ = 380340015;
        public override ushort messageID(){return 3040;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestScroeListInSongJinFight()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// fight_level_type is a single ushort, defaulting to 0 on a fresh instance.
    /// </summary>
    public class RequestEnterSongJinFightInst:PKit.Message
    {
        public const ushort __MSGID__ = 3041;
        public const uint __VHASH__ = 2468617913;
        public override ushort messageID(){return 3041;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestEnterSongJinFightInst()
        {
        }
        public ushort fight_level_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "fight_level_type"
        };
    }

    /// <summary>
    /// No payload. It is field-less like RequestScroeListInSongJinFight two IDs earlier.
    /// </summary>
    public class RequestPosListInSongJinFight:PKit.Message
    {
        public const ushort __MSGID__ = 3042;
        public const uint __VHASH__ = 1563566942;
        public override ushort messageID(){return 3042;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPosListInSongJinFight()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// reward_type is a ushort. It differs by name from the reward_multi and reward_multi_type
    /// fields used by the other reward messages below.
    /// </summary>
    public class RequestTakeSongJinReward:PKit.Message
    {
        public const ushort __MSGID__ = 3043;
        public const uint __VHASH__ = 2462645405;
        public override ushort messageID(){return 3043;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTakeSongJinReward()
        {
        }
        public ushort reward_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "reward_type"
        };
    }

    /// <summary>
    /// No payload. The class is distinguished only by ID 3044 and its hash.
    /// </summary>
    public class RequestLeaveInstance:PKit.Message
    {
        public const ushort __MSGID__ = 3044;
        public const uint __VHASH__ = 3981842111;
        public override ushort messageID(){return 3044;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestLeaveInstance()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// reward_multi is a ushort. An unassigned instance carries 0 here.
    /// </summary>
    public class RequestTakeFightReward:PKit.Message
    {
        public const ushort __MSGID__ = 3045;
        public const uint __VHASH__ = 727521019;
        public override ushort messageID(){return 3045;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTakeFightReward()
        {
        }
        public ushort reward_multi;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "reward_multi"
        };
    }

    /// <summary>
    /// Two ushort codes and a bool. The metadata lists gl_id, gl_mode and is_sweep in that order,
    /// six elements in all.
    /// </summary>
    public class RequestUseDramaGL:PKit.Message
    {
        public const ushort __MSGID__ = 3046;
        public const uint __VHASH__ = 2406923140;
        public override ushort messageID(){return 3046;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestUseDramaGL()
        {
        }
        public ushort gl_id;
        public ushort gl_mode;
        public bool is_sweep;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "gl_id", (byte)12, "gl_mode", (byte)1, "is_sweep"
        };
    }

    /// <summary>
    /// map_id has the same ushort type as RequestEnterInstNormal.map_id, so a value passes between
    /// the two without conversion.
    /// </summary>
    public class RequestWorldTransfer:PKit.Message
    {
        public const ushort __MSGID__ = 3047;
        public const uint __VHASH__ = 3880661010;
        public override ushort messageID(){return 3047;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestWorldTransfer()
        {
        }
        public ushort map_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "map_id"
        };
    }

    /// <summary>
    /// is_wear defaults to false, so an instance sent without assignment carries false.
    /// </summary>
    public class RequestWareWing:PKit.Message
    {
        public const ushort __MSGID__ = 3048;
        public const uint __VHASH__ = 1285501533;
        public override ushort messageID(){return 3048;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestWareWing()
        {
        }
        public bool is_wear;

        public static readonly object[] __META__ = new object[]
        {
            (byte)1, "is_wear"
        };
    }

    /// <summary>
    /// No payload. It is identified by ID 3049 and its hash.
    /// </summary>
    public class RequestWingData:PKit.Message
    {
        public const ushort __MSGID__ = 3049;
        public const uint __VHASH__ = 1170329285;
        public override ushort messageID(){return 3049;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestWingData()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// wing_level_type is ushort and is_auto is bool, giving four metadata elements in declaration
    /// order.
    /// </summary>
    public class RequestAddWingLevel:PKit.Message
    {
        public const ushort __MSGID__ = 3050;
        public const uint __VHASH__ = 3679414525;
        public override ushort messageID(){return 3050;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestAddWingLevel()
        {
        }
        public ushort wing_level_type;
        public bool is_auto;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "wing_level_type", (byte)1, "is_auto"
        };
    }

    /// <summary>
    /// No payload. It is identified by ID 3051 and its hash.
    /// </summary>
    public class RequestPlayerPulseInfo:PKit.Message
    {
        public const ushort __MSGID__ = 3051;
        public const uint __VHASH__ = 4211447142;
        public override ushort messageID(){return 3051;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPlayerPulseInfo()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// pulse_id is a ushort, so it ranges from 0 to 65535.
    /// </summary>
    public class RequestPulseAction:PKit.Message
    {
        public const ushort __MSGID__ = 3052;
        public const uint __VHASH__ = 3935751518;
        public override ushort messageID(){return 3052;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPulseAction()
        {
        }
        public ushort pulse_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "pulse_id"
        };
    }

    /// <summary>
    /// day is a ushort. Nothing in the class restricts it to a range narrower than 0 to 65535.
    /// </summary>
    public class RequestSevenLoginReward:PKit.Message
    {
        public const ushort __MSGID__ = 3053;
        public const uint __VHASH__ = 219738815;
        public override ushort messageID(){return 3053;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestSevenLoginReward()
        {
        }
        public ushort day;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "day"
        };
    }

    /// <summary>
    /// This class and the next four (IDs 3054 to 3058) carry no fields and differ only in name, ID
    /// and hash.
    /// </summary>
    public class RequestTransferVIP3:PKit.Message
    {
        public const ushort __MSGID__ = 3054;
        public const uint __VHASH__ = 3111376686;
        public override ushort messageID(){return 3054;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTransferVIP3()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    public class RequestTransferVIP6:PKit.Message
    {
        public const ushort __MSGID__ = 3055;
        public const uint __VHASH__ = 3373867937;
        public override ushort messageID(){return 3055;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTransferVIP6()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    public class RequestTransferAncient:PKit.Message
    {
        public const ushort __MSGID__ = 3056;
        public const uint __VHASH__ = 3524034950;
        public override ushort messageID(){return 3056;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTransferAncient()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    public class RequestTransferEvil:PKit.Message
    {
        public const ushort __MSGID__ = 3057;
        public const uint __VHASH__ = 565726253;
        public override ushort messageID(){return 3057;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTransferEvil()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    public class RequestTransferBlood:PKit.Message
    {
        public const ushort __MSGID__ = 3058;
        public const uint __VHASH__ = 2131225199;
        public override ushort messageID(){return 3058;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTransferBlood()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// RequestTakeEvilReward, RequestTakeBloodReward and RequestTakePKKingReward each declare
    /// reward_multi_type as a ushort with identical metadata. Only the class name, ID and hash
    /// differ.
    /// </summary>
    public class RequestTakeEvilReward:PKit.Message
    {
        public const ushort __MSGID__ = 3059;
        public const uint __VHASH__ = 3830558380;
        public override ushort messageID(){return 3059;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTakeEvilReward()
        {
        }
        public ushort reward_multi_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "reward_multi_type"
        };
    }

    /// <summary>
    /// Same single-field layout as RequestTakeEvilReward, under ID 3060.
    /// </summary>
    public class RequestTakeBloodReward:PKit.Message
    {
        public const ushort __MSGID__ = 3060;
        public const uint __VHASH__ = 2378131251;
        public override ushort messageID(){return 3060;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTakeBloodReward()
        {
        }
        public ushort reward_multi_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "reward_multi_type"
        };
    }

    /// <summary>
    /// This class and the next three (IDs 3061 to 3064) are field-less PKKing messages.
    /// RequestTakePKKingReward at 3065 is the first in that group to carry a value.
    /// </summary>
    public class RequestTransferPKKing:PKit.Message
    {
        public const ushort __MSGID__ = 3061;
        public const uint __VHASH__ = 812358784;
        public override ushort messageID(){return 3061;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTransferPKKing()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    public class RequestPKKingData:PKit.Message
    {
        public const ushort __MSGID__ = 3062;
        public const uint __VHASH__ = 2353069020;
        public override ushort messageID(){return 3062;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPKKingData()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    public class RequestPKKingMyRank:PKit.Message
    {
        public const ushort __MSGID__ = 3063;
        public const uint __VHASH__ = 2514730152;
        public override ushort messageID(){return 3063;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPKKingMyRank()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    public class RequestPKKingTopRank:PKit.Message
    {
        public const ushort __MSGID__ = 3064;
        public const uint __VHASH__ = 3632742387;
        public override ushort messageID(){return 3064;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPKKingTopRank()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// Third class declaring reward_multi_type as a ushort. Its metadata is element-for-element
    /// identical to the two earlier ones.
    /// </summary>
    public class RequestTakePKKingReward:PKit.Message
    {
        public const ushort __MSGID__ = 3065;
        public const uint __VHASH__ = 1533725524;
        public override ushort messageID(){return 3065;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTakePKKingReward()
        {
        }
        public ushort reward_multi_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "reward_multi_type"
        };
    }

    /// <summary>
    /// goods_id is a ushort and defaults to 0.
    /// </summary>
    public class RequestPayRechargeMock:PKit.Message
    {
        public const ushort __MSGID__ = 3066;
        public const uint __VHASH__ = 3102915325;
        public override ushort messageID(){return 3066;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestPayRechargeMock()
        {
        }
        public ushort goods_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "goods_id"
        };
    }

    /// <summary>
    /// No payload. It is identified by ID 3067 and its hash.
    /// </summary>
    public class RequestRolePayRechargeData:PKit.Message
    {
        public const ushort __MSGID__ = 3067;
        public const uint __VHASH__ = 1775873407;
        public override ushort messageID(){return 3067;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestRolePayRechargeData()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// domain_id is a single ushort with a two-element metadata array.
    /// </summary>
    public class RequestEnterDomain:PKit.Message
    {
        public const ushort __MSGID__ = 3068;
        public const uint __VHASH__ = 3487874413;
        public override ushort messageID(){return 3068;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestEnterDomain()
        {
        }
        public ushort domain_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "domain_id"
        };
    }

    /// <summary>
    /// Two ushorts and a bool, giving six metadata elements. is_clear_cd repeats the name used in
    /// RequestEnterVIPMap.
    /// </summary>
    public class RequestEnterMaterialMap:PKit.Message
    {
        public const ushort __MSGID__ = 3069;
        public const uint __VHASH__ = 326351093;
        public override ushort messageID(){return 3069;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestEnterMaterialMap()
        {
        }
        public ushort material_id;
        public ushort consume_multi;
        public bool is_clear_cd;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "material_id", (byte)12, "consume_multi", (byte)1, "is_clear_cd"
        };
    }

    /// <summary>
    /// Carries material_id alone, with the same ushort type as in RequestEnterMaterialMap.
    /// </summary>
    public class RequestBuyEnterMaterialMapCount:PKit.Message
    {
        public const ushort __MSGID__ = 3070;
        public const uint __VHASH__ = 3190879818;
        public override ushort messageID(){return 3070;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestBuyEnterMaterialMapCount()
        {
        }
        public ushort material_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "material_id"
        };
    }

    /// <summary>
    /// No payload. It is identified by ID 3071 and its hash.
    /// </summary>
    public class RequestRefreshRoleAccuratePushData:PKit.Message
    {
        public const ushort __MSGID__ = 3071;
        public const uint __VHASH__ = 1967651430;
        public override ushort messageID(){return 3071;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestRefreshRoleAccuratePushData()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// No payload. It is identified by ID 3072 and its hash.
    /// </summary>
    public class RequestTransferPickUpMoney:PKit.Message
    {
        public const ushort __MSGID__ = 3072;
        public const uint __VHASH__ = 800716796;
        public override ushort messageID(){return 3072;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTransferPickUpMoney()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// No payload. It is identified by ID 3073 and its hash.
    /// </summary>
    public class RequestRoleAch:PKit.Message
    {
        public const ushort __MSGID__ = 3073;
        public const uint __VHASH__ = 1705798429;
        public override ushort messageID(){return 3073;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestRoleAch()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// ach_id is a ushort. This is the only field in the three Ach-named messages.
    /// </summary>
    public class RequestTakeAchReward:PKit.Message
    {
        public const ushort __MSGID__ = 3074;
        public const uint __VHASH__ = 3249563358;
        public override ushort messageID(){return 3074;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestTakeAchReward()
        {
        }
        public ushort ach_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "ach_id"
        };
    }

    /// <summary>
    /// Carries no ach_id, unlike RequestTakeAchReward, so the message names no particular entry.
    /// </summary>
    public class RequestAutoTakeAchReward:PKit.Message
    {
        public const ushort __MSGID__ = 3075;
        public const uint __VHASH__ = 4166477301;
        public override ushort messageID(){return 3075;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestAutoTakeAchReward()
        {
        }
        public static readonly object[] __META__ = new object[]
        {
        };
    }

    /// <summary>
    /// title_id is ushort and is_cancel is bool. An unassigned instance sends 0 and false.
    /// </summary>
    public class RequestUseRoleTitle:PKit.Message
    {
        public const ushort __MSGID__ = 3076;
        public const uint __VHASH__ = 1176317118;
        public override ushort messageID(){return 3076;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestUseRoleTitle()
        {
        }
        public ushort title_id;
        public bool is_cancel;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "title_id", (byte)1, "is_cancel"
        };
    }

    /// <summary>
    /// The last message, ID 3077. Its two ushort fields, family_member_type then party_id, give
    /// four metadata elements.
    /// </summary>
    public class RequestBuildFamily:PKit.Message
    {
        public const ushort __MSGID__ = 3077;
        public const uint __VHASH__ = 3570311289;
        public override ushort messageID(){return 3077;}
        public override uint versionHash(){return __VHASH__;}
        public override object[] metaData(){return __META__;}
        public RequestBuildFamily()
        {
        }
        public ushort family_member_type;
        public ushort party_id;

        public static readonly object[] __META__ = new object[]
        {
            (byte)12, "family_member_type", (byte)12, "party_id"
        };
    }

}
