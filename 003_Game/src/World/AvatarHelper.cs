/*
 * Applies character appearance to an Entity by swapping named model components. Each equip slot
 * maps to a component prefix. Every change first removes the components under that prefix, then
 * adds the new model with priority 4. Item IDs are turned into model names through item, dress and
 * display tables, with the job's default body model used when no model is found. The weapon and
 * pendant slots fill three components each. Other helpers toggle outline, see-through and weapon
 * visibility across the full component list, check load status, and reorder a server item list by
 * equip slot.
 */
using System.Collections.Generic;
using Data;
using Engine;
using UnityEngine;
using World.Item;

namespace World
{
    /// <summary>
    /// 形象显示帮助
    /// </summary>
    public class AvatarHelper
    {
        //
        // @brief 构造
        //
        public AvatarHelper()
        {
        }

        //
        // @brief 是否外形部分
        //
        public static bool IsAvatarSlot(int equipSlot)
        {
            if (equipSlot == 10)
            {
                return true;
            }
           
            return equipSlot >= 0 && equipSlot <= 3; 
        }

        //
        // @brief 是否时装部件
        //
        public static bool IsDressPart(int dressPart)
        {
            // Dress items may only go into slots 1 to 3.
            return dressPart >= 1 && dressPart <= 3; 
        }

        //
        // @brief 改变形象
        //
        public static bool ChangeGodWeapon(Entity entity, ushort godWeaponID, ushort refineLevel, ushort sex)
        {
            if (entity == null)
            {
                return false;
            }
            // The god-weapon display is looked up with a fixed first argument of 1. Sex 2 uses the
            // female model and every other value uses the male one. The result always goes to the
            // weapon slot 0.
            GodWeaponDisplay display = GodWeaponDisplayData.Instance().GetGodWeaponDisplay(1, godWeaponID, refineLevel);
            if (display == null)
            {     
                return false;
            }

            string model = display.MaleModel;
            if (sex == 2)
            {
                model = display.FemaleModel;
            }
            return ChangeAvatar(entity, 0, model);
           
        }

