/*
 * Holds the player's spells by spell id, together with the shared public spell experience, a
 * martial-art cooldown and a maximum-percentage setting, and reports changes to an optional
 * listener. UpdateSpellInst adds or refreshes pooled SpellInstEx records, while RemoveSpellInst
 * and Clear return them to the pool. Update moves _martialArtCD toward zero from either sign. A
 * negative value means IsMartialArtCD is true, and its end raises OnPublicSpellCDEnd; a positive
 * value runs out without an event.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.Utility;
using Module;
using Game;
using Data;
using TELNERIO.Common;

namespace World
{
// 玩家当前拥有的武学数据
public class SpellInstManager : WorldSingleton<SpellInstManager>
{
	protected uint                              _publicSpellExp  = 0;   // 通用武学经验
	protected int                               _martialArtCD = 0;      // 武学使用时间
	protected ushort                            _efMaxPercent = 0;      // 临时武学属性最大百分比
	protected ISpellInstListener                _listener = null;

	// 临时武学
	private Dictionary<ushort,SpellInstEx>      _allSpell        = new Dictionary<ushort,SpellInstEx>();

    public void SetLisener(ISpellInstListener listener)
    {
		_listener = listener;
    }

	public void SetEFMaxPercent(ushort efMaxPercent)
	{
		// A value of 0 is replaced by 10, so the stored value is never 0 once this has been
		// called.
		_efMaxPercent = efMaxPercent > 0 ? efMaxPercent : (ushort)10;
	}

	public ushort GetEFMaxPercent()
	{
		return _efMaxPercent;
	}

	public bool IsMartialArtCD()
	{
		return GetMartialArtCD() < 0;
	}

	public int GetAbsMarticalArtCD()
	{
		return _martialArtCD < 0 ? -_martialArtCD : _martialArtCD;
	}

	public int GetMartialArtCD()
	{
		return _martialArtCD;
	}

	public void SetMartialArtCD(int cd)
	{
		_martialArtCD = cd;
	}

	/// <summary>
	/// Counts only craft spells from the template table that are present in the map, whatever their
	/// level.
	/// </summary>
	public ushort GetLearnCraftCount()
	{
		List<SpellTemplate> lstSpellTemp = SpellTemplateData.Instance().GetAllCraftSpell();
		ushort count = 0;
		foreach (SpellTemplate temp in lstSpellTemp)
		{
			if (_allSpell.ContainsKey(temp.SpellTemplateID) == true)
				++count;
		}
		return count;
	}

	public void RemoveSpellInst(ushort searchID)
	{
		SpellInstEx spellInst;
        if (_allSpell.TryGetValue(searchID, out spellInst) == false)
        {
            Log.Error("SpellInstManager.RemoveSpellInst can't find the spellinst:" + searchID);
            return;
        }
		// The record is pooled before it is removed from the map, and the map entry is removed by
		// key.
		SpellInstEx.ToPool(spellInst);
		_allSpell.Remove(searchID);		
	}

	public void RemoveAllSpellInst()
	{
		foreach (KeyValuePair<ushort, SpellInstEx> pair in _allSpell)
		{
			SpellInstEx spellInst = pair.Value;
			SpellInstEx.ToPool(spellInst);
		}
		_allSpell.Clear();
		// Also zeroes the cooldown and public experience without any listener event.
		_martialArtCD = 0;
		_publicSpellExp = 0;
	}

	public void Clear()
	{
		RemoveAllSpellInst();
	}

	public int GetSpellCount()
	{
		return _allSpell.Count;
	}

	public SpellInstEx GetSpellInst(ushort spellId, bool fullLog = true)
	{
		SpellInstEx spellInst;
        _allSpell.TryGetValue(spellId, out spellInst);
        if (fullLog && spellInst == null)
        { // 影响到策划工作的问题，不建议烦客户端
            Log.Error("SpellInstManager.GetSpellInst can't find the spell:" + spellId);
        }
		return spellInst;
	}

	public override void Update(float deltaTime)
	{
		if (_martialArtCD == 0)
			return;
		// deltaTime is truncated to whole milliseconds, so a frame shorter than 1 ms does not move
		// the timer.
		int deltaMilliSecond = (int)(deltaTime * 1000);
		if (_martialArtCD < 0)
		{
			// OnPublicSpellCDEnd fires only when the negative timer runs out, and only when the
			// remainder is no more than one frame.
			if (-_martialArtCD <= deltaMilliSecond)
			{
				_martialArtCD = 0;
                if (_listener != null) _listener.OnPublicSpellCDEnd();
			}
			else
				_martialArtCD += deltaMilliSecond;
		}
		else
		{
			// A positive timer smaller than the step drops straight to 0. For example, 10 with a
			// step of 16 becomes 0, while 500 becomes 484.
			if (_martialArtCD < deltaMilliSecond)
			{
				_martialArtCD = 0;
			}
			else
				_martialArtCD -= deltaMilliSecond;
		}
	}

	/// <summary>
	/// The listener gets the new value first and the old value second. Silence skips only the
	/// event, not the update.
	/// </summary>
	public void SetPublicSpellExp(uint exp, bool silence = false)
	{
		uint temp = _publicSpellExp;
		_publicSpellExp = exp;
		if (silence == false && _listener != null)
		{
			_listener.OnPublicSpellExpChange(_publicSpellExp, temp);
		}
	}
	
	public uint GetPublicSpellExp()
	{
		return _publicSpellExp;
	}

    public void UpdateSpellInst(SpellInstDef.SpellInst info)
    {
        if (info == null)
            return;
		SpellInstEx spell;
		_allSpell.TryGetValue(info.id, out spell);
		if (spell != null)
		{
			spell.Assign(info);
            if (_listener != null) _listener.OnSpellUpdate(spell);
		}
		else
		{
            spell = SpellInstEx.FromPool();
            spell.Assign(info);
            _allSpell.Add(info.id, spell);
            if (_listener != null) _listener.OnSpellAdd(spell);
		}
    }

	/// <summary>
	/// 判断武学中的具体技能是否学习了，如果学习了就可以调整武学了
	/// </summary>
	/// <param name="spellTemlate"></param>
	/// <returns></returns>
	public bool CanLearnSpell(SpellTemplate spellTemlate)
	{
		List<SkillTemplate> lstSkill = null;
		lstSkill = spellTemlate.GetAllSkill();
		foreach (SkillTemplate skill in lstSkill)
		{
			if (skill == null)
				continue;
			if (SkillInstManager.Instance().HasLearnSkill(skill.SkillTemplateID))
				return true;
		}
		return false;
	}

	/// <summary>
	/// 判断玩家有没有学习这个武学
	/// </summary>
	/// <param name="spellID"></param>
	/// <returns></returns>
	public bool HasLearnSpell(ushort spellID)
    {
		return _allSpell.ContainsKey(spellID);
    }
}
}
