/*
 * Message 6243 sending a list of map NPC records. The using directive supplies List<T> for that
 * one field.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Common {
/* 通知地图npc信息 */
public class NotifyMapNpc : PKit.Message {
    /// <summary>
    /// The empty constructor leaves this null until a caller assigns a list.
    /// </summary>
    public List<TELNERIO.Common.InstFightDef.MapNpcInfo> npcs;

    public NotifyMapNpc() {
    }

    public const ushort __MSGID__ = 6243;
    public override ushort messageID() {
         return 6243;
    }

    /// <summary>
    /// A list field takes an extra leading code ahead of the element's code, name and Type, giving
    /// four entries for a single field.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)111, (byte)102, "npcs", typeof(TELNERIO.Common.InstFightDef.MapNpcInfo)};
    public const uint __VHASH__ = 3821570104;
    public override uint versionHash() {
         return 3821570104;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
