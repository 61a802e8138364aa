/*
 * Lazily created singleton container for the player's bag. It is capped at 150 slots, the same
 * span ContainerHelper reserves after BAG_START_POS.
 */
using UnityEngine;
using TDTableData;
using Data;
using TELNERIO.Common;
using TELNERIO.Common.ItemDataDef;

namespace World.Item
{
    public class BagManager : ItemInstManager
    {
        static private BagManager _instance = null;

        public BagManager() : base()
	    {
            SetMaxSlotCount(150);
        }
        
        static public BagManager Instance()
        { 
            if(null == _instance)
            {
                _instance = new BagManager();
            }

            return _instance;
        }
    }
}
