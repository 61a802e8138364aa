using PKit;

namespace Net
{
    /// <summary>
    /// Connection events that CommManager dispatches through MessageCenter like a server message.
    /// They never go on the wire; their IDs sit below every protocol ID (the lowest is 201).
    /// </summary>
    public class NetConnected : Message
    {
        public const ushort __MSGID__ = 1;
        public const uint __VHASH__ = 0;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() { return __MSGID__; }
        public override uint versionHash() { return __VHASH__; }
        public override object[] metaData() { return __META__; }
    }

    public class NetConnectFailed : Message
    {
        public const ushort __MSGID__ = 2;
        public const uint __VHASH__ = 0;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() { return __MSGID__; }
        public override uint versionHash() { return __VHASH__; }
        public override object[] metaData() { return __META__; }
    }

    public class NetDisconnect : Message
    {
        public const ushort __MSGID__ = 3;
        public const uint __VHASH__ = 0;
        public static readonly object[] __META__ = new object[] {};
        public override ushort messageID() { return __MSGID__; }
        public override uint versionHash() { return __VHASH__; }
        public override object[] metaData() { return __META__; }
    }
}
