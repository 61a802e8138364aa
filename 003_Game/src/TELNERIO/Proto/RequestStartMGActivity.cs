/*
 * C2OS_MG message with ID 19533 carrying one ushort, ActivityID, the activity data ID.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestStartMGActivity : Message
        {
            public const ushort __MSGID__ = 19533;
            public const uint __VHASH__ = 1435970755;
            /// <summary>
            /// 活动数据ID
            /// </summary>
            public ushort ActivityID;

            public RequestStartMGActivity() {}

            /// <summary>
            /// The name string is ActivityID in PascalCase, unlike the snake_case names elsewhere,
            /// and it matches the field's spelling exactly. Renaming one requires renaming the
            /// other.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)12, "ActivityID"};

            public override ushort messageID()
            {
                return 19533;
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
