/*
 * Shared base for the pet remake pages. It fills a PetRemakeBasePage list with the pets that pass
 * IsNeedShowPet, which by default are the fighting pets, and keeps the selected pet's ID in
 * _selPetID. List rows and the selected pet's icon are refreshed as pet events arrive. OnEnter
 * rebuilds the list and picks a selection, preferring the ID that PetRemakeLogic remembers;
 * OnLeave clears both the selection and the page. SetPage must come before OnEnter, because
 * InitPetList does nothing without a page. Many event hooks are empty virtuals that subclasses
 * override.
 */
using UnityEngine;
using System.Collections.Generic;
using Engine;
using Data;
using Game.UI;
using Games.LogicObj;
using World;
using Pool = Engine.Pool;
using Engine.Utility;

namespace Game.GameLogic
{
	public class PetRemakeCoreBase
	{
		/// <summary>
		/// An ID of 0 means no pet is selected; SetSelectPet(0) clears the selection.
		/// </summary>
		protected const ulong INVALID_PET_ID = 0;
		protected PetRemakeBasePage _basePage;
		protected ulong _selPetID = 0;

		public PetRemakeCoreBase()
		{
		}

		public virtual void OnInit()
		{
		}

		public virtual void OnEnter()
		{
			InitPetList();
		}

		public virtual void OnLeave()
		{
			SetSelectPet(0);
			if (_basePage != null)
			{
				_basePage.Clear();
			}
		}

		public virtual void OnClear()
		{
		}

		public virtual void Update(float elapsedTime)
		{
		}

		public void SetPage(PetRemakeBasePage page)
		{
			_basePage = page;
		}

		protected virtual void InitPetList()
		{
			if (_basePage == null)
			{
				return;
			}
			// The rows are cleared before they are added again, so entering the page repeatedly
			// does not duplicate them.
			_basePage.RemoveAllPet();
			List<PetInst> mPetList = PetManager.Instance().pet_inst_list;
			foreach (PetInst pi in mPetList)
			{
				if(pi == null)
				{
					continue;
				}
				if(!IsNeedShowPet(pi))
				{
					continue;
				}
				UpdateOnePet(pi , false);
			}
			SelectFirstPet();
		}

		protected virtual bool IsNeedShowPet(PetInst petInstIns)
		{
			return PetLogic.IsFight(petInstIns);
		}

		protected virtual PetInst GetSelectPetInst()
		{
			if (_selPetID == 0)
			{
				return null;
			}
			return World.PetManager.Instance().GetPetInst(_selPetID);
		}

		protected virtual ulong GetPreSelPetID()
		{
			return PetRemakeLogic.Instance().GetSelPetID();
		}

		/// <summary>
		/// The index counts only shown pets. With a remembered ID, the first shown pet becomes the
		/// fallback and the loop stops at the remembered pet; for example, with shown pets A, B and
		/// C and B remembered, the result is index 1 and pet B. If the remembered pet is not shown,
		/// the result is the first shown pet at index 0. With no remembered ID, the first shown pet
		/// is taken at index 0. If no pet is shown, nothing is selected.
		/// </summary>
		protected virtual void SelectFirstPet()
		{
			ulong preSelPetID = GetPreSelPetID();
			int index = -1;
			ulong newSelPetID = 0;
			List<PetInst> mPetList = World.PetManager.Instance().pet_inst_list;
			int curIndex = -1;
			foreach (PetInst pi in mPetList)
			{
				if(pi == null)
				{
					continue;
				}
				if(!IsNeedShowPet(pi))
				{
					continue;
				}
				++curIndex;
				if(preSelPetID != 0)
				{
					if(newSelPetID == 0)
					{
						newSelPetID = pi.PetInstID;
					}
					if(pi.PetInstID == preSelPetID)
					{
						newSelPetID = preSelPetID;
						index = curIndex;
						break;
					}
				}
				else
				{
					newSelPetID = pi.PetInstID;
					index = 0;
					break;
				}
			}
			if(index == -1)
			{
				index = 0;
			}
			if(newSelPetID > 0)
			{
				// The index matches the row order because InitPetList walks the same list with the
				// same filter.
				_basePage.SelectPet(index);
				SetSelectPet(newSelPetID);
			}
		}

		public virtual void UpdateOnePet(PetInst petInstIns , bool update)
		{
			if(petInstIns == null)
			{
				return;
			}
			PetListItemData petData = Pool.SimplePool<PetListItemData>.FromPool();
			petData.petInstID = petInstIns.PetInstID;
			petData.petLevel = RoleDataLogic.GetLevelText(petInstIns.Level);
			petData.petTemplateID = petInstIns.PetTemplateID;
			petData.isFightPet = petInstIns.IsFight();
			
			// true refreshes an existing row; false appends a new one.
			if(update)
			{
				_basePage.UpdatePet(petData);
			}
			else
			{
				_basePage.AddPet(petData);
			}
		}

		public virtual void OnTriggerPet(ulong petInstID)
        {
			PetInst petInst = World.PetManager.Instance().GetPetInst(petInstID);
			if(petInst == null)
			{
				return;
			}
			// With client pre-check on, clicking a locked pet is ignored and the current selection
			// stays.
			if(DebugLogic.Instance().GetClientPreCheck() && !CanPutupPet(petInst))
			{
				return;
			}
			SetSelectPet(petInstID);
        }

		public virtual void OnTriggerRemake()
		{
		}

		public virtual void OnTriggerRemakeConsume(int index)
		{
		}

		public virtual void OnTriggerPreview()
		{
		}

