/*
 * Button logic whose click opens the common info dialog through RoleDataLogic; red point and
 * visibility come from the base class.
 */
using UnityEngine;
using World;
using Data;
using Game.UI;
using PMessage;

namespace Game.GameLogic
{
    public class SystemButton_Role : SystemButtonCore
    {
        public SystemButton_Role(int systemID)
            : base(systemID)
        {
        }

        public override void OnTriggerClick()
        {
            RoleDataLogic.Instance().OpenCommonInfoDialog();
        }
    }
}