		//
        // @brief 改变形象
        //
		public static bool ChangeAvatar(Entity entity, int equipSlot, uint itemTypeID, ushort sex, ushort job)
		{
			if (entity == null)
			{
				return false;
			}
            // Only sex values 1 and 2 are accepted. Anything else is logged and rejected.
            switch(sex)
            {
                case 1:
                case 2:
                    break;
                default:
                    {
						Module.Log.Error("AvatarHelper.ChangeAvatar invalid sex:" + sex);
						return false;
                    }
            }
            // Job must be 1 to 6, because it later indexes the default avatar arrays.
            if (job <= 0 || job > 6)
	        {
		        Module.Log.Error("AvatarHelper.ChangeAvatar invalid job:" + job);
		        return false;
	        }

			if (IsAvatarSlot(equipSlot) == false)
			{
				return false;
			}
			string model = null;
			// An item ID of 0, uint.MaxValue or 65535 counts as an empty slot and falls through to
			// the job's default model.
			if (itemTypeID != 0 
				&& itemTypeID != uint.MaxValue
				&& itemTypeID != 65535)
			{
				ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(itemTypeID, true);
				if (itemTemplate == null)
				{
					Module.Log.Error("AvatarHelper.ChangeAvatar invalid itemTypeID:" + itemTypeID);
					return false;
				}
                if (itemTemplate.IsEquip() == false)
				{
					return false;
				}
                // A dress item must sit in a dress slot. Its model comes from the dress table by
                // job. If the dress display is missing, model stays null and the default model is
                // used.
                if (itemTemplate.IsDress())
				{
					if (IsDressPart(equipSlot) == false)
					{
						return false;
					}
					DressDisplay dressDisplay = DressDisplayData.Instance().GetDressDisplay(itemTemplate.ItemTypeID);
					if (dressDisplay != null)
					{
						model = dressDisplay.GetModel(job);
					}
				}
                else if(EquipSlotHelper.CanEquip(equipSlot, itemTemplate.ItemSubclass) == false)
                {
                    Module.Log.Error(string.Format("AvatarHelper.ChangeAvatar can't equip item {0} at slot {1}",
                        itemTypeID, equipSlot));
                    return false;
                }
                // A non-dress item picks its model by sex. A missing display is logged but does
                // not fail the call; the default model is used instead.
                if (itemTemplate.IsDress() == false)
                {
                    ItemDisplay itemDisplay = ItemDisplayData.Instance().GetItemDisplay(itemTypeID);
                    if (itemDisplay != null)
                    {
                        if (sex == 2)
                        {
                            model = itemDisplay.Model_female;
                        }
                        else
                        {
                            model = itemDisplay.Model_male;
                        }
                    }
                    else
                    {
                        Module.Log.Error("AvatarHelper.ChangeAvatar itemDisplayNotFound:" + itemTypeID);
                    }
                }
			}
			// Falls back to the bare body model for the job, so a slot never stays empty because a
			// model was not found.
			if (string.IsNullOrEmpty(model))
			{
				if (sex == 2)
				{
					model = GlobalStringData.PLAYER_RAWAVATARS_FEMALE[job];
				}
				else
				{
					model = GlobalStringData.PLAYER_RAWAVATARS_MALE[job];
				}
			}
			return ChangeAvatar(entity, equipSlot, model);
		}
        /// <summary>
        /// Component prefix for each equip slot, from 0 to 10, so every slot that IsAvatarSlot
        /// accepts has an entry here.
        /// </summary>
        private static string[] ms_player_item_slot = new string[]
        {
            "M_WEAPON", // SlotWeapon = 0
            "M_BODY",
            "M_HEAD",
            "M_FEET",
            "M_CUFF",
            "M_PANTS",
            "M_BELT",
            "M_HIDDENWEAPONS",
            "M_NECKLACE",
            "M_WAISTFALLING",
            "M_PENDANT" // SlotPendant = 10
        };

		//
	    // @brief 改变角色形象
	    //
		public static bool ChangeAvatar(Entity entity, int equipSlot, string avatar)
		{
            if (entity == null)
            {
                return false;
            }
            if (IsAvatarSlot(equipSlot) == false)
            {
                return false;
            }
            // Indexing is in range because IsAvatarSlot only lets slots 0 to 3 and 10 through.
            string prefix = ms_player_item_slot[equipSlot];
            // The old parts are always removed first, so an empty avatar clears the slot and
            // counts as success.
            entity.RemovePrefixComponents(prefix);
			if (string.IsNullOrEmpty(avatar))
			{
				return true;
			}
            int priority = 4;
			// The weapon model is added to M_WEAPON, M_WEAPON_L and M_WEAPON_R. It stops at the
			// first failure, and parts already added stay in place.
			if (equipSlot == 0)
			{
                for (int i = 0; i < WEAPON_COMPONENT_COUNT; ++i)
                {
                    if(entity.AddPartials(ms_player_avatar_components[i], avatar, priority) == false)
                    {
                        return false;
                    }
                }
                return true;
			}
            // The pendant fills component indices 7 to 9: M_PENDANT, M_PENDANT_L and M_PENDANT_R.
            if (equipSlot == 10)
            {
                for (int i = 0; i < PENDANT_COMPONENT_COUNT; ++i)
                {
                    if (entity.AddPartials(ms_player_avatar_components[PENDANT_COMPONENT_START + i], avatar, priority) == false)
                    {
                        return false;
                    }
                }
                return true;
            }
            // Slots 1 to 3 use their slot prefix as the component name.
            return entity.AddPartials(prefix, avatar, priority);
		}

        private static readonly string ms_player_wing_sla = "M_WING";
	    //
	    // @brief 改变角色翅膀
	    //
        public static bool ChangeWing(Entity entity, string wingID)
	    {
		    if (entity == null)
		    {
			    return false;
		    }
            entity.RemovePrefixComponents(ms_player_wing_sla);
		    if (string.IsNullOrEmpty(wingID))
		    {
			    return true;
		    }
		    int priority = 4;
            return entity.AddPartials(ms_player_wing_sla, wingID, priority);
	    }

