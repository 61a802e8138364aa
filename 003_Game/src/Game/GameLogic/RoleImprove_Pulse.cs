/*
 * Supplies the pulse combat value through one source at list index 1, built from the array that
 * PulsePropertyHelper returns. OnPulseChange marks that source for recompute, and Instance()
 * returns the most recent object.
 */
using Data;
using World;
namespace Game.GameLogic
{
    class RoleImprove_Pulse : RoleImproveCoreBase
    {
        private const ushort COMBAT_VALUE_PULSE = 1;
        static private RoleImprove_Pulse mInstance;
        public RoleImprove_Pulse(ushort roletype)
            : base(roletype)
        {
            mInstance = this;
            AddCombatValueLogic(new PulseCombatValue(roletype));
        }

        static public RoleImprove_Pulse Instance()
        {
            return mInstance;
        }

        public void OnPulseChange()
        {
            NotifyChange(COMBAT_VALUE_PULSE);
        }
        class PulseCombatValue : CombatValueCoreBase
        {
            public PulseCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_PULSE)
            {
            }
            protected override void PrepareCombatProperty()
            {
                int[] propertyval = PulsePropertyHelper.GetAllPulseCombatProperty();
                // The array must have exactly 35 entries, or AppendProperty logs and adds nothing.
                AppendProperty(propertyval);
            }
        }
    }
}
