/*
 * Tracks every guild domain on the client and which ones the player's guild holds. Init builds one
 * pooled GuildDomainInst per template in GuildDomainData, keyed by domain ID, after Clear has
 * returned any earlier instances to the pool. Server profile or detail records then update those
 * instances, and the listener is told only when a field-by-field compare finds a difference.
 * Update runs each instance's protection countdown down by the frame delta. The owned-domain ID
 * list is maintained separately, through AddOwnDomain and RemoveOwnDomain, while GetOwnDomainCount
 * instead counts instances whose occupier is the current guild.
 */
using UnityEngine;
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;
using Data;

namespace World.Guild
{
    public class GuildDomainManager : WorldSingleton<GuildDomainManager>
    {
        /// <summary>
        /// Set by callers through SetRequestDomainData. Clear resets it, so a fresh Init starts as
        /// not requested.
        /// </summary>
        bool requestDomainData = false;

        // GuildDomainID -> GuildDomainInst
        Dictionary<ushort, GuildDomainInst> domainInsts = new Dictionary<ushort, GuildDomainInst>();
        
        /// <summary>
        /// May stay null; every notification below checks for null first.
        /// </summary>
        IGuildDomainListener listener = null;

        /// <summary>
        /// IDs of domains held by the own guild. AddOwnDomain keeps duplicates out.
        /// </summary>
        List<ushort> ownDomains = new List<ushort>();

        public GuildDomainManager()
        {
        }

        /// <summary>
        /// Clear runs first so instances from an earlier Init go back to the pool and the keys are
        /// free again. Null templates are skipped. Dictionary.Add still throws if two templates
        /// share a DomainID.
        /// </summary>
        public void Init()
        {
            Clear();

            GuildDomainInst domainInst;

            Dictionary<ushort, GuildDomainTemplate> domainTemplates = GuildDomainData.Instance().domianMap;
            foreach ( KeyValuePair<ushort, GuildDomainTemplate> pair in domainTemplates )
            {
                GuildDomainTemplate domainTemplate = pair.Value;
                if ( null == domainTemplate )
                {
                    continue;
                }

                // Assign(template) sets only domainID and the template reference. Occupancy data
                // arrives later through UpdateDomainInst.
                domainInst = Engine.Pool.SimplePool<GuildDomainInst>.FromPool();
                domainInst.Assign( domainTemplate );

                domainInsts.Add( domainTemplate.DomainID, domainInst );
            }
        }

        public void Clear()
        {
            requestDomainData = false;
            ClearDomainInst();
            ownDomains.Clear();
        }

        /// <summary>
        /// Same countdown pattern as the guild declaration timer, applied per domain. For example,
        /// protectCD 0.2 with fDelta 0.5 drops to -0.3, is clamped to 0, and fires
        /// OnGuildDomainInstCDEnd once.
        /// </summary>
        public override void Update( float fDelta )
        {
            foreach ( KeyValuePair< ushort, GuildDomainInst > pair in domainInsts )
            {
                GuildDomainInst domainInst = pair.Value;

                if ( null == domainInst )
                {
                    continue;
                }

                // 更新保护倒计时
                if ( domainInst.protectCD > 0 )
                {
                    domainInst.protectCD -= fDelta;
                    if ( domainInst.protectCD <= 0 )
                    {
                        domainInst.protectCD = 0.0f;

                        // 倒计时结束通知
                        if ( listener != null )
                            listener.OnGuildDomainInstCDEnd( domainInst );
                    }
                }
            }
        }

        /// <summary>
        /// Returns the list field itself, so callers that modify it bypass the listener events.
        /// </summary>
        public List<ushort> ownDomainIDs
        {
            get
            {
                return ownDomains;
            }
        }

        public bool HasDomain( ushort domainID )
        {
            return ownDomains.Contains( domainID );
        }

        public bool HasAnyDomain()
        {
            return ownDomains.Count > 0;
        }

        /// <summary>
        /// Duplicates return silently, so OnOwnGuildDomainAdd fires once per ID.
        /// </summary>
        public void AddOwnDomain( ushort domainID )
        {
            if ( ownDomains.Contains( domainID ) )
            {
                return;
            }

            ownDomains.Add( domainID );

            if ( listener != null )
            {
                listener.OnOwnGuildDomainAdd( domainID );
            }
        }

        /// <summary>
        /// Removing an ID that is not in the list logs an error and fires no event.
        /// </summary>
        public void RemoveOwnDomain( ushort domainID )
        {
            if ( !ownDomains.Contains( domainID ) )
            {
                Module.Log.Error( "GuildDomainManager.RemoveOwnDomain no domain:" + domainID );
                return;
            }

            ownDomains.Remove( domainID );

            if ( listener != null )
            {
                listener.OnOwnGuildDomainRemove( domainID );
            }
        }

