/*
 * Holds the local player's guild state on the client. A lazily created shared instance keeps the
 * current MGInfo record, the player's title and authority bitmask, the manor-war target and a
 * declaration-protection countdown. Setters write into the shared MGInfo and call a listener only
 * when the value actually changes: the data listener for most fields, and a separate resource
 * listener for wood, mine and jade. Permission checks test single bits of the authority mask,
 * which SetGuildTitle refreshes from the title template. Update must be called every frame for the
 * protection countdown to run down and raise its end notification.
 */
using UnityEngine;
using TELNERIO.Common.MediumGuildDef;
using Data;
using World.AoI;
using Module;

namespace World.Guild
{
    public class GuildDataManager
    {
        /// <summary>
        /// Single shared instance, created on the first Instance() call. The constructor is public,
        /// so other instances can be made, but they would not share this state.
        /// </summary>
        static GuildDataManager instance = null;

        /// <summary>
        /// Plain flag read and written only through HasRequest and SetHasRequest. Clear resets it
        /// to false.
        /// </summary>
        bool hasReqest = false;
        /// <summary>
        /// Player's title in the guild. SetGuildTitle uses it to look up the title template that
        /// supplies the authority mask.
        /// </summary>
        ushort guildTitle = 0;
        /// <summary>
        /// Permission bitmask. It starts at 0, so every Can* check is false until SetAuthority or
        /// SetGuildTitle sets bits.
        /// </summary>
        uint authority = 0;
        /// <summary>
        /// The manor-war target ID and name live here rather than in MGInfo, so replacing the
        /// record with SetGuildData(MGInfo) leaves them unchanged.
        /// </summary>
        ulong targetGuildID = 0;
        string targetGuildName = null;

        /// <summary>
        /// Starts as an empty MGInfo so getters do not see null before the first SetGuildData.
        /// SetGuildData(MGInfo) swaps the reference, so a caller still holding the previous ginfo
        /// object keeps an object that later setters no longer touch.
        /// </summary>
        MGInfo curGuildData = new MGInfo();
        /// <summary>
        /// Remaining protection time, counted down locally by Update; 0 means no countdown is
        /// running.
        /// </summary>
        float declaredProtectCD = 0;

        IGuildDataListener listener = null;
        IGuildResouceListener resListener = null;

        public GuildDataManager() { }

        public static GuildDataManager Instance()
        {
            if ( instance == null )
            {
                instance = new GuildDataManager();
            }
            return instance;
        }

        public MGInfo ginfo
        {
            get
            {
                return curGuildData;
            }
        }

        public void SetListener(IGuildDataListener l)
        {
            listener = l;
        }

        public void SetResouceListener( IGuildResouceListener l )
        {
            resListener = l;
        }

        /// <summary>
        /// Subtracts the frame delta and fires OnDeclaredProtectCDEnd once when the value crosses
        /// zero. For example, 0.5 left with fDelta 0.8 gives -0.3, which is clamped to 0, so later
        /// frames skip the block and the event is not repeated.
        /// </summary>
        public void Update(float fDelta)
        {
            if (declaredProtectCD > 0)
            {
                declaredProtectCD -= fDelta;
                if (declaredProtectCD <= 0)
                {
                    declaredProtectCD = 0.0f;

                    if (listener != null)
                    {
                        listener.OnDeclaredProtectCDEnd();
                    }
                }
            }
        }

        public bool HasRequest()
        {
            return hasReqest;
        }

        public void SetHasRequest(bool flag)
        {
            hasReqest = flag;
        }

        /// <summary>
        /// A guild ID of 0 means no guild. Clear sets the ID back to 0.
        /// </summary>
        public bool HasGulid()
        {
            return (curGuildData.mg_id > 0);
        }

