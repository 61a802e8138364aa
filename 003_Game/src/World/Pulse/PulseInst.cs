/*
 * Client-side state of one pulse, extending the shared PulseData with templates resolved from the
 * data tables. Assign copies the pulse ID, current acupoint and level, then looks up the pulse,
 * acupoint and combat templates. The combat template for acupoint 1, level 1 supplies the role
 * level requirement and the prerequisite pulse that IsOpen checks. Instances are recycled through
 * a static list pool shared by all PulseInst objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace World.Pulse
{
    /// <summary>
    /// 经脉实例
    /// </summary>
    public class PulseInst : TELNERIO.Common.PulseDef.PulseData
    {
        //角色所需等级限制
        ushort mRoleLimitLv;

        Data.PulseTemplate mPulseTemplate;

        Data.AcupointTemplate mAcupointTemplate;

        Data.PulseCombatTemplate mCurPulseCombatTemplate;

        Data.PulseCombatTemplate mPrevPulseCombatTemplate;

        public PulseInst()
        {

        }


        static List<PulseInst> mPulseInstPool = new List<PulseInst>();

        public void Assign(TELNERIO.Common.PulseDef.PulseData pulse)
        {
            //属性
            pulse_id = pulse.pulse_id;
            cur_acupoint_id = pulse.cur_acupoint_id;
            cur_level = pulse.cur_level;

            //引用
            mPulseTemplate = Data.PulseTemplateData.Instance().GetPulseTemplate(pulse_id, true);
            // Acupoint 1, level 1 is the pulse's starting step, so its template carries the
            // requirements for opening the pulse. If that template is missing, the role level
            // requirement stays at 0.
            mPrevPulseCombatTemplate = Data.PulseCombatData.Instance().GetTemplate(pulse_id, 1, 1, true);
            mRoleLimitLv = mPrevPulseCombatTemplate == null ? (ushort)0 : mPrevPulseCombatTemplate.RequiredLevel;
            if (mPulseTemplate != null)
                mAcupointTemplate = mPulseTemplate.GetAcupointTemplate(cur_acupoint_id, false);
            // A completed pulse has no current combat step, so the current combat template is not
            // looked up in that case.
            if (!HasPass())
                mCurPulseCombatTemplate = Data.PulseCombatData.Instance().GetTemplate(pulse_id, cur_acupoint_id, cur_level, true);
        }

        public ushort GetPulseID()
        {
            return pulse_id;
        }

        public ushort GetCurAcupointID()
        {
            return cur_acupoint_id;
        }

        public ushort GetCurAcupointLevel()
        {
            return cur_level;
        }

        /// <summary>
        /// 是否已经通关
        /// </summary>
        /// <returns></returns>
        public bool HasPass()
        {
            // Acupoint 255 marks the end of the pulse. Level 1 there means completed, and level 0
            // (IsPassing) means the final stage is in progress.
            return cur_acupoint_id == 255 && cur_level == 1;
        }

        /// <summary>
        /// 是否正在通关
        /// </summary>
        /// <returns></returns>
        public bool IsPassing()
        {
            return cur_acupoint_id == 255 && cur_level == 0;
        }

        public ushort GetRoleLimitLevel()
        {
            return mRoleLimitLv;
        }

        /// <summary>
        /// A pulse is open when the main player's level reaches the role limit and, if a
        /// prerequisite pulse is set, that pulse is known to PulseInstManager and completed. A
        /// missing prerequisite is logged by GetPulseInst and counts as closed.
        /// </summary>
        public bool IsOpen()
        {
            if (GetRoleLimitLevel() > AoI.MainPlayer.Instance().GetLevel())
            {
                return false;
            }

            if (mPrevPulseCombatTemplate != null && mPrevPulseCombatTemplate.RequiredPulse != 0)
            {
                PulseInst prevPI = PulseInstManager.Instance().GetPulseInst(mPrevPulseCombatTemplate.RequiredPulse);
                if (prevPI == null)
                    return false;


                if (!prevPI.HasPass())
                    return false;
            }

            return true;
        }

        public Data.PulseTemplate GetPulseTemplate()
        {
            return mPulseTemplate;
        }

        public Data.PulseCombatTemplate GetCurPulseCombatTemplate()
        {
            return mCurPulseCombatTemplate;
        }

        public string GetCurAcupointName()
        {
            return mAcupointTemplate == null ? string.Empty : mAcupointTemplate.Name;
        }


        public PulseInst Reset()
        {
            pulse_id = 0;
            // Puts the position back at acupoint 1, level 1, the same starting step Assign uses
            // for the requirement template.
            cur_acupoint_id = 1;
            cur_level = 1;
            mRoleLimitLv = 0;
            mPulseTemplate = null;
            mAcupointTemplate = null;
            mCurPulseCombatTemplate = null;
            return this;
        }

        /// <summary>
        /// Objects are reused last-in, first-out. Only newly created objects need Reset, because
        /// ToPool resets an object before storing it.
        /// </summary>
        public static PulseInst FromPool()
        {
            PulseInst inst = null;
            if (mPulseInstPool.Count > 0)
            {
                inst = mPulseInstPool[mPulseInstPool.Count - 1];
                mPulseInstPool.RemoveAt(mPulseInstPool.Count - 1);
            }
            else
            {
                inst = new PulseInst();
                inst.Reset();
            }
            return inst;
        }

        public static void ToPool(PulseInst inst)
        {
            if (inst == null)
            {
                return;
            }

            inst.Reset();

            if (mPulseInstPool.IndexOf(inst) != -1)
            {
                return;
            }

            mPulseInstPool.Add(inst);
        }
    }
}
