/*
 * Supplies this web activity trigger's total as the wing ghost level reported by WingManager,
 * unchanged.
 */
using Engine.Utility;
using Engine;

using Game.UI;

using TELNERIO.Proto;
using Data;

namespace Game.GameLogic
{
    class WebActivityTrigger_WingGhostLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_WingGhostLevel():base()
        {

        }

        protected override int CalTotalLevel()
        {
            int levelAll = 0;
            levelAll = World.WorldSingleton<World.WingManager>.Instance().GetGhostLevel();
            return levelAll;
        }
    }
}
