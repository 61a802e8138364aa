/*
 * Message 32210 returning a result_code, the resulting FateData, and a list of ushort global
 * indices consumed by the compose.
 */
using System.Collections.Generic;
namespace TELNERIO.Proto.SS2C_Fate {
/* 合成结果 */
public class NotifyComposeFateResult : PKit.Message {
    public ushort result_code;
    public TELNERIO.Common.FateDef.FateData result_fate;
    public List<ushort> cost_global_idx_list;

    public NotifyComposeFateResult() {
    }

    public const ushort __MSGID__ = 32210;
    public override ushort messageID() {
         return 32210;
    }

    /// <summary>
    /// The list holds plain ushorts, so it needs no Type entry: just list code, element code and
    /// name. result_fate, being a class, adds a typeof.
    /// </summary>
    public static readonly object[] __META__ = new object[]{(byte)12, "result_code", (byte)102, "result_fate", typeof(TELNERIO.Common.FateDef.FateData), (byte)111, (byte)12, "cost_global_idx_list"};
    public const uint __VHASH__ = 1707650241;
    public override uint versionHash() {
         return 1707650241;
    }
    public override object[] metaData() {
         return __META__;
    }
};
} // end of namespace
