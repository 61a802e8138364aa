/*
 * Separate, lazily created DamageRankManager for gold bosses, with its own lists, rank, score and
 * listeners.
 */
namespace World
{
    public class GoldBossDamageManager : DamageRankManager
    {
        private static GoldBossDamageManager _instance;

        //------------------------------------------------------------------------
        public GoldBossDamageManager()
        {

        }
        //------------------------------------------------------------------------

        public static GoldBossDamageManager Instance()
        {
            return _instance ?? (_instance = new GoldBossDamageManager());
        }
    }
}
