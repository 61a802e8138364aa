/*
 * System-button kind of the function-open flow. The function id maps to a belonging system id,
 * whose button is hidden while the new button is on screen and is also the fly target. Lookup
 * failures end the flow immediately through FunctionOpenLogic, which closes the mask and resets
 * its state. After the tween, both the belonging button and the function's own button are unhidden
 * and the tutorial is told the system's fly ended.
 */
using Data;
using Game.UI;
using Module;
using UnityEngine;

namespace Game.GameLogic
{
    public class FunctionOpen_SystemButton : FunctionOpenCore
    {
        public override void UpdateFunctionButton()
        {
            base.UpdateFunctionButton();
            RoleDataLogic.Instance().ForceShowSimpleRoleFace(true);
            SystemButtonTemplate systemButton = SystemButtonData.Instance().GetSystemButton(_functionID);
            if (systemButton == null)
            {
                Log.Error("FunctionOpen_SystemButton.UpdateFunctionButton can't find the button:" + _functionID);
                FunctionOpenLogic.Instance().OnTweenToTargetComplete();
                return;
            }
            int belongSystemID = SystemButtonLogic.Instance().GetBelongSystemID(_functionID);
            SystemButtonLogic.Instance().SetSystemButtonHide(belongSystemID, true);
            UIAtlas systemButtonAtlas = SystemButtonLogic.Instance().GetSystemButtonAtlas();
            if (systemButtonAtlas == null)
            {
                Log.Error("FunctionOpen_SystemButton.UpdateFunctionButton no atlas");
                FunctionOpenLogic.Instance().OnTweenToTargetComplete();
                return;
            }
            _functionDialog.SetButtonRes(systemButtonAtlas, systemButton.Resource, systemButton.Icon);
        }

        protected override void HandleButtonFly()
        {
            base.HandleButtonFly();
            int belongSystemID = SystemButtonLogic.Instance().GetBelongSystemID(_functionID);
            SystemButtonLogic.Instance().SetSystemButtonHide(belongSystemID, true);
            // The button layout is refreshed while the belonging button is still hidden, before
            // its object is looked up as the target.
            SystemButtonLogic.Instance().UpdateAllSystemButton();
            GameObject systemButton = SystemButtonLogic.Instance().GetSystemButton(belongSystemID);
            FlyToTarget(systemButton);
        }

        public override void OnFlyTargetComplete()
        {
            base.OnFlyTargetComplete();
            int belongSystemID = SystemButtonLogic.Instance().GetBelongSystemID(_functionID);
            // Both ids are unhidden because the belonging id and the function id can differ.
            SystemButtonLogic.Instance().SetSystemButtonHide(belongSystemID, false);
            SystemButtonLogic.Instance().SetSystemButtonHide(_functionID, false);
            TutorialLogic.Instance().OnTriggerNewSystemFlyEnd(_functionID);
        }
    }
}
