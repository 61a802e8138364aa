/*
 * Fate instance callbacks: add, update, level and experience changes pass the instance, removal
 * passes slot and template ID, and open-slot changes carry old and new counts.
 */
using UnityEngine;

namespace World
{
    public interface IFateListener
    {
        void OnFateInstAdd(FateInst fateInst);

        void OnFateInstRemove(ushort fateSlot, ushort fateTemplateID);

        void OnFateInstUpdate(FateInst fateInst);

        void OnFateLevelChange(FateInst fateInst);

        void OnFateExpChange(FateInst fateInst);

        void OnOpenSlotCountChange(int oldCount, int newCount);
    }

}
