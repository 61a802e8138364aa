/*
 * Singleton container for the main player's 12 equipment slots that keeps the main player's avatar
 * in step with it. Adding an item updates the avatar part for the item's subclass. Removing an
 * item clears the avatar part for that slot. UpdateDefaultAvatar clears the parts for avatar slots
 * that hold no item.
 */
using UnityEngine;
using TELNERIO.Common;
using TELNERIO.Common.ItemDataDef;
using Data;
using TDTableData;

namespace World.Item
{
    public class EquipManager : ItemInstManager
    {
        static private EquipManager _instance = null;

        public EquipManager() : base()
	    {
            SetMaxSlotCount(12);
            SetOpenSlotCount(12);
		}

        static public EquipManager Instance()
        {
            return _instance ?? (_instance = new EquipManager());
        }

        public override bool AddItemInst(ItemInstData def)
        {
            // The avatar changes only after the base container has accepted the item.
            if(!base.AddItemInst(def))
                return false;
            
            UpdateAvatar(def);
			return true;
        }

        public override bool RemoveItemBySlot(ushort slot)
        {
            if(!base.RemoveItemBySlot(slot))
                return false;

            // The removed container slot number is passed on unchanged as the avatar slot, with
            // avatar ID 0.
            World.AoI.MainPlayer.Instance().ChangeAvatar(slot, 0);
            return true;
        }

        public void UpdateDefaultAvatar()
        {
            // Checks the 12 slots, skipping those AvatarHelper does not treat as avatar slots.
            // Slots beyond the loaded data are logged and skipped.
            for(int slot=0; slot<12; ++slot)
            {
                if(!AvatarHelper.IsAvatarSlot(slot))
                    continue;

                if(slot>=_data.Count)
                {
                    Module.Log.Error("EquipManager.UpdateDefaultAvatar index out of range:" + slot);
                    continue;
                }

                ItemInst inst = _data[slot];
                if(inst == null)
                {
                    World.AoI.MainPlayer.Instance().ChangeAvatar(slot, 0);
                }
            }
        }

        public bool UpdateAvatar(ItemInstData def)
        {
            ItemTemplate def_template = ItemTemplateData.Instance().GetItemTemplate(def.template_id, true);
            if(def_template == null)
                return false;

            // The avatar slot comes from the item's subclass through EquipSlotHelper, not from its
            // position in the container.
            int slot = EquipSlotHelper.GetEquipSlot(def_template.ItemSubclass);
            if(slot<0)
            {
                Module.Log.Error("EquipManager.UpdateAvatar invalid subclass:" + def_template.ItemTypeID);
                return false;
            }

            uint avatar_id = def_template.ItemTypeID;
            ItemInst inst = GetItemInstByGlobalIndex(def.global_index);
            // An expired item stays in its slot but shows no avatar part, because its ID is sent
            // as 0.
            if(inst != null && inst.IsExpired())
            {
                avatar_id = 0;
            }
            
            World.AoI.MainPlayer.Instance().ChangeAvatar(slot, avatar_id);
            return true;
        }
    }
}
