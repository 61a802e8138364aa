/*
 * Defines the login-stage message types with IDs 2000 to 2009. RequestEnterScene takes 2000, ahead
 * of AutoTransferStart at 2001, and AutoTransferEnd closes the range at 2009. The requests between
 * them create, list, recover, rename and delete roles, and check and set the sub_pw value. Each
 * class returns its ID, version hash and field metadata through the same three PKit.Message
 * overrides, and the ID and hash come from constants.
 */
namespace TELNERIO.Proto.C2WS_Login {
    // 跳转至游戏服
    public class RequestEnterScene : PKit.Message {
        /// <summary>
        /// The only message here numbered below AutoTransferStart; its ID, 2000, is the first in
        /// this namespace.
        /// </summary>
        public const ushort __MSGID__ = 2000;
        public ulong role_id;
        public static readonly object[] __META__ = new object[] {(byte)16, "role_id"};
        public override ushort messageID() {
            return 2000;
        }
        public const uint __VHASH__ = 3223988431;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 登录-自动传输开始
    public class AutoTransferStart : PKit.Message {
        /// <summary>
        /// Comes second, at 2001, so by number RequestEnterScene falls outside the Start/End pair.
        /// </summary>
        public const ushort __MSGID__ = 2001;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2001;
        }
        public const uint __VHASH__ = 2589779283;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 请求创建角色
    public class RequestCreateRole : PKit.Message {
        public const ushort __MSGID__ = 2002;
        /// <summary>
        /// name is a string and is paired with code 31 in the metadata.
        /// </summary>
        public string name;
        public int job;
        public int sex;
        /// <summary>
        /// job and sex are declared int and paired with code 101, so they can hold values beyond
        /// the ushort range used by many other fields.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)31, "name", (byte)101, "job", (byte)101, "sex"};
        public override ushort messageID() {
            return 2002;
        }
        public const uint __VHASH__ = 1926072019;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 请求角色列表
    public class RequestRoleList : PKit.Message {
        public const ushort __MSGID__ = 2003;
        /// <summary>
        /// Declares no payload fields, so the role list is requested by ID alone.
        /// </summary>
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2003;
        }
        public const uint __VHASH__ = 2965507211;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请从回收站恢复角色
    public class RequestRecoverRole : PKit.Message {
        public const ushort __MSGID__ = 2004;
        public ulong role_id;
        /// <summary>
        /// One ulong role_id with code 16. RequestDeleteRole below has the same field and code, so
        /// the ID is what separates the two.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)16, "role_id"};
        public override ushort messageID() {
            return 2004;
        }
        public const uint __VHASH__ = 2550322261;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请修改角色名称
    public class RequestRoleRename : PKit.Message {
        public const ushort __MSGID__ = 2005;
        public ulong role_id;
        public string new_name;
        /// <summary>
        /// Four entries: the ulong role_id (code 16), then the string new_name (code 31).
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)16, "role_id", (byte)31, "new_name"};
        public override ushort messageID() {
            return 2005;
        }
        public const uint __VHASH__ = 2754019504;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请删除角色
    public class RequestDeleteRole : PKit.Message {
        public const ushort __MSGID__ = 2006;
        public ulong role_id;
        public static readonly object[] __META__ = new object[] {(byte)16, "role_id"};
        public override ushort messageID() {
            return 2006;
        }
        public const uint __VHASH__ = 2662676923;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请验证二级密码
    public class RequestCheckSubPW : PKit.Message {
        public const ushort __MSGID__ = 2007;
        public string sub_pw;
        public bool is_for_change_sub_pw;
        /// <summary>
        /// The bool flag follows the string in both declaration order and metadata order.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)31, "sub_pw", (byte)1, "is_for_change_sub_pw"};
        public override ushort messageID() {
            return 2007;
        }
        public const uint __VHASH__ = 1965019976;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 申请设置二级密码
    public class RequestSetSubPW : PKit.Message {
        public const ushort __MSGID__ = 2008;
        public string pre_sub_pw;
        public string new_sub_pw;
        /// <summary>
        /// The previous and new sub_pw values are both strings with code 31, with the previous one
        /// listed first.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)31, "pre_sub_pw", (byte)31, "new_sub_pw"};
        public override ushort messageID() {
            return 2008;
        }
        public const uint __VHASH__ = 1485210593;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 登录-自动传输结束
    public class AutoTransferEnd : PKit.Message {
        /// <summary>
        /// Ends the login run at 2009; its hash matches the AutoTransferEnd in every other
        /// namespace shown.
        /// </summary>
        public const ushort __MSGID__ = 2009;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() {
            return 2009;
        }
        public const uint __VHASH__ = 2296468483;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
