/*
 * Drives the pet egg draw page, which offers three draw types (one, five and ten), each tied to
 * its own unit CD type and purchase action. On the first entry with a page, it adds the three
 * items with their text, consume icon, background and button image. After that, each entry
 * refreshes every type's cost, remaining CD and free flag, while CD add and remove events refresh
 * only the matching type. A red point appears when the pet egg system is open and a type with a
 * non-zero PET_EGG_CD has no CD left. A click stores the type in _curType and, with client
 * pre-check on, may ask for cost confirmation before DoBuyPetEgg sends the purchase request.
 */
using UnityEngine;
using Data;
using Game.UI;
using Games.LogicObj;
using World;
using Pool = Engine.Pool;
using Engine;
using Engine.Utility;

namespace Game.GameLogic
{
	public class PetRemakePetEgg : PetRemakeCoreBase
	{
		/// <summary>
		/// These values index the PET_EGG_* tables, _AvatarShow and the page items.
		/// </summary>
		public const int TYPE_DRAW_ONE = 0;
		public const int TYPE_DRAW_FIVE = 1;
		public const int TYPE_DRAW_TEN = 2;
		public const int TYPE_COUNT = 3;

		/// <summary>
		/// Stays true while a page is set; setting a null page resets it, so the next page gets its
		/// items added again.
		/// </summary>
		private bool _initItemData = false;
		private PetEggPage _petEggPage = null;
		private int _curType = 0;
		private AvatarShow[] _AvatarShow = new AvatarShow[TYPE_COUNT];

		public PetRemakePetEgg()
		{
		}

		public void SetPetEggPage(PetEggPage page)
		{
			_petEggPage = page;
			SetPage(page);

			// The three avatars are created on the first page set and kept across later page
			// changes.
			if(_AvatarShow[TYPE_DRAW_ONE] == null)
			{
				_AvatarShow[TYPE_DRAW_ONE] = new AvatarShow();
				_AvatarShow[TYPE_DRAW_FIVE] = new AvatarShow();
				_AvatarShow[TYPE_DRAW_TEN] = new AvatarShow();
			}

			if(page == null)
			{
				_initItemData = false;
			}
		}

		public override void OnEnter()
		{
			if(_petEggPage == null)
			{
				return;
			}
			// Items are added only once per page; later entries just refresh their changing
			// values.
			if(!_initItemData)
			{
				InitPetEggItemData();
			}
			UpdatePetEgg();
			UpdatePetEggModel();
		}

		public override void OnLeave()
		{
			foreach(AvatarShow avatarShow in _AvatarShow)
			{
				avatarShow.HideAvatar();
			}
		}

		private void InitPetEggItemData()
		{
			_initItemData = true;
			
			for(int i = 0 ; i < PetRemakePetEgg.TYPE_COUNT ; ++i)
			{
				PetEggItemData petEggItemData = Pool.SimplePool<PetEggItemData>.FromPool();
				petEggItemData.type = i;
				petEggItemData.typeText = GlobalStringData.PET_EGG_TYPE[i];
				petEggItemData.consumeIcon = PetRemakeLogic.Instance().GetPetEggConsumeIcon(i);
				petEggItemData.background = GlobalStringData.PET_EGG_BG[i];
				petEggItemData.buttonImg = GlobalStringData.PET_EGG_EXTRACTION_BUTTON[i];
				_petEggPage.AddPetEggItem(petEggItemData);
			}
		}
		
		private void UpdatePetEggModel()
		{
		}

		public void UpdatePetEgg()
		{
			if(_petEggPage == null)
			{
				return;
			}
			for(int i = 0 ; i < PetRemakePetEgg.TYPE_COUNT ; ++i)
			{
				_UpdateOnePetEgg(i);
			}
		}

		private void _UpdateOnePetEgg(int type)
		{
			// Carries only the values that change for one type, to refresh an item already added
			// by InitPetEggItemData.
			PetEggItemData petEggItemData = Pool.SimplePool<PetEggItemData>.FromPool();
			petEggItemData.type = type;
			petEggItemData.consumeValue = PetRemakeLogic.Instance().GetPetEggConsume(type);
			petEggItemData.cdTime = (int)_GetCDTime(type);
			// A zero PET_EGG_CD entry marks a type that always takes the paid path in
			// OnClickExtractionButton and never raises a red point.
			petEggItemData.noFree = GlobalValueData.PET_EGG_CD[type] == 0;
			_petEggPage.UpdatePetEggItem(petEggItemData);
		}

		private uint _GetCDTime(int type)
		{
			switch(type)
			{
			case TYPE_DRAW_ONE:
				return WorldSingleton<World.CDManager>.Instance().GetUnitCD((ushort)TELNERIO.Common.UnitCDDef.CDType.DRAW_PET_EGG_1 , 0);
			case TYPE_DRAW_FIVE:
				return WorldSingleton<World.CDManager>.Instance().GetUnitCD((ushort)TELNERIO.Common.UnitCDDef.CDType.DRAW_PET_EGG_5 , 0);
			case TYPE_DRAW_TEN:
				return WorldSingleton<World.CDManager>.Instance().GetUnitCD((ushort)TELNERIO.Common.UnitCDDef.CDType.DRAW_PET_EGG_10 , 0);	
			}
			// Unknown types report no CD.
			return 0;
		}

