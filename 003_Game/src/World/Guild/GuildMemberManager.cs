/*
 * Keeps one guild's member roster on the client, keyed by role ID, and reports each change to one
 * registered listener. Every add or update overload is an upsert. An unknown role ID takes a
 * GuildMember from the static pool in GuildMember, fills it, and raises an add event and then a
 * count change. A known ID is refilled in place and raises an update event. Removal hands members
 * back to that pool after saving what the remove event needs. GuildMember derives a member's
 * authority from its title through the title table whenever the title actually changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TELNERIO.Common;

namespace World.Guild
{
    public class GuildMemberManager
    {
        /// <summary>
        /// Last count reported to the listener. It is kept apart from the dictionary's Count so
        /// SetMemberCount can skip the event when the size has not changed. GetMemberCount reads
        /// the dictionary, not this field.
        /// </summary>
        private int _guildMemberCount = 0;
        private static GuildMemberManager _instance = null;
        /// <summary>
        /// Values come from GuildMember.FromPool and go back through GuildMember.ToPool when
        /// removed. The GuildMembers property exposes this live dictionary, so callers who change
        /// it directly skip the listener and the cached count.
        /// </summary>
        private Dictionary<ulong, GuildMember> _guildMembers = new Dictionary<ulong, GuildMember>();
        private IGuildMemberListener _listener = null;
        /// <summary>
        /// Plain flag with no effect inside this class; Clear sets it back to false.
        /// </summary>
        private bool _hasRequest = false;

        public GuildMemberManager() {}

	    /// <summary>
	    /// Creates the shared instance on the first call and returns that same object afterwards.
	    /// </summary>
	    public static GuildMemberManager Instance() 
	    {        
		    if(_instance == null) 
		    {
			    _instance = new GuildMemberManager();
		    }

		    return _instance;
        }

        public Dictionary<ulong, GuildMember> GuildMembers
        {
            get { return _guildMembers; }
        }

        public void SetHasRequest(bool request)
        {
            _hasRequest = request;
        }
        public bool HasRequest()
        {
            return _hasRequest;
        }

	    public void SetListener(IGuildMemberListener listener)
	    {
		    _listener = listener;
	    }

        //公会成员高简要信息
        public void AddGuildMember(MediumGuildDef.MGMemberInfoBase def)
        {
            // Looking up first makes this an upsert. An unknown role ID creates a pooled member
            // and raises OnGuildMemberAdd; a known one is overwritten and raises
            // OnGuildMemberUpdate. Because of this check, Dictionary.Add below never meets a
            // duplicate key.
            GuildMember member = GetMember(def.role_id);
            if(member == null)
            {
                member = GuildMember.FromPool();
                member.Assign(def);
                _guildMembers.Add(def.role_id, member);
			    // The count is reported after the insert, so the listener sees the new size. For
			    // example, 9 members become 10 and OnGuildMemberCountChange(10) fires, unless the
			    // cached count already equals 10.
			    SetMemberCount(_guildMembers.Count);

                if(_listener != null)
                    _listener.OnGuildMemberAdd(member);
            }
            else
            {
                member.Assign(def);
                if(_listener != null)
                    _listener.OnGuildMemberUpdate(member);
            }            
        }

        //公会成员简要信息+权限 、职位
        public void AddGuildMember(MediumGuildDef.MGMemberInfo def)
        {
            // Same upsert as the base overload. This payload also carries authority, contribution
            // and credit, but Assign may replace the authority when the title changes (see
            // GuildMember.SetGuildTitle).
            GuildMember member = GetMember(def.role_id);
            if(member == null)
            {
                member = GuildMember.FromPool();
                member.Assign(def);
                _guildMembers.Add(def.role_id, member);
			    SetMemberCount(_guildMembers.Count);

                if(_listener != null)
                    _listener.OnGuildMemberAdd(member);
            }
            else
            {
                member.Assign(def);
                if(_listener != null)
                    _listener.OnGuildMemberUpdate(member);
            }      
        }

        //公会成员详细信息
        public void AddGuildMember(MediumGuildDef.MGMemberInfoDetail def)
        {
            // Same upsert, but the detail payload fills only ID, contribution, credit and combat
            // value. A member first seen here has an empty name, level 0 and title 0 until another
            // overload fills them.
            GuildMember member = GetMember(def.role_id);
            if(member == null)
            {
                member = GuildMember.FromPool();
                member.Assign(def);
                _guildMembers.Add(def.role_id, member);
			    SetMemberCount(_guildMembers.Count);

                if(_listener != null)
                    _listener.OnGuildMemberAdd(member);
            }
            else
            {
                member.Assign(def);

                if(_listener != null)
                    _listener.OnGuildMemberUpdate(member);
            } 
        }

        /// <summary>
        /// Upsert from loose fields; reserved is not stored. On update, roleID is left alone
        /// because it is already the dictionary key.
        /// </summary>
        public void AddGuildMember(ulong roleID, string roleName, ushort reserved, ushort job, ushort guildTitle, uint offlineTime, ushort roleLevel)
        {
            GuildMember member = GetMember(roleID);
            if(member == null)
            {
                member = GuildMember.FromPool();
                member.roleID = roleID;
                member.roleName = roleName;
                member.job = job;
                // Goes through SetGuildTitle rather than the field, so authority is re-derived
                // from the title table whenever the title differs.
                member.SetGuildTitle(guildTitle);
                member.offlineTime = offlineTime;
                member.roleLevel = roleLevel;

                _guildMembers.Add(roleID, member);
			    SetMemberCount(_guildMembers.Count);

                if(_listener != null)
                    _listener.OnGuildMemberAdd(member);
            }
            else
            {
                member.roleName = roleName;
                member.job = job;
                member.SetGuildTitle(guildTitle);
                member.offlineTime = offlineTime;
                member.roleLevel = roleLevel;

                if(_listener != null)
                    _listener.OnGuildMemberUpdate(member);
            }  
        }

        /// <summary>
        /// An unknown role ID still creates an entry holding only ID and level, so the roster gains
        /// a member even without fuller info.
        /// </summary>
        public void UpdateGuildMemberLevel(ulong roleID, ushort roleLevel)
        {
            GuildMember member = GetMember(roleID);
            if(member == null)
            {
                member = GuildMember.FromPool();
                member.roleID = roleID;
                member.roleLevel = roleLevel;

                _guildMembers.Add(roleID, member);
			    SetMemberCount(_guildMembers.Count);

                if(_listener != null)
                    _listener.OnGuildMemberAdd(member);
            }
            else
            {
                member.roleLevel = roleLevel;

                if(_listener != null)
                    _listener.OnGuildMemberUpdate(member);
            }  
        }

        //公会成员职位改变
        public void UpdateGuildMemberTitle(ulong roleID, ushort guildTitle)
        {
            GuildMember member = GetMember(roleID);
            if(member == null)
            {
                member = GuildMember.FromPool();
                member.roleID = roleID;
                member.SetGuildTitle(guildTitle);

                _guildMembers.Add(roleID, member);
			    SetMemberCount(_guildMembers.Count);

                if(_listener != null)
                    _listener.OnGuildMemberAdd(member);

                if(_listener != null)
                    _listener.OnGuildMemberTitleChange(member);
            }
            else
            {
                member.SetGuildTitle(guildTitle);

                if(_listener != null)
                    _listener.OnGuildMemberUpdate(member);

                if(_listener != null)
                    _listener.OnGuildMemberTitleChange(member);
            }
        }

        /// <summary>
        /// Upserts name and logout time, then raises OnGuildMemberOnlineChange in either branch,
        /// with online meaning offlineTime == 0. A value of 0 reports online, and any other logout
        /// time reports offline.
        /// </summary>
        public void UpdateGuildMemberOffline(ulong roleID, string roleName, uint offlineTime)
        {
            GuildMember member = GetMember(roleID);
            if(member == null)
            {
                member = GuildMember.FromPool();
                member.roleID = roleID;
                member.roleName = roleName;
                member.offlineTime = offlineTime;

                _guildMembers.Add(roleID, member);
			    SetMemberCount(_guildMembers.Count);

                if(_listener != null)
                    _listener.OnGuildMemberAdd(member);
            }
            else
            {
                member.roleName = roleName;
                member.offlineTime = offlineTime;

                if(_listener != null)
                    _listener.OnGuildMemberUpdate(member);
            }

            if(_listener != null)
                _listener.OnGuildMemberOnlineChange(roleID, roleName, offlineTime == 0);
        }

        //移除一个公会成员
        public void RemoveGuildMember(ulong roleID)
        {
            GuildMember member = GetMember(roleID);
            if(member == null)
                return;

            // The name is read before ToPool because Reset blanks roleName, and the remove event
            // still needs it.
            string name = member.roleName;

            // The member is reset and pooled before it leaves the dictionary. The listener
            // receives only the ID and the saved name, never the recycled object.
            GuildMember.ToPool(member);
		    _guildMembers.Remove(roleID);

            if(_listener != null)
                _listener.OnGuildMemberRemove(roleID, name);

            // The count change fires after OnGuildMemberRemove, e.g. 10 members dropping to 9
            // reports 9.
            SetMemberCount(_guildMembers.Count);
        }

        public int GetMemberCount()
        {
            return _guildMembers.Count;
        }

        //获取一个公会成员
        public GuildMember GetMember(ulong roleID)
        {
            GuildMember member;
            // On a miss, TryGetValue leaves member null, and each upsert above reads that null as
            // "new member".
            _guildMembers.TryGetValue(roleID, out member);
            return member;
        }

        //移除所有公会成员
        public void RemoveAllMember()
        {
            // Every member goes back to the pool before Clear drops the references. Removing
            // entries inside this foreach would break the enumeration.
            foreach(var pair in _guildMembers)
            {
                GuildMember tag = pair.Value;
                GuildMember.ToPool(tag);
            }

            _guildMembers.Clear();

            if(_listener != null)
                _listener.OnRemoveAllGuildMember();

            // OnRemoveAllGuildMember fires before the count change. SetMemberCount(0) stays silent
            // if the cached count was already 0.
            SetMemberCount(0);
        }

        public void SetMemberCount(int count)
        {
            if(_guildMemberCount == count)
                return;

            _guildMemberCount = count;
            if(_listener != null)
                _listener.OnGuildMemberCountChange(_guildMemberCount);
        }
        
        public void Clear()
        {
            RemoveAllMember();
            SetHasRequest(false);
            // Already 0 after RemoveAllMember; it is assigned directly, so no count event fires
            // from this line.
            _guildMemberCount = 0;
        }
    }

    /// <summary>
    /// Pooled record for one member. Its public fields are written by GuildMemberManager both
    /// directly and through the Assign overloads.
    /// </summary>
    public class GuildMember 
    { 
        public ulong roleID = 0;
        public string roleName;
        public ushort job = 0;
        public int combatValue = 0;
        public ushort roleLevel = 0;
        public uint offlineTime = 0;
        public uint authority = 0;
        public ushort guildTitle = 0;
        public int contribution = 0;
        public int creditValue = 0;
        
        /// <summary>
        /// Free list shared by all members and used like a stack: FromPool takes from the end and
        /// ToPool appends.
        /// </summary>
        private static List<GuildMember> _pool = new List<GuildMember>();
        /// <summary>
        /// Per-member listener for title and authority events. Reset clears it, so a member taken
        /// from the pool starts with none.
        /// </summary>
        private IGuildMemberListener _listener = null;

        public GuildMember() {}

        public bool IsOnline()
        {
            // A logout time of 0 means online, the same test GuildMemberManager uses for
            // OnGuildMemberOnlineChange.
            return offlineTime==0;
        }

        public void SetListener(IGuildMemberListener listener)
        {
            _listener = listener;
        }

        //公会成员简要信息
        public void Assign(MediumGuildDef.MGMemberInfoBase def)
        {
            // Rewritten with the same ID the manager used as the key, so the field stays equal to
            // the dictionary key.
            roleID = def.role_id;
            roleName = def.name;
            roleLevel = def.level;
            SetGuildTitle(def.title_level);
            offlineTime = def.role_logout_time;
            job = def.job;
        }

        //公会成员简要信息+权限 、职位
        public void Assign(MediumGuildDef.MGMemberInfo def)
        {
            roleID = def.role_id;
            roleName = def.name;
            roleLevel = def.level;
            // Authority is stored from the payload first. SetGuildTitle below overwrites it with
            // the template's authority only when the title differs and a template exists. Example:
            // stored title 3 with payload title 3 keeps the payload authority; payload title 4
            // with a template takes the template's.
            authority = def.authority;
            contribution = def.contribution;
            creditValue = def.credit_value;
            SetGuildTitle(def.title_level);
            offlineTime = def.role_logout_time;
        }

        //公会成员详细信息
        public void Assign(MediumGuildDef.MGMemberInfoDetail def)
        {
            // Leaves name, level, title and logout time untouched, so this layers detail over
            // whatever an earlier overload stored.
            roleID = def.role_id;
            contribution = def.contribution;
            creditValue = def.credit_value;
            combatValue = def.role_combat_value;
        }

        /// <summary>
        /// Returns early on an unchanged title, so authority is re-derived only on a real change. A
        /// fresh or pooled member starts at title 0, so assigning title 0 never consults the table.
        /// </summary>
        public void SetGuildTitle(ushort title)
        {
            if(guildTitle == title)
                return;

            guildTitle = title;
            if(_listener != null)
		        _listener.OnGuildMemberTitleChange(this);

            // A missing template leaves authority as it was.
            Data.GuildTitleTemplate template = Data.GuildTitleData.Instance().GetTitleTemplate(title);
            if(template != null)
                SetAuthority(template.TitleAuthority);
        }

        public void SetAuthority(UInt32 authority)
        {
            // Change-only notification, same pattern as SetGuildTitle.
            if(this.authority == authority)
                return;

            this.authority = authority;
            if(_listener != null)
                _listener.OnGuildMemberAuthorityChange(this);
        }
        
        public static GuildMember FromPool()
        {
            GuildMember obj = null;
            // Reuses the most recently pooled object. ToPool has already reset it, so both
            // branches return a blank member.
            if(_pool.Count > 0)
            {
                obj = _pool[_pool.Count - 1];
                _pool.RemoveAt(_pool.Count - 1);
            }
            else
            {
                obj = new GuildMember();
                // Reset on a new object turns roleName from null into an empty string, matching
                // pooled members.
                obj.Reset();
            }
            return obj;
        }

        public static void ToPool(GuildMember obj)
        {
            if(obj == null)
                return;

            // Reset runs before the duplicate check, so pooling an object twice still blanks it
            // but keeps a single entry. IndexOf scans the whole pool.
            obj.Reset();
            if(_pool.IndexOf(obj) != -1)
                return;

            _pool.Add(obj);
        }
        
        public GuildMember Reset()
	    {
	        roleID = 0;
		    roleName = String.Empty;
            job = 0;
            combatValue = 0;
            roleLevel = 0;
            offlineTime = 0;
            guildTitle = 0;
            contribution = 0;
            authority = 0;
            creditValue = 0;
		    _listener = null;
		    return this;
	    }
    }
}
