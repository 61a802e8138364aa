/*
 * Holds the local player's team state: team ID, leader ID, target map, the ordered member list,
 * and a cache of members keyed by role ID that are held outside that list. Member objects come
 * from SimplePool<TeamMember> and go back to it on removal. A cached member moves into the list by
 * reference through AddTeamMember(UInt64) or the profile overload, so it leaves the cache without
 * being pooled. State changes are reported to one ITeamDataListener, which is also handed to each
 * new member so that member's UpdateData can report field changes. LeaveTeam resets the team with
 * callbacks, while Clear resets it silently.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Common;
using Engine.Pool;
using Module;

namespace World
{
    public class TeamDataManager : WorldSingleton<TeamDataManager>
    {
        /// <summary>
        /// Order matters: the main player, when known at insert time, sits at index 0, and the
        /// others follow in arrival order.
        /// </summary>
        private List<TeamMember> m_TeamMemberList = new List<TeamMember>();
        /// <summary>
        /// Nothing here stops a role ID from being both cached and listed. For that reason
        /// RemoveTeamMember checks both places.
        /// </summary>
        private Dictionary<UInt64, TeamMember> m_TeamMemberCacheList = new Dictionary<ulong, TeamMember>();
        private UInt64 m_LeaderID;
        private UInt32 m_TeamID;

        public static int MAX_MEMBER_COUNT = 4;

        private UInt16 m_TeamTargetMap;

        /// <summary>
        /// Members created after SetListener receive this listener. Members created earlier keep
        /// the listener they were given.
        /// </summary>
        private ITeamDataListener m_pListener = null;

        public TeamDataManager()
        {

        }

        public void SetListener(ITeamDataListener listener)
        {
            m_pListener = listener;
        }

        public List<TeamMember> TeamMemberList
        {
            get{ return m_TeamMemberList; }
        }

        public void SetTeamID(UInt32 id)
        {
            m_TeamID = id;
        }

        public UInt64 GetTeamID()
        {
            // Widens the stored UInt32 ID to UInt64.
            return m_TeamID;
        }

        public bool HasTeam()
        {
            // A team ID of zero means the player has no team.
            return m_TeamID != 0;
        }

        public bool HasTeamTarget()
        {
            return m_TeamTargetMap != 0;
        }

        public UInt16 GetTeamTarget()
        {
            return m_TeamTargetMap;
        }

        public void SetTeamTarget(UInt16 mapID)
        {
            // An unchanged value returns early, so the listener only hears real changes; the new
            // value is passed first and the old one second.
            if (m_TeamTargetMap == mapID)
            {
                return;
            }
            UInt16 old = m_TeamTargetMap;
            m_TeamTargetMap = mapID;
            if (m_pListener != null)
            {
                m_pListener.OnTeamTargetChange(m_TeamTargetMap, old);
            }
        }

        public void RemoveAllMember()
        {
            TeamMember member = null;
            // Members go back to the pool with no remove callback. Callers such as LeaveTeam
            // report the change themselves.
            for (int i = 0; i < m_TeamMemberList.Count; ++i)
            {
                member = m_TeamMemberList[i];
                if (member == null)
                {
                    continue;
                }
                SimplePool<TeamMember>.ToPool(member);
            }
            m_TeamMemberList.Clear();
        }

        public void SetLeaderID(UInt64 leaderID)
        {
            // Same early return as SetTeamTarget, but the callback receives the old ID first and
            // the new one second.
            if (m_LeaderID == leaderID)
            {
                return;
            }
            UInt64 old = m_LeaderID;
            m_LeaderID = leaderID;
            if (m_pListener != null)
            {
                m_pListener.OnTeamLeaderChange(old, m_LeaderID);
            }
        }

        public UInt64 GetLeaderID()
        {
            return m_LeaderID;
        }

        public void AddTeamMember(TELNERIO.Common.TeamDef.TeamMemberData data)
        {
            // Only the team list is searched, and false suppresses the miss log. A cache entry for
            // the same role is not consulted, so a second object is created for it.
            TeamMember member = GetTeamMember(data.role_id, false);
            if (member != null)
            {
                member.Assign(data);
                if (m_pListener != null)
                {
                    m_pListener.OnTeamMemberUpdate(member);
                }
                return;
            }
            // New members take the current listener so that their own UpdateData calls can report.
            member = SimplePool<TeamMember>.FromPool();
            member.SetListener(m_pListener);
            member.Assign(data);
            _AddTeamMember(member);
        }

        private void _AddTeamMember(TeamMember member)
        {
            //如果添加的是玩家自身，添加到队伍列表的第一个位置
            bool bSelf = false;
            // If the main player is not valid, the member is treated as anyone else: appended,
            // with OnTeamMemberAdd.
            if (AoI.MainPlayer.isValid)
            {
                bSelf = AoI.MainPlayer.Instance().GetRoleID() == member.roleID;
            }
            if (bSelf)
            {
                m_TeamMemberList.Insert(0, member);
                if (m_pListener != null)
                {
                    m_pListener.OnMainPlayerAdd2Team(member);
                }
            }
            else
            {
                m_TeamMemberList.Add(member);
                if (m_pListener != null)
                {
                    m_pListener.OnTeamMemberAdd(member);
                }
            }
            // Checked after every insert, so OnTeamFull fires on each add that leaves the list at
            // or above the limit, not only on the add that reaches it.
            if (IsTeamFull() && m_pListener != null)
            {
                m_pListener.OnTeamFull();
            }
        }

        public void AddSelfToTeam()
        {
            TELNERIO.Common.TeamDef.TeamMemberData member = new TELNERIO.Common.TeamDef.TeamMemberData();
            AoI.MainPlayer player = AoI.MainPlayer.Instance();
            // Without a main player nothing is added.
            if (player == null)
            {
                return;
            }
            // The record is built from the live player so it matches a server-sent TeamMemberData.
            member.team_id = m_TeamID;
            member.role_id = player.GetRoleID();
            member.level = player.GetLevel();
            member.job = player.GetJob();
            member.name = player.GetRoleData().name;
            member.combat_value = player.GetCombatValue();
            member.map_id = WorldSingleton<MapManager>.Instance().GetCurrentMap();
            member.pos = new TELNERIO.Common.Define.Vector2D();
            member.pos.x = player.GetLocationEx().pos.x;
            // The member position is a 2D ground point, so its y holds the world z coordinate.
            member.pos.y = player.GetLocationEx().pos.z;
            member.hp = player.GetRoleData().hp;
            member.hp_max = player.GetRoleData().hp_max;
            member.power = player.GetRoleData().power;
            member.power_max = player.GetRoleData().power_max;
            member.is_online = true;
            // Goes through the data overload. If the main player is already listed, its entry is
            // refreshed with OnTeamMemberUpdate instead of being added twice.
            AddTeamMember(member);
        }

        public void AddTeamMember(UInt64 memberID)
        {
            // A role already in the list is logged as an error and ignored.
            if (IsTeamMember(memberID))
            {
                Log.Error("TeamDataManager.AddTeamMember TeamMemberProfile existed:"+memberID);
                return;
            }
            // This overload only promotes an existing cache entry; without one it logs and adds
            // nothing.
            TeamMember member = GetTeamMemberCacheData(memberID);
            if (member == null)
            {
                Log.Error("TeamDataManager.AddTeamMember can't find cache data:"+memberID);
                return;
            }
            // Passing false keeps the object out of the pool, because it lives on as the list
            // entry. Pooling it here would let a later FromPool hand the same object to another
            // member.
            _RemoveCacheData(member, false);
            _AddTeamMember(member);
        }

        public void AddTeamMember(TELNERIO.Common.TeamDef.TeamMemberProfile playerProfile)
        {
            if (IsTeamMember(playerProfile.role_id))
            {
                Log.Error("TeamDataManager.AddTeamMember TeamMemberProfile existed:" + playerProfile.role_id);
                return;
            }
            // A cached entry is preferred because it carries more fields than the five a profile
            // sets. The profile only builds a new member when there is no cache entry.
            TeamMember member = GetTeamMemberCacheData(playerProfile.role_id);
            if (member == null)
            {
                member = SimplePool<TeamMember>.FromPool();
                member.SetListener(m_pListener);
                member.Assign(playerProfile);
            }
            else
            {
                _RemoveCacheData(member, false);
            }
            _AddTeamMember(member);
        }

        public void RemoveTeamMember(UInt64 roleID)
        {
            TeamMember member;
            int count = m_TeamMemberList.Count;
            string roleName;
            // Scans backwards and removes only the first match, then stops.
            for (int i = count - 1; i >= 0; i--)
            {
                member = m_TeamMemberList[i];
                if (member == null)
                {
                    continue;
                }
                if (member.roleID == roleID)
                {
                    // The name is read before the object goes back to the pool, so the callback
                    // still receives it.
                    roleName = member.roleName;
                    SimplePool<TeamMember>.ToPool(member);
                    m_TeamMemberList.RemoveAt(i);
                    if (m_pListener != null)
                    {
                        m_pListener.OnTeamMemberRemove(roleID, roleName);
                    }
                    break;
                }
            }
            // Checked whatever the list search found. A role present in both places is removed
            // from both, and the listener hears OnTeamMemberRemove twice.
            m_TeamMemberCacheList.TryGetValue(roleID, out member);
            if (member != null)
            {
                roleName = member.roleName;
                SimplePool<TeamMember>.ToPool(member);
                m_TeamMemberCacheList.Remove(roleID);
                if (m_pListener != null)
                {
                    m_pListener.OnTeamMemberRemove(roleID, roleName);
                }
            }
        }

        public void UpdateTeamMemberPos(UInt64 roleID, int x, int z)
        {
            // Only listed members are tracked; positions for cached members are ignored.
            TeamMember member = GetTeamMember(roleID, false);
            if (member == null)
            {
                return;
            }
            // First report after entering AoI: pos is written directly and OnTeamMemberEnterAoI
            // fires. The UpdateData calls below then find equal values and send no data-change
            // events. Later reports with unchanged coordinates return early.
            if (member.isAoIObject == false)
            {
                member.isAoIObject = true;
                member.pos.x = x;
                member.pos.y = z;
                if (m_pListener != null)
                {
                    m_pListener.OnTeamMemberEnterAoI(member);
                }
            }
            else if (member.pos.x == x && member.pos.y == z)
            {
                return;
            }
            // Each axis is a separate UpdateData call, so a move on both axes gives two
            // OnTeamMemberDataChange calls. A negative x such as -5 wraps when cast to UInt64, and
            // the float setter casts back through Int64, which restores -5.
            member.UpdateData(GameDefine_Globe.TEAM_MEMBER_POS_X, (UInt64)x);
            member.UpdateData(GameDefine_Globe.TEAM_MEMBER_POS_Z, (UInt64)z);
        }

        public void LeaveAoI(UInt64 roldID)
        {
            TeamMember member = GetTeamMember(roldID, false);
            if (member == null)
            {
                return;
            }
            // Only a change out of the AoI fires OnTeamMemberLeaveAoI, so repeated calls are
            // silent.
            if (member.isAoIObject == true)
            {
                member.isAoIObject = false;
                if (m_pListener != null)
                {
                    m_pListener.OnTeamMemberLeaveAoI(member);
                }
            }
        }

        public void LeaveScene()
        {
            // Applies the same leave step to every listed member; cached members are not touched.
            foreach (var member in m_TeamMemberList)
            {
                if (member == null)
                {
                    continue;
                }
                if (member.isAoIObject == true)
                {
                    member.isAoIObject = false;
                    if (m_pListener != null)
                    {
                        m_pListener.OnTeamMemberLeaveAoI(member);
                    }
                }
            }
        }

        public void LeaveTeam()
        {
            // Leader and team ID are zeroed without OnTeamLeaderChange. The target goes through
            // SetTeamTarget, so OnTeamTargetChange fires if the target was non-zero.
            m_LeaderID = 0;
            m_TeamID = 0;
            SetTeamTarget(0);
            RemoveAllCacheData();
            // Members are pooled without per-member callbacks. The single OnLeaveTeam comes after
            // both collections are empty.
            RemoveAllMember();
            if (m_pListener != null)
            {
                m_pListener.OnLeaveTeam();
            }
        }

        public bool IsTeamMember(UInt64 roleID)
        {
            return GetTeamMember(roleID, false) != null;
        }

        public bool IsTeamMember(string roleName)
        {
            // A null or empty name matches nobody. Only the list is searched, by exact string
            // equality.
            if (String.IsNullOrEmpty(roleName))
            {
                return false;
            }
            foreach (TeamMember member in m_TeamMemberList)
            {
                if (member == null)
                {
                    continue;
                }
                if (member.roleName == roleName)
                {
                    return true;
                }
            }
            return false;
        }

        public TeamMember GetTeamMember(UInt64 roleID, bool bPrintError = true)
        {
            // Linear scan of the list only. It logs an error on a miss unless bPrintError is
            // false.
            foreach (TeamMember member in m_TeamMemberList)
            {
                if (member == null)
                {
                    continue;
                }
                if (member.roleID == roleID)
                {
                    return member;
                }
            }
            if (bPrintError)
            {
                Log.Error("TeamDataManager.GetTeamMember can't find the member:"+roleID);
            }
            return null;
        }

        public bool IsTeamFull()
        {
            // The limit is GlobalValueData.MAX_TEAM_MEMBER_COUNT. Because the test is >=, a list
            // past the limit still reads as full.
            return m_TeamMemberList.Count >= Data.GlobalValueData.MAX_TEAM_MEMBER_COUNT;
        }

        public bool IsLeader()
        {
            // Without a team the player is never leader, even if m_LeaderID still matches their
            // role ID.
            if (m_TeamID == 0)
            {
                return false;
            }
            return AoI.MainPlayer.Instance().GetRoleID() == m_LeaderID;
        }

        public int GetTeamMemberCount()
        {
            return m_TeamMemberList.Count;
        }

        public void Clear()
        {
            // Same reset as LeaveTeam, but m_TeamTargetMap is written directly, so no callback
            // fires at all.
            m_LeaderID = 0;
            m_TeamID = 0;
            m_TeamTargetMap = 0;
            RemoveAllCacheData();
            RemoveAllMember();
        }

        public void RemoveAllCacheData()
        {
            // Each cached object is pooled first and the map is cleared afterwards, so the
            // dictionary is not changed during enumeration.
            foreach (var kvp in m_TeamMemberCacheList)
            {
                TeamMember memberCache = kvp.Value;
                SimplePool<TeamMember>.ToPool(memberCache);
            }
            m_TeamMemberCacheList.Clear();
        }

        public void AddTeamMemberCacheData(TELNERIO.Common.TeamDef.TeamMemberData data)
        {
            TeamMember member;
            // Inserts or updates in the cache by role ID without telling the listener; only the
            // list-facing paths report.
            m_TeamMemberCacheList.TryGetValue(data.role_id, out member);
            if (member == null)
            {
                member =SimplePool<TeamMember>.FromPool(); 
                member.SetListener(m_pListener);
                m_TeamMemberCacheList.Add(data.role_id, member);
            }
            member.Assign(data);
        }

        /// <summary>
        /// 从缓存中移除
        /// </summary>
        /// <param name="bReturnPool">是否返回对象池</param>
        private void _RemoveCacheData(TeamMember member, bool bReturnPool)
        {
            // A null member is ignored.
            if (member == null)
            {
                return;
            }
            // Callers that move the member into the list pass false. Only true returns it to the
            // pool.
            if (bReturnPool == true)
            {
                SimplePool<TeamMember>.ToPool(member);
            }
            // The key is the member's current roleID.
            m_TeamMemberCacheList.Remove(member.roleID);
        }

        public TeamMember GetTeamMemberCacheData(UInt64 memberID)
        {
            TeamMember member;
            // Returns null when the role is not cached.
            m_TeamMemberCacheList.TryGetValue(memberID, out member);
            return member;
        }

        public int GetOnlineCount()
        {
            int count = 0;
            // Counts list entries whose isOnline flag is set; cached members are not counted.
            for (int i = 0; i < m_TeamMemberList.Count; ++i)
			{
                TeamMember member = m_TeamMemberList[i];
                if (member.isOnline)
                {
                    count++;
                }
			}
            return count;
        }
    }

    /// <summary>
    /// One member's displayed state, reused through SimplePool&lt;TeamMember&gt;. Field updates
    /// arrive through UpdateData, which stores a value and notifies the listener only when the
    /// value differs.
    /// </summary>
    public class TeamMember : SimplePool<TeamMember>, IPool<TeamMember>
    {
        public UInt64 roleID;
        public String roleName;
        public UInt16 job;
        public UInt16 level;
        public int hp;
        public int hpMax;
        public int power;
        public int powerMax;
        public bool isOnline;
        public UInt64 guildID;
        public String guildName;
        public Int16 factionLevel;
        public UInt16 pvpMode;
        public UInt32 combatValue;

        public UInt16 mapID;
        /// <summary>
        /// pos.x holds the world x coordinate and pos.y the world z coordinate.
        /// </summary>
        public Vector2 pos = Vector2.zero;
        /// <summary>
        /// True while TeamDataManager considers the member inside the local player's area of
        /// interest.
        /// </summary>
        public bool isAoIObject;

        private ITeamDataListener m_pListener;
        
        public TeamMember()
        {

        }

        public void SetListener(ITeamDataListener listener)
        {
            m_pListener = listener;
        }

        /// <summary>
        /// Each _DataSet overload converts the raw UInt64 to its field's type, writes it only if
        /// the value differs, and returns whether it wrote. Narrowing keeps the low bits: 70000
        /// into a UInt16 becomes 4464.
        /// </summary>
        static private bool _DataSet(ref UInt16 src, UInt64 data)
        {
            UInt16 data16 = (UInt16)data;
            if (data16 == src)
            {
                return false;
            }
            src = data16;
            return true;
        }

        static private bool _DataSet(ref Int16 src, UInt64 data)
        {
            // The low 16 bits are read as signed, so a negative number sent through UInt64 returns
            // unchanged; -1 comes back as -1.
            Int16 data16 = (Int16)data;
            if (data16 == src)
            {
                return false;
            }
            src = data16;
            return true;
        }

        static private bool _DataSet(ref Int32 src, UInt64 data)
        {
            Int32 data32 = (Int32)data;
            if (data32 == src)
            {
                return false;
            }
            src = data32;
            return true;
        }

        static private bool _DataSet(ref UInt32 src, UInt64 data)
        {
            UInt32 data32 = (UInt32)data;
            if (data32 == src)
            {
                return false;
            }
            src = data32;
            return true;
        }

        static private bool _DataSet(ref bool src, UInt64 data)
        {
            // Any non-zero value counts as true.
            bool dataBool = data > 0;
            if (dataBool == src)
            {
                return false;
            }
            src = dataBool;
            return true;
        }

        static private bool _DataSet(ref UInt64 src, UInt64 dest)
        {
            UInt64 destData = dest;
            if (destData == src)
            {
                return false;
            }
            src = destData;
            return true;
        }

        static private bool _DataSet(ref float dest, UInt64 floatData)
        {
            // Casting through Int64 before float restores coordinates that were negative before
            // being wrapped into UInt64.
            float floatData2 = (float)(Int64)floatData;
            if (floatData2 == dest)
            {
                return false;
            }
            dest = floatData2;
            return true;
        }

        public void UpdateData(UInt16 dataType, UInt64 val, String strData="")
        {
            // Each case returns early when _DataSet reports no change, so the listener call at the
            // end runs only for real changes.
            switch(dataType)
            {
                case GameDefine_Globe.TEAM_MEMBER_PLAYER_LEVEL:
                    {
                        if (!_DataSet(ref level, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_PLAYER_HP:
                    {
                        if (!_DataSet(ref hp, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_PLAYER_MAX_HP:
                    {
                        if (!_DataSet(ref hpMax, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_PLAYER_POWER:
                    {
                        if (!_DataSet(ref power, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_PLAYER_MAX_POWER:
                    {
                        if (!_DataSet(ref powerMax, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_ONLINE:
                    {
                        if (!_DataSet(ref isOnline, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_MAPID:
                    {
                        if (!_DataSet(ref mapID, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_POS_X:
                    {
                        if (!_DataSet(ref pos.x, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_POS_Z:
                    {
                        if (!_DataSet(ref pos.y, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_GUID:
                    {
                        // guildName is replaced only when the guild ID changes; a new name with
                        // the same ID is dropped.
                        if (!_DataSet(ref guildID, val))
                        {
                            return;
                        }
                        guildName = strData;
						break;
					}
                case GameDefine_Globe.TEAM_MEMBER_PVP_MODE:
                    {
                        if (!_DataSet(ref pvpMode, val))
                        {
                            return;
                        }
                        break;
                    }
                case GameDefine_Globe.TEAM_MEMBER_FACTION_LEVEL:
                    {
                        if (!_DataSet(ref factionLevel, val))
                        {
                            return;
                        }
                        break;
                    }

                default:
                    {
                        // An unknown type is logged but still reaches the listener call below.
                        Log.Error("TeamMember.UpdateData unhandle type:" + dataType);
                        break;
                    }
            }
            if (m_pListener != null)
            {
                // The listener receives the raw val, not the converted field value.
                m_pListener.OnTeamMemberDataChange(this, dataType, val);
            }
        }

        public void Assign(TELNERIO.Common.TeamDef.TeamMemberData src)
        {
            // Copies a full member record, with map_id and combat_value narrowed by cast. Fields
            // the record lacks keep their current values: guild, pvp mode, faction level and
            // isAoIObject.
            roleID = src.role_id;
            roleName = src.name;
            job = src.job;
            level = src.level;
            hp = src.hp;
            hpMax = src.hp_max;
            power = src.power;
            powerMax = src.power_max;
            isOnline = src.is_online;
            mapID = (UInt16)src.map_id;
            combatValue = (UInt32)src.combat_value;
            pos.Set(src.pos.x, src.pos.y);
        }

        public void Assign(TELNERIO.Common.TeamDef.TeamMemberProfile src)
        {
            // A profile sets only these five fields; the others keep their current values.
            roleID = src.role_id;
            job = src.job;
            roleName = src.name;
            level = src.level;
            isOnline = src.is_online;
        }

        public TeamMember Reset()
        {
            roleID = 0;
            roleName = String.Empty;
            job = 0;
            level = 0;
            // The hp and power pairs reset to 1, so a ratio such as hp over hpMax on a reset
            // member gives 1 instead of a division by zero.
            hp = 1;
            hpMax = 1;
            power = 1;
            powerMax = 1;
            isOnline = false;
            guildID = 0;
            guildName = String.Empty;
            factionLevel = 0;
            pvpMode = 0;
            pos.Set(0, 0);
            mapID = 0;
            isAoIObject = false;
            combatValue = 0;
            return this;
        }
    }
}
