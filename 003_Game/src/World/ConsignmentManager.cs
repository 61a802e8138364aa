/*
 * Lazily created singleton of the auction instance manager for consignment listings. It adds a
 * flag recording whether consignments were requested, cleared together with all entries, and reads
 * the consignment limit from a global value.
 */
using Data;
using Engine;
using Engine.Utility;
using GameClient;
using TELNERIO.Common.PDefine;

namespace World
{
    public class ConsignmentManager : AuctionInstManager
    {
        private static ConsignmentManager ms_Instance;
        public static ConsignmentManager Instance()
        {
            if (ms_Instance == null)
            {
                ms_Instance = new ConsignmentManager();
            }
            return ms_Instance;
        }

        /// <summary>
        /// Reset to false by Clear, after the base has removed all entries.
        /// </summary>
        private bool m_HasRequestConsignment = false;
        public void SetHasRequestConsignment(bool value)
        {
            m_HasRequestConsignment = value;
        }
        public bool GetHasRequestConsignment()
        {
            return m_HasRequestConsignment;
        }
        public override void Clear()
        {
            base.Clear();
            m_HasRequestConsignment = false;
        }
       
        /// <summary>
        /// Returns the global AUCTION_INIT_CONSIGNMENT_COUNT value unchanged.
        /// </summary>
        public int GetMaxConsignmentCount()
        {
            return GlobalValueData.AUCTION_INIT_CONSIGNMENT_COUNT;
        }

    }


}
