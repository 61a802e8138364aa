/*
 * Keeps WorldActivityManager's world activities and time tables in step with the server, and
 * passes time changes on to the logic classes that display them. Start, end and list notifications
 * add or remove activities directly. Time tables are requested by filling m_reqWorldActivityList
 * with AddReqWorldActivity and then calling SendRequestWorldActivityTime, which sends the batch as
 * one message and clears the list. This instance is set as the manager's activity and time
 * listener, and its time callbacks route each activity type to the logic class that handles it.
 */
using System.Collections.Generic;
using TELNERIO.Common.WorldActivityDef;
using TELNERIO.Proto;
using TELNERIO.Proto.C2OS_Common;
using TELNERIO.Proto.OS2C_Common;
using World;
using PKit;
using Data;
using TELNERIO.Common;
using Game.UI;
using Game.UI;

namespace Game.GameLogic
{
    public class WorldActivityLogic : LogicBase, IWorldActivityListener, IWorldActivityTimeListener
    {
        private static WorldActivityLogic m_instance;

        /// <summary>
        /// Whether the full time request has been sent this session; Clear resets it so that the
        /// next RequestAllWorldActivityTime sends again.
        /// </summary>
        private bool m_bInit;
        /// <summary>
        /// The pending batch for the next time request. It is emptied after each send, and the
        /// callers that build a fresh batch clear it first.
        /// </summary>
        private List<RequestWorldActivity> m_reqWorldActivityList = new List<RequestWorldActivity>();

        public WorldActivityLogic()
        {
            WorldSingleton<WorldActivityManager>.Instance().SetListener(this);
            WorldSingleton<WorldActivityManager>.Instance().SetActivityTimeListener(this);

            MessageCenter.Instance().Register<NotifyWorldActivityList>(OnNotifyWorldActivityList);
            MessageCenter.Instance().Register<NotifyWorldActivityStart>(OnNotifyWorldActivityStart);
            MessageCenter.Instance().Register<NotifyWorldActivityEnd>(OnNotifyWorldActivityEnd);
            MessageCenter.Instance().Register<ReplyWorldActivityTime>(OnReplyWorldActivityTime);
        }

        public static WorldActivityLogic Instance()
        {
            if (m_instance == null)
            {
                m_instance = new WorldActivityLogic();
            }

            return m_instance;
        }

        public override void Clear()
        {
            base.Clear();
            m_bInit = false;
        }

        // 请求所有的世界活动时间信息
        public void RequestAllWorldActivityTime( bool force = false )
        {
            // Sends only once until Clear, unless force is true. The fixed batch holds fifteen
            // activity types, all with sub type 0.
            if(m_bInit && !force )
            {
                return;
            }

            m_bInit = true;

            m_reqWorldActivityList.Clear();
            AddReqWorldActivity(14);
            AddReqWorldActivity(15);
            AddReqWorldActivity( 13 );
			AddReqWorldActivity( 16 );
            AddReqWorldActivity( 17 );
            AddReqWorldActivity( 18 );
            AddReqWorldActivity( 19 );
            AddReqWorldActivity( 20 );
            AddReqWorldActivity( 10 );
            AddReqWorldActivity( 25 );
			AddReqWorldActivity( 26 );
			AddReqWorldActivity( 27 );
			AddReqWorldActivity( 28 );
			AddReqWorldActivity( 32 );
            AddReqWorldActivity(33);
            
            SendRequestWorldActivityTime();
        }

        /// <summary>
        /// effect_sub_type is narrowed to ushort, so in the default unchecked context only the low
        /// 16 bits are sent; for example, 65537 becomes 1.
        /// </summary>
        void AddReqWorldActivity(ushort effect_type, uint effect_sub_type=0)
        {
            RequestWorldActivity request = new RequestWorldActivity();
            request.effect_type = effect_type;
            request.effect_sub_type = (ushort)effect_sub_type;
            m_reqWorldActivityList.Add(request);
        }

        // 返回世界活动开始时间和结束时间
        private void OnReplyWorldActivityTime(ReplyWorldActivityTime reply )
        {
            // Each returned time entry updates the manager first; the invite check then runs once
            // for the whole batch.
            foreach(WorldActivityTime time in reply.world_activity_time_list)
            {
                WorldSingleton<WorldActivityManager>.Instance().UpdateWorldActivityTimeInst(time);
            }

            ActivityInviteLogic.Instance().CheckActivity();
        }

        // 世界活动载入
        private void OnNotifyWorldActivityList(NotifyWorldActivityList list )
        {
            // Initial load: every listed activity is added to the manager.
            foreach (WorldActivityDataForC data in list.world_activity_list)
            {
                WorldSingleton<WorldActivityManager>.Instance().AddActivity(data);
            }
        }

