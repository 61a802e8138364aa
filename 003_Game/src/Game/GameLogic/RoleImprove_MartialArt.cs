/*
 * Supplies skill combat values from three sources at list indices 1 to 3: normal skills, the job
 * skill and self-created skills. The normal and self-created sources replace UpdateCombatValue and
 * sum each learned skill's SkillFighting directly, so the property array and CombatValueManager
 * are never used for them. The job-skill source follows the base path and appends a combat
 * template's data. Instance() returns the most recent object, and the three change methods mark
 * the matching source for recompute.
 */
using System.Collections.Generic;
using Data;
using World;
using AoI = World.AoI;
namespace Game.GameLogic
{
    /// <summary>
    /// 技能属性提升
    /// </summary>
    class RoleImprove_MartialArt : RoleImproveCoreBase
    {
        //通过本逻辑向外发出的通知
        private const ushort COMBAT_VALUE_NORMAL_SKILL = 1;
        private const ushort COMBAT_VALUE_JOB_SKILL = 2;
        private const ushort COMBAT_VALUE_CREATE_SKILL = 3;
        static private RoleImprove_MartialArt mInstance;
        public RoleImprove_MartialArt(ushort roletype)
            : base(roletype)
        {
            mInstance = this;
            // The add order gives indices 1, 2 and 3, matching the constants.
            AddCombatValueLogic(new NormalSkillCombatValue(roletype));
            AddCombatValueLogic(new JobSkillCombatValue(roletype));
            AddCombatValueLogic(new CreateSkillCombatValue(roletype));
        }
        static public RoleImprove_MartialArt Instance()
        {
            return mInstance;
        }
        public void OnNormalSkillChange()
        {
            NotifyChange(COMBAT_VALUE_NORMAL_SKILL);
        }
        public void OnJobSkillChange()
        {
            NotifyChange(COMBAT_VALUE_JOB_SKILL);
        }
        public void OnCreateSkillChange()
        {
            NotifyChange(COMBAT_VALUE_CREATE_SKILL);
        }
        class NormalSkillCombatValue : CombatValueCoreBase
        {
            public NormalSkillCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_NORMAL_SKILL)
            {
                //无需任何操作
            }

            /// <summary>
            /// Left empty because UpdateCombatValue below replaces the base flow.
            /// </summary>
            protected override void PrepareCombatProperty()
            {
                //由于此处属性统计必须单独计算所以此处无需计算
            }
            /// <summary>
            /// 更新技能属性,由于经常更新所以单独更新
            /// </summary>
            protected override void UpdateCombatValue()
            {
                //基本法术
                _combatValue = 0;
                Dictionary<ushort, SkillInstEx> dictSkillInst = SkillInstManager.Instance().GetLearnData();
                foreach (KeyValuePair<ushort,SkillInstEx> dictKeyVal in dictSkillInst )
                {
                    SkillInstEx skillInst = dictKeyVal.Value;
                    // A learned skill without a template is logged and skipped; one without a
                    // spell template is skipped without a log.
                    if (skillInst.skillTemplate == null)
                    {
                        Module.Log.Error("NormalSkillCombatValue.UpdateCombatValue no skill template:" + skillInst.id);
                        continue;
                    }
                    if (skillInst.skillTemplate.spellTemplate == null)
                    {
                        continue;
                    }
                    // Only skills whose spell template reports IsNormalSkill add their
                    // SkillFighting; for example, learned normal skills worth 120 and 80 give 200.
                    if (skillInst.skillTemplate.spellTemplate.IsNormalSkill())
                    {
                        _combatValue += skillInst.skillTemplate.SkillFighting;
                    }
                }

            }
        }

        class JobSkillCombatValue : CombatValueCoreBase
        {
            public JobSkillCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_JOB_SKILL)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                //职业技能
                if (AoI.MainPlayer.Instance().hasJobSkillFlag())
                {
                    // This runs only when the main player has the job-skill flag; otherwise the
                    // value stays 0. The combat template is keyed by the job skill's ChantID at
                    // level 0.
                    SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(SkillInstManager.Instance().GetCurJobSkillID(), false);
                    if (skillTemplate == null)
                    {
                        return;
                    }
                    CombatTemplate template = CombatTemplateData.Instance().GetCombatTemplate(
                                                                    (ushort)TELNERIO.Common.CombatDataDef.CombatType.SPECIAL_JOB_SKILL,
                                                                    skillTemplate.ChantID,
                                                                    0,
                                                                    true);
                    if (template == null)
                    {
                        return;
                    }

                    // The raw-array overload adds every entry directly, so percent-marked entries
                    // are not converted, and the array must have 35 entries.
                    AppendProperty(template.data);
                }
            }
        }


        class CreateSkillCombatValue : CombatValueCoreBase
        {
            public CreateSkillCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_CREATE_SKILL)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                //创建技能各个属性由出去战力外单独计算
            }

            protected override void UpdateCombatValue()
            {
                _combatValue = 0;
                Dictionary<ushort, SkillInstEx> dictSkillInst = SkillInstManager.Instance().GetLearnData();
                foreach (KeyValuePair<ushort, SkillInstEx> dictKeyVal in dictSkillInst)
                {
                    SkillInstEx skillInst = dictKeyVal.Value;
                    if (skillInst.skillTemplate == null || skillInst.skillTemplate.spellTemplate == null)
                    {
                        continue;
                    }
                    // Only SELF_CREATE spells count toward the total, and their SkillFighting
                    // values are summed.
                    if (skillInst.skillTemplate.spellTemplate.SpellType == (byte)SpellDef.SpellType.SELF_CREATE)
                    {
                        _combatValue += skillInst.skillTemplate.SkillFighting;
                    }
                }
            }
        }
    }
}
