/*
 * Message 19875 returns one list field, record, of DrawChestRecordData structs. The metadata gives
 * the extra leading tag, the element tag, the name and the element type.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.ChestDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyDrawChestRecordList : Message
    {
        public const ushort __MSGID__ = 19875;

        public const uint __VHASH__ = 2224670473u;

        /// <summary>
        /// Null until assigned, because the constructor initializes nothing.
        /// </summary>
        public List<DrawChestRecordData> record;

        public ReplyDrawChestRecordList()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "record", typeof(global::TELNERIO.Common.ChestDef.DrawChestRecordData)
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__.
            return 19875;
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
