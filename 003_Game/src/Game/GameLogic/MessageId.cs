namespace Game.GameLogic
{
    /// <summary>
    /// Max-level messages of the wing tabs, by their SystemInfoID codes.
    /// </summary>
    public enum MessageId
    {
        WING_STRENGTHEN_MAX_LEVEL = SystemInfoID.WING_LEVEL_UP_SUCCESS, // X成功提升到最大等级
        WING_STONE_MAX_STRENGTHEN_LEVEL = SystemInfoID.WING_STONE_LEVEL_MAX,
        WING_SOUL_MAX_LEVEL = SystemInfoID.WING_SOUL_MAX,
        WING_GHOST_MAX_LEVEL = SystemInfoID.WING_GHOST_MAX,
    }
}
