/*
 * Fieldless C2OS_MG message with ID 19534 that asks for activities without any filter field.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2OS_MG
    {
        public class RequestMGActivityList : Message
        {
            public const ushort __MSGID__ = 19534;
            public const uint __VHASH__ = 976028806;


            public RequestMGActivityList() {}

            /// <summary>
            /// Empty, and shared by every instance.
            /// </summary>
            public static readonly object[] __META__ = new object[] {};

            public override ushort messageID()
            {
                return 19534;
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
