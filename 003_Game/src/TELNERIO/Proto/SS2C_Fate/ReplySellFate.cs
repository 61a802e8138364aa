/*
 * Message 32207 returning a result_code and a list of ushort global indices. The list is null
 * after the empty constructor until assigned.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Fate {
/* 回收业火 */
public class ReplySellFate : PKit.Message {
    public ushort result_code;
    public List<ushort> global_idx_list;

    public ReplySellFate() {
    }

    public const ushort __MSGID__ = 32207;
    public override ushort messageID() {
         return 32207;
    }

    public static readonly object[] __META__ = new object[]{(byte)12, "result_code", (byte)111, (byte)12, "global_idx_list"};
    public const uint __VHASH__ = 874429471;
    public override uint versionHash() {
         return 874429471;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
