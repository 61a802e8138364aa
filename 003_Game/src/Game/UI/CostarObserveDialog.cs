/*
 * Shows another character's equipment as twelve clickable item slots, plus a container object for
 * an avatar. Awake binds the slots EquipPage/Equip1 to Equip12 into a list, and that list's order
 * is the slot index used everywhere else. Clicks go to CostarObserveLogic as that index, and the
 * logic fills or empties one slot by the same index through SetEquipInfo.
 */
namespace Game.UI
{
    using Engine;
    using Engine.UI;
    using Game.GameLogic;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using System.Collections.Generic;

    public class CostarObserveDialog : Dialog
    {
        private List<UIItemSlot> _equipSlot;
        private GameObject _avatarContainer;

        public CostarObserveDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this._equipSlot = new List<UIItemSlot>();
            UIItemSlot component = null;
            // Child names are one-based and list indices are zero-based, so list index i maps to
            // child Equip(i+1). All twelve slots share one click handler.
            for (int i = 0; i < 12; i++)
            {
                component = this.AddComponentToChild<UIItemSlot>("EquipPage/Equip" + (i + 1), true);
                EventDelegate.Add(component.onClick, new EventDelegate.Callback(this._OnEquipClick));
                this._equipSlot.Add(component);
            }
            this._avatarContainer = base.GetChildObject("EquipPage/AvatarContainer", true);
        }

        public GameObject AvatarContainer
        {
            get
            {
                return _avatarContainer;
            }
        }

        private void _OnEquipClick()
        {
            // The shared handler finds which slot fired by looking up UIItemSlot.current in the
            // list. A result of -1 means the clicked slot is not one of this dialog's slots.
            int index = this._equipSlot.IndexOf(UIItemSlot.current);
            if (index == -1)
            {
                return;
            }
            CostarObserveLogic.Instance().OnTriggerEquip(index);
        }

        public void SetEquipInfo(int slotIndex, uint index, UIAtlas atlas, string icon, string quality, string qualityFX)
        {
            UIItemSlot slot = this._GetEquipSlots(slotIndex);
            if (slot == null)
            {
                return;
            }
            // An index of 0 clears the slot. Any other value draws the given atlas, icon, quality
            // and quality effect, and the index itself is not stored on the slot.
            if (index == 0)
            {
                slot.DeleteItem();
            }
            else
            {
                slot.SetAtlas(atlas);
                slot.SetIcon(icon);
                slot.SetQuality(quality);
                slot.SetQualityFX(qualityFX);
            }
        }

        private UIItemSlot _GetEquipSlots(int index)
        {
            if (index >= this._equipSlot.Count)
            {
                Module.Log.Error("CostarObserveDialog.GetEquip Index out of range:" + index);
                return null;
            }
            return this._equipSlot[index];
        }
    }
}
