using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// Marker kinds of the map widgets (UIMap keeps one controller per value). The values are the
    /// container types the map point logic passes to AddMapPoint/RemoveMapPoint.
    /// </summary>
    public enum EMapPointType : ushort
    {
        Type_Null = MapPoint.CONTAINER_ALL,                 // every kind
        Type_Collect = MapPoint.CONTAINER_AOI,              // npcs, monsters and collect points in view
        Type_PlayerSelf = MapPoint.CONTAINER_ROLE,
        Type_AllianceFactionNpc = MapPoint.CONTAINER_FACTION,
        Type_FactionNpc = MapPoint.CONTAINER_FACTION_NPC,
        Type_Max = MapPoint.CONTAINER_COUNT,
    }
}
