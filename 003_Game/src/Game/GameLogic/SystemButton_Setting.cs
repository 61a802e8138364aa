/*
 * Button logic whose click opens the system settings dialog; the base class keeps the red point
 * off and decides visibility.
 */
using UnityEngine;
using World;
using Data;
using PMessage;
using Game.UI;

namespace Game.GameLogic
{
    public class SystemButton_Setting : SystemButtonCore
    {
        public SystemButton_Setting(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            SystemConfigLogic.Instance().OpenSystemSettingDailog();
        }
    }
}
