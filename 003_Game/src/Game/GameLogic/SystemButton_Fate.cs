/*
 * Button logic whose click opens the fate dialog; visibility and the always-off red point come
 * from the base class.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Fate : SystemButtonCore
    {
        public SystemButton_Fate(int systemID)
            : base(systemID)
        {

        }

        public override void OnTriggerClick()
        {
            FateLogic.Instance().OpenFateDialog();
        }
    }
}
