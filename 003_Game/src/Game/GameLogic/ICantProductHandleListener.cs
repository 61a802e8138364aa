/*
 * Single callback that receives a uint cause code and returns a bool reporting whether it handled
 * that cause.
 */
namespace Game.GameLogic
{
    public interface ICantProductHandleListener
    {
        bool HandleCantProductCause(uint cantCause);
    }
}