        /// <summary>
        /// OnOwnGuildDomainRemoveAll fires even when the list was already empty.
        /// </summary>
        public void RemoveAllOwnDomain()
        {
            ownDomains.Clear();

            if ( listener != null )
            {
                listener.OnOwnGuildDomainRemoveAll();
            }
        }

        // domaindata 是否已经请求
        public bool IsRequestDomainData()
        {
            return requestDomainData;
        }

        // 设置 domaindata 是否已经请求
        public void SetRequestDomainData( bool flag )
        {
            requestDomainData = flag;
        }

        public void SetListener( IGuildDomainListener l )
        {
            listener = l;
        }

        #region Domain Inst Data

        /// <summary>
        /// Exposes the live dictionary. Callers iterating it must not add or remove entries, since
        /// the manager's own loops enumerate the same object.
        /// </summary>
        public Dictionary<ushort, GuildDomainInst> wholeDomainInsts
        {
            get
            {
                return domainInsts;
            }
        }

        /// <summary>
        /// TryGetValue leaves domainInst null on a miss, so every caller below checks for null.
        /// Passing showError false only suppresses the log line.
        /// </summary>
        public GuildDomainInst GetDomainInst( ushort domainID, bool showError = true )
        {
            GuildDomainInst domainInst = null;
            if ( !domainInsts.TryGetValue( domainID, out domainInst ) 
                    && showError )
            {
                Module.Log.Error( "GuildDomainManager.GetDomainInst() no find inst:" + domainID );
            }

            return domainInst;
        }

        // 清空 domain inst 数据，清空数据到对象池
        void ClearDomainInst()
        {
            foreach ( KeyValuePair<ushort, GuildDomainInst> pair in domainInsts )
            {
                GuildDomainInst domainInst = pair.Value;

                Engine.Pool.SimplePool<GuildDomainInst>.ToPool( domainInst );
            }

            // The dictionary is cleared after the loop, because removing entries while enumerating
            // it would throw.
            domainInsts.Clear();
        }

        /// <summary>
        /// Looks the instance up by domain ID, logging if it is unknown. It assigns and notifies
        /// only when CheckProfileDataChange finds a difference, so repeated identical records
        /// produce no listener calls.
        /// </summary>
        public void UpdateDomainInst( DomainProfileData profileData )
        {
            if ( null == profileData )
            {
                return;
            }

            GuildDomainInst domainInst = GetDomainInst( profileData.domain_id );
            if ( null == domainInst )
            {
                return;
            }

            if ( !domainInst.CheckProfileDataChange( profileData ) )
                return;

            domainInst.Assign( profileData );

            if ( listener != null )
                listener.OnUpdateGuildDomainInst( domainInst );
        }

        /// <summary>
        /// Detail data carries a profile, so this compare and Assign cover the profile fields as
        /// well as the leader, attacker, bid and ready-time fields.
        /// </summary>
        public void UpdateDomainInst( DomainDetailData detailData )
        {
            if ( null == detailData )
            {
                return;
            }

            GuildDomainInst domainInst = GetDomainInst( detailData.profile.domain_id );
            if ( null == domainInst )
            {
                return;
            }

            if ( !domainInst.CheckDetailDataChange( detailData ) )
                return;

            domainInst.Assign( detailData );

            if ( listener != null )
                listener.OnUpdateGuildDomainInst( domainInst );
        }

        /// <summary>
        /// Changes only the bid and reuses the general OnUpdateGuildDomainInst event.
        /// </summary>
        public void UpdateDomainBidPrice( ushort domainID, int bidPrice )
        {
            GuildDomainInst domainInst = GetDomainInst( domainID );
            if ( null == domainInst )
            {
                return;
            }

            if ( domainInst.bidPrice == bidPrice )
                return;

            domainInst.bidPrice = bidPrice;

            if ( listener != null )
                listener.OnUpdateGuildDomainInst( domainInst );
        }

        /// <summary>
        /// A change of the fake-occupation flag has its own event, OnDomainFakeOccupyChange.
        /// </summary>
        public void UpdateDomainFakeOccupy( ushort domainID, bool fakeOccupy )
        {
            GuildDomainInst domainInst = GetDomainInst( domainID );
            if ( null == domainInst )
            {
                return;
            }

            if ( domainInst.fakeOccupy == fakeOccupy )
            {
                return;
            }

            domainInst.fakeOccupy = fakeOccupy;

            if ( listener != null )
            {
                listener.OnDomainFakeOccupyChange( domainInst );
            }
        }

