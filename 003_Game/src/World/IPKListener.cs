/*
 * PK callbacks for new player scores and for the player's own rank, score and combo count.
 */
namespace World
{
    public interface IPKListener
    {
        void OnPKPLayerScoreAdd(PKPlayerScoreInst inst);

        void OnMyRankChange(int rank);

        void OnMyScoreChange(int score);

        void OnMyComboCountChange(int count);
    }
}
