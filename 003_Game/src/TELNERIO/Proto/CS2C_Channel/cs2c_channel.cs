/*
 * Defines the channel message types at IDs 18000 to 18002, plus PlayerSpeakResultType, a set of
 * int constants that name speak-result codes. NotifyPlayerSpeakResult carries a result code,
 * NotifyPlayerSpeak carries a chat line with speaker and target data and a list of PetInst
 * entries, and NotifySystemNotice carries a notice. System.Collections.Generic is imported for the
 * List field.
 */
using System.Collections.Generic;

namespace TELNERIO.Proto.CS2C_Channel {
    /*
	玩家发言结果类型
*/
    public class PlayerSpeakResultType {
        public const int PSRT_INVALID = 0; // 无效
        public const int PSRT_FAIL_OFFLINE = 1; // 发送失败，对方不在线
        public const int PSRT_FAIL_GM_BAN = 2; // 发送失败，禁言中
        public const int PSRT_FAIL_CHAMPION_BAN = 3; // 发送失败，冠军禁言中
        public const int PSRT_FAIL_IN_CD = 4; // 发送失败，频道发言cd
        /// <summary>
        /// Equals the count of the named codes 0 through 4, one past the highest, so a code is in
        /// range when it is below MAX.
        /// </summary>
        public const int MAX = 5;
    }

    /*
#玩家发言结果
*/
    public class NotifyPlayerSpeakResult : PKit.Message {
        public const ushort __MSGID__ = 18000;
        public ushort channel_type;
        public string target_name;
        /// <summary>
        /// Holds the code as a ushort; the PlayerSpeakResultType constants are int, and all of
        /// their values from 0 to 5 fit.
        /// </summary>
        public ushort result_code;
        public static readonly object[] __META__ = new object[] {(byte)12, "channel_type", (byte)31, "target_name", (byte)12, "result_code"};
        public override ushort messageID() {
            return 18000;
        }
        public const uint __VHASH__ = 1715860127;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 服务器返回玩家发言
    public class NotifyPlayerSpeak : PKit.Message {
        public const ushort __MSGID__ = 18001;
        /// <summary>
        /// channel_type is an int here but a ushort in NotifyPlayerSpeakResult, so its code here is
        /// 101 rather than 12.
        /// </summary>
        public int channel_type;
        public ulong speaker_id;
        public string speaker_name;
        public uint speaker_data;
        public string content;
        public ulong target_id;
        public string target_name;
        public ushort target_data;
        public List<TELNERIO.Common.PetInstDef.PetInst> pets;
        /// <summary>
        /// Eight scalar fields give sixteen entries. The pets list adds four more: two code bytes,
        /// the name and the element type PetInst, for twenty in all.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)101, "channel_type", (byte)16, "speaker_id", (byte)31, "speaker_name", (byte)14, "speaker_data", (byte)31, "content", (byte)16, "target_id", (byte)31, "target_name", (byte)12, "target_data", (byte)111, (byte)102, "pets", typeof(TELNERIO.Common.PetInstDef.PetInst)};
        public override ushort messageID() {
            return 18001;
        }
        public const uint __VHASH__ = 2628958998;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }

    // 服务器返回系统通知
    public class NotifySystemNotice : PKit.Message {
        public const ushort __MSGID__ = 18002;
        public string name;
        public ushort content_id;
        public string content;
        public ushort text_pos_value;
        /// <summary>
        /// Four scalar fields give eight entries, alternating string and ushort.
        /// </summary>
        public static readonly object[] __META__ = new object[] {(byte)31, "name", (byte)12, "content_id", (byte)31, "content", (byte)12, "text_pos_value"};
        public override ushort messageID() {
            return 18002;
        }
        public const uint __VHASH__ = 3174270742;
        public override uint versionHash() {
            return __VHASH__;
        }
        public override object[] metaData() {
            return __META__;
        }
    }
}
