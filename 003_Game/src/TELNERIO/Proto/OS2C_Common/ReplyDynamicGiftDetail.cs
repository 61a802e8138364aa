/*
 * Message 19863 wraps one DynamicGiftData struct under the field name data, with no result code
 * alongside it.
 */
using PKit;
using TELNERIO.Common.ItemGiftDef;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyDynamicGiftDetail : Message
    {
        public const ushort __MSGID__ = 19863;

        public const uint __VHASH__ = 1322140879u;

        /// <summary>
        /// Null until assigned, so a reply built with the empty constructor carries no gift data.
        /// </summary>
        public DynamicGiftData data;

        public ReplyDynamicGiftDetail()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)102, "data", typeof(global::TELNERIO.Common.ItemGiftDef.DynamicGiftData)
        };

        public override ushort messageID()
        {
            // Literal copy of __MSGID__.
            return 19863;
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
