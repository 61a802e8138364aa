/*
 * Map occupation callbacks; add, update and protection-time end pass the instance, while removal
 * passes only the ushort map ID.
 */
using World.Faction;

namespace World
{
    public interface IFactionOccupyListener
    {
        void OnFactionOccupyAdd(FactionOccupyInst occupyInst);

        void OnFactionOccupyRemove(ushort mapID);

        void OnFactionOccupyUpdate(FactionOccupyInst occupyInst);

        void OnProtectTimeEnd(FactionOccupyInst occupyInst);
    }
}
