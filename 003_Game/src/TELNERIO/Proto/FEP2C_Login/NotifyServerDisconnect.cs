/*
 * Declares message 5107 with no fields, so its metadata array is empty and an instance differs
 * from others only by ID and version hash.
 */
using PKit;

namespace TELNERIO.Proto.FEP2C_Login
{
    public class NotifyServerDisconnect : Message
    {
        public const ushort __MSGID__ = 5107;

        public const uint __VHASH__ = 2614621386u;

        public NotifyServerDisconnect()
        {
        }

        public static readonly object[] __META__ = new object[] {};

        public override ushort messageID()
        {
            // Returns a literal copy of __MSGID__, so the two must be kept equal by hand.
            return 5107;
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
