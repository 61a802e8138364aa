using TELNERIO.Common.WingDef;

namespace Game.GameLogic
{
    /// <summary>
    /// wing_level_type of ReplyAddWingLevel (WingLevelType); the six stamina types are the stone
    /// slots in order.
    /// </summary>
    public enum AddWingLevelType
    {
        Type_WingLevel = WingLevelType.WING_LEVEL_UP,
        Type_StrengthenLevel = WingLevelType.WING_STRENGTHEN,
        Type_Stamina1 = WingLevelType.STONE_STRENGTHEN_1,
        Type_Stamina2 = WingLevelType.STONE_STRENGTHEN_2,
        Type_Stamina3 = WingLevelType.STONE_STRENGTHEN_3,
        Type_Stamina4 = WingLevelType.STONE_STRENGTHEN_4,
        Type_Stamina5 = WingLevelType.STONE_STRENGTHEN_5,
        Type_Stamina6 = WingLevelType.STONE_STRENGTHEN_6,
        Type_SoulLevel = WingLevelType.ADD_SOUL,
        Type_GhostLevel = WingLevelType.ADD_GHOST,
    }
}
