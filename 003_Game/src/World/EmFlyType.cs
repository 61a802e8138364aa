namespace World
{
    /// <summary>
    /// 飞行方式: to a target object's hit node, or along a yaw for a set distance.
    /// </summary>
    public enum EmFlyType
    {
        FT_TARGET = 0,
        FT_DIRECTION = 1,
    }
}
