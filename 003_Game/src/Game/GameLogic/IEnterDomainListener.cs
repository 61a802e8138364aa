/*
 * Single no-argument callback signalling a successful domain entry.
 */
namespace Game.GameLogic
{
    public interface IEnterDomainListener
    {
        void OnEnterDomainSuccess();
    }
}
