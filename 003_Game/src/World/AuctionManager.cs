/*
 * Lazily created singleton of the auction instance manager for auction listings. Its dictionary
 * and listener are separate from those of ConsignmentManager.
 */
using Data;
using Engine;
using Engine.Utility;
using GameClient;
using TELNERIO.Common.PDefine;

namespace World
{
    public class AuctionManager : AuctionInstManager
    {
        private static AuctionManager ms_Instance;
        public static AuctionManager Instance()
        {
            if (ms_Instance == null)
            {
                ms_Instance = new AuctionManager();
            }
            return ms_Instance;
        }
    }

}