        /// <summary>
        /// Each permission check below tests one bit of the authority mask through
        /// BitHelper.CheckBit and is false whenever authority is 0.
        /// </summary>
        public bool CanGrantTitle()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.GRANT_TITLE).GetHashCode()) != 0;
        }

        public bool CanInviteMember()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.INVITE_MEMBER).GetHashCode()) != 0;
        }

        public bool CanAllocAuthority()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.INVITE_MEMBER).GetHashCode()) != 0;
        }

        public bool CanKickMember()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.KICK_MEMBER).GetHashCode()) != 0;
        }

        public bool CanUpdateTenet()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.SET_TENET).GetHashCode()) != 0;
        }

        public bool CanUseRepository()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.USE_REPOSITORY).GetHashCode()) != 0;
        }

        public bool CanUpgradeTech()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.UPGRADE_TECH).GetHashCode()) != 0;
        }

        public bool CanUpgradeGuildScale()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.USE_REPOSITORY).GetHashCode()) != 0;
        }

        public bool CanEmployGuard()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.EMPLOY_GUARD).GetHashCode()) != 0;
        }

        public bool CanOpenGuildActivity()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.GUILD_ACTIVITY).GetHashCode()) != 0;
        }

        public bool CanDeclaredManorWar()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.DECLARED_MANOR).GetHashCode()) != 0;
        }

        public bool CanDeclaredDomainWar()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.DECLARED_DOMIAN).GetHashCode()) != 0;
        }

        public bool CanGiveUpDomain()
        {
            return BitHelper.CheckBit(authority, (uint)(MGAuthority.GIVE_UP_DOMIAN).GetHashCode()) != 0;
        }

        /// <summary>
        /// Auto-accept is stored in the guild's status bits (mg_status), not in the player's
        /// authority mask, so it follows whichever MGInfo SetGuildData installed.
        /// </summary>
        public bool IsAutoAcceptApply()
        {
            return (BitHelper.CheckBit(curGuildData.mg_status, (int)MGStatusCode.MSC_AUTO_APPLY) != 0);
        }

        /// <summary>
        /// Changes only the local mg_status copy and raises no listener event.
        /// </summary>
        public void SetAutoAcceptApply(bool flag)
        {
            if ( flag )
            {
                BitHelper.SetBit( ref curGuildData.mg_status, (uint)MGStatusCode.MSC_AUTO_APPLY);
            }
            else
            {
                BitHelper.ClearBit( ref curGuildData.mg_status, (uint)MGStatusCode.MSC_AUTO_APPLY);
            }
        }

        /// <summary>
        /// Alignment comes from the sign of faction_level: positive means justice, negative means
        /// evil, and 0 means neither. Both checks return false when there is no guild.
        /// </summary>
        public bool IsJusticeGuild()
        {
            if ( !HasGulid() )
            {
                return false;
            }

            return curGuildData.faction_level > 0;
        }

        public bool IsEvilGuild()
        {
            if (!HasGulid())
            {
                return false;
            }

            return curGuildData.faction_level < 0;
        }

        /// <summary>
        /// A null record is ignored. Otherwise the whole record is replaced, the protection
        /// countdown is recomputed from its expire time through ServerTime, and OnGuildDataChange
        /// fires even if nothing differs.
        /// </summary>
        public void SetGuildData( MGInfo info )
        {
            if (null == info)
            {
                return;
            }

            curGuildData = info;

            // 服务器声明保护结束时间，GUI这边还是自己倒计时，保证时间在有逻辑的界面上统一
            declaredProtectCD = WorldSingleton<ServerTime>.Instance().GetRemainTime((int)curGuildData.declare_protect_expire_time);

            if (listener != null)
            {
                listener.OnGuildDataChange();
            }
        }

        /// <summary>
        /// Writes only the ID, name and leader ID into the existing record, recreating it if it is
        /// null. Other fields such as fund or faction keep their previous values, and the listener
        /// is always notified.
        /// </summary>
        public void SetGuildData( ulong id, string name, ulong leaderId )
        {
            if (null == curGuildData)
            {
                curGuildData = new MGInfo();
            }
            curGuildData.mg_id = id;
            curGuildData.mg_name = name;
            curGuildData.leader_id = leaderId;

            if (listener != null)
            {
                listener.OnGuildDataChange();
            }
        }

        /// <summary>
        /// Writes ID, name, bulletin and faction level into the current record in place and always
        /// notifies, with no comparison against the old values.
        /// </summary>
        public void SetGuildData(ulong gid, string name, string bulletin, short factionLevel)
        {
            curGuildData.mg_id = gid;
            curGuildData.mg_name = name;
            curGuildData.bulletin = bulletin;
			curGuildData.faction_level = factionLevel;

            if (listener != null)
            {
                listener.OnGuildDataChange();
            }
        }

        /// <summary>
        /// ID and name are compared together, so a rename alone still counts as a change. The old
        /// values are saved before being overwritten so the listener receives both the previous and
        /// the new leader.
        /// </summary>
        public void SetGuildLeader( ulong leaderID, string leaderName )
        {
            if ( curGuildData.leader_id == leaderID
                && curGuildData.leader_name == leaderName )
            {
                return;
            }

            ulong preLeaderID = curGuildData.leader_id;
            string preLeaderName = curGuildData.leader_name;

            curGuildData.leader_id = leaderID;
            curGuildData.leader_name = leaderName;

            if ( listener != null )
            {
                listener.OnGuildLeaderChange( preLeaderID, preLeaderName, leaderID, leaderName );
            }
        }

        /// <summary>
        /// This and the setters below return early on an unchanged value, so listeners hear only
        /// about real changes.
        /// </summary>
        public void SetCombatValue( int v )
        {
            if ( curGuildData.combat_value == v )
                return;

            curGuildData.combat_value = v;

            if ( listener != null )
                listener.OnGuildCombatValueChange();
        }

        public bool IsLeader()
        {
            return curGuildData.leader_id == MainPlayer.Instance().GetRoleID();
        }

        /// <summary>
        /// The listener receives the signed difference, not the new total. For example, a fund of
        /// 500 followed by SetGuildFund(350) reports -150.
        /// </summary>
        public void SetGuildFund( int fund )
        {
            if ( curGuildData.fund == fund )
            {
                return;
            }

            int offset = fund - curGuildData.fund;
            curGuildData.fund = fund;

            if ( listener != null )
            {
                listener.OnGuildFundChange( offset );
            }
        }

        /// <summary>
        /// Wood, mine and jade report to resListener rather than listener, again as a signed delta.
        /// For example, wood going from 20 to 45 reports +25.
        /// </summary>
        public void SetGuildWood( int wood )
        {
            if ( curGuildData.wood == wood )
            {
                return;
            }

            int offset = wood - curGuildData.wood;
            curGuildData.wood = wood;
                
            if ( resListener != null )
            {
                resListener.OnGuildWoodChange( offset );
            }
        }

        public void SetGuildMine( int mine )
        {
            if ( curGuildData.mine == mine )
            {
                return;
            }

            int offset = mine - curGuildData.mine;
            curGuildData.mine = mine;

            if ( resListener != null )
            {
                resListener.OnGuildMineChange( offset );
            }
        }

        public void SetGuildJade( int jade )
        {
            if ( curGuildData.jade == jade )
            {
                return;
            }

            int offset = jade - curGuildData.jade;
            curGuildData.jade = jade;

            if ( resListener != null )
            {
                resListener.OnGuildJadeChange( offset );
            }
        }

        /// <summary>
        /// The manor-war status is a raw ushort compared against EGBManorWarState values, and
        /// GetManorWarStatus returns that number widened to int.
        /// </summary>
        public bool IsDeclaredWar()            
        {
            return curGuildData.mg_manor_war_status == (ushort)EGBManorWarState.GBMW_DECLARED;
        }

        public bool IsOpenWar()
        {
            return curGuildData.mg_manor_war_status == (ushort)EGBManorWarState.GBMW_OPENED;
        }

        public int GetManorWarStatus()
        {
            return curGuildData.mg_manor_war_status;
        }

        public void SetManorWarStatus( ushort status )
        {
            if ( curGuildData.mg_manor_war_status == status )
            {
                return;
            }

            curGuildData.mg_manor_war_status = status;

            if ( listener != null )
            {
                listener.OnManorWarStatusChange();
            }
        }

        public ulong GetWarTargetGuildID()
        {
            return targetGuildID;
        }

        /// <summary>
        /// The target guild ID and name are plain stores and call no listener.
        /// </summary>
        public void SetWarTargetGuildID( ulong mgID )
        {
            targetGuildID = mgID;
        }

        public string GetWarTargetGuildName()
        {
            return targetGuildName;
        }

        public void SetWarTargetGuildName( string name )
        {
            targetGuildName = name;
        }

        /// <summary>
        /// The cast truncates the float countdown toward zero, so 12.9 remaining reads as 12.
        /// </summary>
        public int GetDeclaredProtectTime()
        {
            return (int)declaredProtectCD;
        }

        /// <summary>
        /// Stores the server expire time and converts it to a remaining time through ServerTime, so
        /// the local countdown restarts from the server value before OnDeclaredProtectCDChange
        /// fires.
        /// </summary>
        public void SetDeclaredExpireTime( uint expireTime )
        {
            curGuildData.declare_protect_expire_time = expireTime;
            declaredProtectCD = WorldSingleton<ServerTime>.Instance().GetRemainTime((int)curGuildData.declare_protect_expire_time);

            if ( listener != null )
            {
                listener.OnDeclaredProtectCDChange();
            }
        }

        public void SetGuildTenet(string tenet)
        {
            if ( curGuildData.tenet == tenet )
            {
                return;
            }

            curGuildData.tenet = tenet;

            if (listener != null)
            {
                listener.OnGuildTenetchange();
            }
        }

        public void SetGuildBulletin(string bulletin)
        {
            if ( curGuildData.bulletin == bulletin )
            {
                return;
            }

            curGuildData.bulletin = bulletin;

            if (listener != null)
            {
                listener.OnGuildBulletinChange();
            }
        }

        public void SetGuildScale( ushort scale )
        {
            if ( curGuildData.scale_level == scale )
            {
                return;
            }

            curGuildData.scale_level = scale;

            if ( listener != null )
            {
                listener.OnGuildScaleChange();
            }
        }

        /// <summary>
        /// A new title pulls its authority mask from the title template. If no template is found,
        /// the previous authority stays. Because SetAuthority runs first, OnAuthorityChange can
        /// reach listeners before OnGuildTitleChange.
        /// </summary>
        public void SetGuildTitle( ushort title )
        {
            if ( guildTitle == title )
            {
                return;
            }

            guildTitle = title;

            GuildTitleTemplate titleTemplate = GuildTitleData.Instance().GetTitleTemplate(guildTitle);
            if (titleTemplate != null)
            {
                SetAuthority(titleTemplate.TitleAuthority);
            }

            if (listener != null)
            {
				listener.OnGuildTitleChange();
			}
        }

        public ushort GetGuildTitle()
        {
            return guildTitle;
        }

        public ulong GetGuildID()
        {
            return curGuildData.mg_id;
        }

        /// <summary>
        /// Also callable directly, in which case the authority mask need not match the template of
        /// the current guildTitle.
        /// </summary>
        public void SetAuthority(uint flag)
        {
            if (authority == flag)
            {
                return;
            }

            authority = flag;

            if (listener != null)
            {
                listener.OnAuthorityChange();
            }
        }

        /// <summary>
        /// Returns the scale template's MemberCountLimit plus the EGTE_BROTHER_COUNT tech effect.
        /// For example, a limit of 30 and a bonus of 5 gives 35. If no template exists for the
        /// scale level, it returns 0 and ignores the bonus.
        /// </summary>
        public int GetMaxMemberCount()
        {
            GuildScaleTemplate scaleTemplate = GuildScaleData.Instance().GetScaleTemplate(curGuildData.scale_level, false);
            if (null == scaleTemplate)
            {
                return 0;
            }
            return scaleTemplate.MemberCountLimit + GuildTechEffectManager.Instance().GetTechEffect((int)EGTETYPES.EGTE_BROTHER_COUNT);
        }

        /// <summary>
        /// Renaming is allowed only for the leader, and only while the name-repeat bit is set in
        /// mg_status.
        /// </summary>
        public bool CanChangeName()
        {
            if (!IsLeader())
            {
                return false;
            }

            return GuildStatusHelper.IsNameRepeat(ginfo.mg_status);
        }

        /// <summary>
        /// Clears the bit in place through a ref to the live record's mg_status field, with no
        /// listener call.
        /// </summary>
        public void ResetChangeNameFlag()
        {
            GuildStatusHelper.UnsetNameRepeat( ref ginfo.mg_status );
        }

        /// <summary>
        /// Resets identity, resources, war status and the player-side title, authority and target
        /// without notifying any listener. Bulletin, tenet, leader name, combat value, mg_status
        /// and the protection expire time are left as they were.
        /// </summary>
        public void Clear()
        {
            SetHasRequest(false);
            curGuildData.mg_id = 0;
            curGuildData.leader_id = 0;
            curGuildData.mg_name = string.Empty;
            curGuildData.scale_level = 0;
            curGuildData.fund = 0;
            curGuildData.tech_exp = 0;
            curGuildData.faction_level = 0;

            curGuildData.wood = 0;
            curGuildData.mine = 0;
            curGuildData.jade = 0;

            curGuildData.mg_manor_war_status = 0;

            declaredProtectCD = 0;
            guildTitle = 0;
            authority = 0;
            targetGuildID = 0;
            targetGuildName = string.Empty;
        }
    }

    /// <summary>
    /// Static helpers for the name-repeat bit of a guild status word, used by CanChangeName and
    /// ResetChangeNameFlag.
    /// </summary>
    public class GuildStatusHelper
    {
        public static bool IsNameRepeat( ushort status )
        {
            return ( BitHelper.CheckBit( status, (int)MGStatusCode.MSC_NAME_REPEAT ) != 0 );
        }

        public static void UnsetNameRepeat( ref ushort status )
        {
            BitHelper.ClearBit( ref status, (uint)MGStatusCode.MSC_NAME_REPEAT );
        }
    }
}
