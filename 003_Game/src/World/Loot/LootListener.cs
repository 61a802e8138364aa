/*
 * Declares callbacks for loot instances appearing, being removed or re-entering, and for a flying
 * loot object finishing its flight.
 */
namespace World.Loot
{
    public interface ILootListener
    {
        void OnLootInstAdd(LootInst inst);
        void OnLootInstRemove(ulong aoiID, ushort serialID);
        void OnLootInstReEnter(LootInst inst);
    }
    public interface ILootFlyListener
    {
        void OnFlyEnd(LootFlyObject lootObject);
    }
}
