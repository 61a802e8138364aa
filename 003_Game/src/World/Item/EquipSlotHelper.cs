/*
 * Maps equipment subclasses to equip slots by their offset from the weapon subclass. Each subclass
 * from WEAPON to DRESS inclusive gets slot subclass - WEAPON, and anything else gets -1. CanEquip
 * therefore accepts an item in exactly one slot, and an out-of-range subclass matches no slot from
 * 0 up.
 */
using UnityEngine;
using TDTableData;


namespace World.Item
{
    public class EquipSlotHelper
    {
        public static int GetEquipSlot(ushort subclass) 
        {
            const int ENUM_EQUIP_SUBCLASS_START = TELNERIO.Common.ItemDef.ItemSubClass.WEAPON;
            const int ENUM_EQUIP_SUBCLASS_END = TELNERIO.Common.ItemDef.ItemSubClass.DRESS;

            if (subclass >= ENUM_EQUIP_SUBCLASS_START && subclass <= ENUM_EQUIP_SUBCLASS_END)
                return subclass - ENUM_EQUIP_SUBCLASS_START;

            return -1;
        }
        
        public static bool CanEquip(int slot, ushort subclass)
        {
            return GetEquipSlot(subclass) == slot;
        }

        public static bool IsAvatarSlot(int slot)
        {
            if(slot == TELNERIO.Common.ItemDef.EquipSlotType.SLOT_WEAPON || slot == TELNERIO.Common.ItemDef.EquipSlotType.SLOT_PENDANT)
                return true;
            
            // Every slot from 0 up to SLOT_SHOES counts, in addition to the weapon and pendant
            // slots; negative slots fail both tests.
            if(slot >=0 && slot <= TELNERIO.Common.ItemDef.EquipSlotType.SLOT_SHOES)
                return true;

            return false;
        }
    }
}
