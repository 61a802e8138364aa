/*
 * Gift condition callbacks: add one uint condition to an instance, or reset conditions by ushort
 * type.
 */
using UnityEngine;

namespace World
{
    public interface IGiftDataListener
    {
        void OnAddGainGiftCondition(GainGiftInst inst, uint condition);
        void OnResetGainGiftCondition(ushort type);
    }
}
