/*
 * Single callback for a change in the int hunt NPC value.
 */
namespace World
{
    public interface IFateBagListener
    {
        void OnHuntActiveNPCChange(int value);
    }
}
