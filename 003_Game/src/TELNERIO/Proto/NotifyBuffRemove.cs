/*
 * C2SS_Buff message with ID 3251 that carries one uint, buff_obj_id, described by a single entry
 * in __META__.
 */
using PKit;

namespace TELNERIO.Proto
{
    namespace C2SS_Buff
    {
        public class NotifyBuffRemove : Message
        {
            public const ushort __MSGID__ = 3251;
            public const uint __VHASH__ = 364754935;
            /// <summary>
            /// BUFF OBJ ID
            /// </summary>
            public uint buff_obj_id;

            public NotifyBuffRemove() {}

            /// <summary>
            /// One tag followed by the field name. Renaming buff_obj_id without this string would
            /// leave the two out of step, and each new field needs its own pair.
            /// </summary>
            public static readonly object[] __META__ = new object[] {(byte)14, "buff_obj_id"};

            public override ushort messageID()
            {
                return 3251;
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
