using TELNERIO.Common.WorldActivityDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Activity types of the dynamic activities: the world activity codes the server opens them
    /// under, and the battle reward table types (evil is 2, blood 3, gold boss 7).
    /// </summary>
    public enum NetworkActivityType : ushort
    {
        GCT_BATTLEGROUND = 1,
        GCT_KING = 4,
        GCT_PK = WorldActivityType.PK_KING,
        GCT_PICKUP_MONEY = WorldActivityType.PICK_UP_MONEY,
        GCT_BOSS = WorldActivityType.GOLD_BOSS,
    }
}
