/*
 * World activities are added and updated as WorldActivity and removed by ushort effect type.
 */
namespace World
{
    public interface IWorldActivityListener
    {
        void OnWorldActivityAdd(WorldActivity worldActivity);

        void OnWorldActivityUpdate(WorldActivity worldActivity);

        void OnWorldActivityRemove(ushort effectType);
    }
}
