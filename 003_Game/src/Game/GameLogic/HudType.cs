using World.AoI;

namespace Game.GameLogic
{
    /// <summary>
    /// Head display flags of AoIObjectManager the system settings switch.
    /// </summary>
    public enum HudType : uint
    {
        PLAYER = AoIObjectManager.HUD_PLAYER,
        NPC_MONSTER = AoIObjectManager.HUD_NPC,
        PET = AoIObjectManager.HUD_PET,
        HEAD = AoIObjectManager.HUD_HP,
    }
}
