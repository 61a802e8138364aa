/*
 * Button logic whose click opens the ladder dialog; visibility and the off red point come from the
 * base class.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Ladder : SystemButtonCore
    {
        public SystemButton_Ladder(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            LadderLogic.Instance().OpenLadderDailog();
        }
    }
}
