using TELNERIO.Common.BillboardDef;

namespace Data
{
    /// <summary>
    /// The kinds of object a billboard row refers to, as BillboardTagType numbers them.
    /// </summary>
    public enum NpcBillboardType : ushort
    {
        Role = BillboardTagType.ROLE,
    }
}
