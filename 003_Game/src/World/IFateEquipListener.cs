/*
 * Reports, by ushort slot, whether an equipment slot is open.
 */
using UnityEngine;

namespace World
{
    public interface IFateEquipListener
    {
        void OnEquipSlotOpenChange(ushort slot, bool isOpen);
    }
}
