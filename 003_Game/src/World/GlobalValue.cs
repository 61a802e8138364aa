using TELNERIO.Common.WorldActivityDef;

namespace World
{
    /// <summary>
    /// Fixed values of the game.
    /// </summary>
    public class GlobalValue
    {
        public const int SECOND_PER_DAY = 86400;

        /// <summary>
        /// World activity types that game features look up.
        /// </summary>
        public enum GameActivityParamE
        {
            GAME_ACTIVITY_PARAM_EXAM = WorldActivityType.EXAM,
        }
    }
}
