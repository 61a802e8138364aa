/*
 * C2OS_MG message with ID 19532 carrying one ulong target_role_id, the role whose MG name is
 * requested.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestRoleMGName : Message
        {
            public const ushort __MSGID__ = 19532;
            public const uint __VHASH__ = 3645594674;
            /// <summary>
            /// 目标角色ID
            /// </summary>
            public ulong target_role_id;

            public RequestRoleMGName() {}

            /// <summary>
            /// One pair. RequestSetOfficer uses the same target_role_id name and adds is_up.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)16, "target_role_id"};

            public override ushort messageID()
            {
                return 19532;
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
