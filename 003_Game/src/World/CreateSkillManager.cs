/*
 * Keeps one pooled CreateSkillInst per tech id, each holding the creators (role id, name, time)
 * taken from incoming WTechInst archives. AddCreateSkillInst either merges archives into the
 * existing record for that id or takes a new record from SimplePool. It then tells the optional
 * listener whether the record was added or updated. Clear hands every record back to the pool and
 * empties the table, so records handed out earlier should not be used after it. The request flag
 * is only stored and read here.
 */
using System;
using System.Collections.Generic;
using Game;
using Engine.Utility;
using Engine;
using World.AoI;
using UnityEngine;
using Engine.Pool;
using Module;
using TELNERIO.Common;

namespace World
{
	public class CreateSkillManager : WorldSingleton<CreateSkillManager>
	{
		/// <summary>
		/// One record per tech_id; AddCreateSkillInst is the only place that inserts, and Clear is
		/// the only place that removes.
		/// </summary>
		private Dictionary<ushort,CreateSkillInst> _dicCreateSkillInst = new Dictionary<ushort, CreateSkillInst>();
		private bool _hasRequest = false;
		private ICreateSkillListener _listener = null;

		public Dictionary<ushort, CreateSkillInst> AllCreateSkillInst
		{
			get { return _dicCreateSkillInst; }
		}

		public void SetListener(ICreateSkillListener listener)
		{
			_listener = listener;
		}

		public bool GetHasRequest()
		{
			return _hasRequest;
		}

		public void SetHasRequest(bool _state)
		{
			_hasRequest = _state;
		}

		public void AddCreateSkillInst(WorldTechDef.WTechInst createSkillInstInfo)
		{
			CreateSkillInst createSkillInst;
			// On a miss TryGetValue leaves the reference null, and the null test below relies on
			// that to choose between creating and merging.
			_dicCreateSkillInst.TryGetValue(createSkillInstInfo.tech_id, out createSkillInst);
			bool isAdd = false;
			if (createSkillInst == null)
			{
				isAdd = true;
				createSkillInst = SimplePool<CreateSkillInst>.FromPool();
				createSkillInst.skillID = createSkillInstInfo.tech_id;
				_dicCreateSkillInst[createSkillInstInfo.tech_id] = createSkillInst;
			}
			
			// Creators are appended in archive order. An archive with role id 0 or an empty name
			// is skipped, so a record can end up with no creators.
			foreach (WorldTechDef.ArchiveNode archive in createSkillInstInfo.archives)
			{
				if(archive.active_role_id == 0 || string.IsNullOrEmpty(archive.active_name))
					continue;
				createSkillInst.AddCreator(archive.active_role_id, archive.active_name,archive.active_time);
			 }

			// isAdd is true only for a record created in this call, so a later message for the
			// same tech id is reported as an update.
			if (_listener != null)
			{
				if(isAdd)
					_listener.OnCreateSkillAdd(createSkillInst);
				else
					_listener.OnCreateSkillUpdate(createSkillInst);
			}
		}

		public CreateSkillInst GetCreateSkillInst(ushort skillID)
		{
			CreateSkillInst inst = null;
			_dicCreateSkillInst.TryGetValue(skillID, out inst);
			return inst;
		}

		public void Clear()
		{
			_hasRequest = false;
			foreach (var item in _dicCreateSkillInst)
			{
				CreateSkillInst createSkillInst = item.Value;
				SimplePool<CreateSkillInst>.ToPool(createSkillInst);
			}
			_dicCreateSkillInst.Clear();
		}
	}

	/// <summary>
	/// One creator entry owned by a CreateSkillInst list. Reset zeroes it and returns this so it
	/// can be chained.
	/// </summary>
	public class SkillCreator : SimplePool<SkillCreator>, IPool<SkillCreator>
	{
		public UInt64 roleID;
		public string roleName;
		public int createTime;

		public SkillCreator Reset()
		{
			roleID = 0;
			roleName = String.Empty;
			createTime = 0;
			return this;
		}
	}

	/// <summary>
	/// Creator list for one skill id. Its SkillCreator entries come from their own pool and are
	/// handed back by Reset.
	/// </summary>
	public class CreateSkillInst : SimplePool<CreateSkillInst>, IPool<CreateSkillInst>
	{
		public ushort                 skillID;
		private List<SkillCreator> _allCreator = new List<SkillCreator>();

		public void AddCreator(UInt64 roleID,string roleName,int roleTime)
		{
			SkillCreator creator = SimplePool<SkillCreator>.FromPool();
			creator.roleID = roleID;
			creator.roleName = roleName;
			creator.createTime = roleTime;
			_allCreator.Add(creator);
		}

		public List<SkillCreator> AllCreator
		{
			get { return _allCreator; }
		}

		/// <summary>
		/// Returns the earliest-added creator, or null when no archive passed the filter in
		/// AddCreateSkillInst.
		/// </summary>
		public SkillCreator GetFirstCreator()
		{
			if (_allCreator.Count == 0)
				return null;
			return _allCreator[0];
		}

		/// <summary>
		/// Pools every creator before clearing the list, so the entries must not be used after this
		/// returns.
		/// </summary>
		public CreateSkillInst Reset()
		{
			skillID = 0;
			foreach (SkillCreator creator in _allCreator)
			{
				SimplePool<SkillCreator>.ToPool(creator);
			}
			_allCreator.Clear();
			return this;
		}
	}
}
