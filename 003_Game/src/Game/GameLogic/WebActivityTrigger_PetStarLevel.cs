/*
 * Reports the highest star level among the player's pets in PetManager's instance list as this web
 * activity trigger's total, starting from 0 so an empty list yields 0.
 */
using Engine.Utility;
using Engine;

using Game.UI;

using TELNERIO.Proto;
using Data;

namespace Game.GameLogic
{
    class WebActivityTrigger_PetStarLevel : WebActivityTriggerCore
    {
        public WebActivityTrigger_PetStarLevel():base()
        {

        }

        protected override int CalTotalLevel()
        {
            int level = 0;
            System.Collections.Generic.List<World.PetInst> petList = World.PetManager.Instance().pet_inst_list;
            foreach(World.PetInst petInfo in petList)
            {
                if(petInfo.GetStarLevel() > level)
                {
                    level = petInfo.GetStarLevel();
                }
            }
            return level;
        }
    }
}
