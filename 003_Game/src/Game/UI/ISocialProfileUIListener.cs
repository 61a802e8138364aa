/*
 * Profile panel callbacks, one no-argument trigger per action; quit comes in two forms, normal and
 * immediate.
 */
using Net;

namespace Game.UI
{
    public interface ISocialProfileUIListener
    {
        void OnTriggerDailyReward();

        void OnTriggerTransfer();

        void OnTriggerRank();

        void OnTriggerGameLevel();

        void OnTriggerQuit();

        void OnTriggerQuitImmediate();
    }
}
