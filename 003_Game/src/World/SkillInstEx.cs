/*
 * Client-side skill record that extends the network SkillInst with its template, display data and
 * cooldown fields, and keeps its own free-list pool. Assign copies the network fields and looks up
 * the template and display entries. FromPool reuses the most recently pooled instance. ToPool
 * resets an instance before storing it.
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
	public class SkillInstEx : SkillInstDef.SkillInst
	{
		public SkillTemplate skillTemplate	= null;
		public SkillDisplay skillDisplay	= null;

		/// <summary>
		/// Remaining cooldown, counted down by SkillInstManager.Update in the same unit as its
		/// scaled frame time. It is a double so that fractional frame steps add up.
		/// </summary>
		public double		remainCD = 0;
		public int			maxCD = 0;

		public SkillInstEx()
		{

		}
		public ushort SkillID { get { return id; } }

		/// <summary>
		/// When no template is passed it is looked up by id. The display entry is looked up by id
		/// on every call.
		/// </summary>
		public void Assign(TELNERIO.Common.SkillInstDef.SkillInst skillInfo , SkillTemplate skilltemp = null)
		{
			id = skillInfo.id;
			is_learned = skillInfo.is_learned;
			understand_count = skillInfo.understand_count;
			if (skilltemp == null)
			{
				skilltemp = SkillTemplateData.Instance().GetSkillTemplate(skillInfo.id);
			}
			skillTemplate = skilltemp;		//若传入了配置模版指针，则指定给skillTemplate
			skillDisplay = SkillDisplayData.Instance().GetSkillDisplay(skillInfo.id);
		}

		private static List<SkillInstEx> _readyPool = new List<SkillInstEx>();
		
		public static SkillInstEx FromPool()
		{
			SkillInstEx skillInst;
			if (_readyPool.Count > 0)
			{
				skillInst = _readyPool[_readyPool.Count - 1];
				_readyPool.RemoveAt(_readyPool.Count - 1);
			}
			else
			{
				skillInst = new SkillInstEx();
				// A fresh instance is reset so it starts from the same zeroed fields as a pooled
				// one.
				skillInst.Reset();
			}
			return skillInst;
		}

		public static void ToPool(SkillInstEx _inst)
		{
			if (_inst == null)
				return;
			_inst.Reset();
			// IndexOf is a linear scan. It keeps an instance already in the pool from being added
			// a second time and handed out twice.
			if (_readyPool.IndexOf(_inst) != -1)
			{
				return;
			}
			_readyPool.Add(_inst);
		}


		public SkillInstEx Reset()
		{			
			id = 0;
			is_learned = false;
			understand_count = 0;

			remainCD = 0;
			maxCD = 0;
			return this;
		}
	}
}
