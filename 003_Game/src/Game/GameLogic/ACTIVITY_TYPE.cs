using Game.External;

namespace Game.GameLogic
{
    /// <summary>
    /// Client activity types (GetActivityType) the activity logics name, as their activity level
    /// IDs; the exam and the ancient test have none there and follow them.
    /// </summary>
    public enum ACTIVITY_TYPE : ushort
    {
        ACTIVITY_PK_KING = ActivityLevelID.PK_KING,
        ACTIVITY_PICKUP_MONEY = ActivityLevelID.PICKUP_MONEY,
        ACTIVITY_GOLD_BOSS = ActivityLevelID.GOLD_BOSS,
        DinnerParty = ActivityLevelID.FEAST,
        ScienceTest = 15,
        AncientTest = 16,
    }
}