        //
        // @brief 改变翅膀
        //
        public static bool ChangeWing(Entity entity, ushort wingTypeID, ushort sex, ushort wingLevel)
        {
            if (entity == null)
            {
                return false;
            }
            // Wing level 0 means no wing: the wing component is removed and the call returns true.
            if (wingLevel == 0)
            {
                return ChangeWing(entity, (string)null);
            }
            WingDisplay display = WingDisplayData.Instance().GetWingDisplay(wingTypeID, wingLevel, true);
            if (display == null)
            {
                return false;
            }
            return ChangeWing(entity, display.Display);
        }

        private static readonly string ms_gem_prefix = "FX_GEM:";
        //
        // @brief 改变镶嵌的宝石在装备上的显示
        //
        public static bool ChangeGemDisplay(Entity entity, string display)
        {
            if (entity == null)
            {
                return false;
            }
            entity.RemovePrefixComponents(ms_gem_prefix);
            // An empty display, or "NULL" in any letter case, only clears the gem effect.
            if(string.IsNullOrEmpty(display) || display.ToUpperInvariant() == "NULL")
            {
                return true;
            }
            int priority = 4;
            return entity.AddAttachment(ms_gem_prefix, display,priority,1.0f);
        }

        public static bool ChangeGemDisplay(Entity entity, ushort gemTypeID, ushort gemLevel)
        {
            EffectDisplay gemEffectDisplayData = EffectDisplayData.Instance().GetGemDisplay(gemTypeID, gemLevel);
            if(gemEffectDisplayData == null)
            {
                // Missing gem data clears any shown gem effect, and the call returns false.
                ChangeGemDisplay(entity,(string)null);
                return false;
            }
            return ChangeGemDisplay(entity, gemEffectDisplayData.Resource);
         
        }
        

        //
        // @brief 改变角色形象的外部光效
        //
        public static void EnableAvatarOutline(
            Entity entity,
            ref Color color)
        {
            if(entity == null)
            {
                return;
            }
            // The outline covers the skeleton plus all 11 avatar components.
            entity.EnableComponentOutline("M_SKELETON" ,ref color);
            for (int i = 0; i < TOTAL_COMPONENT_COUNT; ++i)
            {
                entity.EnableComponentOutline(ms_player_avatar_components[i], ref color);
            }
        }

        //
        // @brief 关闭角色形象的外部光效
        //
        public static void DisableAvatarOutline(Entity entity)
        {
            if (entity == null)
            {
                return;
            }
            entity.DisableComponentOutline("M_SKELETON");
            for (int i = 0; i < TOTAL_COMPONENT_COUNT; ++i)
            {
                entity.DisableComponentOutline(ms_player_avatar_components[i]);
            }
        }

        /// <summary>
        /// Fixed tint shared by every see-through call and passed by reference.
        /// </summary>
        private static Color ms_avatar_trans_look_color = new Color(0.125f, 0.325f, 0.463f);
        //
        // @brief 开启角色透视
        //
        public static void EnableAvatarTransLook(Entity entity)
        {
            if (entity == null)
            {
                return;
            }
            // Unlike the outline, see-through leaves M_SKELETON out.
            for (int i = 0; i < TOTAL_COMPONENT_COUNT; ++i)
            {
                entity.EnableComponentTransLook(ms_player_avatar_components[i], ref ms_avatar_trans_look_color);
            }
        }

        //
        // @brief 关闭角色透视
        //
        public static void DisableAvatarTransLook(Entity entity)
        {
            if (entity == null)
            {
                return;
            }
            for (int i = 0; i < TOTAL_COMPONENT_COUNT; ++i)
            {
                entity.DisableComponentTransLook(ms_player_avatar_components[i]);
            }
        }

