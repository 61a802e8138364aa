/*
 * Message 19874 holds two ushort codes, family_type then party_type, listed in that order by the
 * metadata.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class NotifyPlayFamilyEffect : Message
    {
        public const ushort __MSGID__ = 19874;

        public const uint __VHASH__ = 1469650415u;

        public ushort family_type;

        public ushort party_type;

        public NotifyPlayFamilyEffect()
        {
        }

        public static readonly object[] __META__ = new object[] {
        (byte)12, "family_type", (byte)12, "party_type"
        };

        public override ushort messageID()
        {
            // Returns a literal, so it stays 19874 even if __MSGID__ is edited.
            return 19874;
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
