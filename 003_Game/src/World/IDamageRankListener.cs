/*
 * Damage ranking callbacks; entries are added and changed as DamageRankInst but removed by int
 * rank index, and the player's own rank and score arrive separately.
 */
namespace World
{
    public interface IDamageRankListener
    {
        void OnDamageRankAdd(DamageRankInst inst);

        void OnDamageRankChange(DamageRankInst inst);

        void OnDamageRankRemove(int rankIndex);

        void OnRemoveAllRank();

        void OnMyRankChange(int myRank);

        void OnMyScoreChange(int myScore);
    }
}