		public void OnAddCD(UnitCD cd)
		{
			if(_petEggPage == null)
			{
				return;
			}
			// CD types unrelated to pet eggs map to -1 and are ignored.
			int eggType = _PetEggCDTypeToType(cd.type);
			if(eggType == -1)
			{
				return;
			}
			_UpdateOnePetEgg(eggType);
		}

		public void OnRemoveCD(ushort type)
		{
			if(_petEggPage == null)
			{
				return;
			}
			int eggType = _PetEggCDTypeToType(type);
			if(eggType == -1)
			{
				return;
			}
			_UpdateOnePetEgg(eggType);
		}

		private int _PetEggCDTypeToType(ushort type)
		{
			switch(type)
			{
				case (ushort)TELNERIO.Common.UnitCDDef.CDType.DRAW_PET_EGG_1:
					return TYPE_DRAW_ONE;
				case (ushort)TELNERIO.Common.UnitCDDef.CDType.DRAW_PET_EGG_5:
					return TYPE_DRAW_FIVE;
				case (ushort)TELNERIO.Common.UnitCDDef.CDType.DRAW_PET_EGG_10:
					return TYPE_DRAW_TEN;
			}
			return -1;
		}

		private int _PetEggTypeToActionType(int type)
		{
			switch(type)
			{
				case TYPE_DRAW_ONE:
					return TELNERIO.Common.PublicActionDef.PublicActionType.DRAW_PET_EGG_1;
				case TYPE_DRAW_FIVE:
					return TELNERIO.Common.PublicActionDef.PublicActionType.DRAW_PET_EGG_5;
				case TYPE_DRAW_TEN:
					return TELNERIO.Common.PublicActionDef.PublicActionType.DRAW_PET_EGG_10;
			}
			// 0 means no matching action, and OnClickExtractionButton stops on it.
			return 0;
		}

		public override bool IsShowRedPoint()
		{
			if(!SystemParamLogic.Instance().IsPetEggOpen())
			{
				return false;
			}
			for(int i = 0 ; i < TYPE_COUNT ; ++i)
			{
				if(_GetCDTime(i) <= 0 && GlobalValueData.PET_EGG_CD[i] > 0)
				{
					return true;
				}
			}
			return false;
		}

		public void OnClickExtractionButton(int type)
		{
			// Stored before any check, because DoBuyPetEgg may run later from the confirmation
			// callback and reads the type from here.
			_curType = type;
			int actionType = _PetEggTypeToActionType(type);
			if(actionType == 0)
			{
				return;
			}
			if(DebugLogic.Instance().GetClientPreCheck())
			{
				// This is the paid path: the type is still on CD or has no free period configured.
				// The notice gets the cost text and whether it can be paid now, DoBuyPetEgg is
				// handed over as the callback, and the method returns without buying.
				if(_GetCDTime(type) > 0 || GlobalValueData.PET_EGG_CD[type] == 0)
				{
					string consumeText = CommercialLogic.Instance().GetActionConsumeUnitText((ushort)actionType , 0);
					SystemInfoArgs info = new SystemInfoArgs(1);
					info.SetValue(0 , consumeText);
					bool canConsume = CommercialLogic.Instance().CheckActionConsume((ushort)actionType , 0 , false);
					ConsumeNoticeLogic.Instance().ShowConsumeNotice(14 , canConsume , 9123 , info , DoBuyPetEgg);
					return;
				}
			}
			DoBuyPetEgg();
		}

		private void DoBuyPetEgg()
		{
			if(DebugLogic.Instance().GetClientPreCheck())
			{
				int consume = 0;
				// The condition is checked again against _curType, since this may run after a
				// confirmation. The cost is looked up and validated only on the paid path, so a
				// free draw keeps consume at 0 and logs nothing.
				if(_GetCDTime(_curType) > 0 || GlobalValueData.PET_EGG_CD[_curType] == 0)
				{
					consume = PetRemakeLogic.Instance().GetPetEggConsume(_curType);
					int actionType = _PetEggTypeToActionType(_curType);
					if(!CommercialLogic.Instance().CheckActionConsume((ushort)actionType , 0 , true))
					{
						return;
					}
				}
				// The draw is refused when the pet list has no free slot left.
				if(PetManager.Instance().GetRemainSlotCount() <= 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(9101);
					return;
				}
				if(consume > 0)
				{
					// The reason is offset from PetDraw by the draw type; for example,
					// TYPE_DRAW_FIVE gives PetDraw + 1.
					int actionReasonType = (int)SystemFuncType.PetDraw + _curType;
					CommercialLogic.Instance().LogConsumeEvent(actionReasonType , consume , CommerceConsumeID.Coins);
				}
			}
			// The reward logic learns the draw type before the request is sent. With pre-check
			// off, every client check above is skipped and the request goes straight out.
			PetEggRewardLogic.Instance().SetCurDrawType(_curType);
			CommercialLogic.Instance().RequestBuyAction((ushort)_PetEggTypeToActionType(_curType) , 1);
		}
	}
}
