/*
 * Supplies the fate combat value through one source at list index 1, which sums the combat
 * templates of all fate instances held by FateEquipManager. OnFateChange marks that source for
 * recompute, and Instance() returns the most recently constructed object.
 */
using System.Collections.Generic;
using Data;
using World;
namespace Game.GameLogic
{
    class RoleImprove_Fate : RoleImproveCoreBase
    {
        private const ushort COMBAT_VALUE_FATE = 1;
        static private RoleImprove_Fate mInstance;
        public RoleImprove_Fate(ushort roletype)
            : base(roletype)
        {
            // Instance() returns null until an object has been constructed.
            mInstance = this;
            AddCombatValueLogic(new FateCombatValue(roletype));
        }
        static public RoleImprove_Fate Instance()
        {
            return mInstance;
        }
        public void OnFateChange()
        {
            NotifyChange(COMBAT_VALUE_FATE);
        }
        class FateCombatValue : CombatValueCoreBase
        {
            public FateCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_FATE)
            {
                //无需任何操作
            }

            /// <summary>
            /// Each fate instance's FATE template is looked up by template ID and level. A null
            /// template is logged and skipped by AppendProperty, and percent entries scale what
            /// earlier instances already added.
            /// </summary>
            protected override void PrepareCombatProperty()
            {
                List<FateInst> list = FateEquipManager.Instance().FateInstList;
                foreach(FateInst inst in list)
                {
                    if(inst == null)
                    { 
                        continue ;
                    }

                    
                    CombatTemplate template = CombatTemplateData.Instance().GetCombatTemplate(
                                                                    (ushort)(TELNERIO.Common.CombatDataDef.CombatType.FATE),
                                                                    inst.fateTemplateID,
                                                                    inst.fateLevel,
                                                                    true);
                    AppendProperty(template);
                }
            }
        }
    }
}
