/*
 * Message 19878 carries a start time and a finish time as uint, plus title, label and content
 * strings, listed in declaration order by the metadata.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * announce: notify client to show in notice dashboard
     */
    public class NotifySendInGameNotice : Message
    {
        public const ushort __MSGID__ = 19878;

        public const uint __VHASH__ = 2996632033u;

        public uint start_time;

        public uint finish_time;

        /// <summary>
        /// Strings default to null, because the constructor fills none of them.
        /// </summary>
        public string title;

        public string label;

        public string content;

        public NotifySendInGameNotice()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)14, "start_time", (byte)14, "finish_time", (byte)31, "title", (byte)31, "label", (byte)31, "content"
        };

        public override ushort messageID()
        {
            // Literal value that must match __MSGID__.
            return 19878;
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
