/*
 * Cooldown callbacks; add and update pass a UnitCD, and removal passes a type and ID pair.
 */
namespace World
{
    public interface ICDListener
    {
        void OnCDRemove(ushort type, ulong id);

        void OnCDAdd(UnitCD unitCD);

        void OnCDUpdate(UnitCD unitCD);
    }
}
