/*
 * Holds the player's skill instances received from the server and derives views from them: all
 * skills by id, the highest-level learned skill per base id, and, per base id, skills that have a
 * copy template. UpdateSkillInst is the entry point. It adds or refreshes a pooled SkillInstEx and
 * notifies listeners, and for learned skills it feeds UpdateLearnSkillInst, which may call
 * AddCreateSkillInst. RemoveSkillInst takes an instance out of the derived views before pooling
 * it. Update counts cooldowns down each frame and raises end events, while server cooldown
 * messages can only raise the remaining time. Equipped-slot lookups return null until
 * SetInitSkillData(true).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.Utility;
using Game;
using Module;
using Data;
using World.UI;
using TELNERIO.Common;

namespace World
{
	public class SkillInstManager : WorldSingleton<SkillInstManager>
	{
		private ISkillInstListener _listener = null;
		private ILearnSkillInstListener _learnSkillInstListener = null;

		/// <summary>
		/// Gate for the slot lookups below; while false they return null instead of resolving
		/// ShortCutManager ids.
		/// </summary>
		private bool _initSkillData = false;
		//角色当前的职业技能ID
		private ushort	_curJobSkillID = 0;

		//角色学会的所有技能
		private Dictionary<ushort, SkillInstEx> _allSkills = new Dictionary<ushort, SkillInstEx>();

		//根据BsaeID存放已经学会的技能中的最高级技能
		private Dictionary<ushort, SkillInstEx> _allLearnSkills = new Dictionary<ushort, SkillInstEx>();

		//游戏中已经开放解谜功能的技能
		private Dictionary<ushort, SkillInstEx> _allCreateSkills = new Dictionary<ushort, SkillInstEx>();

		//玩家装备普攻和主动技能
		private List<SkillInstEx> _equipActiveSkill = new List<SkillInstEx>();
		/// <summary>
		/// Plain ids stored by position; see UpdateSkillLeaves for how positions are filled.
		/// </summary>
		private List<UInt16> _skillLeaves = new List<UInt16>();
		
		/// <summary>
		/// Shared result list, cleared and refilled by each GetSkillSortByFighting call.
		/// </summary>
		public List<SkillInstEx> _skillSortByFighting = new List<SkillInstEx>();

		/// <summary>
		/// The learned and create maps only reference instances that are also in _allSkills, so
		/// pooling through _allSkills covers every instance before the maps are emptied.
		/// </summary>
		public void Clear()
		{
			foreach (var item in _allSkills)
			{
				SkillInstEx skillInst = item.Value;
				SkillInstEx.ToPool(skillInst);
			}
			_allSkills.Clear();
			_allLearnSkills.Clear();
			_allCreateSkills.Clear();
			_skillLeaves.Clear();
			_initSkillData = false;
		}

		public void SetListener(ISkillInstListener listener)
		{
			_listener = listener;
		}

		public void SetLearnSkillInstListener(ILearnSkillInstListener listener)
		{
			_learnSkillInstListener = listener;
		}

		public Dictionary<ushort, SkillInstEx> AllCreateSkill
		{
			get { return _allCreateSkills; }
		}

		//加载出服务器的技能数据,等要显示技能等级和技能冷却的时候再去加载出来
		public void SetInitSkillData(bool  _init)
		{
			_initSkillData = _init;
		}

		/// <summary>
		/// The understand-count event fires before the add or update event, and it fires for a new
		/// skill even when its count is 0.
		/// </summary>
		public void UpdateSkillInst(TELNERIO.Common.SkillInstDef.SkillInst skillInfo)
		{
			if (skillInfo == null)
				return;
			SkillInstEx skill;
			_allSkills.TryGetValue(skillInfo.id, out skill);

			if (skill == null || skill.understand_count != skillInfo.understand_count)
			{//如果是一个新技能,需要推送，悟解度改变也需要推送
				if (_listener != null)
					_listener.OnSkillUnderstandCountChange(skillInfo.id, skillInfo.understand_count);
			}

			if (skill != null)
			{
				skill.Assign(skillInfo);
				if (_listener != null)
					_listener.OnSkillUpdate(skill);
			}
			else
			{
				// A new instance is taken from the pool and added only after Assign has filled its
				// template, which OnSkillAdd and UpdateLearnSkillInst read.
				skill = SkillInstEx.FromPool();
				skill.Assign(skillInfo);
				_allSkills.Add(skillInfo.id, skill);
				if (_listener != null)
					_listener.OnSkillAdd(skill);
			}

			if (skill.is_learned)
			{
				UpdateLearnSkillInst(skill);
			}
		}

		/// <summary>
		/// An index past the end appends instead of writing at that index. For example, with 2
		/// entries a call with index 5 stores the id at position 2.
		/// </summary>
		public void UpdateSkillLeaves(int index,UInt16 _id)
		{
			if (index >= _skillLeaves.Count)
			{
				_skillLeaves.Add(_id);
			}
			else
			{
				_skillLeaves[index] = _id;
			}
		}

		/// <summary>
		/// Logs and returns 0 for an index past the end; a negative index is not checked here.
		/// </summary>
		public UInt16 GetSkillLeavesByIndex(int index)
		{
			if (index >= _skillLeaves.Count)
			{
				Log.Error("SkillInstManager.GetSkillLeavesByIndex can not find:" + index);
				return 0;
			}
			return _skillLeaves[index];
		}

		/// <summary>
		/// Keeps only the highest SkillLevel per base id, and an equal level does not replace the
		/// stored one. For example, if base 10 holds level 2, a learned level 3 replaces it and the
		/// update event carries the old id, while a level 1 leaves level 2 in place.
		/// </summary>
		private void UpdateLearnSkillInst(SkillInstEx skill)
		{
			if (skill == null || skill.skillTemplate == null)
				return;
			ushort skillBaseID = skill.skillTemplate.SkillTemplateBase;
			SkillInstEx learnSkillInst;
			_allLearnSkills.TryGetValue(skillBaseID, out learnSkillInst);
			if (learnSkillInst == null)
			{
				_allLearnSkills.Add(skillBaseID, skill);
				if (_learnSkillInstListener != null)
					_learnSkillInstListener.OnLearnSkillInstAdd(skill);

			}
			else if (learnSkillInst.skillTemplate.SkillLevel < skill.skillTemplate.SkillLevel)
			{//只存放等级最高的技能
				_allLearnSkills[skillBaseID] = skill;
				if (_learnSkillInstListener != null)
					_learnSkillInstListener.OnLearnSkillInstUpdate(skill,learnSkillInst.id);
			}

			// The create view is fed from here, so only learned skills whose base id has a copy
			// template reach it.
			var skillCopyTemplte = CopyTemplateData.Instance().GetCopyTemplate(skillBaseID, false);
			if(skillCopyTemplte != null)
			{
				AddCreateSkillInst(skill);
			}
		}

		/// <summary>
		/// The first instance seen for a base id stays in the create view, and later ones for the
		/// same base id are ignored without an event.
		/// </summary>
		public void AddCreateSkillInst(SkillInstEx skill)
		{
			if (skill == null || skill.skillTemplate == null)
				return;

			ushort skillBaseID = skill.skillTemplate.SkillTemplateBase;
			SkillInstEx createSkillInst;
			_allCreateSkills.TryGetValue(skillBaseID, out createSkillInst);
			if (createSkillInst == null)
			{
				_allCreateSkills.Add(skillBaseID, skill);
				if (_learnSkillInstListener != null)
					_learnSkillInstListener.OnCreateSpellAdd(skill);

			}
		}

		/// <summary>
		/// Compares counts only: true when the create view has exactly as many entries as the copy
		/// template table.
		/// </summary>
		public bool IsCreateAllSkill()
		{
			int skillCopyCount = CopyTemplateData.Instance().data.Count;
			return _allCreateSkills.Count == skillCopyCount;
		}

		
		/// <summary>
		/// The derived views are cleaned before ToPool because ToPool resets id, and
		/// RemoveLearnSkillInst matches on id.
		/// </summary>
		public void RemoveSkillInst(ushort searchID)
		{
			SkillInstEx skillInst;
			_allSkills.TryGetValue(searchID, out skillInst);
			if (skillInst == null)
			{
				Log.Error("SkillInstManager.RemoveSkillInst can't find the skill:" + searchID);
				return;
			}

			if (skillInst.is_learned && skillInst.skillTemplate != null)
			{
				RemoveLearnSkillInst(skillInst);
			}

			SkillInstEx createSkillInst;
			// The create entry is removed only when it is this very instance, so a different
			// instance under the same base id stays.
			if (skillInst.skillTemplate != null && _allCreateSkills.TryGetValue(skillInst.skillTemplate.SkillTemplateBase, out createSkillInst) && createSkillInst == skillInst)
				_allCreateSkills.Remove(skillInst.skillTemplate.SkillTemplateBase);

			SkillInstEx.ToPool(skillInst);
			_allSkills.Remove(searchID);
			if (_listener != null)
				_listener.OnSkillRemove(searchID);
		}

		//删除已经学到的技能
		private void RemoveLearnSkillInst(SkillInstEx skill)
		{
			if (skill == null || skill.skillTemplate == null)
				return;
			ushort removeSkillID = skill.id;
			ushort skillBaseID = skill.skillTemplate.SkillTemplateBase;
			SkillInstEx learnSkillInst;
			_allLearnSkills.TryGetValue(skillBaseID, out learnSkillInst);
			if (learnSkillInst != null && learnSkillInst.id == removeSkillID)
			{
				_allLearnSkills.Remove(skillBaseID);
				if (_learnSkillInstListener != null)
					_learnSkillInstListener.OnLearnSkillInstRemove(removeSkillID, skillBaseID);
			}
		}

		public Dictionary<ushort, SkillInstEx> GetData()
		{
			return _allSkills;
		}

		public Dictionary<ushort, SkillInstEx> GetLearnData()
		{
			return _allLearnSkills;
		}

		/// <summary>
		/// The result list is cleared and refilled with all learned skills on each call.
		/// </summary>
		public List<SkillInstEx> GetSkillSortByFighting()
		{
			_skillSortByFighting.Clear();
			foreach (KeyValuePair<ushort, SkillInstEx> pair in _allLearnSkills)
			{
				SkillInstEx skill = pair.Value;
				if (skill != null)
				{
					_skillSortByFighting.Add(skill);
				}
			}

			_skillSortByFighting.Sort(Compare);
			return _skillSortByFighting;
		}

		private int Compare(SkillInstEx skillEx1, SkillInstEx skillEx2)
		{
			int result = 0;
			if (skillEx1 == null || skillEx2 == null)
				return 0;
			result = skillEx1.skillTemplate.SkillFighting.CompareTo(skillEx2.skillTemplate.SkillFighting);
			return result;
		}


		/// <summary>
		/// Returns null for a missing id either way; isFullLog only controls whether the miss is
		/// logged.
		/// </summary>
		public SkillInstEx GetSkillInst(ushort skillID,bool isFullLog = true)
		{
			SkillInstEx skillInst;
			_allSkills.TryGetValue(skillID, out skillInst);
			if (skillInst == null && isFullLog)
			{
				Log.Error("SkillInstManager.GetSkillInst can't find the skill:" + skillID);
				return null;
			}
			return skillInst;
		}

		public int GetSkillInstCount()
		{
			return _allSkills.Count;
		}

		/// <summary>
		/// Maps any level's id to its base id and returns the highest learned instance for that
		/// base, whose id may differ from skillID.
		/// </summary>
		public SkillInstEx GetLearnSkillInstByID(ushort skillID,bool isFullLog = false)
		{
			if (skillID == 0)
				return null;
			SkillTemplate skillTemp = SkillTemplateData.Instance().GetSkillTemplate(skillID);

			if(skillTemp == null)
			{
				if(isFullLog)
					Log.Error("SkillInstManager.GetLearnSkillInstByID() no find skillTemplate" + skillID);
				return null;
			}

			return GetLearnSkillInst(skillTemp.SkillTemplateBase,isFullLog);
		}

		public SkillInstEx GetLearnSkillInst(ushort skillBaseID , bool isFullLog = false)
		{
			SkillInstEx skillInst;
			_allLearnSkills.TryGetValue(skillBaseID, out skillInst);
			if(skillInst == null && isFullLog)
			{
				Log.Error("SkillInstManager.GetLearnSkillInst() can't find inst" + skillBaseID);
				return null;
			}
			return skillInst;
		}

		public int GetLearnSkillInstCount()
		{
			return _allLearnSkills.Count;
		}

		/// <summary>
		/// True when the stored highest learned level for the base is at least the asked level. For
		/// example, with level 3 learned, asking about level 2 gives true and asking about level 4
		/// gives false.
		/// </summary>
		public bool HasLearnSkill(ushort skillID)
		{
			SkillTemplate skillTemp = SkillTemplateData.Instance().GetSkillTemplate(skillID,true);
			return HasLearnSkill(skillTemp);
		}

		public bool HasLearnSkill(SkillTemplate skilltemp)
		{
			if (skilltemp == null)
				return false;

			SkillInstEx skillInstEx = GetLearnSkillInst(skilltemp.SkillTemplateBase);
			if (skillInstEx == null)
				return false;

			if (skilltemp.SkillLevel > skillInstEx.skillTemplate.SkillLevel)
				return false;

			return skillInstEx.is_learned;
		}

		public uint GetSkillUnderstandCount(ushort skillID)
		{
			SkillInstEx skill;
			_allSkills.TryGetValue(skillID, out skill);
			if (skill == null)
			{
				Log.Error("SkillInstManager.GetSkillUnderstandCount can't find skillInst");
				return 0;
			}
			return skill.understand_count;
		}

		/// <summary>
		/// True when the learned ride skill's level is at least the given value, and false when no
		/// ride skill is learned.
		/// </summary>
		public bool HasLearnRideByLevel(ushort preErverySecondEffect)
		{
			SkillInstEx skillInst = GetLearnSkillInst(SkillTemplateData.Instance().GetRideSkillID());
			
			if (skillInst == null)
				return false;

			return skillInst.skillTemplate.SkillLevel >= preErverySecondEffect;
		}

		/// <summary>
		/// The instance is returned even when the error is logged, so callers still need their own
		/// null and type checks.
		/// </summary>
		public SkillInstEx GetActiveAttackByIndex(int index)
		{
			//avoid access null ref when init skill data
			if (!_initSkillData)
			{
				return null;
			}

			ushort id = ShortCutManager.Instance().GetConfigSkillID(index,false);

			if (id == 0)
				return null;

			SkillInstEx skillInst = GetLearnSkillInstByID(id);

			if (skillInst == null || (!skillInst.skillTemplate.IsActive() && !skillInst.skillTemplate.IsSpecial()))
				Log.Error("SkillInstManager.GetActiveAttackByIndex() find error skillInst");
			return skillInst;
		}

		public SkillInstEx GetNormalAttackByIndex(int index)
		{
			//avoid access null ref when init skill data
			if (!_initSkillData)
			{
				return null;
			}

			ushort skillID = ShortCutManager.Instance().GetNormalSkillID(index);
			
			if (skillID == 0)
				return null;

			SkillInstEx skillInst = GetLearnSkillInstByID(skillID);

			if (skillInst == null || !skillInst.skillTemplate.IsNormalAttack())
				Log.Error("SkillInstManager.GetNormalAttackByIndex() find error skillInst");
			return skillInst;
		}

		public List<SkillInstEx> GetAllActiveAttack()
		{
			return _equipActiveSkill;
		}

		//更新已经装备了的所有的攻击技能(普攻和主动形成)
		public void UpdateActiveAttack()
		{
			// Rebuilt from scratch on each call: slots 0 to 3 are asked for, and empty or
			// unresolved slots are left out, so the list can be shorter than four.
			_equipActiveSkill.Clear();
			int skillCount = 4;
			for (int i = 0; i < skillCount; ++i)
			{
				//只获取普攻和主动技能
				SkillInstEx skillInst = GetActiveAttackByIndex(i);
				if (skillInst != null)
					_equipActiveSkill.Add(skillInst);
			}
		}

		/// <summary>
		/// The stored cooldown is only raised, never lowered. For example, with 1200 left locally,
		/// a server value of 1000 is ignored while 1500 is stored and notified. maxCD changes only
		/// together with a raise.
		/// </summary>
		public void UpdateSKillCD(ushort skillID,int remainCD,int maxCD)
		{
			SkillInstEx skillInst;
			_allSkills.TryGetValue(skillID, out skillInst);
			if (skillInst == null)
			{
				Log.Error("SkillInstManager.UpdateSKillCD can't find the skillID:" + skillID);
				return;
			}
			if(remainCD > skillInst.remainCD)//有可能React返回的数据反而比自动减下来的数据小，所以取比较大值
			{
				skillInst.remainCD = remainCD;
				skillInst.maxCD = maxCD;
				if (_listener != null)
					_listener.OnNotifySkillCD(skillInst);
			}
		}

		/// <summary>
		/// Applies the same raise-only rule to every skill whose template's CDGroup matches; skills
		/// without a template are skipped.
		/// </summary>
		public void UpdateSkillGroupCD(ushort groupID,int remainCD,int maxCD)
		{
			foreach(KeyValuePair<ushort,SkillInstEx> pair in _allSkills)
			{
				SkillInstEx skillInst = pair.Value;
				if(skillInst.skillTemplate == null)
				{
					continue;
				}
				if(skillInst.skillTemplate.CDGroup == groupID && remainCD > skillInst.remainCD) //有可能React返回的数据反而比自动减下来的数据小，所以取比较大值
				{
					skillInst.remainCD = remainCD;
					skillInst.maxCD = maxCD;
					if (_listener != null)
						_listener.OnNotifySkillCD(skillInst);
				}
			}
		}

		public override void Update(float passTime)
		{
			// passTime is scaled by 1000 into the unit of remainCD before comparing.
			double dletaTime = passTime * 1000;
			foreach (KeyValuePair<ushort, SkillInstEx> pair in _allSkills)
			{
				SkillInstEx skillInst = pair.Value;
				if (skillInst.remainCD <= 0)
					continue;
				// A timer at or below one frame's step ends this frame. For example, 30 left with
				// a step of 16.7 becomes 13.3, and on the next frame it is set to 0 and the end
				// events fire.
				if (skillInst.remainCD <= dletaTime)
				{
					skillInst.remainCD = 0;
					if (_listener != null)
						_listener.OnGodWeaponSkillCDEnd(pair.Value);

					//检测是不是有装备普攻
					int normalEquipIndex = ShortCutManager.Instance().GetNormalSkillIndex(skillInst.id);
					// Each end raises OnGodWeaponSkillCDEnd, then the normal-attack and
					// configured-slot events if the skill sits in those slots.
					if (normalEquipIndex != -1 && _listener != null)
						_listener.OnNormalAttackCDEnd();

					//检测装备的主动技能是否进度CD
					normalEquipIndex = ShortCutManager.Instance().GetConfigSkillIndex(skillInst.id,false);
					if (normalEquipIndex != -1 && _listener != null)
						_listener.OnActiveConfigSkillCDEnd(skillInst);
				}
				else
				{
					skillInst.remainCD -= dletaTime;
				}
			}
		}


		public void SetCurJobSkillID(ushort jobSkillID)
		{
			_curJobSkillID = jobSkillID;
		}

		public ushort GetCurJobSkillID()
		{
			return _curJobSkillID;
		}
	}
}
