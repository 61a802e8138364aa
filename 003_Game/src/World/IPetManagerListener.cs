/*
 * Ride and fight pet switches, each with the old and new pet IDs.
 */
namespace World
{
    public interface IPetManagerListener
    {
        void OnPetRideChange(ulong oldID, ulong newID);

        void OnPetFightChange(ulong oldID, ulong newID);
    }
}
