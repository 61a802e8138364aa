/*
 * Holds one PulseInst per pulse ID. It creates a pooled instance the first time a pulse appears
 * and reassigns the existing one afterwards, telling the IPulseInstListener which of the two
 * happened. It also keeps a flag that callers set once pulse data has been requested. Clear drops
 * that flag and returns every instance to the pool.
 */
using System.Collections.Generic;

namespace World.Pulse
{
    public class PulseInstManager : WorldSingleton<PulseInstManager>
    {
        private Dictionary<ushort, PulseInst> mPulseInsts = new Dictionary<ushort, PulseInst>();

        private IPulseInstListener mListener;

        private bool mHasRequest = false;

        public void Clear()
        {
            mHasRequest = false;
            foreach (var pair in mPulseInsts)
            {
                var pulseInst = pair.Value;
                PulseInst.ToPool(pulseInst);
            }
            mPulseInsts.Clear();
        }


        public void SetListener(IPulseInstListener listener)
        {
            mListener = listener;
        }


        public bool HasRequest()
        {
            return mHasRequest;
        }

        public void SetHasRequest(bool val)
        {
            mHasRequest = val;
        }

        /// <summary>
        /// Null input is ignored. The insert key comes from the assigned instance, which equals
        /// pulse.pulse_id, so the lookup and the insert use the same ID.
        /// </summary>
        public void UpdatePulseInst(TELNERIO.Common.PulseDef.PulseData pulse)
        {
            if (pulse == null)
            {
                return;
            }

            PulseInst pulseInst;
            if (mPulseInsts.TryGetValue(pulse.pulse_id, out pulseInst))
            {
                pulseInst.Assign(pulse);

                if (mListener != null)
                {
                    mListener.OnUpdatePulseInst(pulseInst);
                }
            }
            else
            {
                pulseInst = PulseInst.FromPool();

                pulseInst.Assign(pulse);

                mPulseInsts.Add(pulseInst.GetPulseID(), pulseInst);

                if (mListener != null)
                {
                    mListener.OnAddPulseInst(pulseInst);
                }
            }
        }


        /// <summary>
        /// Returns the live dictionary, so changes made through it bypass the pool and the
        /// listener.
        /// </summary>
        public Dictionary<ushort, PulseInst> GetAllPulseInst()
        {
            return mPulseInsts;
        }


        /// <summary>
        /// Returns null when the pulse is missing. Pass log as false where a missing pulse is
        /// expected, to avoid the error log.
        /// </summary>
        public PulseInst GetPulseInst(ushort pulseID, bool log = true)
        {
            PulseInst pulseInst;
            if (!mPulseInsts.TryGetValue(pulseID, out pulseInst) && log)
            {
                Module.Log.Error("PulseInstManager.GetPulseInst() no find pulseInst" + pulseID);
            }
            return pulseInst;
        }

      
    }
}