        private void OnNotifyWorldActivityStart(NotifyWorldActivityStart start )
        {
            // A start message carries only a type and a value, which go through a different
            // AddActivity overload.
            WorldSingleton<WorldActivityManager>.Instance().AddActivity(start.effect_type, (uint)start.effect_value);
        }

        private void OnNotifyWorldActivityEnd( NotifyWorldActivityEnd end )
        {
            WorldSingleton<WorldActivityManager>.Instance().RemoveActivity(end.effect_type);
        }

        public void OnWorldActivityAdd(World.WorldActivity add)
        {

        }

        public void OnWorldActivityUpdate(World.WorldActivity add)
        {

        }

        /// <summary>
        /// Ending the EKQ activity discards the cached exam data; other types need nothing here.
        /// </summary>
        public void OnWorldActivityRemove(ushort type)
        {
            if (type == (ushort)EWorldActivity.EKQ)
            {
                WorldSingleton<ExamManager>.Instance().ClearExamData();
            }
        }

        // 发包请求世界活动时间
        private void SendRequestWorldActivityTime()
        {
            // An empty batch sends nothing, so callers can call this without checking first.
            if (m_reqWorldActivityList == null || m_reqWorldActivityList.Count == 0)
            {
                return;
            }

            RequestWorldActivityTime request = new RequestWorldActivityTime();
            request.world_activity_type_list = m_reqWorldActivityList;
            CommManager.Instance().Send(request);
            // Cleared after sending so that the next batch starts empty.
            m_reqWorldActivityList.Clear();
        }

        /// <summary>
        /// Replaces any pending batch with this single type and phase (sent as the sub type) and
        /// sends it at once.
        /// </summary>
        public void SendRequestWorldActivity(ushort type, uint phase = 0)
        {
            RequestWorldActivity request = new RequestWorldActivity();
            request.effect_type = type;
            request.effect_sub_type = (ushort)phase;

            m_reqWorldActivityList.Clear();
            m_reqWorldActivityList.Add(request);

            SendRequestWorldActivityTime();
        }

        /// <summary>
        /// The invite logic hears every phase change. Game-level activity types then go only to
        /// ActivityGameLevelLogic, and other types go through the switch, where domain ready and
        /// fight phases are ignored and unlisted types do nothing. After routing, an end phase
        /// triggers a new time request for the same type, with its effect value as the sub type, so
        /// the next schedule is fetched.
        /// </summary>
        public void OnActivityPhaseChange( WorldActivityTimeInst worldActivityTimeInst, ushort activityPhase )
        {
            ushort activityType = worldActivityTimeInst.GetActivityType();
            ActivityInviteLogic.Instance().OnWorldActivityPhaseChange(worldActivityTimeInst, activityPhase);
            if(ActivityGameLevelLogic.Instance().IsActivityGameLevelType(activityType))
            {
                ActivityGameLevelLogic.Instance().OnWorldActivityPhaseChange(worldActivityTimeInst, activityPhase);
            }
            else
            {
                switch(activityType)
                {
                    case (ushort)EWorldActivity.GuildInvade:
                        ActivityLogic.Instance().UpdateOneActivityState((ushort)EActivity.GuildInvade, true);
                        break;
                    case (ushort)EWorldActivity.Moon:
                        // 特殊的界面图标控制，更新一次
                        ActivityNoticeLogic.Instance().UpdateOneNoticeButton((ushort)ActivityNoticeLogic.ENoticeIconIndex.MoonZone);
                        break;
                    case (ushort)EWorldActivity.ManorWar:
                        GuildLogic.Instance().UpdateManorWarTime(worldActivityTimeInst);
                        break;
                    case (ushort)EWorldActivity.GuildActivity:
                        GuildActivityLogic.Instance().OnActivityTimeChange();
                        break;
                    case (ushort)EWorldActivity.GuildDomainReady:
                    case (ushort)EWorldActivity.GuildDomainFight:
                        break;
                    case (ushort)EWorldActivity.GuildDomainWar:
                        GuildDomainLogic.Instance().OnDomainActivityPhaseChange(worldActivityTimeInst, activityPhase);
                        break;
                }
            }

            // 这里做一下总的控制：如果是在阶段的结束阶段， 则主动再请求一下世界活动时间
            if(worldActivityTimeInst.IsEndPhase())
            {
                Instance().SendRequestWorldActivity(activityType, worldActivityTimeInst.GetEffectValue());
            }
        }


