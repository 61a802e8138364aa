/*
 * Activity-notice kind of the function-open flow. While the dialog shows the new button, the
 * notice list is forced visible and the real notice button for the function id stays hidden. On
 * fly it refreshes the notice buttons and tweens to the one for this id. When the tween ends, the
 * notice button is shown again and the tutorial is told which activity finished.
 */
using Data;
using Game.UI;
using Module;
using UnityEngine;

namespace Game.GameLogic
{
    public class FunctionOpen_ActivityButton : FunctionOpenCore
    {
        public override void UpdateFunctionButton()
        {
            base.UpdateFunctionButton();
            ActivityNoticeLogic.Instance().ForceTriggerShowNotice(true);
            ActivityNoticeLogic.Instance().SetSystemButtonHide(_functionID, true);
            ActivityNoticeTemplate activityNotice = ActivityNoticeData.Instance().GetActivityNotice(_functionID);
            if (activityNotice == null)
            {
                return;
            }
            UIAtlas noticeButtonAtlas = ActivityNoticeLogic.Instance().GetNoticeButtonAtlas();
            if (noticeButtonAtlas == null)
            {
                return;
            }
            // A missing notice template or atlas returns early and leaves the dialog's button art
            // unchanged.
            _functionDialog.SetButtonRes(noticeButtonAtlas, activityNotice.ResourceName, activityNotice.Icon);
        }

        protected override void HandleButtonFly()
        {
            base.HandleButtonFly();
            ActivityNoticeLogic.Instance().SetSystemButtonHide(_functionID, true);
            ActivityNoticeLogic.Instance().UpdateAllNoticeButton();
            GameObject noticeButton = ActivityNoticeLogic.Instance().GetNoticeButton(_functionID);
            FlyToTarget(noticeButton);
        }

        public override void OnFlyTargetComplete()
        {
            base.OnFlyTargetComplete();
            ActivityNoticeLogic.Instance().SetSystemButtonHide(_functionID, false);
            TutorialLogic.Instance().OnTriggerNewActivityFlyEnd(_functionID);
        }
    }
}
