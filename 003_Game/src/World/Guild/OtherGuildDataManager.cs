/*
 * Client-side store for browsing other guilds. It holds a list of pooled guild summaries, the IDs
 * of guilds this player has applied to join, and the current and total page numbers. Each change
 * raises a matching event on one registered listener, and the page setters fire only on real
 * changes. RemoveAllOtherGuildInfo returns summaries to SimplePool before the list is cleared.
 * Clear resets summaries, pages, applications and the request flag together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TELNERIO.Common;

namespace World.Guild
{
    public class OtherGuildDataManager
    {
        private static OtherGuildDataManager _instance = null;
        private bool _hasRequestApplyJoin =  false;
        /// <summary>
        /// Used as a set: AddApplyJoinGuild rejects duplicates, and every lookup is a linear scan.
        /// </summary>
        private List<ulong> _applyGuildID = new List<ulong>();
        /// <summary>
        /// Entries are appended one at a time by AddOtherGuild and freed all together by
        /// RemoveAllOtherGuildInfo.
        /// </summary>
        private List<OtherGuildInfo> _otherGuildInfos = new List<OtherGuildInfo>();
        private IOtherGuildListener _listener = null;
        /// <summary>
        /// Both page numbers start at 0 and return to 0 whenever the guild list is cleared.
        /// </summary>
        private int _curPage = 0;
        private int _totalPage = 0;

        public OtherGuildDataManager() {}

	    /// <summary>
	    /// Creates the shared instance on the first call and returns that same object afterwards.
	    /// </summary>
	    public static OtherGuildDataManager Instance() 
	    {        
		    if(_instance == null) 
		    {
			    _instance = new OtherGuildDataManager();
		    }
		    return _instance;
        }

        public List<OtherGuildInfo> OtherGuildInfos
        {
            get{ return _otherGuildInfos; }
        }

        public List<UInt64> ApplyJoinGuildIDs
        {
            get{ return _applyGuildID; }
        }

	    public void SetListener(IOtherGuildListener listener)
	    {
		    _listener = listener;
	    }
  
        public void SetCurPage(int page)
        {
            // Change-only: setting the same page again raises no event.
            if(_curPage == page)
                return;

            _curPage = page;
            if(_listener != null)
                _listener.OnOtherGuildCurPageChange(_curPage);
        }

        public int GetCurPage()
        {
            return _curPage;
        }

        public int GetTotalPage()
        {
            return _totalPage;
        }

        public void SetTotalPage(int page)
        {
            if(_totalPage == page)
                return;

            _totalPage = page;
            if(_listener != null)
                _listener.OnOtherGuildTotalPageChange(_totalPage);
        }

        public bool HasRequestApplyJoin()
        {
            return _hasRequestApplyJoin;
        }
        public void SetHasRequestApplyJoin(bool hasRequest)
        {
            _hasRequestApplyJoin = hasRequest;
        }

        public void RemoveAllApplyJoinGuild()
        {
            // OnApplyJoinGuildRemoveAll fires even when the list was already empty.
            _applyGuildID.Clear();

            if(_listener != null)
                _listener.OnApplyJoinGuildRemoveAll();
        }

        public void AddApplyJoinGuild(ulong guildID)
        {
            // A duplicate returns before the add event. Applying to guild 5 twice stores and
            // reports it once.
            if(_applyGuildID.IndexOf(guildID) != -1)
                return;

            _applyGuildID.Add(guildID);

            if(_listener != null)
                _listener.OnApplyJoinGuildAdd(guildID);
        }

        public void RemoveApplyJoinGuild(ulong guildID)
        {
            int index = _applyGuildID.IndexOf(guildID);
            if(index == -1)
                return;

            // Remove(value) drops the first match, which is the single entry AddApplyJoinGuild
            // allows per ID.
            _applyGuildID.Remove(guildID);

            if(_listener != null)
                _listener.OnApplyJoinGuildRemove(guildID);
        }

        public bool IsApplyJoinGuild(ulong guildID)
        {
            return _applyGuildID.IndexOf(guildID) >= 0;
        }

        public void RemoveAllOtherGuildInfo()
        {
            // Returns each summary to the pool before the list is cleared, then zeroes both pages.
            // Page events fire only for values that were not already 0, and
            // OnRemoveAllOtherGuildInfo fires last.
            foreach(OtherGuildInfo info in _otherGuildInfos)
                Engine.Pool.SimplePool<OtherGuildInfo>.ToPool(info);

            _otherGuildInfos.Clear();

            SetTotalPage(0);
            SetCurPage(0);

            if(_listener != null)
                _listener.OnRemoveAllOtherGuildInfo();
        }

        public void AddOtherGuild(MediumGuildDef.OtherMGInfo otherInfo)
        {
            // No duplicate check: adding the same guild twice stores two entries, and
            // GetOtherGuildInfo returns the first one.
            OtherGuildInfo info = Engine.Pool.SimplePool<OtherGuildInfo>.FromPool();
            info.Assign(otherInfo);

            _otherGuildInfos.Add(info);

            if(_listener != null)
                _listener.OnOtherGuildAdd(info);
        }

        public OtherGuildInfo GetOtherGuildInfo(ulong guildID)
        {
            // Linear scan; returns null when the guild is not in the current list.
            foreach(OtherGuildInfo info in _otherGuildInfos)
            {
                if(info.guildID == guildID)
                    return info;
            }

            return null;
        }
        
        public void Clear()
        {
            // The order sets the event order: page and summary events come before the
            // application-removal event.
            RemoveAllOtherGuildInfo();
            RemoveAllApplyJoinGuild();
            SetHasRequestApplyJoin(false);
        }
    }

    /// <summary>
    /// Pooled summary of one guild. Assign overwrites exactly the eleven fields that Reset clears.
    /// </summary>
    public class OtherGuildInfo : Engine.Pool.SimplePool<OtherGuildInfo>, Engine.Pool.IPool<OtherGuildInfo>
    {  
        public ulong guildID = 0; //同公会id  
        public string guildName; //公会名称
        public string leaderName; //会长名称
        public ushort guildScale = 0; //公会规模
        public ushort memberCount = 0; //公会人数 
        public ushort memberCountMax = 0; //公会人数上限 
        public short guildFaction = 0; //公会阵营
        public string tenet; //公会宗旨
        public bool hasManor = false; //是否拥有领土  
        public uint guildScore = 0; // 公会评分
        public ushort warStatus = 0; //占领战状态

        public OtherGuildInfo() {}

        public void Assign(MediumGuildDef.OtherMGInfo info)
	    {
            guildID = info.mg_id;
            guildName = info.mg_name;
            leaderName = info.leader_name;
            guildScale = info.scale_level;
            memberCount = info.population;
            memberCountMax = info.population_max;
            tenet = info.tenet;
            hasManor = info.has_manor;
            guildScore = info.weight_value;
            guildFaction = info.faction_level;
            warStatus = info.mg_manor_war_status;
	    }

        //是否可宣战状态
        public bool IsCanDeclaredWar()
        {
            // Each war-state check compares warStatus with one fixed code, so at most one of these
            // three is true.
            return warStatus == 7;
        }

        //是否宣战状态
        public bool IsDeclaredWar()
        {
            return warStatus == 3;
        }

        //是否保护状态
        public bool IsProtectStatus()
        {
            return warStatus == 2;
        }
        
        /// <summary>
        /// Strings become empty rather than null, so a recycled object reads as blank text.
        /// </summary>
        public OtherGuildInfo Reset()
	    {
	        guildID = 0;
            guildName = string.Empty;
            leaderName = string.Empty;
            guildScale = 0;
            memberCount = 0;
            memberCountMax = 0;
            tenet = string.Empty;
            hasManor = false;
            guildScore = 0;
            guildFaction = 0;
            warStatus = 0;
		    return this;
	    }
    }
}
