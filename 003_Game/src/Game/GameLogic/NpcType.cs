using Data;

namespace Game.GameLogic
{
    /// <summary>
    /// Guild NPC type bits; NUM bounds the bit index (sentries bits 1 to 3, the beast bit 4).
    /// </summary>
    public enum NpcType : uint
    {
        BEAST = (uint)GuildNpcType.GUARD_BAEST,
        NUM = 5,
    }
}