        /// <summary>
        /// Only a domain with a real occupier is reset; a fake-occupied or empty domain returns
        /// without an event. RemoveOccupy also puts the war state back to GBDW_PEACE_1 and clears
        /// attacker and bid data.
        /// </summary>
        public void ResetDomainInst( ushort domainID )
        {
            GuildDomainInst domainInst = GetDomainInst( domainID );
            if ( null == domainInst )
            {
                return;
            }

            if ( !domainInst.HasOccupy() )
            {
                return;
            }

            ulong preOccupyGuildID = domainInst.occupyGuildID;
            string preOccupyGuildName = domainInst.occupyGuildName;
            string preOccupyLeaderName = domainInst.occupyLeaderName;

            domainInst.RemoveOccupy();

            if ( listener != null )
                listener.OnGiveUpGuildDomainInst( domainInst );
        }

        #endregion

        // 查询当前拥有的领土数目
        public int GetOwnDomainCount()
        {
            // Counts by scanning instance occupiers against the current guild ID rather than
            // reading ownDomains. With no guild the ID is 0 and it returns at once, which also
            // keeps unoccupied domains (occupyGuildID 0) from matching. occupyGuildID is compared
            // directly, so a fake occupation by this guild is counted too.
            ulong guildID = GuildDataManager.Instance().ginfo.mg_id;
            if ( guildID == 0 )
                return 0;

            int count = 0;
            foreach ( KeyValuePair<ushort, GuildDomainInst> pair in domainInsts )
            {
                GuildDomainInst domainInst = pair.Value;
                if ( null == domainInst )
                    continue;

                if ( domainInst.occupyGuildID == guildID )
                    ++count;
            }

            return count;
        }
    }

    /// <summary>
    /// State of one domain. The occupy* fields hold whichever guild the server reports, and
    /// fakeOccupy marks that guild as not the real occupier. The accessors below split the same
    /// fields by that flag.
    /// </summary>
    public class GuildDomainInst : Engine.Pool.SimplePool<GuildDomainInst>, Engine.Pool.IPool<GuildDomainInst>
    {
        public ushort                       domainID;
        public bool                         fakeOccupy;
        public ulong                        occupyGuildID;
        public string                       occupyGuildName;
        public string                       occupyLeaderName;
        public short                        occupyFactionLevel;
        
        public ushort                       warStatus;
        /// <summary>
        /// protectExpireTime is the server value used for change detection. protectCD is the local
        /// remaining time derived from it, which the manager counts down.
        /// </summary>
        public float                        protectCD;
        uint                                protectExpireTime;

        public ulong                        attackGuildID;
        public string                       attackGuildName;
        public uint                         attackGuildCombatValue;

        public int                          bidPrice;       // 出价价格

        public int                          readyExpireTime;    // 领土战就绪时间

        public GuildDomainTemplate          domainTemplate;

        public GuildDomainInst()
        {
        }

        public void Assign( GuildDomainTemplate domainTemplate )
        {
            this.domainID = domainTemplate.DomainID;
            this.domainTemplate = domainTemplate;
        }

        // 使用 DomainProfileData 初始化数据
        public void Assign( DomainProfileData profileData )
        {
            // Fake occupation means a guild ID is present but the server marks the occupation as
            // not real. With mg_id 0 the flag is false regardless.
            this.fakeOccupy = !profileData.is_real_occupied && profileData.mg_id != 0;
            this.occupyGuildID = profileData.mg_id;
            this.occupyGuildName = profileData.mg_name;
            this.occupyFactionLevel = profileData.mg_faction_level;
            this.warStatus = profileData.war_status;

            this.protectExpireTime = profileData.protect_expire_time;
            // Recomputed on every profile assign, so an update from the server restarts the
            // countdown from the server expiry.
            this.protectCD = WorldSingleton<ServerTime>.Instance().GetRemainTime((int)this.protectExpireTime);
        }

        // 使用 DomainDetailData 初始化数据
        public void Assign( DomainDetailData detailData )
        {
            // Profile fields are written first through the other overload, then the detail-only
            // fields.
            Assign( detailData.profile );

            this.occupyLeaderName = detailData.mg_leader_name;
            this.attackGuildID = detailData.attack_mg_id;
            this.attackGuildName = detailData.attack_mg_name;
            this.attackGuildCombatValue = detailData.attack_mg_combat_val;

            this.bidPrice = detailData.bid_mg_fund;

            this.readyExpireTime = (int)detailData.ready_expire_time;
        }

