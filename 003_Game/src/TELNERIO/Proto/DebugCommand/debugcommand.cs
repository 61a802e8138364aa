/*
 * Defines the debug-command message types at IDs 201 to 203, each carrying a single string.
 * RequestCommand sends a command to the server, ReplyCommand returns the result text, and
 * NotifyGMInstruction passes a GM instruction to the client. They use the same PKit.Message
 * overrides as the other protocol messages for ID, hash and metadata.
 */
namespace TELNERIO.Proto.DebugCommand {
    // 客户端向服务端发送调试命令
    public class RequestCommand : PKit.Message {
        public const ushort __MSGID__ = 201;
        public string command;
        /// <summary>
        /// One string field under code 31, so the array has two entries.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)31, "command"};
        public override ushort messageID() {
            return 201;
        }
        public const uint __VHASH__ = 2376863273;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 服务端返回客户端调试消息文本信息
    public class ReplyCommand : PKit.Message {
        public const ushort __MSGID__ = 202;
        public string result;
        public static readonly object[] __META__ = new object[] {(byte)31, "result"};
        public override ushort messageID() {
            return 202;
        }
        public const uint __VHASH__ = 3110806248;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 服务端通知客户端运行GM指令
    public class NotifyGMInstruction : PKit.Message {
        public const ushort __MSGID__ = 203;
        public string command;
        /// <summary>
        /// Same field name and code as RequestCommand, but ID 203 and a different hash keep the two
        /// types apart.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)31, "command"};
        public override ushort messageID() {
            return 203;
        }
        public const uint __VHASH__ = 585201808;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
