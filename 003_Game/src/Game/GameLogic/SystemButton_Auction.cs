/*
 * Button logic whose click opens the auction dialog; visibility and the off red point come from
 * SystemButtonCore.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Auction : SystemButtonCore
    {
        public SystemButton_Auction(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            AuctionLogic.Instance().OpenAuctionDialog();
        }
    }
}