        /// <summary>
        /// True when any profile-derived field differs from the stored value, which is what lets
        /// UpdateDomainInst skip identical records.
        /// </summary>
        public bool CheckProfileDataChange( DomainProfileData profileData )
        {
            if ( ( fakeOccupy != !profileData.is_real_occupied || occupyGuildID != profileData.mg_id || occupyGuildName != profileData.mg_name || occupyFactionLevel != profileData.mg_faction_level )
                || warStatus != profileData.war_status
                || protectExpireTime != profileData.protect_expire_time )
            {
                return true;
            }

            return false;
        }

        public bool CheckDetailDataChange( DomainDetailData detailData )
        {
            if ( CheckProfileDataChange( detailData.profile )
                || occupyLeaderName != detailData.mg_leader_name
                || attackGuildID != detailData.attack_mg_id
                || attackGuildName != detailData.attack_mg_name
                || attackGuildCombatValue != detailData.attack_mg_combat_val
                || bidPrice != detailData.bid_mg_fund
                || readyExpireTime != detailData.ready_expire_time )
            {
                return true;
            }

            return false;
        }

        public string GetDomainName()
        {
            if ( domainTemplate != null )
            {
                return domainTemplate.DomainName;
            }

            return string.Empty;
        }

        /// <summary>
        /// A fake occupation reports no occupier even though occupyGuildID holds an ID.
        /// </summary>
        public bool HasOccupy()
        {
            if ( IsFakeOccupy() )
                return false;

            return ( occupyGuildID != 0 );
        }

        public bool HasAttacker()
        {
            return ( attackGuildID != 0 );
        }

        public bool IsFakeOccupy()
        {
            return fakeOccupy;
        }

        public ulong GetOccupyGuildID()
        {
            if ( IsFakeOccupy() )
                return 0;
            return occupyGuildID;
        }

        public string GetOccupyGuildName()
        {
            if ( IsFakeOccupy() )
                return string.Empty;
            return occupyGuildName;
        }

        public ulong GetFakeOccupyGuildID()
        {
            if ( !IsFakeOccupy() )
                return 0;
            return occupyGuildID;
        }

        public string GetFakeOccupyGuildName()
        {
            if ( !IsFakeOccupy() )
                return string.Empty;
            return occupyGuildName;
        }

        public ulong GetAttackGuildID()
        {
            return attackGuildID;
        }

        public string GetAttackGuildName()
        {
            return attackGuildName;
        }

        /// <summary>
        /// Ownership is answered by the manager's owned-domain list, not by this instance's
        /// occupier fields.
        /// </summary>
        public bool IsOwnGuild()
        {
            return GuildDomainManager.Instance().HasDomain( domainID );
        }

        public bool IsJusticeGuild()
        {
            if ( IsFakeOccupy() )
                return false;

            return occupyFactionLevel > 0;
        }

        public bool IsEvilGuild()
        {
            if ( IsFakeOccupy() )
                return false;

            return occupyFactionLevel < 0;
        }

        public bool IsDeclaredWar()
        {
            return warStatus == (ushort)EGBDomainWarState.GBDW_DECLARED;
        }

        /// <summary>
        /// The register step also counts as part of the ready step.
        /// </summary>
        public bool IsInReadyStep()
        {
            return warStatus == (ushort)EGBDomainWarState.GBDW_OPEN_READY
                || IsRegisterStep();
        }

        /// <summary>
        /// Either of the two peace states counts as peace.
        /// </summary>
        public bool IsPeace()
        {
            return warStatus == (ushort)EGBDomainWarState.GBDW_PEACE_2
                || warStatus == (ushort)EGBDomainWarState.GBDW_PEACE_1;
        }

        public bool IsRegisterStep()
        {
            return warStatus == (ushort)EGBDomainWarState.GBDW_REGISTER;
        }

        public bool IsOpenWar()
        {
            return warStatus == (ushort)EGBDomainWarState.GBDW_OPENED;
        }

        /// <summary>
        /// Wipes occupier, attacker, bid and timing data and sets GBDW_PEACE_1. domainID and the
        /// template are kept, so the instance stays usable in the manager's dictionary.
        /// </summary>
        public void RemoveOccupy()
        {
            fakeOccupy = false;
            occupyGuildID = 0;
            occupyGuildName = string.Empty;
            occupyFactionLevel = 0;

            warStatus = (ushort)EGBDomainWarState.GBDW_PEACE_1;
            protectCD = 0;
            protectExpireTime = 0;

            occupyLeaderName = string.Empty;
            attackGuildID = 0;
            attackGuildName = string.Empty;
            attackGuildCombatValue = 0;

            bidPrice = 0;

            readyExpireTime = 0;
        }

        /// <summary>
        /// Clears the ID and template as well as all occupancy data, then returns this same
        /// instance.
        /// </summary>
        public GuildDomainInst Reset()
        {
            domainID = 0;
            domainTemplate = null;

            RemoveOccupy();

            return this;
        }
    }
}
