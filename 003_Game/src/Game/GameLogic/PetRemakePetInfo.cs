/*
 * Drives the pet info page. It shows the selected pet's name, level, quality, star, experience,
 * combat value, attack, growth, detail properties and 3D model, along with the owned pet count and
 * the pet experience items in the bag. It builds on the shared core by overriding UpdateSelPetInfo
 * to fill these fields and by reacting to level, experience and fight changes of the selected pet.
 * The constructor stores each new object in a static field, so Instance() returns the last one
 * built, or null before any exists. The remake button toggles the selected pet's fight state, and
 * OnPetFightChange keeps its label in step.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using Game.UI;
using Games.LogicObj;
using World;
using Pool = Engine.Pool;
using World.AoI;
using Engine;
using Engine.Utility;

namespace Game.GameLogic
{
	public class PetRemakePetInfo : PetRemakeCoreBase
	{
		private PetInfoPage _petInfoPage;
		private GameObject _petDisplayContainer;
		private AvatarShow _petAvatar = new AvatarShow();
		/// <summary>
		/// Taken from PetDisplay.UIModelScale when a model is created, and applied when the avatar
		/// is placed in the container.
		/// </summary>
		private float _petUIModelScale = 1f;
		private static PetRemakePetInfo mInstance = null;

		public PetRemakePetInfo()
		{
			mInstance = this;
		}

		public static PetRemakePetInfo Instance()
		{
			return mInstance;
		}

		public void SetPetInfoPage(PetInfoPage page)
		{
			_petInfoPage = page;
			SetPage(page);
			if(page != null)
			{
				// The model is placed under the page's JobContainer; without a page there is
				// nowhere to place it.
				_petDisplayContainer = _petInfoPage.JobContainer;
			}
			else
			{
				_petDisplayContainer = null;
			}
		}

		private void _UpdateUIModelTransform()
		{
			// The avatar is positioned and shown only when a container exists.
			if(_petDisplayContainer != null && _petAvatar != null)
			{
				_petAvatar.SetTransformByUI(_petDisplayContainer , _petUIModelScale);
				_petAvatar.ShowAvatar();
			}
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			UpdateOwnCount();
			UpdatePetExpItem();
		}

		public override void OnLeave()
		{
			base.OnLeave();
			// The model is destroyed on leave and created again for the next selection.
			_petAvatar.DestroyAvatar();
		}

		private void UpdatePetDisplay(PetInst petInstIns)
		{
			// A null pet removes the model; this is the path taken when nothing is selected.
			if(petInstIns == null)
			{
				_petAvatar.DestroyAvatar();
				return;
			}
			PetDisplay petDisplay = petInstIns.GetPetDisplay();
			if(petDisplay != null)
			{
				_petAvatar.CreateAvatar(petDisplay.PetModel_male);
				// The scale is read after the model is created and applied in
				// _UpdateUIModelTransform.
				_petUIModelScale = petDisplay.UIModelScale;
				_UpdateUIModelTransform();
			}
		}
		
		private void UpdateDetailProperty(PetInst petInstIns)
		{
			// The list is cleared first, so a missing pet or template leaves the property list
			// empty.
			_petInfoPage.RemoveAllProperty();
			if(petInstIns == null)
			{
				return;
			}
			PetTemplate petTemplate = petInstIns.GetPetTemplate();
			if(petTemplate == null)
			{
				return;
			}
			CombatTemplate combatTemplate = CombatTemplateData.Instance().GetCombatTemplate(
				3 , petTemplate.CombatID , 0 , true);
			if(combatTemplate != null)
			{
				ushort growthRate = petInstIns.GetGrowthRate();
				// The current level and the next level are passed with the same growth rate for
				// both; for example, a level 10 pet passes 10 and 11.
				CombatPropertyHelper.UpdatePetDetalProperty(MainPlayer.Instance().GetJob() , petInstIns.Level
					, (ushort)(petInstIns.Level + 1) , growthRate , growthRate , _petInfoPage , combatTemplate , null);
			}
		}

		private void UpdateCombatValue(PetInst petInstIns)
		{
			if(_petInfoPage == null)
			{
				return;
			}
			string combatValue = string.Format("{0}" , petInstIns.GetCombatValue());
			_petInfoPage.SetCombatValue(combatValue);
		}

		protected override void UpdateSelPetInfo()
		{
			// The base call clears the info and draws the icon before the fields are filled.
			base.UpdateSelPetInfo();

			if (_selPetID != 0)
			{
				PetInst petInst = World.PetManager.Instance().GetPetInst(_selPetID);
                if (petInst != null)
                {
					PetTemplate petTemplate = petInst.GetPetTemplate();
					if(petTemplate == null)
					{
						// Without a template, the fields stay as the base call cleared them.
						return;
					}
					string strName = "";

					UpdateCombatValue(petInst);
					
					// The quality enum value indexes both the colour table and, below, the quality
					// name table.
					strName = GlobalStringData.FormatColorText(petTemplate.PetName , GlobalStringData.PET_QUALITY_COLOR[(int)petTemplate.PetQualityType]);
					_petInfoPage.SetPetName(strName);

					UpdatePetLevel(petInst);
					
					strName = GlobalStringData.PET_QUALITY_NAME[(int)petTemplate.PetQualityType];
					_petInfoPage.SetPetQuality(strName);

					_petInfoPage.SetPetStar(petInst.GetStarLevel());

					UpdatePetExp(petInst);
					
					if(petInst.IsFight())
					{
						_petInfoPage.SetRemakeButtonText(GlobalStringData.PET_CANCEL_FIGHT);
					}
					else
					{
						_petInfoPage.SetRemakeButtonText(GlobalStringData.PET_SET_FIGHT);
					}
					
					UpdatePetDisplay(petInst);
					UpdateDetailProperty(petInst);
					// Attack uses the template's growth rate, while the detail properties use the
					// pet's own GetGrowthRate.
					uint attack = CombatValueManager.Instance().GetPetAttack(petTemplate , petInst.Level , petTemplate.GrowthRate);
					strName = string.Format("{0}" , attack);
					_petInfoPage.SetPetAttack(strName);

					strName = string.Format("{0}" , petTemplate.GetShowGrowthRate());
					_petInfoPage.SetPetGrowth(strName);

					PetDisplay petDisplay = petInst.GetPetDisplay();
					if(petDisplay != null)
					{
						strName = string.Format(GlobalStringData.PET_MAIN_PROPERTY , petDisplay.PetCharacter);
						_petInfoPage.SetMainProperty(strName);
					}
                }
			}
			else
			{
				// With no selection, the model is removed.
				UpdatePetDisplay(null);
			}
		}

		public void UpdateOwnCount()
		{
			if(_petInfoPage == null)
			{
				return;
			}
			int petCount = World.PetManager.Instance().GetPetCount();
			string petCountText = string.Format(GlobalStringData.TWO_VALUE_FORMAT , petCount , (ushort)32);
			_petInfoPage.SetPetCount(petCountText);
		}

		private void UpdatePetLevel(PetInst petInst)
		{
			string petLevel = RoleDataLogic.GetLevelText(petInst.Level);
			_petInfoPage.SetPetLevel(petLevel);
		}

		private void UpdatePetExp(PetInst petInst)
		{
			RoleLevelExp roleLevelExp = RoleLevelExpData.Instance().GetRoleLevelExp(petInst.Level);
			if(roleLevelExp != null)
			{
				// The float cast avoids integer division; for example, 250 exp against a
				// PetUpperExp of 1000 fills the bar to 0.25.
				float expRate = petInst.Exp / (float)roleLevelExp.PetUpperExp;
				_petInfoPage.SetExpBar(expRate);
				string expText = string.Format(GlobalStringData.TWO_VALUE_FORMAT , petInst.Exp , roleLevelExp.PetUpperExp);
				_petInfoPage.SetPetExp(expText);
			}
		}

		public override void OnPetLevelChange(World.PetInst petInst)
		{
			// The base call refreshes the pet's row for every pet; the detail fields are refreshed
			// only for the selected one.
			base.OnPetLevelChange(petInst);
			if(_selPetID == petInst.PetInstID)
			{
				UpdateCombatValue(petInst);
				UpdatePetLevel(petInst);
				UpdatePetExp(petInst);
				UpdateDetailProperty(petInst);
			}
		}
		
		public override void OnPetExpChange(World.PetInst petInst)
		{
			if(petInst.PetInstID == _selPetID)
			{
				UpdatePetExp(petInst);
			}
		}

		public override void OnTriggerRemake()
		{
			if(_selPetID == 0)
			{
				Module.Log.Error("PetRemakePetInfo.OnTriggerRemake no sel pet");
				return;
			}
			PetInst petInst = PetManager.Instance().GetPetInst(_selPetID);
			if(petInst == null)
			{
				return;
			}
			// The request asks for the opposite of the current state: a fighting pet is asked to
			// stop, any other pet to fight.
			PetLogic.Instance().RequestSetPetFight(petInst , !petInst.IsFight());
		}

		public override void OnPetFightChange(ulong oldFightID , ulong newFightID)
		{
			base.OnPetFightChange(oldFightID , newFightID);
			// The label switches to cancel when the selected pet becomes the fighting pet.
			if(newFightID == _selPetID)
			{
				_petInfoPage.SetRemakeButtonText(GlobalStringData.PET_CANCEL_FIGHT);
			}
			// The label switches back only when the selected pet stops fighting and no other pet
			// takes its place.
			if(oldFightID == _selPetID && newFightID == 0)
			{
				_petInfoPage.SetRemakeButtonText(GlobalStringData.PET_SET_FIGHT);
			}
		}

		public void OnTriggerDropPet()
		{
			if(_selPetID == 0)
			{
				Module.Log.Error("PetRemakePetInfo.OnTriggerDropPet no sel pet");
				return;
			}
			PetLogic.Instance().RequestDropPet(_selPetID);
		}

		private void UpdatePetExpItem()
		{
			// Nothing is drawn unless this core is the active one.
			if(_petInfoPage == null || !IsCurLogic())
			{
				return;
			}
			
			// The item list is cleared and then rebuilt from the whole bag, so repeated entries do
			// not duplicate items.
			_petInfoPage.RemoveAllPetExpItem();
			
			List<World.Item.ItemInst> itemList = World.Item.BagManager.Instance().Container;
			
			foreach(World.Item.ItemInst item in itemList)
			{
				if(item == null)
				{
					continue;
				}
				if(item.itemTemplate == null)
				{
					continue;
				}
				if(!item.itemTemplate.IsPetExpItem())
				{
					continue;
				}
				_UpdateOnePetExpItem(item , false);
			}
		}
		
		public void OnPetExpItemRemove(ushort globalIndex)
		{
			if(IsCurLogic())
			{
				_petInfoPage.RemovePetExpItem(globalIndex);
			}
		}

		public void OnPetExpItemUpdate(World.Item.ItemInst item)
		{
			if(IsCurLogic())
			{
				_UpdateOnePetExpItem(item , true);
			}
		}

		public void OnPetExpItemAdd(World.Item.ItemInst item)
		{
			if(IsCurLogic())
			{
				_UpdateOnePetExpItem(item , false);
			}
		}

		private void _UpdateOnePetExpItem(World.Item.ItemInst item , bool update)
		{
			// The filter is repeated here so that add and update events for other items are
			// ignored.
			if(item == null || item.itemTemplate == null)
			{
				return;
			}
			if(!item.itemTemplate.IsPetExpItem())
			{
				return;
			}

			ItemUseListItemData itemData = Pool.SimplePool<ItemUseListItemData>.FromPool();
			itemData.globalIndex = item.global_index;
			itemData.useSource = 1;
			
			if(update)
			{
				_petInfoPage.UpdatePetExpItem(itemData);
			}
			else
			{
				_petInfoPage.AddPetExpItem(itemData);
			}
		}

		/// <summary>
		/// Returns false silently when nothing is selected, and shows a system message when the
		/// selected pet is not fighting.
		/// </summary>
		public bool CanUsePetExpItem()
		{
			PetInst petInst = GetSelectPetInst();
			if(petInst == null)
			{
				return false;
			}
			if(!petInst.IsFight())
			{
				SystemInfoManager.Instance().ShowSystemInfo(9125);
				return false;
			}
			return true;
		}
	}
}
