/*
 * Keeps the teams reported near the player, keyed by team ID, and reports each insert, update and
 * full wipe to one listener. AddNearbyTeam inserts or updates: an entry with a known ID is
 * overwritten in place, and a new ID takes a recycled NearbyTeam from a static pool.
 * RemoveAllNearbyTeam, also reached through Clear, returns every entry to that pool before
 * emptying the map. Objects obtained from TeamList or from a callback can therefore be reused for
 * another team after a wipe.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common;
using Module;

namespace World
{
    public class NearbyTeamManager : WorldSingleton<NearbyTeamManager>
    {
        private INearbyTeamListener m_pListener = null;
        /// <summary>
        /// Values are pooled objects owned by this map. One instance is reused for a team across
        /// updates, so a listener sees a change on the object it already holds.
        /// </summary>
        private Dictionary<UInt32, NearbyTeam> m_NearbyTeam = new Dictionary<UInt32, NearbyTeam>();
        public NearbyTeamManager()
        {

        }

        public void SetListener(INearbyTeamListener listener)
        {
            m_pListener = listener;
        }

        public Dictionary<UInt32, NearbyTeam> TeamList
        {
            get { return m_NearbyTeam; }
        }

        public void AddNearbyTeam(TELNERIO.Common.TeamDef.AOITeamData data)
        {
            NearbyTeam team = null;
            // TryGetValue leaves team null on a miss, which selects the insert branch below.
            m_NearbyTeam.TryGetValue(data.team_id, out team);
            if (team != null)
            {
                team.Assign(data);
                if (m_pListener != null)
                {
                    m_pListener.OnNearbyTeamUpdate(team);
                }
            }
            else
            {
                team = NearbyTeam.FromPool();
                team.Assign(data);
                m_NearbyTeam.Add(data.team_id, team);
                if (m_pListener != null)
                {
                    m_pListener.OnNearbyTeamAdd(team);
                }
            }
        }

        public void RemoveAllNearbyTeam()
        {
            // Every entry is pooled first and the map is cleared afterwards, so the dictionary is
            // not changed while it is being enumerated.
            foreach (var kvp in m_NearbyTeam)
            {
                NearbyTeam team = kvp.Value;
                NearbyTeam.ToPool(team);
            }
            m_NearbyTeam.Clear();
            // Only this single wipe callback fires; there are no per-team remove events.
            if (m_pListener != null)
            {
                m_pListener.OnRemoveAllTeam();
            }
        }

        public void Clear()
        {
            RemoveAllNearbyTeam();
        }
    }

    public class NearbyTeam
    {
        public UInt32 teamID;
        public UInt64 leaderID;
        public UInt16 leaderJob;
        public String leaderName;
        public UInt16 leaderLevel;
        public int memberCount;
        public UInt16 teamTargetMap;

        /// <summary>
        /// Static LIFO pool shared by every NearbyTeam. Objects in it were already reset by ToPool.
        /// </summary>
        static private List<NearbyTeam> pool = new List<NearbyTeam>();

        public void Assign(TELNERIO.Common.TeamDef.AOITeamData data)
        {
            teamID = data.team_id;
            leaderID = data.leader_id;
            leaderJob = data.leader_job;
            leaderName = data.leader_name;
            leaderLevel = data.leader_level;
            memberCount = data.team_member_count;
            teamTargetMap = data.team_tar_map_id;
        }

        static public NearbyTeam FromPool()
        {
            NearbyTeam ret = null;
            // Takes the object returned most recently. Only a brand-new object needs Reset here,
            // because ToPool resets each object before storing it.
            if (pool.Count > 0)
            {
                ret = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }
            else
            {
                ret = new NearbyTeam();
                ret.Reset();
            }
            return ret;
        }

        static public void ToPool(NearbyTeam element)
        {
            if (element == null)
            {
                return;
            }
            element.Reset();
            // IndexOf is a linear scan that keeps one object from entering the pool twice.
            // Otherwise two FromPool calls could hand out the same instance.
            if (pool.IndexOf(element) != -1)
            {
                return;
            }
            pool.Add(element);
        }

        public NearbyTeam Reset()
        {
            teamID = 0;
            leaderID = 0;
            leaderName = String.Empty;
            leaderLevel = 0;
            memberCount = 0;
            teamTargetMap = 0;
            return this;
        }
    }
}
