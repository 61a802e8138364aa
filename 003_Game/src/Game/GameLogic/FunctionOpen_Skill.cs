/*
 * Skill kind of the function-open flow: the function id selects an active-skill slot, the dialog's
 * button shows that skill's icon, the fly targets the slot's object, and completion notifies the
 * tutorial with the id.
 */
using Data;
using Game.UI;
using Module;
using UnityEngine;

namespace Game.GameLogic
{
    public class FunctionOpen_Skill : FunctionOpenCore
    {
        public override void UpdateFunctionButton()
        {
            base.UpdateFunctionButton();
            ushort activeSkillID = MainUILogic.Instance().GetActiveSkillID(_functionID);
            // A slot with skill id 0 holds no skill, so the whole flow ends at once through
            // OnTweenToTargetComplete.
            if (activeSkillID == 0)
            {
                Log.Error("FunctionOpen_Skill.UpdateFunctionButton no skill:" + _functionID);
                FunctionOpenLogic.Instance().OnTweenToTargetComplete();
                return;
            }
            SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(activeSkillID, isSpell: true);
            if (skillTemplate == null)
            {
                // A missing template or atlas returns quietly without ending the flow, unlike the
                // empty-slot case.
                return;
            }
            UIAtlas activeSkillAtlas = MainUILogic.Instance().GetActiveSkillAtlas(_functionID);
            if (activeSkillAtlas == null)
            {
                return;
            }
            // The skill's icon name is passed as both the resource and the icon argument.
            _functionDialog.SetButtonRes(activeSkillAtlas, skillTemplate.Icon, skillTemplate.Icon);
        }

        protected override void HandleButtonFly()
        {
            base.HandleButtonFly();
            GameObject activeSkillObject = MainUILogic.Instance().GetActiveSkillObject(_functionID);
            FlyToTarget(activeSkillObject);
        }

        public override void OnFlyTargetComplete()
        {
            base.OnFlyTargetComplete();
            TutorialLogic.Instance().OnTriggerNewSkillFlyEnd(_functionID);
        }
    }
}
