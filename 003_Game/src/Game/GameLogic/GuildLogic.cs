/*
 * Runs the client side of guild (MG) features. It registers handlers for server guild messages and
 * writes their data into GuildDataManager, GuildMemberManager and the tech, manor, activity and
 * domain managers, showing system info messages along the way. It owns the guild dialog and its
 * seven page logics: it binds them to the dialog's pages on first open, unbinds them on dispose,
 * and tracks the current page so OnEnter and OnLeave fire in step. Outgoing requests go through
 * CommManager, several behind client prechecks that DebugLogic can switch off. Red point changes
 * only set a flag, and Update folds that flag into the system button once per frame.
 */
using UnityEngine;
using PKit;
using Game.UI;
using Data;
using World;
using World.AoI;
using TELNERIO.Proto;
using TELNERIO.Common;
using VFS;
using Module;
using World.Guild;

namespace Game.GameLogic
{
	/// <summary>
	/// Singleton reached through Instance(). Network handlers call into it, as do the guild
	/// dialog's buttons and other logics that report fund, money, scale or member count changes.
	/// </summary>
	public class GuildLogic : LogicBase
	{
		/// <summary>
		/// Page indices index pages_, the dialog's tab selection and its red point slots.
		/// PAGE_COUNT sizes pages_ and bounds every loop and index check over pages.
		/// </summary>
		public const int PAGE_GUILD_INFO = 0;
        const int PAGE_GUILD_MEMBER = 1;
        const int PAGE_GUILD_PRAY = 2;
        const int PAGE_GUILD_TECH = 3;
        const int PAGE_GUILD_MANOR = 4;
        const int PAGE_GUILD_ACTIVITY = 5;
        public const int PAGE_GUILD_SCALE = 6;
        public const int PAGE_COUNT = 7;

        /// <summary>
        /// Role limit ids of the guild; the domain harvest counters run one per domain from
        /// GuildDomainHarvest (domain 1).
        /// </summary>
        public enum eRoleLimitFlag
        {
            GuildDomainHarvest = TELNERIO.Common.RoleDef.LimitPropertyType.TAKE_REWARD_COUNT_DOMAIN_1,
        }
		
		/// <summary>
		/// Created on the first Instance() call, which also runs the constructor's handler
		/// registrations.
		/// </summary>
		private static GuildLogic instance_ = null;
        private GuildDialog thisDialog_ = null;
        /// <summary>
        /// Starts true so the first Update computes the system button red point even before any
        /// change is reported.
        /// </summary>
        private bool redPointFlag_ = true;
        /// <summary>
        /// Last value pushed to the system button. UpdateRedPoint compares against it so the button
        /// is refreshed only when the result actually flips.
        /// </summary>
        private bool guildShowRedPointFlag_ = false;
        /// <summary>
        /// Page that receives Update ticks and OnEnter/OnLeave. It can be set while the dialog is
        /// closed, and then gets no callbacks until the dialog opens.
        /// </summary>
        private GuildCoreBase curPage_ = null;
        /// <summary>
        /// Filled once in the constructor in PAGE_* order, so pages_[PAGE_GUILD_PRAY] is the same
        /// object as guildPrayPage_.
        /// </summary>
        private GuildCoreBase[] pages_ = new GuildCoreBase[PAGE_COUNT];
        /// <summary>
        /// -1 means no page has been chosen. OnOpenDialogNotify then falls back to the info page,
        /// and OnCloseDialogNotify resets it to -1.
        /// </summary>
        private int curPageIndex_ = -1;

        /// <summary>
        /// Typed references to the objects also stored in pages_, used for page-specific calls. The
        /// tech, manor and activity pages are reached through their own Instance() singletons
        /// instead.
        /// </summary>
        private GuildInfoLogic guildInfoPage_ = null;
        private GuildMemberLogic guildMemberPage_ = null;
        private GuildPrayLogic guildPrayPage_ = null;
        private GuildScaleLogic guildScalePage_ = null;

        private GuildInviteDialog thisInviteDialog_ = null;
        /// <summary>
        /// Kept in a field because the SMoney path waits for a confirmation callback,
        /// DoTriggerScale, which takes no arguments. RequestScaleUp reads the type stored by the
        /// last OnTriggerScale.
        /// </summary>
        private ushort scaleCostType_ = 0;

        /// <summary>
        /// Builds the page table, then subscribes one handler per server message type. Handlers
        /// receive the message object and mostly forward its fields to the data managers.
        /// </summary>
        public GuildLogic()
		{
            pages_[PAGE_GUILD_INFO] = guildInfoPage_ = new GuildInfoLogic();
            pages_[PAGE_GUILD_MEMBER] = guildMemberPage_ = new GuildMemberLogic();
            pages_[PAGE_GUILD_PRAY] = guildPrayPage_ = new GuildPrayLogic();
            pages_[PAGE_GUILD_TECH] = GuildTechLogic.Instance();
            pages_[PAGE_GUILD_MANOR] = GuildManorLogic.Instance();
            pages_[PAGE_GUILD_ACTIVITY] = GuildActivityLogic.Instance();
            pages_[PAGE_GUILD_SCALE] = guildScalePage_ = new GuildScaleLogic();

            // Registration order does not matter here; each message type maps to exactly one
            // handler below.
            MessageCenter.Instance().Register<OS2C_MG.NotifyMGProfileInfo>(OnNetNotifyMGProfileInfo);
            MessageCenter.Instance().Register<OS2C_MG.ReplyMGInfo>(OnNetReplyMGInfo);
            MessageCenter.Instance().Register<OS2C_MG.NotifyMGNewLeader>(OnNetNotifyMGNewLeader);
            MessageCenter.Instance().Register<OS2C_MG.ReplyMGMemberListBase>(OnNetReplyMGMemberListBase);
            MessageCenter.Instance().Register<OS2C_MG.ReplyMGMemberListDetail>(OnNetReplyMGMemberListDetail);
            MessageCenter.Instance().Register<OS2C_MG.NotifyMemberLevelChange>(OnNetNotifyMemberLevelChange);
            MessageCenter.Instance().Register<OS2C_MG.NotifyMemberLoginOrLogout>(OnNetNotifyMemberLoginOrLogout);
            MessageCenter.Instance().Register<OS2C_MG.NotifyChangeFund>(OnNetNotifyChangeFund);
            MessageCenter.Instance().Register<OS2C_MG.NotifyLevelUpScale>(OnNetNotifyLevelUpScale);
            MessageCenter.Instance().Register<OS2C_MG.NotifyQuitMG>(OnNetNotifyQuitMG);
            MessageCenter.Instance().Register<OS2C_MG.ReplyMGDismiss>(OnNetReplyMGDismiss);
            MessageCenter.Instance().Register<OS2C_MG.NotifyJoinMG>(OnNetNotifyJoinMG);
            MessageCenter.Instance().Register<OS2C_MG.NotifyModBulletin>(OnNetNotifyModBulletin);
            MessageCenter.Instance().Register<OS2C_MG.NotifySetOfficer>(OnNetNotifySetOfficer);
            MessageCenter.Instance().Register<OS2C_MG.NotifyModAuthority>(OnNetNotifyModAuthority);
            MessageCenter.Instance().Register<OS2C_MG.ReplyMGOp>(OnNetReplyMGOp);
            MessageCenter.Instance().Register<OS2C_MG.NotifyMGRename>(OnNetNotifyMGRename);
            MessageCenter.Instance().Register<OS2C_MG.NotifyChangeMGCombatValue>(OnNetNotifyChangeMGCombatValue);
            MessageCenter.Instance().Register<OS2C_MG.ReplyMGWarTargetData>(OnNetReplyMGWarTargetData);
            MessageCenter.Instance().Register<OS2C_MG.NotifyMGWarFightFinished>(OnNetNotifyMGWarFightFinished);
            MessageCenter.Instance().Register<OS2C_MG.NotifyChangeDeclareProtectExpireTime>(OnNetNotifyChangeDeclareProtectExpireTime);
        }
		
