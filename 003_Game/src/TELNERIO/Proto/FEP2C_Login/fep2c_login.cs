/*
 * Defines the login front-end reply and notify message types at IDs 5100 to 5106. They cover
 * logout replies, a forced-logout notice, the login reply with role selection data, a ping reply,
 * a server address notice and a connect result. No AutoTransferStart or AutoTransferEnd pair
 * brackets this range. Each class returns its ID, version hash and field metadata through the same
 * PKit.Message overrides.
 */
using System.Collections.Generic;

namespace TELNERIO.Proto.FEP2C_Login {
    // 登出
    public class ReplyAccountLogout : PKit.Message {
        public const ushort __MSGID__ = 5100;
        public int reason;
        public int result;
        /// <summary>
        /// Both fields are int with code 101, and reason is listed before result.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)101, "reason", (byte)101, "result"};
        public override ushort messageID() {
            return 5100;
        }
        public const uint __VHASH__ = 3360387699;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 强制登出
    public class NotifyAccountLogout : PKit.Message {
        public const ushort __MSGID__ = 5101;
        public int reason;
        /// <summary>
        /// Carries reason but no result, so its array holds two entries.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)101, "reason"};
        public override ushort messageID() {
            return 5101;
        }
        public const uint __VHASH__ = 1554821233;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 登入登出服务器返回结果
    public class ReplyAccountLogin : PKit.Message {
        public const ushort __MSGID__ = 5102;
        public string last_login_ip;
        public ushort gm_level;
        public int result;
        public int last_login_time;
        /// <summary>
        /// Holds the role entries as a List of RoleSelectData, which is why
        /// System.Collections.Generic is imported above.
        /// </summary>
        public List<TELNERIO.Common.RoleDef.RoleSelectData> roles;
        public string now_login_ip;
        public bool is_sub_pw_mode_open;
        public bool is_sub_pw_set;
        /// <summary>
        /// Seven scalar fields give fourteen entries, and the roles list adds four more (two code
        /// bytes, its name and typeof(RoleSelectData)) for eighteen in all. The list is fifth in
        /// field order, after last_login_time.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)31, "last_login_ip", (byte)12, "gm_level", (byte)101, "result", (byte)13, "last_login_time", (byte)111, (byte)102, "roles", typeof(TELNERIO.Common.RoleDef.RoleSelectData), (byte)31, "now_login_ip", (byte)1, "is_sub_pw_mode_open", (byte)1, "is_sub_pw_set"};
        public override ushort messageID() {
            return 5102;
        }
        public const uint __VHASH__ = 130646383;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 大厅登出服务器返回
    public class ReplyPlayerLogout : PKit.Message {
        public const ushort __MSGID__ = 5103;
        /// <summary>
        /// Only an int result with code 101, and no reason field.
        /// </summary>
        public int result;
        public static readonly object[] __META__ = new object[] {(byte)101, "result"};
        public override ushort messageID() {
            return 5103;
        }
        public const uint __VHASH__ = 1305730022;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    /// <summary>
    /// Declares no payload fields, so ID 5104 alone identifies the ping reply.
    /// </summary>
    public class ReplyPing : PKit.Message {
        public const ushort __MSGID__ = 5104;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 5104;
        }
        public const uint __VHASH__ = 3330245275;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 服务器返回指定ip和端口
    public class NotifySendServerInfo : PKit.Message {
        public const ushort __MSGID__ = 5105;
        public string ip;
        /// <summary>
        /// port is a ushort with code 12, which covers the whole 0 to 65535 port range.
        /// </summary>
        public ushort port;
        public static readonly object[] __META__ = new object[] {(byte)31, "ip", (byte)12, "port"};
        public override ushort messageID() {
            return 5105;
        }
        public const uint __VHASH__ = 3299186964;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 游戏服务器连接到登录服务器之后返回指令
    public class NotifyConnectServer : PKit.Message {
        public const ushort __MSGID__ = 5106;
        /// <summary>
        /// result is a bool here with code 1, whereas the logout replies above carry an int result.
        /// </summary>
        public bool result;
        public static readonly object[] __META__ = new object[] {(byte)1, "result"};
        public override ushort messageID() {
            return 5106;
        }
        public const uint __VHASH__ = 2192830185;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
