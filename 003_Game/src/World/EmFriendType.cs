namespace World
{
    /// <summary>
    /// Personal relation kinds, one friend container each: 好友, 仇人, 屏蔽. The values are the
    /// server's personal_relation_type.
    /// </summary>
    public enum EmFriendType
    {
        FT_FRIEND = 0,
        FT_FOE = 1,
        FT_SHMIE = 2,
        FT_MAX = 3,
    }
}
