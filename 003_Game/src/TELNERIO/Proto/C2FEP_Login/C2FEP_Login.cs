/*
 * Declares the login-connection messages as PKit.Message classes with consecutive IDs from 0x44C
 * to 0x451. Each class returns its own constant ID, version hash and __META__ field table from its
 * three overrides. Four of them, both logout requests, RequestPing and NotifySafeDisconnect, have
 * empty tables and carry no fields, so the message ID alone tells them apart. RequestAccountLogin
 * and NotifyServerInfo carry data. Their tables list every field in declaration order with a tag
 * that follows the type: 31 for string, 12 for ushort and 14 for uint.
 */
using PKit;

namespace TELNERIO.Proto.C2FEP_Login
{
    public class RequestPlayerLogout : PKit.Message
    {
        public const ushort __MSGID__ = 0x44C;

        public const uint __VHASH__ = 0x6BDE0ADA;


        public static readonly object[] __META__ = new object[]
        {
        }
        ;


        public override ushort messageID()
        {
            return __MSGID__;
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
    /// Its ID 0x44D follows RequestPlayerLogout's 0x44C; the two messages differ only in ID and
    /// hash.
    /// </summary>
    public class RequestAccountLogout : PKit.Message
    {
        public const ushort __MSGID__ = 0x44D;

        public const uint __VHASH__ = 0xEAD09959;

        public static readonly object[] __META__ = new object[]
        {
        }
        ;


        public override ushort messageID()
        {
            return __MSGID__;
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
    /// Only flag, from_val, sign_time and one other ushort field are numeric; the rest, including
    /// sign_code and version, are strings tagged 31.
    /// </summary>
    public class RequestAccountLogin : PKit.Message
    {
        public const ushort __MSGID__ = 0x44E;

        public const uint __VHASH__ = 0x1FCA4D72;

        public string account;
        public string portal_flag;
        public string platform_flag;
        public ushort flag;
        public uint from_val;
        /// <summary>
        /// sign_time is a uint (tag 14) and sign_code is a string, so the two travel as separate
        /// values.
        /// </summary>
        public uint sign_time;
        public string sign_code;
        public string version;
        public ushort tencent_yellow;
        public string device_id;
        public string mac;
        public string idfa;
        public string device_type;

        public static readonly object[] __META__ = new object[]
        {
            (byte) 31, "account",
            (byte) 31, "portal_flag",
            (byte) 31, "platform_flag",
            (byte) 12, "flag",
            (byte) 14, "from_val",
            (byte) 14, "sign_time",
            (byte) 31, "sign_code",
            (byte) 31, "version",
            (byte) 12, "tencent_yellow",
            (byte) 31, "device_id",
            (byte) 31, "mac",
            (byte) 31, "idfa",
            (byte) 31, "device_type"
        }
        ;


        public override ushort messageID()
        {
            return __MSGID__;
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
    /// Has no fields, so the message consists of its ID 0x44F alone.
    /// </summary>
    public class RequestPing : PKit.Message
    {
        public const ushort __MSGID__ = 0x44F;

        public const uint __VHASH__ = 0x2FA19945;


        public static readonly object[] __META__ = new object[]
        {
        }
        ;


        public override ushort messageID()
        {
            return __MSGID__;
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


    public class NotifyServerInfo : PKit.Message
    {
        public const ushort __MSGID__ = 0x450;

        public const uint __VHASH__ = 0x7E508205;

        public string cluster_id;
        public string platform;
        public string ip;
        /// <summary>
        /// port is a ushort, which covers the full 0 to 65535 port range, while ip is sent as a
        /// string.
        /// </summary>
        public ushort port;
        public string client_version;

        public static readonly object[] __META__ = new object[]
        {
            (byte) 31, "cluster_id",
            (byte) 31, "platform",
            (byte) 31, "ip",
            (byte) 12, "port",
            (byte) 31, "client_version"
        }
        ;


        public override ushort messageID()
        {
            return __MSGID__;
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
    /// Has the last ID in this group, 0x451, and an empty table like RequestPing.
    /// </summary>
    public class NotifySafeDisconnect : PKit.Message
    {
        public const ushort __MSGID__ = 0x451;

        public const uint __VHASH__ = 0x8F518729;


        public static readonly object[] __META__ = new object[]
        {
        }
        ;


        public override ushort messageID()
        {
            return __MSGID__;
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
} // namespace TELNERIO.Proto.C2FEP_Login {
