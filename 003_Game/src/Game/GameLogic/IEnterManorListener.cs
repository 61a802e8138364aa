/*
 * Single no-argument callback signalling a successful manor entry.
 */
namespace Game.GameLogic
{
    public interface IEnterManorListener
    {
        void OnEnterManorSuccess();
    }
}
