using TELNERIO.Common.ItemGiftDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Gift get types.
    /// </summary>
    public enum DoGiftType
    {
        DOGIFT_LIVENESS = GetGiftType.LIVENESS,
    }
}
