/*
 * Message 32202 sending the equipped fates as a FateData list along with a ushort of lock bits.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Fate {
/* 初始化业火*/
public class NotifyFateEquip : PKit.Message {
    public List<TELNERIO.Common.FateDef.FateData> fates;
    /// <summary>
    /// Held in a ushort, so at most 16 distinct bits fit.
    /// </summary>
    public ushort fate_equip_lock_bits;

    public NotifyFateEquip() {
    }

    public const ushort __MSGID__ = 32202;
    public override ushort messageID() {
         return 32202;
    }

    public static readonly object[] __META__ = new object[]{(byte)111, (byte)102, "fates", typeof(TELNERIO.Common.FateDef.FateData), (byte)12, "fate_equip_lock_bits"};
    public const uint __VHASH__ = 3193970867;
    public override uint versionHash() {
         return 3193970867;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
