/*
 * Button logic that opens the wing remake dialog on click and takes its red point from the wing
 * remake check in WingRemakeCheckLogic.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Wing : SystemButtonCore
    {
        public SystemButton_Wing(int systemID)
            : base(systemID)
        {
        }

        public override bool IsShowRedPoint()
        {
            return WingRemakeCheckLogic.Instance().CanWingRemake();
        }

        public override void OnTriggerClick()
        {
            WingRemakeLogic.Instance().OpenWingRemakeDialog();
        }
    }
}
