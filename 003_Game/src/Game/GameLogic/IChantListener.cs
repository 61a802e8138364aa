/*
 * One-method callback, raised without arguments, for an interrupted chant.
 */
namespace Game.GameLogic
{
    public interface IChantListener
    {
        void OnChantInterrupt();
    }
}