		/// <summary>
		/// The old selection is cleared first, so OnCancelSelectPet runs with _selPetID already at
		/// 0. The new ID is then stored and the info is redrawn, which also happens when the new ID
		/// is 0.
		/// </summary>
		protected void SetSelectPet(ulong selID)
		{
			if (_selPetID != 0)
			{
				PetInst oldSelInst = World.PetManager.Instance().GetPetInst(_selPetID);
				if (oldSelInst != null)
				{
				}
				_selPetID = 0;
				OnCancelSelectPet();
			}
			
			_selPetID = selID;
			if (_selPetID != 0)
			{
				PetInst petInst = World.PetManager.Instance().GetPetInst(_selPetID);
				if (petInst != null)
				{
				}
			}
			UpdateSelPetInfo();
			PostUpdateSelPetInfo();
		}

		protected virtual void OnCancelSelectPet()
		{
		}

		protected virtual void UpdateSelPetInfo()
		{
			ClearSelPetInfo();
			_UpdateSelPetInfoIcon();
		}

		protected virtual void PostUpdateSelPetInfo()
		{
		}

		private void _UpdateSelPetInfoIcon()
		{
			// The icon is drawn only when PetRemakeLogic reports this core as the active one.
			if(!IsCurLogic())
			{
				return;
			}
			PetInst selPetInst = GetSelectPetInst();
			if (selPetInst != null)
			{
				PetDisplay petDisplay = selPetInst.GetPetDisplay();
				PetTemplate petTemplate = selPetInst.GetPetTemplate();
				if(petDisplay == null || petTemplate == null)
				{
					return;
				}
				
				// The quality enum value indexes the quality sprite table.
				_basePage.SetPetIcon(petDisplay.Icon , GlobalStringData.ITEM_QUALITY_SPRITE[(int)petTemplate.PetQualityType]);
			}
		}

		public virtual bool IsCurLogic()
		{
			return PetRemakeLogic.Instance().IsCurLogic(this);
		}

		protected virtual void ClearSelPetInfo()
		{
			if (_basePage != null)
			{
				_basePage.ClearSelPetInfo();
			}
		}

		protected bool CanPutupPet(PetInst petInst)
		{
			if (petInst.IsLock() == true)
			{
				return false;
			}
			return true;
		}

		public virtual void OnPetRemove(ulong removePetID)
		{
			// The selection is dropped before the row is removed, so the info area does not keep
			// showing the removed pet.
			if (_selPetID == removePetID)
			{
				SetSelectPet(0);
			}
			_basePage.RemovePet(removePetID);
		}

		public virtual void OnPetAdd(PetInst petInstIns)
		{
			UpdateOnePet(petInstIns , true);
		}

		public virtual void OnPetUpdate(PetInst petInstIns)
        {
            // The detail info is redrawn only for the selected pet, but the pet's row is always
            // refreshed.
            if (_selPetID == petInstIns.PetInstID)
			{
			    UpdateSelPetInfo();
			}
            UpdateOnePet(petInstIns , true);
		}

		public virtual void OnPetStarLevelChange(World.PetInst petInst)
		{
		}

		public virtual void OnPetStrengthenLevelChange(World.PetInst petInst)
		{
		}

		public virtual void OnBagItemChange()
		{
		}
		
		public virtual void OnRoleMoneyChange()
		{
		}
		
		public virtual void OnRoleSMoneyChange()
		{
		}
		
		public virtual void OnRoleBindSMoneyChange()
		{
		}

		public virtual void OnPetLevelChange(World.PetInst petInst)
		{
			UpdateOnePet(petInst , true);
		}
		
		public virtual void OnPetSoulLevelChange(World.PetInst petInst , int soulIndex)
		{
			UpdateOnePet(petInst , true);
		}
		
		public virtual void OnPetPropertyChange(World.PetInst petInst , ushort infoType , int value)
		{
		}

		public virtual void OnPetTrainPropertyChange(World.PetInst petInst , ushort growType , int point)
		{
		}

		public virtual void OnPetExpChange(World.PetInst petInst)
		{
		}
		
		public virtual void OnPetFightChange(ulong oldFightID , ulong newFightID)
		{
			// Both the old and the new fighting pet are refreshed because each row carries
			// isFightPet; an ID of 0 or an unknown ID returns null and is skipped.
			World.PetInst petInst = World.PetManager.Instance().GetPetInst(oldFightID);
			if(petInst != null)
			{
				UpdateOnePet(petInst , true);
			}
			petInst = World.PetManager.Instance().GetPetInst(newFightID);
			if(petInst != null)
			{
				UpdateOnePet(petInst , true);
			}
		}

		public virtual void OnPetRideChange(ulong oldRideID , ulong newRideID)
		{
			// The old and new ridden pets are refreshed the same way.
			World.PetInst petInst = World.PetManager.Instance().GetPetInst(oldRideID);
			if(petInst != null)
			{
				UpdateOnePet(petInst , true);
			}
			petInst = World.PetManager.Instance().GetPetInst(newRideID);
			if(petInst != null)
			{
				UpdateOnePet(petInst , true);
			}
		}

		public virtual bool IsShowRedPoint()
		{
			return false;
		}

		public virtual void OnBagItemAdd(World.Item.ItemInst item)
		{
		}

		public virtual void OnBagItemRemove(ushort bagType , ushort index)
		{
		}

		public virtual void OnBagItemUpdate(World.Item.ItemInst item)
		{
		}

		public virtual void OnStrengthenFailCountChange(World.PetInst petInst)
		{
		}

		public virtual void OnStarFailCountChange(World.PetInst petInst)
		{
		}
	}
}
