/*
 * Button logic that opens the pulse dialog on click and shows the red point PulseLogic reports;
 * visibility follows the base template rules.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Pulse : SystemButtonCore
    {
        public SystemButton_Pulse(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            PulseLogic.Instance().OpenPulseDialog();
        }

        public override bool IsShowRedPoint()
        {
            return PulseLogic.Instance().GetSystemPulseRedPoint();
        }
    }
}
