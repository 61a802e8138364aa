/*
 * Computes remake eligibility as a bit mask in which 0 means allowed and each nonzero bit marks a
 * failed condition. The spell and star checks look at the next level and at the product template
 * for the current level. The activation check compares the player's online time, login days, VIP
 * level or role level against the two ways configured on the weapon template.
 */
using Data;
using GodWeaponTemplate = Data.GodWeaponTemplate;
using GodWeaponProductTemplate = Data.GodWeaponProductTemplate;
using TELNERIO.Common.GodWeaponDef;
using UnityEngine;
using World.AoI;

namespace World
{
	internal class GodWeaponRemakeHelper : RemakeHelperBase
	{
		public const uint CAN_REMAKE						= 0;
		public const uint CAN_NOT_REMAKE_ONLINETIME	= 1 << 11;
		public const uint CAN_NOT_REMAKE_LOGIN_DAY	= 1 << 12;
		public const uint CAN_NOT_REMAKE_VIPLEVEL		= 1 << 8;
		public const uint CAN_NOT_REMAKE_NOACTIVATE	= 1 << 9;
		public const uint CAN_NOT_REMAKE_VIM			= 1 << 10;
		public const uint CAN_NOT_REMAKE_LEVEL		= 1 << 11;

		public static uint CheckActivate(GodWeaponInst godWeapon)
		{
			return CheckActivate(godWeapon.id);
		}

		public static uint CheckStar(GodWeaponInst godWeapon)
		{
			return CheckStar(godWeapon.id,godWeapon.starLevel);
		}

		public static uint CheckSpell(GodWeaponInst godWeapon)
		{
			return CheckSpell(godWeapon.id,godWeapon.spellLevel,godWeapon.isActivate);
		}

		/// <summary>
		/// If the next level is over the maximum, it returns at once with only that bit set. A
		/// missing activation is flagged but checking continues, so the result can carry both that
		/// bit and the vim bit. Example: if the maximum were 10, a weapon at spell level 10 tests
		/// 11 and stops there.
		/// </summary>
		private static uint CheckSpell(ushort godWeaponID,ushort spellLevel,bool isActivate)
		{
			uint state = 0;
			if(GodWeaponInst.CheckMaxSpellLevel((ushort)(spellLevel+1)) == false)
			{
				BitHelper.SetBit(ref state,8u);
				return state;
			}
			
			if(isActivate == false)
			{
				BitHelper.SetBit(ref state,CAN_NOT_REMAKE_NOACTIVATE);
			}
			GodWeaponProductTemplate template = GodWeaponProductData.Instance().GetProductTemplate(2,godWeaponID,spellLevel);
			if(template == null)
			{
				BitHelper.SetBit(ref state,32u);
				return state;
			}

			if(MainPlayer.Instance().GetRoleData().vim < template.ReqVim)
			{
				BitHelper.SetBit(ref state,CAN_NOT_REMAKE_VIM);
			}
			return state;
		}

		/// <summary>
		/// Unlike the spell check, this does not test activation or vim. The missing-template bit
		/// is set without an early return, but nothing follows it.
		/// </summary>
		private static uint CheckStar(ushort godWeaponID,ushort starLevel)
		{
			uint state = 0;
			if(GodWeaponInst.CheckMaxStarLevel((ushort)(starLevel+1)) == false)
			{
				BitHelper.SetBit(ref state,8u);
				return state;
			}
			GodWeaponProductTemplate template = GodWeaponProductData.Instance().GetProductTemplate(1,godWeaponID,starLevel);
			if(template == null)
			{
				BitHelper.SetBit(ref state,32u);
			}
			return state;
		}

		/// <summary>
		/// Meeting either configured way is enough. Bits are set only when both way checks return
		/// nonzero; otherwise state stays 0.
		/// </summary>
		private static uint CheckActivate(ushort godWeaponID)
		{
			GodWeaponTemplate godTemplate = GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeaponID);
			if(godTemplate == null)
			{
				return 32u;
			}

			uint state = 0;
			uint state1 = CheckActivateByWay(godTemplate.ActivateType1,(ushort)godTemplate.ActivateTargetCount1);
			uint state2 = CheckActivateByWay(godTemplate.ActivateType2,(ushort)godTemplate.ActivateTargetCount2);
			if(state1 != 0 && state2 != 0)
			{
				BitHelper.SetBit(ref state,state1);
				BitHelper.SetBit(ref state,state2);
			}
			return state;
		}

		/// <summary>
		/// Types 1 to 4 select online time, login days, VIP level and role level. Any other type
		/// returns the same value as a missing template.
		/// </summary>
		private static uint CheckActivateByWay(int type1,ushort targetCount)
		{
			if(type1 == 1)
			{
				return CheckOnlineTime(MainPlayer.Instance().GetOnlineTime(),targetCount);
			}else if(type1 == 2)
			{
				return CheckLoginDays(MainPlayer.Instance().GetRoleData().login_day_count,targetCount);
			}else if(type1 == 3)
			{
				return CheckVipLevel(WorldSingleton<VIPDataManager>.Instance().GetVIPLevel(),targetCount);
			}else if(type1 == 4)
			{
				return CheckRoleLevel(MainPlayer.Instance().GetLevel(),targetCount);
			}
			return 32u;
		}

		/// <summary>
		/// Converts to whole hours by integer division by 3600: 7199 gives 1, so a target of 2
		/// still fails.
		/// </summary>
		public static uint CheckOnlineTime(uint onlineTime,uint targetCount)
		{
			uint state = 0;
			uint nHours = onlineTime / 60 / 60;
			if(nHours < targetCount)
			{
				BitHelper.SetBit(ref state,CAN_NOT_REMAKE_ONLINETIME);
			}
			return state;
		}

		public static uint CheckLoginDays(int loginDays,int targetCount)
		{
			uint state = 0;
			if(loginDays < targetCount)
			{
				BitHelper.SetBit(ref state,CAN_NOT_REMAKE_LOGIN_DAY);
			}
			return state;
		}

		public static uint CheckVipLevel(uint vipLevel,uint targetCount)
		{
			uint state = 0;
			if(vipLevel < targetCount)
			{
				BitHelper.SetBit(ref state,CAN_NOT_REMAKE_VIPLEVEL);
			}
			return state;
		}

		public static uint CheckRoleLevel(uint roleLevel,uint targetCount)
		{
			uint state = 0;
			if(roleLevel < targetCount)
			{
				BitHelper.SetBit(ref state,CAN_NOT_REMAKE_ONLINETIME);
			}
			return state;
		}
	}
}
