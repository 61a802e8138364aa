/*
 * C2OS_MG message with ID 19535 carrying a target ulong role ID and a bool is_up.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestSetOfficer : Message
        {
            public const ushort __MSGID__ = 19535;
            public const uint __VHASH__ = 1379285434;
            /// <summary>
            /// 目标角色ID
            /// </summary>
            public ulong target_role_id;
            public bool is_up;

            public RequestSetOfficer() {}

            /// <summary>
            /// target_role_id, then is_up. A new instance holds 0 and false until a caller sets
            /// them.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "target_role_id", (byte)1, "is_up"};

            public override ushort messageID()
            {
                return 19535;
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
