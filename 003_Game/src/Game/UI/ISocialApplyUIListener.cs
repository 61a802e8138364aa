/*
 * UI callbacks for an apply action and for a party selection change by ushort type.
 */
using UnityEngine;

namespace Game.UI
{
    public interface ISocialApplyUIListener
    {
        void OnTriggerApply();

        void OnSelPartyChange(ushort applyType);
    }
}
