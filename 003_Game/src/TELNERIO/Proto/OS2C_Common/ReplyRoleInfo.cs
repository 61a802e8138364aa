/*
 * Message 19861 returns seven fields: a reason code, a role id, a name, a job and a level, then an
 * mg_id and mg_name pair. The metadata lists them in that order.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * user choosed/created role info
     */
    public class ReplyRoleInfo : Message
    {
        public const ushort __MSGID__ = 19861;

        public const uint __VHASH__ = 2827187350u;

        public ushort reason;

        public ulong role_id;

        /// <summary>
        /// Strings default to null until assigned.
        /// </summary>
        public string name;

        /// <summary>
        /// job and level are ushort, so both range from 0 to 65535.
        /// </summary>
        public ushort job;

        public ushort level;

        public ulong mg_id;

        public string mg_name;

        public ReplyRoleInfo()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "reason", (byte)16, "role_id", (byte)31, "name", (byte)12, "job", (byte)12, "level", (byte)16, "mg_id", (byte)31, "mg_name"
        };

        public override ushort messageID()
        {
            return 19861;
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
