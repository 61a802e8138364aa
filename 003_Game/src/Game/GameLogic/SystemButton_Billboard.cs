/*
 * Button logic whose click opens the billboard dialog; the base class supplies visibility and
 * keeps the red point off.
 */
using UnityEngine;
using World;
using Data;
using PMessage;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Billboard : SystemButtonCore
    {
        public SystemButton_Billboard(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            BillboardLogic.Instance().OpenBillboardDialog();
        }
    }
}
