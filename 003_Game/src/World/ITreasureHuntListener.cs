/*
 * Treasure hunt callbacks for refresh count, data, map, and a dig with treasure and client
 * indices.
 */
namespace World
{
    public interface ITreasureHuntListener
    {
        void OnRefreshCountChange(int refreshCount);

        void OnHuntDataChange();

        void OnHuntMapChange(ushort mapID);

        void OnTreasureDig(int treasureIndex, int clientIndex);
    }
}
