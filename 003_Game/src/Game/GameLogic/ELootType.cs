using TELNERIO.Common.LootDef;

namespace Game.GameLogic
{
    /// <summary>
    /// Loot kinds, as the protocol numbers them.
    /// </summary>
    public enum ELootType
    {
        Item = LootType.LOOT_TYPE_ITEM,
        Money = LootType.LOOT_TYPE_MONEY,
    }
}