		public static GuildLogic Instance()
		{
			if (instance_ == null)
			{
				instance_ = new GuildLogic();
			}
			
			return instance_;
		}

        /// <summary>
        /// Base init first, then the three world guild managers. NotifyDismiss re-runs the same
        /// three Init calls to reset them after leaving a guild.
        /// </summary>
        override public void Init()
        {
		    base.Init();
            WorldSingleton<GuildTechManager>.Instance().Init();
            WorldSingleton<GuildManorManager>.Instance().Init();
            WorldSingleton<GuildActivityManager>.Instance().Init();
        }
        
		/// <summary>
		/// Drops guild data, the member list, and tech and manor manager state.
		/// </summary>
		override public void Clear()
		{
		    base.Clear();
            GuildDataManager.Instance().Clear();
            GuildMemberManager.Instance().Clear();
            WorldSingleton<GuildTechManager>.Instance().Clear();
            WorldSingleton<GuildManorManager>.Instance().Clear();
		}

        /// <summary>
        /// The data manager is ticked before the current page, so the page sees data updated in the
        /// same frame. The red point work comes last.
        /// </summary>
        override public void Update(float dt)
        {
            base.Update(dt);

            GuildDataManager.Instance().Update(dt);

            if (curPage_ != null)
            {
                curPage_.Update(dt);
            }

            // Many MakeRedPointChange calls in one frame collapse into a single UpdateRedPoint
            // here, because the flag is cleared before recomputing.
            if (redPointFlag_)
            {
                redPointFlag_ = false;
                UpdateRedPoint();
            }
        }

        /// <summary>
        /// Stores the target guild id and name. OnClickWarButton later reads the name for its
        /// status 3 tip.
        /// </summary>
        void OnNetReplyMGWarTargetData(OS2C_MG.ReplyMGWarTargetData data)
        {
            GuildDataManager.Instance().SetWarTargetGuildID(data.mg_id);
            GuildDataManager.Instance().SetWarTargetGuildName(data.mg_name);
        }

        void OnNetNotifyMGWarFightFinished(OS2C_MG.NotifyMGWarFightFinished data)
        {
            // A domain_id of 0 sets the manor war status on guild data to 6. Any other domain id
            // is handed to GuildScoreLogic as the end of that domain's war.
            if (data.domain_id == 0)
            {
                Log.Info("帮战结束了");
                GuildDataManager.Instance().SetManorWarStatus(6);
            }
            else
            {
                GuildScoreLogic.Instance().OnDomainWarEnd(data.domain_id);
            }

        }

        void OnNetNotifyChangeDeclareProtectExpireTime(OS2C_MG.NotifyChangeDeclareProtectExpireTime data)
        {
            Log.Info("宣战保护到期时间:" + data.declare_protect_expire_time);
            // Stores the raw expire time. The log on either side shows the value received and the
            // protect time GuildDataManager derives from it.
            GuildDataManager.Instance().SetDeclaredExpireTime(data.declare_protect_expire_time);
            Log.Info("宣战保护cd:" + GuildDataManager.Instance().GetDeclaredProtectTime());
        }

        /// <summary>
        /// Closes the RepeatNameLogic name dialog opened by OnTriggerChangeName, writes the new
        /// name into ginfo, clears the pending rename flag, and lets the info page refresh.
        /// </summary>
        void OnNetNotifyMGRename(OS2C_MG.NotifyMGRename data)
        {
            RepeatNameLogic.Instance().CloseInviteDialog();
            GuildDataManager.Instance().ginfo.mg_name = data.new_mg_name;
            GuildDataManager.Instance().ResetChangeNameFlag();
            guildInfoPage_.OnGuildRenameSuccess();
        }

