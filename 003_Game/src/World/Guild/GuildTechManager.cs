/*
 * Holds one GuildTechInst per technology group in the guild tech table and tracks each one's level
 * and unlocked state. Init must run before any lookup: it clears, then builds a pooled instance
 * for every non-null group, keyed by techID. UpdateGuildTech applies a new level and notifies the
 * listener. It then scans the other techs and unlocks those whose prerequisite is this tech and
 * whose required level has just been reached. GuildTechInst caches the level template for its
 * current level, clamped to the group's maximum.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

namespace World.Guild
{
    public class GuildTechManager : WorldSingleton<GuildTechManager>
	{
		private bool _hasRequestData = false;
		private Dictionary<ushort, GuildTechInst> _techInsts = new Dictionary<ushort, GuildTechInst>();
        private IGuildTechListener _listener = null;
        
		public GuildTechManager()
		{
		}

		public void Init()
		{
			// Clearing first returns old instances to the pool and keeps Dictionary.Add below from
			// meeting keys left by an earlier Init. It also resets the request flag.
			Clear();

			GuildTechInst inst;
			Dictionary<ushort, GuildTechGroup> allGroupData = GuildTechData.Instance().GetGroupData();
			foreach(var pair in allGroupData)
			{
                GuildTechGroup group = pair.Value;
                if(group == null)
                    continue;

				inst = Engine.Pool.SimplePool<GuildTechInst>.FromPool();
				inst.Init(group);
				// Keyed by group.techID, the same value TechType returns and prerequisites are
				// compared against.
				_techInsts.Add(group.techID, inst);
			}
		}

		public void Clear()
		{
			foreach(var pair in _techInsts)
			{
                GuildTechInst inst = pair.Value;
				Engine.Pool.SimplePool<GuildTechInst>.ToPool(inst);
			}

			_techInsts.Clear();
			_hasRequestData = false;
		}

		public bool HasRequestData()
		{
			return _hasRequestData;
		}

		public void SetRequestData(bool hasRequest)
		{
			_hasRequestData = hasRequest;
		}
        
        public void SetListener(IGuildTechListener listener)
		{
			_listener = listener;
		}

		public Dictionary<ushort, GuildTechInst> TechInsts
		{
			get{ return _techInsts; }
		}

		/// <summary>
		/// Passing warn as false lets a caller probe for a tech without logging an error on a miss.
		/// </summary>
		public GuildTechInst GetGuildTech(ushort techID, bool warn = true)
		{			
			GuildTechInst inst;
			if(!_techInsts.TryGetValue(techID, out inst))
			{
				if(warn) Module.Log.Error("GuildTechManager.GetGuildTech() no find guildTechInst:" + techID);
				return null;
			}

			return inst;
		}

		public void UpdateGuildTech(ushort techID, ushort techLevel, bool upgrade = false, bool warn = true)
		{
			GuildTechInst inst;
			if(!_techInsts.TryGetValue(techID, out inst))
			{
				if(warn) Module.Log.Error("GuildTechManager.UpdateGuildTech() no find guildTechInst:" + techID);
				return;
			}

			// Holds the level before the update, despite its name. Equal levels return without any
			// events.
			ushort nextLevel = inst.TechLevel;
			if(nextLevel == techLevel)
				return;

			// The listener sees the new level before any unlock events from UpdateOpenState.
			inst.UpdateTechLevel(techLevel);
			if(_listener!=null)
            	_listener.OnUpdateGuildTech(inst, upgrade);

            //检查开启状态
            UpdateOpenState(inst, nextLevel, upgrade);
		}

        /// <summary>
        /// Opens a closed tech when its current template names inst's TechType as prerequisite and
        /// the required level lies in (old level, new level]. Example: old 2, new 4 opens techs
        /// needing 3 or 4, but not 2 or 5. Lowering a level never closes anything, and techs
        /// already open are skipped.
        /// </summary>
        private void UpdateOpenState(GuildTechInst inst, ushort nextLevel, bool upgrade)
        {
            //升级结果检查是否有解锁的科技
            foreach(var pair in _techInsts)
			{
                GuildTechInst curInst = pair.Value;
                if(curInst == null || curInst.IsOpen)
                    continue;

                GuildTechTemplate curTemplate = curInst.GetCurTechTemplate();
                if(curTemplate == null || curTemplate.PreTechnologyID != inst.TechType)
                    continue;
                
                if(curTemplate.PreTechnologyLevel > nextLevel && curTemplate.PreTechnologyLevel <= inst.TechLevel)
                {
                    curInst.IsOpen = true;
                    if(_listener!=null)
			            _listener.OnOpenGuildTech(curInst, upgrade);
                }
            }
        }
	}

	public class GuildTechInst : Engine.Pool.SimplePool<GuildTechInst>, Engine.Pool.IPool<GuildTechInst>
	{
        private ushort _techType = 0;
        private ushort _techLevel = 0;
        private bool _isOpen = false;
        private GuildTechGroup _techGroup = null;
        private GuildTechTemplate _curTechTemplate = null;

        public GuildTechInst()
		{} 

        /// <summary>
        /// Starts at level 0. A tech whose level-0 template needs prerequisite level 0 is open at
        /// once; the rest wait for UpdateOpenState.
        /// </summary>
        public void Init(GuildTechGroup group)
        {
            _techGroup = group;
            _techType = group.techID;
            _techLevel = 0;
            InitTech();
            if(_curTechTemplate != null && _curTechTemplate.PreTechnologyLevel == 0)
                _isOpen = true;
        }

        /// <summary>
        /// Re-resolves the cached template only when the level really changes.
        /// </summary>
        public void UpdateTechLevel(ushort level)
        {
            if(_techLevel == level)
                return;
            
            _techLevel = level;
            
            InitTech();
        }
        
        public ushort TechType
        {
            get { return _techType; }
        }

        public ushort TechLevel
        {
            get { return _techLevel; }
        }

        public string GetTechName()
        {
            if(_techGroup != null)
                return _techGroup.techName;
            return string.Empty;
        }

        public string GetTechIcon()
        {
            if(_techGroup != null)
                return _techGroup.techIcon;
            return string.Empty;
        }

        public bool IsOpen
        {
            get { return _isOpen; }
            // Raises no event; GuildTechManager calls OnOpenGuildTech itself.
            set
            {
                if(_isOpen == value)
                    return;

                _isOpen = value;
            }
        }

        public bool IsMaxLevel()
        {
            // With no group the maximum is 0, so any level counts as maximum.
            return _techLevel >= GetMaxLevel();
        }

        public ushort GetMaxLevel()
        {
            if(_techGroup == null)
                return 0;

            return _techGroup.maxLevel;
        }

        public GuildTechGroup GetTechGroup()
        {
            return _techGroup;
        }

        public GuildTechTemplate GetCurTechTemplate()
        {
            return _curTechTemplate;
        }

        /// <summary>
        /// Levels at or above maxLevel use the maxLevel template, e.g. level 12 with max 10 reads
        /// template 10. With no group, the cached template is left as it was.
        /// </summary>
        private void InitTech()
		{
            if(_techGroup != null)
            {
                if(IsMaxLevel())
                    _curTechTemplate = _techGroup.GetLevelTemplate(_techGroup.maxLevel, true);
                else
			        _curTechTemplate = _techGroup.GetLevelTemplate(_techLevel, true);
            }
		}

		/// <summary>
		/// Clears the group and template references as well as the numbers before the instance
		/// returns to SimplePool.
		/// </summary>
		public GuildTechInst Reset()
		{
			_techType = 0;
            _techLevel = 0;
            _isOpen = false;
			_techGroup = null;
			_curTechTemplate = null;

			return this;
		}
	}
}
