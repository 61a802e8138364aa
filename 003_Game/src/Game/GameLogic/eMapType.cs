using TELNERIO.Common.MapLogicDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Map types; cities are normal maps.
    /// </summary>
    public enum eMapType
    {
        MT_City = MapType.NORMAL,
    }
}
