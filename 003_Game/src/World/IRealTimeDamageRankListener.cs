/*
 * Real-time damage ranking with the same shape as IDamageRankListener: instances are added and
 * changed, removed by rank index or cleared, and own rank and score are reported.
 */
namespace World
{
    public interface IRealTimeDamageRankListener
    {
        void OnRealTimeRankAdd(DamageRankInst inst);

        void OnRealTimeRankChange(DamageRankInst inst);

        void OnRealTimeRankRemove(int rankIndex);

        void OnRemoveAllRealTimeRank();

        void OnMyRankChange(int myRank);

        void OnMyScoreChange(int myScore);
    }
}
