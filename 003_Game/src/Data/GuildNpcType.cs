namespace Data
{
    /// <summary>
    /// Guild NPC types, one bit each as NpcType in the guild NPC table: the three sentry guards
    /// take bits 1 to 3 (their icons are indexed by that bit), the guard beast the next one.
    /// </summary>
    public enum GuildNpcType : uint
    {
        GUARD_BAEST = 1 << 4,
    }
}