        /// <summary>
        /// Only the listed types update the activity panel state, mapped to their template by
        /// WorldActivity2Template; other types are ignored.
        /// </summary>
        public void OnHalfHourPreviewStart( WorldActivityTimeInst inst )
        {
            // 世界活动开始时候，界面显示倒计时
            int sceneType = inst.GetActivityType();
            switch (sceneType)
            {
                case (int)EWorldActivity.DevilDef:
                case (int)EWorldActivity.DevilBirthdayDef:
                case (int)EWorldActivity.Grasslands:
                case (int)EWorldActivity.EKQ:
                case (int)EWorldActivity.DreamTD:
                case (int)EWorldActivity.Chess:
                case (int)EWorldActivity.Mining:
                case (int)EWorldActivity.GuildInvade:
                case (int)EWorldActivity.WaBao:
                    ActivityLogic.Instance().UpdateOneActivityState( (ushort)ActivityLogic.WorldActivity2Template(sceneType, true), true);
                    break;
            }
        }

        // 游戏开始时， 有的世界活动时间表可能还没加载出来
        public void OnWorldActivityTimeInstAdd( WorldActivityTimeInst inst )
        {
            HandleWorldActivityTimeInst(inst);
        }

        /// <summary>
        /// Shared by the add and update callbacks. Unlike OnActivityPhaseChange, this handles
        /// Grasslands, sends domain ready and fight times to GuildDomainLogic, and also passes
        /// domain war times to GuildScoreLogic.
        /// </summary>
        private void HandleWorldActivityTimeInst(WorldActivityTimeInst inst)
        {
            ushort type = inst.GetActivityType();
            if(ActivityGameLevelLogic.Instance().IsActivityGameLevelType(type))
            {
                ActivityGameLevelLogic.Instance().OnWorldActivityTimeUpdate(inst);
                return;
            }
            switch (type)
            {
                case (ushort)EWorldActivity.Grasslands:
                    ActivityLogic.Instance().UpdateOneActivityState((ushort)EActivity.Grasslands, true);
                    break;
                case (ushort)EWorldActivity.GuildInvade:
                    ActivityLogic.Instance().UpdateOneActivityState((ushort)EActivity.GuildInvade, true);
                    break;
                case (ushort)EWorldActivity.Moon:
                    // 特殊的界面图标控制，更新一次
                    ActivityNoticeLogic.Instance().UpdateOneNoticeButton((ushort)ActivityNoticeLogic.ENoticeIconIndex.MoonZone);
                    break;
                case (ushort)EWorldActivity.ManorWar:
                    GuildLogic.Instance().UpdateManorWarTime(inst);
                    break;
                case (ushort)EWorldActivity.GuildActivity:
                    GuildActivityLogic.Instance().OnActivityTimeChange();
                    break;
                case (ushort)EWorldActivity.GuildDomainReady:
                case (ushort)EWorldActivity.GuildDomainFight:
                    GuildDomainLogic.Instance().OnDomainWorldActivityUpdate(inst);
                    break;
                case (ushort)EWorldActivity.GuildDomainWar:
                    GuildDomainLogic.Instance().OnDomainWorldActivityUpdate(inst);
                    GuildScoreLogic.Instance().OnDomainWarTimeChange(inst);
                    break;
            }
        }



        /// <summary>
        /// Clears the pending batch, then adds ready, fight and war requests for every domain with
        /// its DomainID as the sub type, and sends them as one message; for example, four domains
        /// give twelve entries.
        /// </summary>
        public void RequestDomainTime()
        {
            var domains= GuildDomainData.Instance().domianMap;
            m_reqWorldActivityList.Clear();
            foreach (var data in domains)
            {
                GuildDomainTemplate template = data.Value;
                AddReqWorldActivity( (ushort)EWorldActivity.GuildDomainReady,template.DomainID);
                AddReqWorldActivity( (ushort)EWorldActivity.GuildDomainFight,template.DomainID);
                AddReqWorldActivity((ushort)EWorldActivity.GuildDomainWar, template.DomainID);
            }
            SendRequestWorldActivityTime();
        }

        /// <summary>
        /// Does not clear the batch first, so any entries still pending are sent along with these
        /// three.
        /// </summary>
        public void RequestDomainTime(ushort effectValue)
        {
            AddReqWorldActivity((ushort)EWorldActivity.GuildDomainReady, effectValue);
            AddReqWorldActivity((ushort)EWorldActivity.GuildDomainFight, effectValue);
            AddReqWorldActivity((ushort)EWorldActivity.GuildDomainWar, effectValue);
            SendRequestWorldActivityTime();
        }

        public void OnWorldActivityTimeInstUpdate( WorldActivityTimeInst inst )
        {
            HandleWorldActivityTimeInst( inst );
        }
    }
}