	    //
	    // @brief 改变角色形象
	    //
	    public static void ChangeAvatars(Entity entity, ushort sex, ushort job, List<ushort> avatars)
	    {
		    // Each list index is treated as an equip slot. Indices outside 0 to 3 and 10 are
		    // skipped, and failures are ignored.
		    int count = avatars.Count;
		    for(int i = 0; i < count; ++i)
		    {
			    if (IsAvatarSlot(i))
			    {
				    ChangeAvatar(entity, i, avatars[i], sex, job);
			    }
		    }
	    }

        public static void SetWeaponVisible(Entity entity, bool visible)
	    {
            if (entity == null)
            {
                return;
            }
            // Toggles only the three weapon components, indices 0 to 2.
            for (int i = 0; i < WEAPON_COMPONENT_COUNT; ++i)
            {
                entity.SetComponentVisible(ms_player_avatar_components[i], visible);
            }
	    }
        public static bool IsAvatarLoadComplete(Entity entity)
	    {
	        if (entity == null)
	        {
		        return false;
	        }
            // Only body, head and feet (slots 1 to 3) are checked, and each must report status 1.
            for (int i = 1; i <= 3; ++i)
            {
                int status = entity.GetComponentStatus(ms_player_item_slot[i]);
                if (status != 1)
                {
                    return false;
                }
            }
	        return true;
	    }

        public static bool IsWeaponLoadComplete(Entity entity)
	    {
            if (entity == null)
            {
                return false;
            }

            // A loaded M_WEAPON alone is enough. Otherwise both M_WEAPON_L and M_WEAPON_R must
            // report status 1.
            int status = entity.GetComponentStatus(ms_player_avatar_components[0]);
            if (status == 1)
            {
                return true;
            }
            for (int i = 1; i < WEAPON_COMPONENT_COUNT; ++i)
            {
                status = entity.GetComponentStatus(ms_player_avatar_components[i]);
                if (status != 1)
                {
                    return false;
                }
            }
            return true;
	    }

        //
        // @brief 将服务器发过来的装备包按照装备位重排列
        //
        public static void StandardizedAvatarItemList(List<ushort> avatarList, List<ushort> stdAvatarList)
        {
            // The output always has 12 entries, set to 0 first. Each equip item goes to the slot
            // given by its subclass. Unknown items, non-equip items and out-of-range slots are
            // skipped, and when two items map to the same slot, the later one wins.
            stdAvatarList.Clear();
            for (int i = 0; i < 12 ; ++i )
            {
                stdAvatarList.Add(0);
            }
            int count = avatarList.Count;
            for (int i = 0; i < count; ++i)
            {
                ushort itemTypeID = avatarList[i];
                if(itemTypeID == 0)
                {
                    continue;
                }
                ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(itemTypeID, true);
                if(itemTemplate == null || itemTemplate.IsEquip() == false)
                {
                    continue;
                }
                int equipSlot = EquipSlotHelper.GetEquipSlot(itemTemplate.ItemSubclass);
                if (equipSlot < 0 || equipSlot >= 12)
                {
                    continue;
                }
                stdAvatarList[equipSlot] = itemTypeID;
            }
        }

        /// <summary>
        /// Layout of the component array: weapons at 0 to 2, pendants at 7 to 9, and 11 entries in
        /// total.
        /// </summary>
        private const int WEAPON_COMPONENT_COUNT = 3;
        private const int PENDANT_COMPONENT_COUNT = 3;
        private const int PENDANT_COMPONENT_START = 7;
        private const int TOTAL_COMPONENT_COUNT = 11;
        private static string[] ms_player_avatar_components = new string[TOTAL_COMPONENT_COUNT]
        {
            "M_WEAPON",
            "M_WEAPON_L",
            "M_WEAPON_R",
            "M_BODY",
            "M_HEAD",
            "M_FEET",
            "M_RIDE_BODY",
            "M_PENDANT",
            "M_PENDANT_L",
            "M_PENDANT_R",
            "M_WING",
        };
    }
}
