/*
 * Button logic whose click opens the item compose dialog; the red point stays off and visibility
 * follows the base rules.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_ItemCompose : SystemButtonCore
    {
        public SystemButton_ItemCompose(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            ItemComposeLogic.Instance().OpenItemComposeDialog();
        }
    }
}
