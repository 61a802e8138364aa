/*
 * Lets the player tick several pets on a resolve page and shows what resolving them would cost in
 * each currency and what items it would return. Ticked pet instance IDs are kept in palPetIDList.
 * Ticking or unticking a pet redraws its row and sets mb_Dirty, and the next Update rebuilds the
 * result list and the cost text once. Money-change events refresh only the cost text.
 * OnTriggerRemake may run client-side checks on bag space and on the cached costs, then asks for
 * confirmation, and only the confirm callback sends the ticked IDs to the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Proto = TELNERIO.Proto;
using TELNERIO.Proto;
using Data;
using World;
using World.Item;
using World.Role;
using Engine.Pool;
using Module;
using Engine;
using manager;
using Game.UI;
using Game.UI;

namespace Game.GameLogic
{
	public class PetRemakeResolve : PetRemakeCoreBase
	{
		/// <summary>
		/// Typed view of the page, kept alongside the base class's page so resolve-specific calls
		/// such as SetConsume and AddResult can be made.
		/// </summary>
		private PetResolvePage m_Page = null;
		/// <summary>
		/// Set by any change to the ticked set and consumed in Update, so several changes in one
		/// frame cause one rebuild.
		/// </summary>
		private bool mb_Dirty = false;
		/// <summary>
		/// Instance IDs of ticked pets, in ticking order; a pet is ticked exactly when its ID is in
		/// this list.
		/// </summary>
		private List<ulong> palPetIDList = new List<ulong>();
		
		//不含天尊和元神
		private ushort[] aryExceptPetSoul = new ushort[]{
			(ushort)EPetSkillType.PST_Base,
			(ushort)EPetSkillType.PST_Talent,
			(ushort)EPetSkillType.PST_Special,
			(ushort)EPetSkillType.PST_Help,
			(ushort)EPetSkillType.PST_HideWeapon
		};

		/// <summary>
		/// Pooled rows of the item-yield preview; each entry goes back to the pool in
		/// RemoveAllResult.
		/// </summary>
		private List<ResolveResultHelper> lstResultHelper = new List<ResolveResultHelper>();
		/// <summary>
		/// Total cost per consume type, indexed by ConsumeType; it is only refilled in
		/// SetConsumeText, so OnTriggerRemake checks the totals from the last refresh.
		/// </summary>
		private int[] consumeCache = new int[9];

		/// <summary>
		/// Scratch copy used while unticking everything, so the main list can be cleared before
		/// rows are redrawn.
		/// </summary>
		private List<ulong> palTemp = new List<ulong>();

		public PetRemakeResolve()
			: base()
		{
		}

		public void SetPetResolvePage(PetResolvePage page)
		{
			m_Page = page;
			SetPage(page);
		}

		/// <summary>
		/// On leaving, every pet is unticked and the preview emptied; the dirty flag makes the next
		/// Update redraw the cost as zero.
		/// </summary>
		public override void OnLeave()
		{
			base.OnLeave();

			PetListUnCheckAll();
			RemoveAllResult();
			mb_Dirty = true;
		}
		
		/// <summary>
		/// A removed pet is unticked so its ID cannot stay in the list sent to the server.
		/// </summary>
		public override void OnPetRemove(ulong _idPet)
		{
			base.OnPetRemove(_idPet);
			
			ChangeUnCheck(_idPet);
		}

		/// <summary>
		/// Deferred rebuild: the result list and cost text are recomputed here rather than on every
		/// tick change.
		/// </summary>
		public override void Update(float deltaTime)
		{
			base.Update(deltaTime);

			if (mb_Dirty)
			{
				mb_Dirty = false;

				UpdatePetResolveResult();
				SetConsumeText();
			}
		}

		public override void OnRoleMoneyChange()
		{
			base.OnRoleMoneyChange();

			SetConsumeText();
		}

		public override void OnRoleBindSMoneyChange()
		{
			base.OnRoleBindSMoneyChange();
			
			SetConsumeText();
		}

		public override void OnRoleSMoneyChange()
		{
			base.OnRoleSMoneyChange();

			SetConsumeText();
		}

		/// <summary>
		/// Rebuilds consumeCache from the ticked pets, then shows one entry per consume type with a
		/// positive total, colouring it red when the player cannot afford it.
		/// </summary>
		private void SetConsumeText()
		{
			for (int i = 0, imax = consumeCache.Length; i < imax; ++i)
			{
				consumeCache[i] = 0;
			}

			// Pets no longer found by PetManager come back null and add nothing.
			for (int i = 0, imax = palPetIDList.Count; i < imax; ++i)
			{
				ulong petInstId = palPetIDList[i];
				PetInst pet = PetManager.Instance().GetPetInst(petInstId);
				AddToConsumeCache(pet);
			}
			
			m_Page.RemoveAllConsume();

			int consumeCount = 0;
			int consumeMoneyTypeID = 0; //货币类型
			int consumeIndex = 0;
			// Index 0 is skipped for display; page slots are filled in order, so with costs only
			// in types 2 and 5 they go to slots 0 and 1.
			for (int i = 1; i < consumeCache.Length; ++i)
			{
				consumeCount = consumeCache[i];
				if (consumeCount <= 0) continue;

				// Looks up which currency icon to show for this consume type.
				ConsumeHelper.GetPublicConsumeMoneyType((ushort)i, out consumeMoneyTypeID);

				string strConsumeCount = consumeCount.ToString();
				bool bEnough = ConsumeHelper.IsConsumeEnough((ushort)i, consumeCount);
				if (!bEnough)
				{
					strConsumeCount = GlobalStringData.FormatColorText(strConsumeCount, GlobalStringData.COLOR_RED);
				}

				m_Page.SetConsume(consumeIndex++, consumeMoneyTypeID, strConsumeCount);
			}
		}

		//计算消费
		private void AddToConsumeCache(PetInst petInst)
		{
			// A pet adds the cost of its star level, its level and the level of each of the five
			// soul types in aryExceptPetSoul, each looked up by pet quality.
			if (petInst == null) return;
			
			PetTemplate template = petInst.GetPetTemplate();
			if (template == null) return;

			PetResolveTemplate resolveTemplate = null;
			
			//星级消费
			resolveTemplate = PetResolveData.Instance().GetResolveTemplate(template.PetQualityType, (ushort)PetResolveRepairEnum.PRRE_Star, petInst.StarLevel);
			AddToConsumeCache(resolveTemplate);
			
			//等级消费
			resolveTemplate = PetResolveData.Instance().GetResolveTemplate(template.PetQualityType, (ushort)PetResolveRepairEnum.PRRE_Upgrade, petInst.Level);
			AddToConsumeCache(resolveTemplate);

			// The soul instance is read by array position, so the order of aryExceptPetSoul must
			// match the order GetSoulInst uses.
			for (int i = 0; i < aryExceptPetSoul.Length; ++i)
			{
				resolveTemplate = PetResolveData.Instance().GetResolveTemplate(template.PetQualityType, aryExceptPetSoul[i], petInst.GetSoulInst(i).level);
				AddToConsumeCache(resolveTemplate);
			}
		}

		private void AddToConsumeCache(PetResolveTemplate resolveTemplate)
		{
			if (resolveTemplate == null) return;

			List<PublicConsumeInfo> lstConsumeInfo = resolveTemplate.GetConsumeData();
			foreach (PublicConsumeInfo consumeInfo in lstConsumeInfo)
			{
				// Costs of the same type add up; for example two templates each asking 100 of type
				// 2 give consumeCache[2] = 200.
				consumeCache[consumeInfo.ConsumeType] += consumeInfo.ConsumeCount;
			}
		}

		#region 分解表格
		/// <summary>
		/// Empties the preview, then collects one result row per resolve output of every ticked pet
		/// and numbers the rows from 0.
		/// </summary>
		private void UpdatePetResolveResult()
		{
			RemoveAllResult();
			m_Page.RemoveAllResult();

			for (int i = 0, imax = palPetIDList.Count; i < imax; ++i)
			{
				ulong petInstId = palPetIDList[i];
				PetInst pet = PetManager.Instance().GetPetInst(petInstId);
				CreateResult(pet);
			}

			// Rows are not merged by item, so the same item from two pets shows as two rows.
			ushort i_ListIndex = 0;
			foreach (ResolveResultHelper helper in lstResultHelper)
			{
				SimpleRewardListItemData itemData = SimplePool<SimpleRewardListItemData>.FromPool();
				itemData.rewardIndex = i_ListIndex++;
				itemData.itemTemplateID = helper.itemTemplateID;
				itemData.count = string.Format("{0}", helper.itemCount);
				m_Page.AddResult(itemData);
			}
		}

		/// <summary>
		/// Uses the same template lookups as the cost calculation, so the preview and the cost
		/// always cover the same star, level and soul entries.
		/// </summary>
		private void CreateResult(PetInst _petInst)
		{
			if (_petInst == null)
			{
				return;
			}
			
			PetTemplate template = _petInst.GetPetTemplate();
			if (template == null) return;

			PetResolveTemplate resolveTemplate = null;
			
			//星级消费
			resolveTemplate = PetResolveData.Instance().GetResolveTemplate(template.PetQualityType, (ushort)PetResolveRepairEnum.PRRE_Star, _petInst.StarLevel);
			CreateResult(resolveTemplate);
			
			//等级消费
			resolveTemplate = PetResolveData.Instance().GetResolveTemplate(template.PetQualityType, (ushort)PetResolveRepairEnum.PRRE_Upgrade, _petInst.Level);
			CreateResult(resolveTemplate);

			for (int i = 0; i < aryExceptPetSoul.Length; ++i)
			{
				resolveTemplate = PetResolveData.Instance().GetResolveTemplate(template.PetQualityType, aryExceptPetSoul[i], _petInst.GetSoulInst(i).level);
				CreateResult(resolveTemplate);
			}
		}

		private void CreateResult(ushort petQualityType, ushort strType, ushort strLevel)
		{
			PetResolveTemplate resolveTemplate = PetResolveData.Instance().GetResolveTemplate(petQualityType, strType, strLevel);
			CreateResult(resolveTemplate);
		}

		private void CreateResult(PetResolveTemplate resolveTemplate)
		{
			if (resolveTemplate == null) return;

			List<PetResolveResult> lstResult = resolveTemplate.GetResolveResult();
			foreach (PetResolveResult result in lstResult)
			{
				CreateResult(result);
			}
		}

		private void CreateResult(PetResolveResult resolveResult)
		{
			if (resolveResult == null) return;

			// Entries with no item or a zero count are dropped from the preview.
			if (resolveResult.ResultID == 0 || resolveResult.ResultCount == 0)
			{
				return;
			}
			
			ResolveResultHelper helper = SimplePool<ResolveResultHelper>.FromPool();
			helper.itemTemplateID = resolveResult.ResultID;
			helper.itemCount = resolveResult.ResultCount;
			lstResultHelper.Add(helper);
		}

		/// <summary>
		/// Returns every helper to the pool before clearing the list; the page check allows this to
		/// run before a page is set.
		/// </summary>
		private void RemoveAllResult()
		{
			foreach (ResolveResultHelper helper in lstResultHelper)
			{
				SimplePool<ResolveResultHelper>.ToPool(helper);
			}
			lstResultHelper.Clear();

			if (null != m_Page)
			{
				m_Page.RemoveAllResult();
			}
		}

		/// <summary>
		/// Pooled pair of item template ID and count for one preview row.
		/// </summary>
		private class ResolveResultHelper : SimplePool<ResolveResultHelper>, IPool<ResolveResultHelper>
		{
			public ushort itemTemplateID;
			public int itemCount;

			public ResolveResultHelper() 
				: base()
			{
			}

			/// <summary>
			/// Clears both fields so a reused helper carries no data from its last use.
			/// </summary>
			public new ResolveResultHelper Reset()
			{
				this.itemTemplateID = 0;
				this.itemCount = 0;
				return this;
			}
		}
		#endregion
		
		/// <summary>
		/// Clicking a pet toggles its tick; pets that are fighting cannot be ticked.
		/// </summary>
		public override void OnTriggerPet(ulong _idPet)
		{
			PetInst pet = PetManager.Instance().GetPetInst(_idPet);
			if (pet==null)
			{
				return;
			}
			
			//已经出战
			if (pet.IsFight()) 
			{
				return;
			}
			
			if (IsChecked(_idPet))
			{
				ChangeUnCheck(_idPet);
			}
			else
			{
				ChangeCheck(_idPet);
			}
		}

		/// <summary>
		/// Builds a list row for one pet, redrawing the existing row when _forceUpdate is true and
		/// adding a new row otherwise.
		/// </summary>
		public override void UpdateOnePet(PetInst _inst, bool _forceUpdate)
		{
			if (_inst==null)
			{
				return;
			}

			PetListItemData itemData = SimplePool<PetListItemData>.FromPool();
			itemData.petInstID = _inst.PetInstID;
			itemData.petLevel = RoleDataLogic.GetLevelText(_inst.Level);
			itemData.petTemplateID = _inst.PetTemplateID;
			itemData.isFightPet = _inst.IsFight();
			itemData.showCheckBox = true;
			itemData.isCheck = IsChecked(_inst.PetInstID);
			// A fighting pet shows a status text in place of its checkbox.
			if (_inst.IsFight())
			{
				itemData.petStatus = GlobalStringData.PET_ALREADY_FIGHT;
				itemData.showCheckBox = false;
			}
			if (_forceUpdate)
			{
				this._basePage.UpdatePet(itemData);
			}
			else
			{
				this._basePage.AddPet(itemData);
			}
		}
		
		private bool IsChecked(ulong _idPet)
		{
			return palPetIDList.IndexOf(_idPet) >= 0;
		}

		/// <summary>
		/// Unticks all pets and redraws each of their rows; the list is cleared before the redraw
		/// so IsChecked is already false for every row.
		/// </summary>
		private void PetListUnCheckAll()
		{
			if (null == m_Page) return;

			palTemp.Clear();
			palTemp.AddRange(palPetIDList);

			palPetIDList.Clear();

			for (int wjSimpleIndex = 0, wjLength = palTemp.Count; wjSimpleIndex < wjLength; ++wjSimpleIndex)
			{
				PetInst pet = PetManager.Instance().GetPetInst(palTemp[wjSimpleIndex]);
				if (pet != null)
				{
					UpdateOnePet(pet, true);
				}
			}
		}

		/// <summary>
		/// The pet is removed from the list before its row is redrawn, so the row reads as
		/// unchecked.
		/// </summary>
		private void ChangeUnCheck(ulong _idPet)
		{
			palPetIDList.Remove(_idPet);

			PetInst petInst = PetManager.Instance().GetPetInst(_idPet);
			if (petInst != null)
			{
				UpdateOnePet(petInst, true);
			}
			
			mb_Dirty = true;
		}
		
		/// <summary>
		/// The ID is added before the redraw so the row reads as checked.
		/// </summary>
		private void ChangeCheck(ulong _idPet)
		{
			palPetIDList.Add(_idPet);
			
			PetInst pet = PetManager.Instance().GetPetInst(_idPet);
			if (null!=pet)
			{
				UpdateOnePet(pet, true);
			}
			
			mb_Dirty = true;
		}
		
		/// <summary>
		/// Does nothing when no pet is ticked; client-side checks run only when pre-checking is
		/// enabled.
		/// </summary>
		public override void OnTriggerRemake()
		{
			if (palPetIDList.Count == 0)
			{
				return;
			}

			if (true == DebugLogic.Instance().GetClientPreCheck())
			{
				// Resolving needs at least one free bag slot.
				if (BagManager.Instance().GetEmptySlotCount() <= 0)
				{
					//包裹已满
					SystemInfoManager.Instance().ShowSystemInfo(7003);
					return;
				}

				// Every cached cost total is checked, and the first type that cannot be paid shows
				// its cause and stops.
				for(ushort type = 0; type < consumeCache.Length; ++type)
				{
					if (consumeCache[type] > 0)
					{
						uint retCode = ConsumeTemplate.CantConsume(type, 0, consumeCache[type]);
						if (retCode != 0)
						{
							AutoBuyLogic.Instance().ShowCantConsumeCause(retCode);
							return;
						}
					}
				}
			}

			// The request is sent only from the confirmation callback.
			SystemInfoManager.Instance().ShowSystemInfo(9104, new Callback(OnContinue));
		}

		/// <summary>
		/// Sends the ticked IDs as they are at confirm time, in ticking order.
		/// </summary>
		void OnContinue()
		{
			Proto.C2SS_Pet.RequestDividePet req = new Proto.C2SS_Pet.RequestDividePet();
			req.pets = new List<ulong>();
			req.pets.AddRange(palPetIDList);
			CommManager.Instance().Send(req);
		}
	}
}
