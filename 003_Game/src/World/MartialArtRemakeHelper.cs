/*
 * Builds a bitmask of reasons why a skill cannot be made or upgraded, where CAN_REMAKE (zero)
 * means nothing blocks it. Each check sets its own flag through BitHelper.SetBit. The masks from
 * CraftProductHelper.CantRemakeConsumeCause and CheckSkillGroupForeSkill are passed to SetBit the
 * same way. The public entries take skill ids and resolve templates through SkillTemplateData. The
 * plain check covers: already learned, not enough public spell experience, consumption,
 * prerequisite skills and not owning the spell. The upgrade check covers: the current skill not
 * learned, and experience and consumption for the next-level skill. A missing template returns at
 * once with the fixed value 32u set.
 */
using UnityEngine;
using Engine.Utility;
using Engine;
using Module;
using Game;
using World.UI;
using World.AoI;
using World.NetworkDeal;
using Engine.Pool;
using Data;
using Game.GameLogic;

namespace World
{
	class MartialArtRemakeHelper : RemakeHelperBase
	{
		// 使用bool作为检测结果是不够的,bool不能描述目前的信息
		// 因为按钮状态需要使用enum来

		public const uint CAN_REMAKE = 0x0;										// 没有否定项
		public const uint CAN_NOT_REMAKE_SKILL_LEARNED = 0x100;					// 技能被学习时了(技能描述项)
		public const uint CAN_NOT_REMAKE_SKILL_NO_LEARN = 0x200;				// 技能没学到(升级武学用)
		public const uint CAN_NOT_REMAKE_NO_REQUIRED_SKILL = 0x400;				// 技能学不到
		public const uint CAN_NOT_REMAKE_SPELL_EXP = 0x800;						// 武学经验不足
		public const uint CAN_NOT_REMAKE_NO_SPELL = 0x1000;						// 玩家没有这个武学(大雁塔开始挑战用)
		public const uint CAN_NOT_REMAKE_MAX_LEVEL = 0x2000;					// 技能已达到最大等级(升级武学用)

		/// <summary>
		/// A null template from the lookup is passed on and handled by the private overload.
		/// </summary>
		public static uint GetMartialArtRemakeResult(ushort skillID)
		{
			SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skillID);
			return GetMartialArtRemakeResult(skillTemplate);
		}

		/// <summary>
		/// Looks up the next level through NextSkillID. When that is 0 or its template is missing,
		/// CAN_NOT_REMAKE_MAX_LEVEL is returned alone and no other check runs.
		/// </summary>
		public static uint GetMartialArtRemakeResult_Up(ushort prevSkillID)
		{
			SkillTemplate prevSkillTemplate = SkillTemplateData.Instance().GetSkillTemplate(prevSkillID);
			SkillTemplate skillTemplate = null;
			if (prevSkillTemplate.NextSkillID != 0)
			{
				skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(prevSkillTemplate.NextSkillID);
			}
			if (skillTemplate == null)
				return CAN_NOT_REMAKE_MAX_LEVEL;
			return GetMartialArtRemakeResult_Up(prevSkillTemplate, skillTemplate);
		}

		private static uint GetMartialArtRemakeResult(SkillTemplate skillTemplate)
		{
			uint result = CAN_REMAKE;

			if (skillTemplate == null)
			{
				// Returns at once with only this value set, so the checks below never see a null
				// template.
				BitHelper.SetBit(ref result, 32u);
				return result;
			}

			// 技能已经学习了
			if (SkillInstManager.Instance().HasLearnSkill(skillTemplate.SkillTemplateID) == true)
			{
				BitHelper.SetBit(ref result, CAN_NOT_REMAKE_SKILL_LEARNED);
			}

			// 武学经验
			if (SpellInstManager.Instance().GetPublicSpellExp() < skillTemplate.UnderstandPublicSpellExp)
			{
				BitHelper.SetBit(ref result, CAN_NOT_REMAKE_SPELL_EXP);
			}

			// 消耗物品
			BitHelper.SetBit(ref result, CraftProductHelper.CantRemakeConsumeCause(skillTemplate));

			// 学习条件
			BitHelper.SetBit(ref result, CheckSkillGroupForeSkill(skillTemplate));

			// 没有这个武学
			if (SpellInstManager.Instance().HasLearnSpell(skillTemplate.spellTemplate.SpellTemplateID) == false)
			{
				BitHelper.SetBit(ref result, CAN_NOT_REMAKE_NO_SPELL);
			}

			return result;
		}

		// 升级武学用的技能详情
		private static uint GetMartialArtRemakeResult_Up(SkillTemplate skillTemplate, SkillTemplate upSkilltemplate)
		{
			uint result = CAN_REMAKE;

			if (skillTemplate == null || upSkilltemplate == null)
			{
				BitHelper.SetBit(ref result, 32u);
				return result;
			}

			// 没有学习现有技能
			if (SkillInstManager.Instance().HasLearnSkill(skillTemplate.SkillTemplateID) == false)
			{
				BitHelper.SetBit(ref result, CAN_NOT_REMAKE_SKILL_NO_LEARN);
			}

			// 武学经验
			if (SpellInstManager.Instance().GetPublicSpellExp() < upSkilltemplate.UnderstandPublicSpellExp)
			{
				BitHelper.SetBit(ref result, CAN_NOT_REMAKE_SPELL_EXP);
			}

			// 消耗物品
			BitHelper.SetBit(ref result, CraftProductHelper.CantRemakeConsumeCause(upSkilltemplate));

			return result;
		}

		// 技能组前置技能有没有学习
		private static uint CheckSkillGroupForeSkill(SkillTemplate skillTemplate)
		{
			uint result = CAN_REMAKE;
			if (skillTemplate == null)
			{
				BitHelper.SetBit(ref result, 32u);
				return result;
			}
			// Required slots holding 0 are empty and are skipped. The loop stops at the first
			// unlearned prerequisite, since every further miss would set the same flag.
			for (int i = 0; i < skillTemplate.GetRequiredSkillCount(); ++i)
			{
				ushort preSkillID = skillTemplate.GetRequiredSkill(i);
				if (preSkillID == 0)
					continue;
				if (SkillInstManager.Instance().HasLearnSkill(preSkillID) == false)
				{
					BitHelper.SetBit(ref result, CAN_NOT_REMAKE_NO_REQUIRED_SKILL);
					break;
				}
			}
			return result;
		}
	}
}
