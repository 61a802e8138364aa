/*
 * Supplies the fighting pet's combat value from two sources at list indices 1 and 2: the pet's
 * properties and its skills. The property source goes through the base array conversion and then
 * adds CombatValueManager's pet attack value. The skill source sums the SkillFighting of the pet's
 * skills. Both sources read PetManager's current fighting pet at recompute time, and
 * OnPetPropertyChange and OnPetSkillChange mark them changed.
 */
using System.Collections.Generic;
using Data;
using World;
namespace Game.GameLogic
{
    /// <summary>
    /// 出战宠物战力
    /// </summary>
    class RoleImprove_Pet : RoleImproveCoreBase
    {
        //通过本逻辑向外发出的通知
        private const ushort COMBAT_VALUE_PET_PROPERTY = 1; //出战宠物属性
        private const ushort COMBAT_VALUE_PET_SKILL    = 2; //出战宠物技能;
        static private RoleImprove_Pet mInstance;
        public RoleImprove_Pet(ushort roletype)
            : base(roletype)
        {
            mInstance = this;
            // The add order gives index 1 to properties and index 2 to skills, matching the
            // constants.
            AddCombatValueLogic(new PetPropertyCombatValue(roletype));
            AddCombatValueLogic(new PetSkillCombatValue(roletype));
        }
        static public RoleImprove_Pet Instance()
        {
            return mInstance;
        }
        public void OnPetPropertyChange()
        {
            NotifyChange(COMBAT_VALUE_PET_PROPERTY);
        }
        public void OnPetSkillChange()
        {
            NotifyChange(COMBAT_VALUE_PET_SKILL);
        }

        class PetPropertyCombatValue : CombatValueCoreBase
        {
            public PetPropertyCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_PET_PROPERTY)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                PetInst currPetInst = PetManager.Instance().GetFightPetInst();
                if (currPetInst == null)
                {
                    return;
                }
                // CombatPropertyHelper's array must have 35 entries, or AppendProperty logs and
                // adds nothing.
                int[] data = CombatPropertyHelper.GetPetProperty(currPetInst);
                AppendProperty(data);
            }
            protected override void UpdateCombatValue()
            {
                // With no fighting pet this resets _combatValue to zero and returns early.
                PetInst currPetInst = PetManager.Instance().GetFightPetInst();

                if (currPetInst == null)
                {
                    _combatValue = 0;
                    return;
                }
                // Runs the reset, PrepareCombatProperty and the property conversion first, then
                // adds the attack value on top.
                base.UpdateCombatValue();

                //算上宠物的物品攻击战力
                uint petAttackValue = CombatValueManager.Instance().GetPetAttackCombatValue(currPetInst.GetPetTemplate(), currPetInst);
                _combatValue += petAttackValue;
            }
        }

        class PetSkillCombatValue : CombatValueCoreBase
        {
            public PetSkillCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_PET_SKILL)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
            }
            protected override void UpdateCombatValue()
            {
                 PetInst currPetInst = PetManager.Instance().GetFightPetInst();

                if (currPetInst == null)
                {
                    // Zeroed here because the previous pet's value would otherwise remain.
                    _combatValue = 0;
                    return;
                }

                //获取出战宠物的技能
                List<ushort> petSkill = currPetInst.Skills;
                ushort skillID = 0;
                _combatValue = 0;
                //宠物的技能战力算法同技能战力保持一致
                for (int tmpIndex = 0; tmpIndex < petSkill.Count; tmpIndex++)
                {
                    skillID = petSkill[tmpIndex];
                    // Zero IDs are skipped before any lookup, and IDs with no template add
                    // nothing. For example, skills [5, 0, 7] with SkillFighting 40 and 60 give
                    // 100.
                    if (skillID == 0)
                    {
                        continue;
                    }
                    SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skillID, true);
                    if (skillTemplate == null)
                    {
                        continue;
                    }

                    _combatValue += skillTemplate.SkillFighting;
                }
            }
        }
    }
}
