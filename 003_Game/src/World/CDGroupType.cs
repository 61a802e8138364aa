using TELNERIO.Common.UnitCDDef;

namespace World
{
    /// <summary>
    /// CD group ids: the server's CDType values, then the map object groups after them. INVALID
    /// is the group count.
    /// </summary>
    public enum CDGroupType
    {
        ITEM_TEMPLATE_CD = CDType.ITEM_TP,
        ITEM_GROUP_CD = CDType.ITEM_GROUP,
        CHANNEL_CD = CDType.CHANNEL,
        MAP_POINT_CD = CDType.CD_COUNT,
        MAP_FIELD_CD,
        COMPOSITE_OBJ_CD,
        INVALID,
    }
}
