/*
 * Defines the C2SS_Common constants and messages. Three classes of int constants name the relive,
 * interactive status and treasure hunt request types, and fourteen Message classes take IDs 3000
 * to 3013. Each message follows one pattern: public fields hold the payload, and __META__ lists
 * each field as one or more tags followed by its name, in declaration order. The three overrides
 * return the ID, the version hash and that shared array. The constant values used here are small
 * enough to fit the ushort fields that hold them, such as relive_type.
 */
using System;
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_Common
    {
        /// <summary>
        /// 复活类型
        /// </summary>
        public class ReliveType
        {
            /// <summary>
            /// 无效
            /// </summary>
            public const int INVALID = 0;
            /// <summary>
            /// 阵营复活
            /// </summary>
            public const int CAMP = 1;
            /// <summary>
            /// 原地复活
            /// </summary>
            public const int ORIGINAL = 2;
            /// <summary>
            /// 免费原地复活
            /// </summary>
            public const int FREE_ORIGINAL = 3;
        }

        /// <summary>
        /// 交互状态类型
        /// </summary>
        public class InteractiveStatusType
        {
            /// <summary>
            /// 无
            /// </summary>
            public const int INVALID = 0;
            /// <summary>
            /// 商店类
            /// </summary>
            public const int SHOP = 1;
            /// <summary>
            /// 仓库类
            /// </summary>
            public const int REPOSITORY = 2;
            /// <summary>
            /// Equals the number of values defined before it, 0 through 2. Adding a type before it
            /// means raising MAX to keep that relation.
            /// </summary>
            public const int MAX = 3;
        }

        /// <summary>
        /// 藏宝任务请求类型
        /// </summary>
        public class RequestTreasureHuntType
        {
            /// <summary>
            /// 无效请求类型（保留字段）
            /// </summary>
            public const int INVALID = 0;
            /// <summary>
            /// 请求天数相关数据
            /// </summary>
            public const int REQUEST_TREASUREHUNT_DATA = 1;
            /// <summary>
            /// 请求刷新宝箱
            /// </summary>
            public const int REQUEST_REFRESH_TREASURE = 2;
        }

        /// <summary>
        ///  Scene相关
        /// </summary>
        public class AutoTransferStart : Message
        {
            /// <summary>
            /// 3000 is the lowest ID in C2SS_Common, and the other messages count up from it one by
            /// one.
            /// </summary>
            public const ushort __MSGID__ = 3000;
            /// <summary>
            /// Identical to the other AutoTransferStart hashes in this document, so this version is
            /// told apart by its ID alone.
            /// </summary>
            public const uint __VHASH__ = 2589779283;


            public AutoTransferStart() {}

            /// <summary>
            /// Empty: the message describes no fields, and all instances share this one array.
            /// </summary>
            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 3000;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Scene-loaded notice whose only field is the client's uint tick. A new instance sends 0
        /// until client_tick is set.
        /// </summary>
        public class NotifySceneLoaded : Message
        {
            public const ushort __MSGID__ = 3001;
            public const uint __VHASH__ = 2899183744;
            /// <summary>
            /// 客户端的当前TICK
            /// </summary>
            public uint client_tick;

            public NotifySceneLoaded() {}

            /// <summary>
            /// One pair for client_tick. The movement messages below also list client_tick, always
            /// as their last entry.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)14, "client_tick"};

            public override ushort messageID()
            {
                return 3001;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Movement update with four fields: the path points passed, a float heading, an int speed
        /// and the client tick. RequestStop carries the same four fields but lists cur_speed before
        /// dir.
        /// </summary>
        public class RequestMove : Message
        {
            public const ushort __MSGID__ = 3002;
            public const uint __VHASH__ = 291011459;
            /// <summary>
            /// 当前自己经过的点
            /// </summary>
            public List<TELNERIO.Common.Define.Vector2D> across_pos;
            /// <summary>
            /// 服务端检验,-360到360
            /// </summary>
            public float dir;
            /// <summary>
            /// 当前自身速度
            /// </summary>
            public int cur_speed;
            /// <summary>
            /// 客户端的当前TICK
            /// </summary>
            public uint client_tick;

            /// <summary>
            /// The constructor does not create across_pos, so the field stays null until a caller
            /// assigns a list.
            /// </summary>
            public RequestMove() {}

            /// <summary>
            /// Ten items for four fields. The across_pos entry has the same form as target_pos in
            /// RequestMoveTo, a tag, the name and typeof(Vector2D), with one extra tag in front.
            /// dir must stay before cur_speed here, as in the declarations.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)111, (byte)102, "across_pos", typeof(TELNERIO.Common.Define.Vector2D), (byte)21, "dir", (byte)13, "cur_speed", (byte)14, "client_tick"};

            public override ushort messageID()
            {
                return 3002;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Move-to request with four fields: speed, path, one target point and the client tick.
        /// Unlike RequestMove, it carries target_pos and no dir.
        /// </summary>
        public class RequestMoveTo : Message
        {
            public const ushort __MSGID__ = 3003;
            public const uint __VHASH__ = 3720866431;
            /// <summary>
            /// 速度
            /// </summary>
            public int cur_speed;
            /// <summary>
            /// 路径
            /// </summary>
            public List<TELNERIO.Common.Define.Vector2D> across_pos;
            /// <summary>
            /// A single Vector2D listed third in __META__, between across_pos and client_tick, so
            /// its place among the declarations must stay the same.
            /// </summary>
            public TELNERIO.Common.Define.Vector2D target_pos;
            /// <summary>
            /// 客户端的当前TICK
            /// </summary>
            public uint client_tick;

            /// <summary>
            /// Neither list nor point is assigned here, so across_pos is null until set.
            /// </summary>
            public RequestMoveTo() {}

            /// <summary>
            /// Eleven items for four fields, with cur_speed first. The across_pos entry takes the
            /// target_pos form plus one leading tag, and the list's order must follow the fields.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)13, "cur_speed", (byte)111, (byte)102, "across_pos", typeof(TELNERIO.Common.Define.Vector2D), (byte)102, "target_pos", typeof(TELNERIO.Common.Define.Vector2D), (byte)14, "client_tick"};

            public override ushort messageID()
            {
                return 3003;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Stop request with the same four fields as RequestMove. A new instance leaves across_pos
        /// null and the numbers at zero.
        /// </summary>
        public class RequestStop : Message
        {
            public const ushort __MSGID__ = 3004;
            public const uint __VHASH__ = 2927460836;
            /// <summary>
            /// 当前自己经过的点
            /// </summary>
            public List<TELNERIO.Common.Define.Vector2D> across_pos;
            /// <summary>
            /// 目前速度
            /// </summary>
            public int cur_speed;
            /// <summary>
            /// 服务端检验,-360到360
            /// </summary>
            public float dir;
            /// <summary>
            /// 客户端的当前TICK
            /// </summary>
            public uint client_tick;

            public RequestStop() {}

            /// <summary>
            /// The same items as RequestMove's metadata, but with cur_speed before dir. Copying
            /// either list into the other class would misorder the fields.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)111, (byte)102, "across_pos", typeof(TELNERIO.Common.Define.Vector2D), (byte)13, "cur_speed", (byte)21, "dir", (byte)14, "client_tick"};

            public override ushort messageID()
            {
                return 3004;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Carries relive_type as a ushort that holds a ReliveType constant. For example,
        /// ReliveType.ORIGINAL is stored as 2, and a fresh instance holds 0, which is INVALID.
        /// </summary>
        public class RequestRelive : Message
        {
            public const ushort __MSGID__ = 3005;
            public const uint __VHASH__ = 421150753;
            /// <summary>
            /// 复活类型ReliveType
            /// </summary>
            public ushort relive_type;

            public RequestRelive() {}

            /// <summary>
            /// One pair for relive_type.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "relive_type"};

            public override ushort messageID()
            {
                return 3005;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Names the clicked NPC by its ulong npc_aoi_id and nothing else.
        /// </summary>
        public class RequestClickNpc : Message
        {
            public const ushort __MSGID__ = 3006;
            public const uint __VHASH__ = 2223129649;
            /// <summary>
            /// NPC怪物Aoi ID
            /// </summary>
            public ulong npc_aoi_id;

            public RequestClickNpc() {}

            /// <summary>
            /// Single pair for npc_aoi_id.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "npc_aoi_id"};

            public override ushort messageID()
            {
                return 3006;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Three fields: the target's ushort type, its ulong ID and a ushort option. The metadata
        /// lists them in that order.
        /// </summary>
        public class NotifyDialogAction : Message
        {
            public const ushort __MSGID__ = 3007;
            public const uint __VHASH__ = 1553160724;
            /// <summary>
            /// 交互目标类型
            /// </summary>
            public ushort target_type;
            /// <summary>
            /// 交互目标Id
            /// </summary>
            public ulong target_id;
            /// <summary>
            /// 交互项
            /// </summary>
            public ushort option;

            public NotifyDialogAction() {}

            public static readonly object[] __META__ = new object[] {(byte)12, "target_type", (byte)16, "target_id", (byte)12, "option"};

            public override ushort messageID()
            {
                return 3007;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Names the receiver by ulong ID. RequestSubmitRequestByName at 3010 sends the same
        /// request_type with a string name instead.
        /// </summary>
        public class RequestSubmitRequestByID : Message
        {
            public const ushort __MSGID__ = 3008;
            public const uint __VHASH__ = 2310405073;
            /// <summary>
            /// Request Type
            /// </summary>
            public ushort request_type;
            /// <summary>
            /// Receiver Id
            /// </summary>
            public ulong receiver_id;

            public RequestSubmitRequestByID() {}

            /// <summary>
            /// request_type comes first, then receiver_id.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "request_type", (byte)16, "receiver_id"};

            public override ushort messageID()
            {
                return 3008;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Its one field shares its description with InteractiveStatusType, whose values fit the
        /// ushort; for example, SHOP is sent as 1 and REPOSITORY as 2.
        /// </summary>
        public class NotifyCloseInteractiveUI : Message
        {
            public const ushort __MSGID__ = 3009;
            public const uint __VHASH__ = 1368469984;
            /// <summary>
            /// 交互状态类型
            /// </summary>
            public ushort interactive_status_type;

            public NotifyCloseInteractiveUI() {}

            /// <summary>
            /// Single pair for interactive_status_type.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "interactive_status_type"};

            public override ushort messageID()
            {
                return 3009;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Same request_type as RequestSubmitRequestByID, with the receiver given as a string name.
        /// </summary>
        public class RequestSubmitRequestByName : Message
        {
            public const ushort __MSGID__ = 3010;
            public const uint __VHASH__ = 3278681627;
            /// <summary>
            /// Request Type
            /// </summary>
            public ushort request_type;
            /// <summary>
            /// Receiver Name
            /// </summary>
            public string receiver_name;

            public RequestSubmitRequestByName() {}

            /// <summary>
            /// request_type, then receiver_name. This class does not check the name for null or
            /// empty.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "request_type", (byte)31, "receiver_name"};

            public override ushort messageID()
            {
                return 3010;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Answers a request identified by ushort type, ushort subtype and ulong sender ID, with
        /// the bool is_agree last.
        /// </summary>
        public class RequestAnswerRequest : Message
        {
            public const ushort __MSGID__ = 3011;
            public const uint __VHASH__ = 641152920;
            /// <summary>
            /// 请求类型
            /// </summary>
            public ushort request_type;
            /// <summary>
            /// 请求子类型
            /// </summary>
            public ushort request_sub_type;
            /// <summary>
            /// 请求发送者ID
            /// </summary>
            public ulong sender_id;
            /// <summary>
            /// REQUEST_TYPE_RIDE:是否同意，其他字段默认true
            /// </summary>
            public bool is_agree;

            public RequestAnswerRequest() {}

            /// <summary>
            /// Four pairs in field order. request_sub_type sits between request_type and sender_id.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "request_type", (byte)12, "request_sub_type", (byte)16, "sender_id", (byte)1, "is_agree"};

            public override ushort messageID()
            {
                return 3011;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Fieldless, with empty metadata like AutoTransferStart in this namespace.
        /// </summary>
        public class RequestCancelRide : Message
        {
            public const ushort __MSGID__ = 3012;
            public const uint __VHASH__ = 1765389335;


            public RequestCancelRide() {}

            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 3012;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }

        /// <summary>
        /// Carries a ushort bit_number and a bool is_open. The ushort allows positions up to 65535,
        /// and this class enforces no range.
        /// </summary>
        public class RequestSetNewGuideFlag : Message
        {
            public const ushort __MSGID__ = 3013;
            public const uint __VHASH__ = 4272728373;
            public ushort bit_number;
            public bool is_open;

            public RequestSetNewGuideFlag() {}

            /// <summary>
            /// Two pairs: bit_number, then is_open.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "bit_number", (byte)1, "is_open"};

            public override ushort messageID()
            {
                return 3013;
            }

            public override uint versionHash()
            {
                return __VHASH__;
            }

            public override object[] metaData()
            {
                return __META__;
            }
        }
    }
}
