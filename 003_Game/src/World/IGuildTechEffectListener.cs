/*
 * Single callback for a guild tech effect, keyed by ushort type and carrying an int value.
 */
namespace World
{
    public interface IGuildTechEffectListener
    {
        void OnTechEffectChange(ushort type, int value);
    }
}
