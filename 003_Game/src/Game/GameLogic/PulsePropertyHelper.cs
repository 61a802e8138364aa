/*
 * Sums the combat properties that pulse acupoints grant, as arrays indexed by EProperty up to
 * PPTY_ATT_MAX. GetAllPulseCombatProperty walks every pulse instance, gets each pulse's totals
 * from GetCombatProperty and adds the positive entries. GetLevelCombatProperty returns one
 * acupoint level's values minus the previous level's. Each template is folded in by
 * oneTemplateToPropertyArray, which drops non-positive values and physical- or magic-specific
 * entries that don't match the player's melee setting. Results are two shared static buffers that
 * each call clears and refills, so callers must copy a result before the next call.
 */
using System.Collections.Generic;
using Data;
using World.Pulse;


namespace Game.GameLogic
{
    public class PulsePropertyHelper
    {

        /// <summary>
        /// Shared result buffer for GetAllPulseCombatProperty and GetLevelCombatProperty; a call to
        /// either one overwrites what the other returned.
        /// </summary>
        private static int[] _propertyArray = new int[(int)EProperty.PPTY_ATT_MAX];
        /// <summary>
        /// Per-pulse buffer returned by GetCombatProperty; GetAllPulseCombatProperty reads it right
        /// away, before the next pulse reuses it.
        /// </summary>
        private static int[] _oneProfessionAcupoint = new int[(int)EProperty.PPTY_ATT_MAX];





        static private void clearProperty(int[] arr)
        {
            for (int i = 0; i < (int)EProperty.PPTY_ATT_MAX; ++i) arr[i] = 0;
        }



        static public int[] GetAllPulseCombatProperty()
        {
            clearProperty(_propertyArray);

            Dictionary<ushort, PulseInst> map = World.WorldSingleton<PulseInstManager>.Instance().GetAllPulseInst();
            foreach (var kv in map)
            {
                PulseInst pulseInst = kv.Value;

                if (pulseInst == null)
                    continue;

                int[] oneArr = GetCombatProperty(pulseInst.GetPulseID(), pulseInst.GetCurAcupointID(), (ushort)(pulseInst.GetCurAcupointLevel() - 1));
                if (oneArr == null)
                    continue;
                for (int i = 0; i < (int)EProperty.PPTY_ATT_MAX; ++i)
                {
                    // Only positive values are added. A null result from GetCombatProperty (no
                    // acupoint group) is skipped above.
                    if (oneArr[i] <= 0)
                        continue;

                    _propertyArray[i] += oneArr[i];
                }
            }

            return _propertyArray;
        }


        static public int[] GetCombatProperty(ushort pulseID, ushort curAcupointID = 0xff, ushort curAcupointLevel = 0)
        {
            AcupointGroup acupointGroup = PulseCombatData.Instance().GetAcupointGroup(pulseID, true);
            if (acupointGroup == null)
                return null;
            clearProperty(_oneProfessionAcupoint);

            List<AcupointLevelGroup> acupointLevelList = acupointGroup.GetAllAcupoint();
            foreach (AcupointLevelGroup levelGroup in acupointLevelList)
            {
                if (levelGroup == null)
                    continue;

                // Acupoints after the current one add nothing, earlier ones add the template from
                // GetLastAcupointLevel, and the current one adds the template at curAcupointLevel.
                // Example: current ID 3 at level 2 counts acupoints below 3 through
                // GetLastAcupointLevel, counts acupoint 3 at level 2, and skips 4 onward.
                if (levelGroup.GetAcupointID() > curAcupointID)
                    continue;

                PulseCombatTemplate combatTemplate;
                if (levelGroup.GetAcupointID() < curAcupointID)
                    combatTemplate = levelGroup.GetLastAcupointLevel();
                else
                    combatTemplate = levelGroup.GetAcupointLevel(curAcupointLevel);

                if (combatTemplate == null)
                    continue;

                CombatTemplate ctemplate = CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.PULSE, combatTemplate.CombatID);
                if (ctemplate == null)
                    continue;

                oneTemplateToPropertyArray(_oneProfessionAcupoint, ctemplate.data);
            }

            return _oneProfessionAcupoint;
        }


        static public int[] GetLevelCombatProperty(ushort pulseID, ushort acupointID, ushort acupointLevel)
        {
            clearProperty(_propertyArray);

            PulseCombatTemplate curTemplate = null;
            PulseCombatTemplate lastTemplate = null;

            CombatTemplate ctemplate = null;
            CombatTemplate lastCtemplate = null;

            curTemplate = PulseCombatData.Instance().GetTemplate(pulseID, acupointID, acupointLevel);
            if (curTemplate != null)
            {
                ctemplate = CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.PULSE, curTemplate.CombatID);
            }

            int lastID = acupointLevel - 1;
            // The previous level is subtracted only when acupointLevel - 1 is above zero, so level
            // 1 returns its full values. Example: attack 50 at level 3 and 30 at level 2 gives 20.
            if (lastID > 0)
            {
                lastTemplate = PulseCombatData.Instance().GetTemplate(pulseID, acupointID, (ushort)lastID);
                if (lastTemplate != null)
                {
                    lastCtemplate = CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.PULSE, lastTemplate.CombatID);
                }
            }

            if (ctemplate != null)
                oneTemplateToPropertyArray(_propertyArray, ctemplate.data);

            if (lastCtemplate != null)
                oneTemplateToPropertyArray(_propertyArray, lastCtemplate.data, false);

            return _propertyArray;
        }


        static private void oneTemplateToPropertyArray(int[] resultArray, int[] templatedata, bool add = true)
        {
            for (int i = 0; i < (int)EProperty.PPTY_ATT_MAX; ++i)
            {
                // Only positive template values count, so when subtracting, a previous-level value
                // is removed only if it was positive.
                if (templatedata[i] <= 0)
                    continue;

                switch (i)
                {
                    // A continue inside the switch skips to the next property: physical entries
                    // count only for melee attackers, and magic entries only for the others.
                    case (int)EProperty.PPTY_PHYSICAL_HARM_UP:
                    case (int)EProperty.PPTY_PHYSICAL_HURT_REDUCE_VALUE:
                    case (int)EProperty.PPTY_STRIKE_V_IN_REDUCE_V:
                        if (!RoleDataLogic.Instance().IsMeleeAttack())
                            continue;
                        break;
                    case (int)EProperty.PPTY_MAGIC_HARM_UP:
                    case (int)EProperty.PPTY_MAGIC_HURT_REDUCE_VALUE:
                    case (int)EProperty.PPTY_STRIKE_V_OUT_REDUCE_V:
                        if (RoleDataLogic.Instance().IsMeleeAttack())
                            continue;
                        break;
                }

                if (add)
                    resultArray[i] += templatedata[i];
                else
                    resultArray[i] -= templatedata[i];
            }

        }
    }
}
