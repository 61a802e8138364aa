/*
 * Client-side spell record that extends the network SpellInst with its template, level-up checks
 * and cost helpers, and keeps its own free-list pool. CantLevelUp combines experience, money and
 * max-level checks into a CantLevelUpCause bitmask, where 0 allows the level-up. The money and
 * experience helpers scale the table's full cost for the current level by the share of that
 * level's experience not yet earned. Assign does not set spellTemplate, and IsMaxLevel and
 * IsUnderstandAll return false while it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data;
using Engine.Utility;
using DataTable;
using TELNERIO.Common;


namespace World
{
	public class SpellInstEx : SpellInstDef.SpellInst
	{
        /// <summary>
        /// Flag values are distinct bits so several causes can be reported in one mask.
        /// </summary>
        public enum CantLevelUpCause
        {
            CLUC_PUBLIC_SPELLEXP        = 0x1,  // 武学经验不足
            CLUC_MONEY                  = 0x2,  // 银两不足
            CLUC_LEVEL                  = 0x4,  // 等级不足
			CLUC_MAX_LEVEL              = 0x8,  // 满级
        }


		public SpellTemplate	spellTemplate = null;

		public SpellInstEx()
		{
			
		}

		public void Assign(TELNERIO.Common.SpellInstDef.SpellInst spellInfo)
		{
			id = spellInfo.id;
			level = spellInfo.level;
			exp = spellInfo.exp;
		}

        /// <summary>
        /// 升级需求判断
        /// </summary>
        /// <returns>非0则代表不能升级,取值参考枚举CantLevelUpCause</returns>
        public uint CantLevelUp()
        {
            uint result = 0;
            int levelupNeedPublicExp = GetLevelUpNeedPublicExp();
            if (levelupNeedPublicExp > SpellInstManager.Instance().GetPublicSpellExp())
            {
                BitHelper.SetBit(ref result, (uint)CantLevelUpCause.CLUC_PUBLIC_SPELLEXP);
            }
            int levelupNeedMoney = GetLevelUpNeedMoney();
            if (levelupNeedMoney > World.AoI.MainPlayer.Instance().GetTotalMoney())
            {
                BitHelper.SetBit(ref result, (uint)CantLevelUpCause.CLUC_MONEY);
            }
			if (IsMaxLevel())
			{
				BitHelper.SetBit(ref result, (uint)CantLevelUpCause.CLUC_MAX_LEVEL);
			}
            return result;
        }

		/// <summary>
		/// Returns the experience cap of the current level, or 0 when the level-up table has no row
		/// for this id and level.
		/// </summary>
		public int GetSpellLevelUpExp()
		{
			SpellLevelUp spellLevelUp = SpellLevelUpData.Instance().GetSpellLevelUp(id, level);
			if (spellLevelUp == null)
				return 0;
			return spellLevelUp.SpellUpperExp;
		}
		
		public int GetLevelUpNeedMoney()
		{
			return CalLevelUpNeedMoney(id, level, exp);
		}

		/// <summary>
		/// For example, required money 1000, upper exp 200 and current exp 50 give percent 0.25 and
		/// a cost of 750. Capping percent at 1 keeps the cost from going negative, and a missing
		/// row costs 0.
		/// </summary>
		protected int CalLevelUpNeedMoney(UInt16 spellID, UInt16 curLevel, int curExp)
		{
			int res = 0;
			SpellLevelUp spellLevelUp = SpellLevelUpData.Instance().GetSpellLevelUp(spellID, curLevel);
			if (spellLevelUp == null)
				return res;
			res = spellLevelUp.SpellRequiredMoney;
			float percent = (float)curExp / (float)spellLevelUp.SpellUpperExp;
			if (percent > 1)
				percent = 1;
			res = (int)(res * (1 - percent));
			return res;
		}

		public int GetLevelUpNeedPublicExp()
		{
			return CalLevelUpNeedPublicExp(id, level, exp);
		}

		/// <summary>
		/// Same scaling as the money cost: upper exp 200 with current exp 50 leaves 150 to earn.
		/// </summary>
		protected int CalLevelUpNeedPublicExp(UInt16 spellID, UInt16 curLevel, int curExp)
		{
			int needExp = 0;
			SpellLevelUp spellLevelUp = SpellLevelUpData.Instance().GetSpellLevelUp(spellID, curLevel);
			if (spellLevelUp == null)
				return needExp;
			needExp = spellLevelUp.SpellUpperExp;
			float percent = (float)curExp / (float)spellLevelUp.SpellUpperExp;
			if (percent > 1)
				percent = 1;
			needExp = (int)(needExp * (1 - percent));
			return needExp;
		}

        public void SetSpellExp(int exp)
        {
            this.exp = exp;
        }

        public int GetSpellExp()
        {
            return exp;
        }

		/// <summary>
		/// Only the last skill of each chain (NextSkillID 0) is checked, because HasLearnSkill also
		/// accepts a learned higher level, so the top level covers the whole chain.
		/// </summary>
		public bool IsUnderstandAll()
		{
			if (!IsMaxLevel())
				return false;
			if(spellTemplate == null)
				return false;
			List<SkillTemplate> lstNormalSkillTemp = spellTemplate.GetAllSkill();
			foreach(SkillTemplate skillTemp in lstNormalSkillTemp)
			{
				if(skillTemp.NextSkillID != 0)
					continue;
				if(!SkillInstManager.Instance().HasLearnSkill(skillTemp.SkillTemplateID))
					return false;
			}
			return true;
		}

		public bool IsMaxLevel()
		{
			if (spellTemplate == null)
				return false;

			// Any level at or above the template's maximum counts as max.
			return level >= spellTemplate.GetMaxLevel();
		}
		
		private static List<SpellInstEx> _readyPool = new List<SpellInstEx>();

		public static SpellInstEx FromPool()
		{
			SpellInstEx spell;
			if (_readyPool.Count > 0)
			{
				spell = _readyPool[_readyPool.Count - 1];
				_readyPool.RemoveAt(_readyPool.Count - 1);
			}
			else
			{
				spell = new SpellInstEx();
				spell.Reset();
			}
			return spell;
		}

		public static void ToPool(SpellInstEx item)
		{
			if (item == null)
				return;
			item.Reset();
			// Reset runs before this check, so an instance that is already pooled is still zeroed
			// but is not added twice.
			if (_readyPool.IndexOf(item) != -1)
			{
				return;
			}
			_readyPool.Add(item);
		}


		public SpellInstEx Reset()
		{
			id = 0;
            level = 0;
			spellTemplate = null;
            exp = 0;
			return this;
		}
	}
}