        /// <summary>
        /// Every reply is logged at error level before the switch. Each known op_result code maps
        /// to one system info message, several codes share a message, and unknown codes are logged
        /// again as unhandled.
        /// </summary>
        void OnNetReplyMGOp(OS2C_MG.ReplyMGOp data)
        {
            Log.Error("GuildLogic.OnNetReplyMGOp errorCode:" + data.op_result);
            switch(data.op_result)
            {
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.max_member:
				case (ushort)OS2C_MG.ReplyMGOp.mg_operators.name_length:
				case (ushort)OS2C_MG.ReplyMGOp.mg_operators.sensitive_name:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_MAX_MEMBER); 
                    break;
				case (ushort)OS2C_MG.ReplyMGOp.mg_operators.not_enough_smoney:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_NO_SMONEY); 
                    break;
				case (ushort)OS2C_MG.ReplyMGOp.mg_operators.op_limited:
                    // The same op_limited code shows a set-leader cooldown message only for
                    // SetMGLeader operations and a generic modify cooldown otherwise.
                    if (data.op_type == (int)OS2C_MG.ReplyMGOp.mg_op_type.SetMGLeader)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_SET_LEADER_CD);
                    }
                    else
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_MODIFY_CD);
                    }
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.mg_name_repeat:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_NAME_REPEAT); 
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.not_in_mg:
				case (ushort)OS2C_MG.ReplyMGOp.mg_operators.leader_must_be_zero:
				case (ushort)OS2C_MG.ReplyMGOp.mg_operators.invalid_title:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_CANT_OPERATOR_NO_IN_GUILD); 
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.unable_to_do:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_CANT_OPERATOR); 
                    break;
				case (ushort)OS2C_MG.ReplyMGOp.mg_operators.office_num_insufficient:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_MAX_SUBSTITUTE);
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.gm_force_mg_racer_lost:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_GM_FORCE_SET_MG_RECER_LOST);
                    break;
		        case (ushort)OS2C_MG.ReplyMGOp.mg_operators.op_on_self:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_COMMON);
                    break;

                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.datetime_must_future:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_DATETIM_MUST_FUTURE);
                    break;

                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.primeval_date_time_full:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_EVAL_DT_FULL);
                    break;

                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.apoint_time_before_half_hour:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_EVAL_BEFORE_30MIN);
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.junior_or_senior_is_zero:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_EVAL_JUN_SEN_ZERO);
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.not_enough_fund:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_NO_FUND);
                    break;

                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.war_scene_common_require_all:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_CHANGE_WAR_SCENE);
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.war_scene_special_require_all:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_CHANGE_WAR_SCENE_ALL);
                    break;

                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.war_reinforce_repeat:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_WAR_REINFORCE_REPEAT);
                    break;
		        case (ushort)OS2C_MG.ReplyMGOp.mg_operators.war_soldier_in_reinforce:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_WAR_SOILDER_IN_REINFORCE);
                    break;

                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.channel_declear_war_forbidden:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_CHANNEL_DECLEAR_FORBIDDEN);
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.war_is_not_at_preparing:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_WAR_IS_AT_REDAY);
                    break;
                case (ushort)OS2C_MG.ReplyMGOp.mg_operators.war_is_not_at_fighting:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_WAR_IS_AT_REDAY);
                    break;
		        case (ushort)OS2C_MG.ReplyMGOp.mg_operators.reinforce_scene_forbidden:
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_ERR_REINFORCE_SCENE_FORBIDDEN);
                    break;
                default:
                    Log.Error("GuildLogic.OnNetReplyMGOp unhandle code:" + data.op_result);
                    break;
            }
        }

        void OnNetNotifyModAuthority(OS2C_MG.NotifyModAuthority data)
        {
            // GetMember may return null when the member list has not been loaded, and then nothing
            // is updated.
            GuildMember member = GuildMemberManager.Instance().GetMember(data.data.member_id);

            if (member != null)
            {
                member.SetAuthority(data.data.authoritiy_value);
            }

            // The player's own authority reaches GuildDataManager only through the member record,
            // so it follows the value the member stored after SetAuthority.
            if (member != null && data.data.member_id == MainPlayer.Instance().GetRoleID())
            {
                GuildDataManager.Instance().SetAuthority(member.authority);
            }
        }

        void OnNetNotifySetOfficer(OS2C_MG.NotifySetOfficer data)
        {
            GuildMemberManager.Instance().UpdateGuildMemberTitle(data.tar_role_id, data.title_level);
        }

        void OnNetNotifyModBulletin(OS2C_MG.NotifyModBulletin data)
        {
            GuildDataManager.Instance().SetGuildBulletin(data.bulletin);
            // Every client stores the bulletin, but system info 8232 is shown only to the player
            // whose role id is in the message.
            if (data.role_id == MainPlayer.Instance().GetRoleID())
            {
                SystemInfoManager.Instance().ShowSystemInfo(8232);
            }
        }

        void OnNetNotifyJoinMG(OS2C_MG.NotifyJoinMG data)
        {
            // The joining member is added to the local list before the join announcement with
            // their name is shown.
            GuildMemberManager.Instance().AddGuildMember(data.role_id, data.name, data.sex, data.job, data.title_level, data.role_logout_time, data.level);
            SystemInfoArgs info = new SystemInfoArgs(1);
            info.SetValue(0, data.name);
            SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_MEMBER_JOIN, info);
        }

        void OnNetNotifyQuitMG(OS2C_MG.NotifyQuitMG data)
        {
            // The player's own departure tears down all local guild state. Another member's
            // departure just removes that one entry.
            if (data.role_id == MainPlayer.Instance().GetRoleID())
            {
                // A non-zero kicker_id means the player was removed by someone else; zero means
                // they left on their own.
                if (data.kicker_id != 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_KICK_SUCC);
                }
                else
                {
                    SystemInfoArgs info = new SystemInfoArgs(1);
                    // The guild name is read from ginfo before NotifyDismiss clears guild data, so
                    // this order must be kept.
                    info.SetValue(0, GuildDataManager.Instance().ginfo.mg_name);
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_LEAVE_SUCC, info);
                }

                NotifyDismiss();

                // Quest availability can depend on guild membership, so the refresh is queued
                // after the local state is wiped.
                QuestLogic.Instance().DelayRefreshCanAcceptQuest();
            }
            else
            {
                GuildMemberManager.Instance().RemoveGuildMember(data.role_id);
                // Another member leaving on their own shows no message; only kicks are announced,
                // with kicker and kicked names.
                if (data.kicker_id != 0)
                {
                    SystemInfoArgs info = new SystemInfoArgs(2);
                    info.SetValue(0, data.kicker_name);
                    info.SetValue(1, data.name);
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_MEMBER_BE_KICK, info);
                }
            }
        }

        void OnNetNotifyLevelUpScale(OS2C_MG.NotifyLevelUpScale data)
        {
            // The new scale is stored for everyone. The success message goes only to the player
            // who performed the upgrade.
            GuildDataManager.Instance().SetGuildScale(data.scale_level);
            if (data.role_id == MainPlayer.Instance().GetRoleID())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_UP_SCALE_SUCC);
            }

            GuildScaleTemplate template = GuildScaleData.Instance().GetScaleTemplate(data.scale_level);

            //没Template对应的scale也不用提示，可能还没配置
            if (template != null)
            {
                SystemInfoArgs info = new SystemInfoArgs(2);
                info.SetValue(0, data.role_name);
                info.SetValue(1, template.ScaleName);
                SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_SOMEBODY_UP_SCALE, info);
            }
        }

        void OnNetNotifyChangeFund(OS2C_MG.NotifyChangeFund data)
        {
            // GuildDataManager holds the fund that OnCheckScale compares against ConsumeFund.
            GuildDataManager.Instance().SetGuildFund(data.fund);
        }

        void OnNetNotifyMemberLevelChange(OS2C_MG.NotifyMemberLevelChange data)
        {
            GuildMemberManager.Instance().UpdateGuildMemberLevel(data.role_id, data.level);
        }

        void OnNetNotifyMemberLoginOrLogout(OS2C_MG.NotifyMemberLoginOrLogout data)
        {
            GuildMemberManager.Instance().UpdateGuildMemberOffline(data.role_id, data.role_name, data.role_logout_time);
        }

        /// <summary>
        /// Each entry is added one by one. The base and detail replies use separate AddGuildMember
        /// overloads for their two info types.
        /// </summary>
        void OnNetReplyMGMemberListBase(OS2C_MG.ReplyMGMemberListBase data)
        {
            foreach (MediumGuildDef.MGMemberInfoBase info in data.member_list)
            {
                GuildMemberManager.Instance().AddGuildMember(info);
            }
        }

        void OnNetReplyMGMemberListDetail(OS2C_MG.ReplyMGMemberListDetail data)
        {
            foreach (MediumGuildDef.MGMemberInfoDetail info in data.member_list)
            {
                GuildMemberManager.Instance().AddGuildMember(info);
            }
        }

        /// <summary>
        /// A dismiss reply runs the same teardown as leaving the guild.
        /// </summary>
        void OnNetReplyMGDismiss(OS2C_MG.ReplyMGDismiss data)
        {
            NotifyDismiss();
        }

        void OnNetReplyMGInfo(OS2C_MG.ReplyMGInfo data)
        {
            // After the full info is stored, a declared war triggers a target request with the
            // default domain_id 0. OnNetReplyMGWarTargetData then fills in the target name.
            GuildDataManager.Instance().SetGuildData(data.mg_info);
            if (GuildDataManager.Instance().IsDeclaredWar())
            {
                RequestGuildWarTargetData();
            }
        }

        void OnNetNotifyChangeMGCombatValue(OS2C_MG.NotifyChangeMGCombatValue data)
        {
            GuildDataManager.Instance().SetCombatValue(data.combat_value);
        }

        void OnNetNotifyMGProfileInfo(OS2C_MG.NotifyMGProfileInfo data)
        {
            // Must be computed before SetGuildData, because afterwards HasGulid reflects the new
            // id. Example: no guild locally, profile with mg_id 42 gives isFirstEnter true and
            // runs the join path below.
            bool isFirstEnter = GuildDataManager.Instance().HasGulid() == false;
            GuildDataManager.Instance().SetGuildData(data.mg_id, data.mg_name, data.bulletin, data.mg_faction_level);
            GuildDataManager.Instance().SetAuthority(data.authority_value);
            GuildDataManager.Instance().SetGuildTitle(data.title_level);
            RoleDataLogic.Instance().UdpateRoleInfoPageGuildName();

            // MainPlayer may not exist yet when the profile arrives, so guild id and name are
            // copied only when it is valid.
            if (MainPlayer.isValid)
            {
                MainPlayer.Instance().SetGuildID(data.mg_id);
                MainPlayer.Instance().SetGuildName(data.mg_name);
            }

            foreach(MediumGuildDef.MGTechEffectData effectData in data.tech_effect_sum_data_list)
            {
                // Each summed tech effect is set by type; the value is cast to int before storing.
                WorldSingleton<GuildTechEffectManager>.Instance().SetTechEffect(effectData.TechnologyEffectType, (int)effectData.TechnologyEffectValue);
            }

            // Runs only when moving from no guild to a real guild id. An mg_id of 0 never counts
            // as joining.
            if (isFirstEnter && data.mg_id != 0)
            {
                OnJoinGuild();
                // Clearing the request flag here lets the RequestGuildDetailInfo call below send a
                // fresh info request for the new guild.
                GuildDataManager.Instance().SetHasRequest(false);
                // During login the player is already a member, so the join success message is
                // shown only for a join that happens in play.
                if (!data.is_login)
                {
                    SystemInfoArgs info = new SystemInfoArgs(1);
                    info.SetValue(0, data.mg_name);
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_JOIN_SUCC, info);
                }
            }

            MainUILogic.Instance().UpdateSceneTime();

            // Detail info is requested on every profile with a guild. RequestGuildDetailInfo's own
            // flag suppresses repeats.
            if (GuildDataManager.Instance().HasGulid())
            {
                RequestGuildDetailInfo();
            }

            // Membership or authority may have changed, so the system button red point is
            // recomputed on the next Update.
            MakeRedPointChange();
        }

        void OnNetNotifyMGNewLeader(OS2C_MG.NotifyMGNewLeader data)
        {
            GuildDataManager.Instance().SetGuildLeader(data.role_id, data.name);
        }

        /// <summary>
        /// Sends RequestMGInfo at most once while the HasRequest flag is set. The flag is raised
        /// before sending, so a second call before the reply returns early.
        /// </summary>
        public void RequestGuildDetailInfo()
        {
            if (!GuildDataManager.Instance().HasGulid())
            {
                return;
            }

            if (GuildDataManager.Instance().HasRequest())
            {
                return;
            }
            GuildDataManager.Instance().SetHasRequest(true);

            C2OS_MG.RequestMGInfo request = new C2OS_MG.RequestMGInfo();
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// domain_id defaults to 0, which is what OnNetReplyMGInfo uses after a declared war.
        /// </summary>
        public void RequestGuildWarTargetData(ushort domain_id = 0)
        {
            C2OS_MG.RequestMGWarTargetData request = new C2OS_MG.RequestMGWarTargetData();
            request.domain_id = domain_id;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// The shop opened depends on the guild's current scale level. With no guild or no template
        /// for that level, nothing opens.
        /// </summary>
        public void OpenGuildShop()
        {
            if (!GuildDataManager.Instance().HasGulid())
            {
                return;
            }

            GuildScaleTemplate temp = GuildScaleData.Instance().GetScaleTemplate(GuildDataManager.Instance().ginfo.scale_level);
            if (temp == null)
            {
                return;
            }

            ShopLogic.Instance().OpenShopDialog(temp.ShopID);
        }

        /// <summary>
        /// The first open loads GuildPanel.dat asynchronously and creates the dialog when loading
        /// completes. Later opens reuse the existing dialog.
        /// </summary>
        public void OpenGuildDialog()
        {
            if (thisDialog_ == null)
            {
                UIAssets.LoadUIPanel("GuildPanel.dat", OnLoadProgress);
            }
            else
            {

                OpenGuildDialogDelegate();
            }
        }

        public void CloseGuildDialog()
        {
            if (thisDialog_ != null)
            {
                thisDialog_.Close();
            }
        }

        /// <summary>
        /// Only the completion callback, with progress at or above 1.0, creates and shows the
        /// dialog; earlier progress reports are ignored.
        /// </summary>
        void OnLoadProgress(float fProgress)
        {
            if (fProgress >= 1.0f)
            {
                OpenGuildDialogDelegate();
            }
        }

        /// <summary>
        /// Creates and hooks the dialog at most once per dialog lifetime. The dispose handler nulls
        /// thisDialog_, so the next open builds a new one.
        /// </summary>
        void OpenGuildDialogDelegate()
        {
            if (thisDialog_ == null)
            {
                thisDialog_ = UIAssets.CreateDialog<GuildDialog>("GuildPanel.dat", "GuildDialog");
                AddDialog(thisDialog_);
                thisDialog_.openDialogHandle += OnOpenDialogNotify;
                thisDialog_.disposeHandle += OnCloseDialogNotify;
            }

            thisDialog_.Show();
        }

        /// <summary>
        /// Binds page logics to dialog widgets on first open, picks the current page, and refreshes
        /// every tab's red point.
        /// </summary>
        void OnOpenDialogNotify()
        {
            if (thisDialog_ == null)
            {
                return;
            }

            GUIDialogManager.Instance().AddDialog(thisDialog_);
            // Page widgets are bound only on the dialog's first open. A disposed dialog is
            // replaced by a new instance whose first open binds again.
            if (thisDialog_.IsFirstOpen)
            {
                foreach (GuildCoreBase temp in pages_)
                {
                    temp.SetGuildDialog(thisDialog_);
                }
                guildInfoPage_.SetGuildInfoPage(thisDialog_.InfoPage);
                guildMemberPage_.SetGuildMemberPage(thisDialog_.MemberPage);
                guildPrayPage_.SetGuildPrayPage(thisDialog_.PrayPage);
                guildScalePage_.SetGuildScalePage(thisDialog_.ScalePage);
                GuildTechLogic.Instance().SetGuildTechPage(thisDialog_.TechPage);
                GuildManorLogic.Instance().SetManorPage(thisDialog_.ManorPage);
                GuildActivityLogic.Instance().SetActivityPage(thisDialog_.ActivityPage);
            }

            

            // OpenGuildPrayDialog and OpenGuildActivityDialog set the index before opening, so
            // this fallback to the info page applies only when nothing was chosen.
            if (curPageIndex_ == -1)
            {
                SetCurPage(PAGE_GUILD_INFO);
            }
            // Syncs the dialog's tab selection with curPageIndex_, including a page chosen while
            // the dialog was closed.
            thisDialog_.SetCurSelPage(curPageIndex_);

            guildMemberPage_.CheckMemberProfileList();

            // A page chosen while the dialog was closed never got OnEnter from SetCurPage.
            // Example: OpenGuildPrayDialog before the first load stores the pray page, and it
            // enters here.
            if (curPage_ != null)
            {
                curPage_.OnEnter();
            }

            // Tab red points are pushed directly here because the dialog was not showing earlier,
            // when UpdateOneRedPoint would have returned early.
            for (int index = 0; index < PAGE_COUNT; index++)
            {
                UpdateOneRedPoint(index, pages_[index].IsShowRedPoint());
            }
        }

        /// <summary>
        /// The page is chosen first, so OnOpenDialogNotify keeps it instead of falling back to the
        /// info page.
        /// </summary>
        public void OpenGuildPrayDialog()
        {
            SetCurPage(PAGE_GUILD_PRAY);
            OpenGuildDialog();
        }

        public void OpenGuildActivityDialog()
        {
            SetCurPage(PAGE_GUILD_ACTIVITY);
            OpenGuildDialog();
        }

        /// <summary>
        /// Runs when the dialog is disposed. It resets the page state so the next open starts from
        /// the info page, and detaches page logics from the dead dialog.
        /// </summary>
        void OnCloseDialogNotify()
        {
            curPageIndex_ = -1;
            curPage_ = null;
            thisDialog_ = null;

            foreach (GuildCoreBase temp in pages_)
            {
                temp.SetGuildDialog(null);
            }

            guildInfoPage_.SetGuildInfoPage(null);
            guildMemberPage_.SetGuildMemberPage(null);
            guildPrayPage_.SetGuildPrayPage(null);
            GuildTechLogic.Instance().SetGuildTechPage(null);
            GuildManorLogic.Instance().SetManorPage(null);
            GuildActivityLogic.Instance().SetActivityPage(null);
        }

        /// <summary>
        /// Defers the work to Update; see redPointFlag_.
        /// </summary>
        public void MakeRedPointChange()
        {
            redPointFlag_ = true;
        }

        /// <summary>
        /// Schedules the system button update and also refreshes the single tab right away, but
        /// only if the dialog is visible. Out-of-range indices skip the tab part.
        /// </summary>
        public void MakeOneRedPointChange(int index)
        {
            redPointFlag_ = true;
            if (IsGuildDialogShow())
            {
                GuildCoreBase temp = GetGuildPageByIndex(index);
                if (temp != null)
                {
                    UpdateOneRedPoint(index, temp.IsShowRedPoint());
                }
            }
        }

        /// <summary>
        /// Returns null for any index outside 0..PAGE_COUNT-1 instead of throwing.
        /// </summary>
        GuildCoreBase GetGuildPageByIndex(int index)
        {
            if (index < 0 || index >= PAGE_COUNT)
            {
                return null;
            }

            return pages_[index];
        }

        public bool IsShowSystemButtonRedPoint()
        {
            return guildShowRedPointFlag_;
        }

        /// <summary>
        /// With no guild the result is always false. Otherwise it is true as soon as any page
        /// reports a red point. System button 4 is refreshed only when the result changes from the
        /// last pushed value.
        /// </summary>
        void UpdateRedPoint()
        {
            bool showAnyRedPoint = false;
            if (GuildDataManager.Instance().HasGulid())
            {
                foreach (GuildCoreBase temp in pages_)
                {
                    if (temp == null)
                    {
                        continue;
                    }

                    if (temp.IsShowRedPoint())
                    {
                        showAnyRedPoint = true;
                        break;
                    }
                }
            }

            if (showAnyRedPoint == guildShowRedPointFlag_)
            {
                return;
            }

            guildShowRedPointFlag_ = showAnyRedPoint;
            SystemButtonLogic.Instance().UpdateOneSystemButton(4);
        }

        /// <summary>
        /// Skipped while the dialog is closed or hidden; OnOpenDialogNotify pushes all tabs when it
        /// opens.
        /// </summary>
        void UpdateOneRedPoint(int index, bool showFlag)
        {
            if (!IsGuildDialogShow())
            {
                return;
            }

            thisDialog_.ShowRedPoint(index, showFlag);
        }

        /// <summary>
        /// With the dialog closed, the page is only recorded. With it open, the old page gets
        /// OnLeave before the new one gets OnEnter. Passing the current page does nothing.
        /// </summary>
        void SetCurPage(GuildCoreBase newPage)
        {
            if (curPage_ == newPage)
            {
                return;
            }

            if (thisDialog_ == null)
            {
                curPage_ = newPage;
            }
            else
            {
                if (curPage_ != null)
                {
                    curPage_.OnLeave();
                    curPage_ = null;
                }

                curPage_ = newPage;
                if (curPage_ != null)
                {
                    curPage_.OnEnter();
                }
            }
        }

        public bool IsCurLogic(GuildCoreBase page)
        {
            return curPage_ == page;
        }

        /// <summary>
        /// A repeated index does nothing. A negative index clears the page. An index at or above
        /// PAGE_COUNT is recorded in curPageIndex_ but leaves curPage_ unchanged.
        /// </summary>
        void SetCurPage(int index)
        {
            if (curPageIndex_ == index)
            {
                return;
            }

            curPageIndex_ = index;
            if (index >= PAGE_COUNT)
            {
                return;
            }

            if (curPageIndex_ >= 0)
            {
                SetCurPage(pages_[index]);
            }
            else
            {
                SetCurPage(null);
            }
        }

        /// <summary>
        /// Only the info page shows the member count, so other pages are left alone.
        /// </summary>
        public void OnMemberCountChange()
        {
            if (curPage_ == guildInfoPage_)
            {
                guildInfoPage_.UpdateMemberCount();
            }
        }

        public void OnTriggerGuildPage(int index)
        {
            SetCurPage(index);
        }

        /// <summary>
        /// An offlineSec of 0 means online and returns the online status string. Any other value is
        /// formatted by ServerTime with the short mail time format.
        /// </summary>
        public string GetOfflineTime(uint offlineSec)
        {
            if (offlineSec == 0)
            {
                return GlobalStringData.STATUS_ONLINE;
            }
            return WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.MAIL_SHORT_TIME, (int)offlineSec);
        }

        /// <summary>
        /// With client prechecks on, missing invite authority stops the dialog from opening. With
        /// them off, the dialog opens and only the server decides.
        /// </summary>
        public void OnTriggerApplyMemberButton()
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!GuildDataManager.Instance().CanInviteMember())
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_AUTHORITY_NO);
                    return;
                }
            }

            GuildApplyMemberLogic.Instance().OpenGuildApplyMemberDialog();
        }

        public void OnTriggerExitGuildButton()
        {
            // ExitGuild runs only as the confirmation callback of this message.
            SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_LEAVE_CONFIRM, ExitGuild);
        }

        void ExitGuild()
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                // A leader with other members is blocked on the client. A leader who is the only
                // member, with count 1, may quit.
                if (GuildDataManager.Instance().IsLeader()
                    && GuildMemberManager.Instance().GetMemberCount() > 1)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_LEADER_CANT_QUIT);
                    return;
                }
            }

            C2OS_MG.RequestQuitMG request = new C2OS_MG.RequestQuitMG();
            CommManager.Instance().Send(request);
        }

        public void OnTriggerChangeName()
        {
            RepeatNameLogic.Instance().OpenInviteDialog(RepeatNameLogic.InviteType.IT_REPEAT_GUILD);
        }

        /// <summary>
        /// Silently ignores the request when renaming is not currently allowed, and relies on
        /// GuildCreateLogic's name rules. Success arrives as NotifyMGRename; failures arrive as
        /// ReplyMGOp codes.
        /// </summary>
        public void RequestChangeName(string newName)
        {
            if (!GuildDataManager.Instance().CanChangeName())
            {
                return;
            }

            if (!GuildCreateLogic.Instance().CheckGuildName(newName))
            {
                return;
            }

            // An unchanged name is rejected locally with its own message rather than sent to the
            // server.
            if (newName == GuildDataManager.Instance().ginfo.mg_name)
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_NAME_CANT_REPEAT);
                return;
            }

            C2OS_MG.RequestMGRename request = new C2OS_MG.RequestMGRename();
            request.new_mg_name = newName;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// Same lazy load pattern as the guild dialog, using PopupPanel.dat and the invite dialog's
        /// own handlers.
        /// </summary>
        void OpenInviteDialog()
        {
            if (thisInviteDialog_ == null)
            {
                UIAssets.LoadUIPanel("PopupPanel.dat", OnLoadInviteProgress);
            }
            else
            {
                OpenInviteDialogDelegate();
            }
        }

        void CloseInviteDialog()
        {
            if (thisInviteDialog_ != null)
            {
                thisInviteDialog_.Close();
            }
        }

        void OnLoadInviteProgress(float fProgress)
        {
            if (fProgress >= 1.0f)
            {
                OpenInviteDialogDelegate();
            }
        }

        void OpenInviteDialogDelegate()
        {
            if (thisInviteDialog_ == null)
            {
                thisInviteDialog_ = UIAssets.CreateDialog<GuildInviteDialog>("PopupPanel.dat", "GuildInviteDialog");
                AddDialog(thisInviteDialog_);
                thisInviteDialog_.disposeHandle += OnCloseInviteDialogNotify;
            }

            thisInviteDialog_.Show();
        }

        /// <summary>
        /// Clearing the reference makes the next OpenInviteDialog create a fresh dialog.
        /// </summary>
        void OnCloseInviteDialogNotify()
        {
            thisInviteDialog_ = null;
        }

        public void OnTriggerInviteButton()
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!GuildDataManager.Instance().CanInviteMember())
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_AUTHORITY_NO);
                    return;
                }
            }

            OpenInviteDialog();
        }

        /// <summary>
        /// The name checks run only with client prechecks on. The confirmation message has no
        /// callback, so the invite dialog closes and name resolution starts right away.
        /// </summary>
        public void OnTriggerInviteRole(string roleName)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (string.IsNullOrEmpty(roleName))
                {
                    return;
                }

                if (roleName == MainPlayer.Instance().GetRoleData().name)
                {
                    Log.Error("GuildLogic.OnTriggerInviteRole self");
                    return;
                }
            }

            SystemInfoArgs info = new SystemInfoArgs(1);
            info.SetValue(0, roleName);
            SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_INVITE_CONFIRM, info);

            CloseInviteDialog();

            // The typed name is handed to RepeatNameLogic with the guild invite operation type.
            // RequestInviteRole below takes a role id, not a name.
            RepeatNameLogic.Instance().RequestRoleRepeatName(RepeatNameLogic.OperationType.OT_GUILD_INVITE, roleName);
        }

        /// <summary>
        /// These checks run whatever the precheck setting. The invite goes out as a generic submit
        /// request of type REQUEST_MG_JOIN addressed to the role id.
        /// </summary>
        public void RequestInviteRole(ulong roleID)
        {
            if (!GuildDataManager.Instance().HasGulid())
            {
                Log.Error("GuildLogic.RequestInviteRole no guild");
                return;
            }

            if (!GuildDataManager.Instance().CanInviteMember())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_AUTHORITY_NO);
                return;
            }

            C2OS_Common.RequestSubmitRequestByID request = new C2OS_Common.RequestSubmitRequestByID();
            request.request_type = (ushort)TELNERIO.Common.RequestDef.RequestType.REQUEST_MG_JOIN;
            request.receiver_id = roleID;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// Refreshes the scale page only if it is the current page; other pages do not show scale
        /// data.
        /// </summary>
        public void OnGuildScaleChange()
        {
            if (guildScalePage_.IsCurLogic())
            {
                guildScalePage_.UpdateScalePage();
            }
        }

        public void OnGuildFundChange()
        {
            if (guildScalePage_.IsCurLogic())
            {
                guildScalePage_.UpdateConsume();
            }
        }

        /// <summary>
        /// SMoney affects both the scale cost display and pray type 2. Each is refreshed only if
        /// its page is current.
        /// </summary>
        public void OnRoleSMoneyChange()
        {
            if (guildScalePage_.IsCurLogic())
            {
                guildScalePage_.UpdateConsume();
            }
            if (guildPrayPage_.IsCurLogic())
            {
                guildPrayPage_.UpdateOnePrayType(2, true);
            }
        }

        /// <summary>
        /// Bound money changes affect only pray type 1.
        /// </summary>
        public void OnBindSmoneyChnage()
        {
            if (guildPrayPage_.IsCurLogic())
            {
                guildPrayPage_.UpdateOnePrayType(1, true);
            }
        }

        public void OnMapChange()
        {
            GuildScoreLogic.Instance().OnMapChange();
        }

        public void OnTriggerScaleWithFund()
        {
            OnTriggerScale(true);
        }

        public void OnTriggerScaleWithSMoney()
        {
            OnTriggerScale(false);
        }

        /// <summary>
        /// The cost type is stored before any check so RequestScaleUp, reached directly or through
        /// DoTriggerScale, sends the matching type. Fund upgrades send at once; SMoney upgrades
        /// first ask for confirmation showing the template's SMoney cost.
        /// </summary>
        void OnTriggerScale(bool costFund)
        {
            scaleCostType_ = costFund ? (ushort)C2OS_MG.RequestLevelUpScale.CostType.Fund : (ushort)C2OS_MG.RequestLevelUpScale.CostType.SMoney;

            if (!OnCheckScale(costFund))
            {
                return;
            }
            
            if (costFund)
            {
                RequestScaleUp();
            }
            else
            {
                // OnCheckScale skips everything when prechecks are off, so the final-scale and
                // template checks are repeated here before the template is read.
                ushort curScale = GuildDataManager.Instance().ginfo.scale_level;
                if (GuildScaleData.Instance().IsFinalScale(curScale))
                {
                    Log.Error("GuildLogic.RequestScaleUp max level");
                    return;
                }

                GuildScaleTemplate temp = GuildScaleData.Instance().GetScaleTemplate(curScale);
                if (temp == null)
                {
                    return;
                }

                SystemInfoArgs info = new SystemInfoArgs(1);
                info.SetValue(0, temp.ConsumeSmoney);
                SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_SCALE_COST_SMONEY_CONFIRM, info, DoTriggerScale);
                
            }
        }

        /// <summary>
        /// Returns true without checking anything when client prechecks are off. The fund
        /// comparison applies only to fund upgrades. Example: ConsumeFund 500 with fund 300 shows
        /// MG_NO_FUND and returns false.
        /// </summary>
        bool OnCheckScale(bool costFund)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                ushort curScale = GuildDataManager.Instance().ginfo.scale_level;
                if (GuildScaleData.Instance().IsFinalScale(curScale))
                {
                    Log.Error("GuildLogic.RequestScaleUp max level");
                    return false;
                }

                GuildScaleTemplate temp = GuildScaleData.Instance().GetScaleTemplate(curScale);
                if (temp == null)
                {
                    return false;
                }

                if (!GuildDataManager.Instance().CanUpgradeGuildScale())
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_AUTHORITY_NO);
                    return false;
                }

                if (costFund && temp.ConsumeFund > GuildDataManager.Instance().ginfo.fund)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_NO_FUND);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Confirmation callback for SMoney upgrades. State may have changed while the confirmation
        /// was open, so the checks run again. The final-scale, template and balance checks here run
        /// whatever the precheck setting.
        /// </summary>
        void DoTriggerScale()
        {
            if (!OnCheckScale(false))
            {
                return;
            }

            ushort curScale = GuildDataManager.Instance().ginfo.scale_level;
            if (GuildScaleData.Instance().IsFinalScale(curScale))
            {
                Log.Error("GuildLogic.RequestScaleUp max level");
                return;
            }

            GuildScaleTemplate temp = GuildScaleData.Instance().GetScaleTemplate(curScale);
            if (temp == null)
            {
                return;
            }
            // The consume event is logged with the template's SMoney cost before the balance
            // check, so it is logged even when the player cannot pay.
            CommercialLogic.Instance().LogConsumeEvent(65011, temp.ConsumeSmoney, 2);

            // Example: ConsumeSmoney 200 with 150 SMoney shows SI_NOT_ENOUGH_SMONEY and sends
            // nothing.
            if (temp.ConsumeSmoney > MainPlayer.Instance().GetSMoney())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.SI_NOT_ENOUGH_SMONEY);
                return;
            }

            RequestScaleUp();
        }

        /// <summary>
        /// Sends whichever cost type the last OnTriggerScale stored.
        /// </summary>
        void RequestScaleUp()
        {
            C2OS_MG.RequestLevelUpScale request = new C2OS_MG.RequestLevelUpScale();
            request.cost_type = scaleCostType_;
            CommManager.Instance().Send(request);
        }

        public void OnTriggerPray(int prayType)
        {
            guildPrayPage_.RequestPray(prayType);
        }

        /// <summary>
        /// The pray tab's red point and the system button are rescheduled before the count display
        /// is refreshed.
        /// </summary>
        public void OnPrayCountChange()
        {
            MakeOneRedPointChange(PAGE_GUILD_PRAY);
            guildPrayPage_.UpdatePrayCount();
        }

        public void OnTriggerGuildMember(ulong memberID)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                // With prechecks on, clicking your own entry opens no menu.
                if (memberID == MainPlayer.Instance().GetRoleID())
                {
                    return;
                }
            }
            // Opens right menu type 6 for the clicked member id.
            RightMenuLogic.Instance().OpenRightMenu(6, memberID);
        }

        public void OnTriggerKickMember(ulong memberID)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!GuildDataManager.Instance().CanKickMember())
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_AUTHORITY_NO);
                    return;
                }
            }

            // Sent with only the target id. The result arrives as NotifyQuitMG with a non-zero
            // kicker_id, or as a ReplyMGOp error.
            C2OS_MG.RequestKickOffMG request = new C2OS_MG.RequestKickOffMG();
            request.role_id = memberID;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// Shared teardown for leaving, being kicked and dismissal. It wipes guild data and
        /// members, resets the tech, manor and activity managers, drops owned domains, closes the
        /// dialog, clears the player's guild id and name, and schedules a red point recompute.
        /// </summary>
        void NotifyDismiss()
        {
            GuildDataManager.Instance().Clear();
            GuildMemberManager.Instance().RemoveAllMember();
            // Lets the member list be requested again once the player is in a guild.
            GuildMemberManager.Instance().SetHasRequest(false);
            WorldSingleton<GuildTechManager>.Instance().Init();
            WorldSingleton<GuildManorManager>.Instance().Init();
            WorldSingleton<GuildActivityManager>.Instance().Init();
            WorldSingleton<GuildDomainManager>.Instance().RemoveAllOwnDomain();
            CloseGuildDialog();
            MainPlayer.Instance().SetGuildID(0);
            MainPlayer.Instance().SetGuildName(string.Empty);
            RoleDataLogic.Instance().UdpateRoleInfoPageGuildName();
            MakeRedPointChange();
        }

        /// <summary>
        /// Drops pending join applications to other guilds and closes the guild and guild list
        /// dialogs. It is called from the first-join path of the profile handler.
        /// </summary>
        public void OnJoinGuild()
        {
            OtherGuildDataManager.Instance().RemoveAllApplyJoinGuild();

            CloseGuildDialog();
            GuildJoinLogic.Instance().CloseGuildListDialog();
        }

        public void OnTriggerUpdateBulletin()
        {
            guildInfoPage_.OnTriggerUpdateBulletin();
        }

        public void OnTriggerCancelUpdateBulletin()
        {
            guildInfoPage_.OnTriggerCancelUpdateBulletin();
        }

        public void OnClickWarButton()
        {
            // Status 3 shows a tip with the war target guild's name, status 4 opens the manor
            // score dialog, and any other status opens the guild list dialog with arguments 1 and
            // false.
            int status = GuildDataManager.Instance().GetManorWarStatus();
            switch (status)
            {
                case 3:
                    SystemInfoArgs info = new SystemInfoArgs(1);
                    info.SetValue(0, GuildDataManager.Instance().GetWarTargetGuildName());
                    SystemInfoManager.Instance().ShowSystemInfo((int)GameSI.MG_MANOR_WAR_TIP, info);
                    break;
                case 4:
                    GuildScoreLogic.Instance().OpenManorScoreDialog();
                    break;
                default:
                    GuildJoinLogic.Instance().OpenGuildListDialog(1, false);
                    break;
            }
        }

        /// <summary>
        /// True only when the dialog exists and is currently shown.
        /// </summary>
        public bool IsGuildDialogShow()
        {
            return thisDialog_ != null && thisDialog_.IsShow();
        }

        public void UpdateManorWarTime(WorldActivityTimeInst activityInfo)
        {
            // The two phase checks are independent. The attack phase moves a declared war to
            // status 4, and the end phase moves an open war to status 6.
            if (activityInfo.IsAttackPhase() && GuildDataManager.Instance().IsDeclaredWar())
            {
                GuildDataManager.Instance().SetManorWarStatus(4);
            }
            if (activityInfo.IsEndPhase() && GuildDataManager.Instance().IsOpenWar())
            {
                GuildDataManager.Instance().SetManorWarStatus(6);
            }
        }
    }
}
