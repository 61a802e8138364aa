/*
 * Ladder callbacks: target refresh, own rank, and match cooldown change and end.
 */
namespace World
{
    public interface ILadderInstListener
    {
        void OnRefreshTarget();

        void OnMyRankChange(ushort rank);

        void OnMatchCDChange();

        void OnMatchCDEnd();
    }
}
