/*
 * Decides whether the pet remake system has something to upgrade and forwards red point and button
 * updates to PetRemakeLogic. Index 4 of the base check logic is used throughout for the fighting
 * pet's soul upgrade check: RefreshRemakeImpl pairs IsCanRemakeByPetSoul with its cached getter,
 * and soul or fight pet changes mark that index dirty through SetRemakeChange. The inherited
 * material, money and role-level flags are gathered in PreUpdate and turned into a bit filter for
 * the fighting pet's RefreshPetRemake. They are cleared right afterwards, so each change is passed
 * on once.
 */
using UnityEngine;
using Data;
using Game.UI;
using Games.LogicObj;
using World;
using Engine;
using Engine.Utility;

namespace Game.GameLogic
{
    public class PetRemakeCheckLogic : RemakeCheckBaseLogic
    {
		private static PetRemakeCheckLogic instance = null;
		
		public PetRemakeCheckLogic()
		{
			SetPageCount(7);
		}
		
		public static PetRemakeCheckLogic Instance()
		{
			return instance == null ? instance = new PetRemakeCheckLogic() : instance;
		}
		
		protected override int GetSystemButtonID()
		{
			return 12;
		}
		
		protected override void RefreshRemakeImpl()
		{
			// The live check and the cached result for index 4 are handed to the base, which
			// compares them.
			CheckRemakeChange(4, IsCanRemakeByPetSoul, GetCanRemakeByPetSoul);
		}
		
		protected override bool IsTabEnable(int index)
		{
			return PetRemakeLogic.Instance().IsTabEnable(index);
		}

		protected override void PreUpdate(float elapsedTime)
		{
			// The base update runs first, so flags it raises in this frame are handled below in
			// the same call.
			base.PreUpdate(elapsedTime);
			
			if(_refreshByMaterial || _refreshByMoney || _refreshByRoleLevel)
			{
				UpdateFightPetRemake(_refreshByMaterial , _refreshByMoney , _refreshByRoleLevel);
				// The flags are cleared only after the refresh call, so every flag seen here
				// reaches UpdateFightPetRemake exactly once.
				_refreshByMaterial = false;
				_refreshByMoney = false;
				_refreshByRoleLevel = false;
			}	
		}
		
		public bool GetCanPetSoul()
		{
			return GetCanRemakeReal(4);
		}
		
		/// <summary>
		/// Marks index 4 dirty and passes the soul's index to PetRemakeLogic for both the level
		/// change and the can-level-up change.
		/// </summary>
		public void OnPetSoulCanLevelUpChange(PetInst petInst , PetSoulInst soulInst , bool changed)
		{
			SetRemakeChange(4 , true);
			PetRemakeLogic.Instance().OnPetSoulLevelChange(petInst , soulInst.soulIndex);
			PetRemakeLogic.Instance().OnPetSoulCanLevelUpChange(petInst , soulInst.soulIndex);
		}
		
		protected override void ShowRedPoint(int pageIndex , bool show)
		{
			PetRemakeLogic.Instance().ShowRedPoint(pageIndex , show);
		}
		
		protected override void PostUpdateSystemButton()
		{
			base.PostUpdateSystemButton();
			PetRemakeLogic.Instance().UpdateSystemButtonRedPoint();
		}
		
		/// <summary>
		/// A new fighting pet makes every condition stale, so all three flags are raised for the
		/// next PreUpdate and the soul check is marked dirty.
		/// </summary>
		public void OnFightPetChange()
		{
			_refreshByMaterial = true;
			_refreshByMoney = true;
			_refreshByRoleLevel = true;
			SetRemakeChange(4 , true);
		}

		private bool IsCanRemakeByPetSoul()
		{
			PetInst petInst = World.PetManager.Instance().GetFightPetInst();
			// With no fighting pet, the soul check reports nothing to upgrade.
			if(petInst == null)
			{
				return false;	
			}
			return petInst.CanAnySoulLevelUp();
		}

		private bool GetCanRemakeByPetSoul()
		{
			return GetCanRemakeReal(4);
		}

		private void UpdateFightPetRemake(bool materialChanged , bool moneyChanged , bool roleLevelChanged)
		{
			World.PetInst petInst = World.PetManager.Instance().GetFightPetInst();
			if(petInst == null)
			{
				return;
			}
			// The filter starts empty and gets one bit per changed condition; for example, if only
			// money changed, just the MoneyLimit bit is passed.
			uint conditionFilter = 0;
			
			if(materialChanged)
			{
				BitHelper.SetBit(ref conditionFilter , (uint)PetRemakeCondition.MaterialLimit);
			}
			if(moneyChanged)
			{
				BitHelper.SetBit(ref conditionFilter , (uint)PetRemakeCondition.MoneyLimit);
			}
			if(roleLevelChanged)
			{
				BitHelper.SetBit(ref conditionFilter , (uint)PetRemakeCondition.RoleLevelLimit);
			}
			petInst.RefreshPetRemake(conditionFilter);
		}
    }
}
