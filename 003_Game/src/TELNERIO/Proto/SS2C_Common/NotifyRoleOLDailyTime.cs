/*
 * Message 6248 with a single uint value. Being unsigned, it cannot go negative and tops out at
 * 4294967295.
 */
namespace TELNERIO.Proto.SS2C_Common {
/* 通知角色每日在线时间 */
public class NotifyRoleOLDailyTime : PKit.Message {
    public uint online_daily_time;

    public NotifyRoleOLDailyTime() {
    }

    public const ushort __MSGID__ = 6248;
    public override ushort messageID() {
         return 6248;
    }

    public static readonly object[] __META__ = new object[]{(byte)14, "online_daily_time"};
    public const uint __VHASH__ = 2911203409;
    public override uint versionHash() {
         return 2911203409;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
