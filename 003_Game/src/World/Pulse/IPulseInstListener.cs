/*
 * Declares callbacks for a pulse instance being added or updated.
 */
using UnityEngine;

namespace World.Pulse
{
    public interface IPulseInstListener
    {
        void OnAddPulseInst(PulseInst inst);
        void OnUpdatePulseInst(PulseInst inst);
    }
}
