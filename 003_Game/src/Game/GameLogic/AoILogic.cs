/*
 * Turns server scene, visibility, movement, property and relive messages into client world state.
 * The constructor subscribes the handlers with the message center. Each handler finds or creates
 * the affected object in AoIObjectManager, updates it, and passes the change on to UI, team, path,
 * camera and statistics logic. The main player is built when role data arrives, and it must exist
 * before any enter-scene message; a new map is loaded only when map id, scene object id or guild
 * id differ from the current ones. The selected target id is shared state that many handlers read,
 * and SetTarget is the only code that writes it. Update drives timers for auto disconnect, asset
 * bundle collection, path retry, auto NPC calls and auto relive.
 */
using UnityEngine;
using System.Collections.Generic;
using World;
using World.AoI;
using GameFramework;
using TELNERIO.Proto;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.PropertyDispatch;
using TELNERIO.Common.Define;
using TELNERIO.Common;
using Module;
using Engine.Utility;
using Engine.Audio;
using Engine;
using Game.GameStep;
using Utils;
using Data;
using Game.Control;
using Game.External;
using Game.UI;
using SDK.Lib;
using Game;
using Game.AI.BT;
using TELNERIO.Common;
using TableTool;
using Framework;

namespace Game.GameLogic
{
    /// <summary>
    /// Implements the property-change, NPC quest and NPC object listener interfaces so that
    /// costars, NPCs and ladder costars can report back to it. The handlers below attach it through
    /// SetPropListener, SetQuestListener and SetNPCObjectListener.
    /// </summary>
    public class AoILogic : LogicBase, World.AoI.IPropertyChangeListener, INPCQuestListener, INPCObjectListener
    {
        // | 常量
        private const float REPATH_TIMEOUT = 2f;                    // 重新寻路超时时间(秒)
        /// <summary>
        /// Also the starting value of m_fRefreshAssetBundleTime, so the first CollectAssetBundle
        /// runs after 120 seconds of accumulated Update time and then again every 120 seconds.
        /// </summary>
        private const float ASSETBUNDLE_REFRESH_TIME = 120f;        // 资源包回收间隔(秒)
        // | 数值/bool
        private float m_fRepathWaitTime;                    // 消息驱动的寻路时间间隔
        /// <summary>
        /// Counts down in Update. When it drops below zero it is set back to
        /// ASSETBUNDLE_REFRESH_TIME and the scene manager collects asset bundles.
        /// </summary>
        private float m_fRefreshAssetBundleTime = ASSETBUNDLE_REFRESH_TIME;            // 资源引用包的刷新时间
        /// <summary>
        /// Any value of zero or less means the timer is idle. ResetAutoDisconnectTimer arms it and
        /// _DoAutoDisconnect counts it down, logging the account out once when it crosses zero.
        /// </summary>
        private float m_AutoDisconnectTime = -1f;                 // 自动断开连接计时(单位秒)
        /// <summary>
        /// Zero means no target. Only SetTarget assigns this field, so picking, outline and the
        /// target dialogs stay in step with it.
        /// </summary>
        private ulong m_TargetID;                            // 当前目标的ID
        /// <summary>
        /// One instance lives as long as this logic object. Init resets its level; scene enter,
        /// scene leave and RequestLeaveCurScene feed it; GetStatisticsLevelData hands out this same
        /// object.
        /// </summary>
        private StatisticsLevelData m_statisticsLevelData = new StatisticsLevelData();  // 统计关卡数据

        // | 静态字段
        private static AoILogic ms_AoILogic = null;
        // | 引用
        private World.AoI.MainPlayer m_MainPlayer;          // 主角对象

        /// <summary>
        /// -1 keeps the countdown idle. _ShowAutoReliveDialog copies m_fAutoReliveTime into it when
        /// auto relive is enabled, and Update counts it down only while the main player is valid
        /// and dead.
        /// </summary>
        private float m_fAutoReliveDelay = -1f;             // 自动复活倒计时
        /// <summary>
        /// Set only by SetAutoRelive. While it is false, _ShowAutoReliveDialog never arms a
        /// countdown.
        /// </summary>
        private bool m_bAutoRelive;
        /// <summary>
        /// Seconds before auto relive. Once SetAutoRelive enables the feature this is at least 10;
        /// it stays -1 until then.
        /// </summary>
        private float m_fAutoReliveTime = -1f;

        /// <summary>
        /// Template id of the NPC that _DoAutoCallNPC keeps topped up. The value 0 turns the
        /// feature off.
        /// </summary>
        private ushort m_AutoCallNPCEggID;
        /// <summary>
        /// Wanted number of such NPCs near the main player. The value 0 also turns the feature off.
        /// </summary>
        private int m_AutoCallNPCEggCount;
        /// <summary>
        /// Compared with AoIObjectManager.CalDistance from the main player. Matching NPCs farther
        /// away are not counted, so more may be called even when others exist elsewhere on the map.
        /// </summary>
        private float m_AutoCallNPCEggRadius = 8;
        /// <summary>
        /// Counts down in Update. On expiry it is set back to 1 and _DoAutoCallNPC runs, which
        /// gives about one check per second of elapsed time.
        /// </summary>
        private float m_EscapeCheckTime = 1.0f;

        // 主角位置数据缓存值
        private Vector3 m_tempMainPlayerPostion = new Vector3();
        /// <summary>
        /// Set by OnNetNotifyMoveReset when a path was active. Update then adds elapsed time into
        /// m_fRepathWaitTime and calls PathController.RestartPath each frame, until a retry
        /// succeeds or REPATH_TIMEOUT is reached.
        /// </summary>
        private bool m_requestRepath;   // 请求重新寻路
        /// <summary>
        /// Distance within which a leaving NPC or collect object is removed with RemoveAoIObject
        /// instead of going through LeaveAoI.
        /// </summary>
        private float m_nearMonsterRange = 12;

        /// <summary>
        /// Seed for the AoI ids that CreateOfflineNPC makes. It is pre-incremented, so the first
        /// such NPC gets id 1001 and the next gets 1002.
        /// </summary>
        private ulong m_CostarIdMin = 1000;

        /// <summary>
        /// Subscribes the server message handlers of this class with the message center. Instance()
        /// creates the object lazily, so no handler is live until Instance() is first called.
        /// </summary>
        public AoILogic()
        {
            // 注册消息
            PKit.MessageCenter.Instance().Register<NotifyEnterScene>(OnNetNotifyEnterScene);
            PKit.MessageCenter.Instance().Register<NotifyLeaveScene>(OnNetNotifyLeaveScene);
            PKit.MessageCenter.Instance().Register<NotifyMove>(OnNetNotifyMove);
            PKit.MessageCenter.Instance().Register<NotifyMoveTo>(OnNetNotifyMoveTo);
            PKit.MessageCenter.Instance().Register<NotifyPlayerAoIEnter>(OnNetNotifyPlayerAoIEnter);
            PKit.MessageCenter.Instance().Register<NotifyStop>(OnNetNotifyStop);
            PKit.MessageCenter.Instance().Register<NotifyRoleData>(OnNetNotifyRoleData);
            PKit.MessageCenter.Instance().Register<ReplyMoveOp>(OnNetReplyMoveOp);
            PKit.MessageCenter.Instance().Register<NotifyMoveReset>(OnNetNotifyMoveReset);
            PKit.MessageCenter.Instance().Register<NotifyTeleport>(OnNetNotifyTeleport);
            PKit.MessageCenter.Instance().Register<NotifySkillTeleport>(OnNetNotifySkillTeleport);
            PKit.MessageCenter.Instance().Register<NotifyAoILeave>(OnNetNotifyAoILeave);
            PKit.MessageCenter.Instance().Register<NotifySpeed>(OnNetNotifySpeed);
            // data
            PKit.MessageCenter.Instance().Register<NotifyClientUpdataProperty>(OnNetNotifyClientUpdataProperty);
            PKit.MessageCenter.Instance().Register<NotifyExp>(OnNetNotifyExp);
            PKit.MessageCenter.Instance().Register<NotifyNpcAoIEnter>(OnNetNotifyNpcAoIEnter);
            PKit.MessageCenter.Instance().Register<BroadcastClientUpdataProperty>(OnNetBroadcastClientUpdataProperty);
            PKit.MessageCenter.Instance().Register<NotifyUnitStatus>(OnNetNotifyUnitStatus);
            PKit.MessageCenter.Instance().Register<NotifyRelive>(OnNetNotifyRelive);
            PKit.MessageCenter.Instance().Register<NotifyCurTargetChange>(OnNetNotifyCurTargetChange);
            PKit.MessageCenter.Instance().Register<ReplyReliveFailed>(OnNetReplyReliveFailed);
            PKit.MessageCenter.Instance().Register<NotifyPlayFX>(OnNetNotifyPlayFX);
            PKit.MessageCenter.Instance().Register<NotifyTransferResult>(OnNetNotifyTransferResult);
            PKit.MessageCenter.Instance().Register<NotifyClientCombatPower>(OnNetNotifyClientCombaPower);
            PKit.MessageCenter.Instance().Register<NotifyMediumGuildData>(OnNetNotifyMediumGuildData);
            PKit.MessageCenter.Instance().Register<NotifyOnceFlag>(OnNetNotifyOnceFlag);
            PKit.MessageCenter.Instance().Register<NotifyDressVisible>(OnNetNotifyDressVisible);
            PKit.MessageCenter.Instance().Register<SSPing>(OnNetSSPing);
            PKit.MessageCenter.Instance().Register<NotifyNPCHasLootBelong>(OnNetNotifyNPCHasLootBelong);
            PKit.MessageCenter.Instance().Register<NotifyPlayerHasLootBelongTo>(OnNetNotifyPlayerHasLootBelongTo);
            PKit.MessageCenter.Instance().Register<NotifyPlayerLoseLootBelongTo>(OnNetNotifyPlayerLoseLootBelongTo);
            PKit.MessageCenter.Instance().Register<NotifyCutScene>(OnNetNotifyCutScene);
            PKit.MessageCenter.Instance().Register<NotifyStartAction>(OnNetNotifyStartAction);
            PKit.MessageCenter.Instance().Register<NotifyNpcTalkBubble>(OnNetNotifyNpcTalkBubble);
            PKit.MessageCenter.Instance().Register<NotifyStartSoundEffect>(OnNetNotifyStartSoundEffect);
            PKit.MessageCenter.Instance().Register<NotifyPlayerBeKilledInfo>(OnNetNotifyPlayerBeKilledInfo);
            PKit.MessageCenter.Instance().Register<NotifyPlayerKillInfo>(OnNetNotifyPlayerKillInfo);
            PKit.MessageCenter.Instance().Register<NotifyOfflineExerciseValue>(OnNetNotifyOfflineExerciseValue);
            PKit.MessageCenter.Instance().Register<NotifyNpcGuildID>(OnNetNotifyNpcGuildID);
            PKit.MessageCenter.Instance().Register<NotifyNpcTopDamage>(OnNetNotifyNpcTopDamage);
            PKit.MessageCenter.Instance().Register<NotifyRoleOLDailyTime>(OnNetNotifyRoleOLDailyTime);
        }

        /// <summary>
        /// Creates the single instance on the first call and returns that same object afterwards.
        /// Creating it also performs all message registrations in the constructor.
        /// </summary>
        public static AoILogic Instance()
        {
            if (ms_AoILogic == null)
                ms_AoILogic = new AoILogic();
            return ms_AoILogic;
        }
        /// <summary>
        /// Registers touch input and resets the level statistics. Clear later clears
        /// TouchController and unregisters all touches.
        /// </summary>
        public override void Init()
        {
            base.Init();

            TouchController.Instance().RegisterTouch();

            m_statisticsLevelData.ResetLevel();
        }

        /// <summary>
        /// Tears down all world state held by this logic. SetTarget(0) runs before the main player
        /// and AoI objects are destroyed, so the old target can still be found through
        /// AoIObjectManager and have its pick and outline reset. The auto disconnect timer is left
        /// idle and must be armed again with ResetAutoDisconnectTimer.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            m_AutoDisconnectTime = -1;

            // touch controller
            TouchController.Instance().Clear();
            TouchController.Instance().UnRegisterAllTouch();

            // clear target
            SetTarget(0);

            // clear main player
            _DestroyMainPlayer();

            // clear all aoi object
            AoIObjectManager.Instance().RemoveAllAoIObject(false);

            // clear all map
            MapManager.Instance().Clear();

            // clear all aoi fx
            AoIFXManager.Instance().Clear();

            // stop bgm
            AudioSystem.Instance().StopBGM(true);

            // refresh all activity loot
            Data.ActivityInfoData.Instance().RefreshAllLoot();
        }

        /// <summary>
        /// Called each frame with the elapsed seconds. It runs independent timers in a fixed order:
        /// auto disconnect, periodic asset bundle collection, path retry, the one-second auto NPC
        /// check, and the auto relive countdown.
        /// </summary>
        public override void Update(float elapseSeconds)
        {
            base.Update(elapseSeconds);

            _DoAutoDisconnect(elapseSeconds);

            m_fRefreshAssetBundleTime -= elapseSeconds;
            // The timer is set back to the full interval instead of having the interval added, so
            // any overshoot is dropped. Example: a frame that takes it to -0.1 starts the next
            // period at exactly 120.
            if (m_fRefreshAssetBundleTime < 0)
            {
                m_fRefreshAssetBundleTime = ASSETBUNDLE_REFRESH_TIME;
                World.SceneManager.Instance().CollectAssetBundle();
            }

            // Each frame inside the window makes one retry. Example: with 0.5 s frames and
            // RestartPath failing every time, the wait time goes 0.5, 1.0 and 1.5, with a retry at
            // each step. At 2.0 it is no longer below REPATH_TIMEOUT, so the request is dropped
            // and an error is logged.
            if (m_requestRepath)
            {
                m_fRepathWaitTime += elapseSeconds;
                if (m_fRepathWaitTime < REPATH_TIMEOUT)
                {
                    if (PathController.Instance().RestartPath())
                    {
                        m_fRepathWaitTime = 0;
                        m_requestRepath = false;
                    }
                }
                else
                {
                    m_fRepathWaitTime = 0;
                    m_requestRepath = false;
                    Log.Error("Try to repath time out");
                }
            }

            // Setting the timer back to 1 instead of accumulating means _DoAutoCallNPC runs at
            // most once per frame, even after a long stall.
            m_EscapeCheckTime -= elapseSeconds;
            if (m_EscapeCheckTime < 0)
            {
                m_EscapeCheckTime = 1;
                _DoAutoCallNPC();
            }
            // 战场自动复活倒计时
            if (m_bAutoRelive && MainPlayer.isValid && MainPlayer.Instance().IsDead() && m_fAutoReliveDelay > 0)
            {
                // The countdown runs only while the delay is positive, so OnUICampRelive is called
                // once when it reaches zero. It does not fire again until _ShowAutoReliveDialog
                // arms m_fAutoReliveDelay again.
                m_fAutoReliveDelay -= elapseSeconds;
                if (m_fAutoReliveDelay <= 0)
                {
                    OnUICampRelive();
                }
            }
        }


        /// <summary>
        /// 服务端刷怪指令: npc_call,<npc模板id>,<刷新个数>
        ///<param name="NpcRefId">NPC模板ID，0表示关闭</param>
        ///<param name="RefreshLimit">默认1</param>
        ///<param name="RefreshRange">刷新半径，默认8</param>
        /// </summary>
        public void SetAutoCallNPCID(ushort NpcRefId, int RefreshLimit = 1, float RefreshRange = 8)
        {
            // Only stores the settings. The next _DoAutoCallNPC tick, within about a second,
            // compares them with the NPCs around the main player. NpcRefId 0 or RefreshLimit 0
            // turns the calling off.
            m_AutoCallNPCEggID = NpcRefId;

            m_AutoCallNPCEggCount = RefreshLimit;

            m_AutoCallNPCEggRadius = RefreshRange;
        }

        /// <summary>
        /// 主要用来当附近没有怪时，发送刷怪指令给服务器
        /// </summary>
        private void _DoAutoCallNPC()
        {
            // Either zero value disables the feature, and the scan over all AoI objects is
            // skipped.
            if (m_AutoCallNPCEggID == 0 || m_AutoCallNPCEggCount == 0)
            {
                return;
            }
            // Walks every visible AoI object and counts the NPCs that have the configured template
            // and lie within the radius of the main player.
            Dictionary<ulong, AoIObject> t_AoiList = AoIObjectManager.Instance().AoIObjects;
            int t_NPCCount = 0;
            foreach (KeyValuePair<ulong, AoIObject> aoi in t_AoiList)
            {
                AoIObject t_AoiObj = aoi.Value;
                if (!t_AoiObj.IsNPC())
                {
                    continue;
                }

                NPC t_Npc = t_AoiObj as NPC;
                if (t_Npc == null)
                {
                    continue;
                }

                if (t_Npc.GetTemplateID() != m_AutoCallNPCEggID)
                {
                    continue;
                }

                // 超出刷新半径的不计入
                float t_fDistance = AoIObjectManager.Instance().CalDistance(MainPlayer.Instance(), t_Npc);
                if (t_fDistance > m_AutoCallNPCEggRadius)
                {
                    continue;
                }

                ++t_NPCCount;
            }

            // 当场景中NPC小于设置的个数，则再刷怪
            if (t_NPCCount < m_AutoCallNPCEggCount)
            {
                // Asks only for the shortfall. Example: with a limit of 3 and one matching NPC
                // within range, this sends npc_call,<id>,2. With three or more in range, nothing
                // is sent.
                string t_command = string.Format("npc_call,{0},{1}", m_AutoCallNPCEggID, m_AutoCallNPCEggCount - t_NPCCount);
                DebugLogic.Instance().DoServerDebugCommand(t_command);
            }
        }

        // 队伍成员属性同步
        private void _UpdateTeamMemberPropertyChange(World.TeamMember teamMember, DispatchBaseData prop)
        {
            if (teamMember == null)
            {
                return;
            }

            // Maps the unit property type to the team member data type: 6 becomes 2, 7 becomes 3,
            // 12 becomes 6, 13 becomes 7, and 41 becomes 1. Any other property type returns here
            // and leaves the team member unchanged. The value is passed on as an unsigned number.
            ushort t_Type = 0;
            ulong t_Value = (ulong)prop.pro_value;
            switch (prop.pro_type)
            {
                case 6:
                    t_Type = 2;
                    break;
                case 7:
                    t_Type = 3;
                    break;
                case 12:
                    t_Type = 6;
                    break;
                case 13:
                    t_Type = 7;
                    break;
                case 41:
                    t_Type = 1;
                    break;
                default:
                    return;
            }
            // Passes an empty string in the text field. In this class only
            // OnNetNotifyMediumGuildData sends text through UpdateData.
            teamMember.UpdateData(t_Type, t_Value, string.Empty);
        }

        /// <summary>
        /// Counts the armed timer down. A global AUTO_DISCONNECT_TIME of zero or less disables the
        /// feature, even if the timer was armed earlier. When the timer crosses zero it requests
        /// logout and shows info 1032. The value then stays at or below zero, so this happens once
        /// per arming.
        /// </summary>
        private void _DoAutoDisconnect(float elapseSeconds)
        {
            if (GlobalValueData.AUTO_DISCONNECT_TIME <= 0)
            {
                return;
            }
            if (m_AutoDisconnectTime > 0)
            {
                m_AutoDisconnectTime -= elapseSeconds;
                if (m_AutoDisconnectTime <= 0)
                {
                    LoginLogic.Instance().RequestAccountLogout();
                    SystemInfoManager.Instance().ShowSystemInfo(1032);
                }
            }
        }

        /// <summary>
        /// Arms the timer with the full configured AUTO_DISCONNECT_TIME, so each call restarts the
        /// whole interval. When that setting is zero or negative it stores -1 instead, and
        /// _DoAutoDisconnect never fires.
        /// </summary>
        public void ResetAutoDisconnectTimer()
        {
            if (GlobalValueData.AUTO_DISCONNECT_TIME > 0)
            {
                m_AutoDisconnectTime = GlobalValueData.AUTO_DISCONNECT_TIME;
            }
            else
            {
                m_AutoDisconnectTime = -1;
            }
        }

        // NetLogic
        private void OnNetSSPing(SSPing data)
        {
            // Echoes server_tick and scene_obj_id back unchanged and adds the local tick count
            // from ServerTime.
            TELNERIO.Proto.C2SS_Common.ReplySSPing response = new TELNERIO.Proto.C2SS_Common.ReplySSPing();
            response.server_tick = data.server_tick;
            response.scene_obj_id = data.scene_obj_id;
            response.client_tick = World.WorldSingleton<World.ServerTime>.Instance().GetTickCount();
            World.CommManager.Instance().Send(response);
        }

        private void OnNetNotifyCutScene(NotifyCutScene data)
        {
            CutSceneLogic.Instance().PlayCutScene(data.cutscene_id);
        }

        private void OnNetNotifyStartSoundEffect(NotifyStartSoundEffect data)
        {
            AudioSystem.Instance().PlayMutexSound(data.sound_effect_id);
        }

        /// <summary>
        /// 刷新目标的归属信息。
        /// 可能是掉落归属信息，或场景BOSS的战功榜信息
        /// </summary>
        public void RefreshUITargetLootBelong()
        {
            // Within this class it is called only when the NPC concerned is the current target.
            MainUILogic.Instance().RefreshTargetBelong();
        }

        // logic 函数

        // 设置/清除当前选中的目标
        // aoID为零表示清除当前目标
        public void SetTarget(ulong aoID)
        {
            // Selecting the same id again does nothing, including 0 when nothing is selected, so
            // dialogs are not reopened.
            if (m_TargetID == aoID)
            {
                return;
            }

            // 清除上一个目标
            AoIObject t_LastTarget = null;
            // The previous target may already have left. Its pick and outline are reset only if it
            // is still found. The buff list check below runs either way, because it only compares
            // ids.
            if (m_TargetID != 0)
            {
                t_LastTarget = AoIObjectManager.Instance().GetAoIObject(m_TargetID);
                if (t_LastTarget)
                {
                    t_LastTarget.SetPicked(false);
                    t_LastTarget.SetOutline(false);

                    // 清除目标战功榜对象
                    if (m_TargetID == World.FieldBossDamageManager.Instance().GetAoIID())
                    {
                        // The damage rank binding belongs to the old target. It is released and
                        // its dialog closed before the new target can bind its own id further
                        // down.
                        World.FieldBossDamageManager.Instance().SetAoIID(0);
                        TargetDamageRankLogic.Instance().CloseRankDialog();
                    }
                }

                // buff
                if (m_TargetID == BuffListLogic.Instance().GetTargetID())
                {
                    BuffListLogic.Instance().CloseBuffListDialog();
                }
            }

            // 设置新的目标
            AoIObject t_CurrentTarget = null;
            if (aoID != 0)
            {
                // An id that does not resolve to an object is still stored as the target. Only the
                // visual pick and outline are skipped.
                t_CurrentTarget = AoIObjectManager.Instance().GetAoIObject(aoID);
                if (t_CurrentTarget)
                {
                    t_CurrentTarget.SetPicked(true);
                    t_CurrentTarget.SetOutline(true);
                }
            }
            m_TargetID = aoID;

            // 设置返回ui
            if (m_TargetID == 0)
            {
                // Clearing the target hides the target info dialog. A non-zero target opens it,
                // subject to the simple face check below.
                MainUILogic.Instance().HideTargetInfoDialog();
            }
            else
            {
                // NOTE:选中目标，只在非普通模式（隐藏头像）下展现头像界面时自动呼出目标窗口，防止不是玩家想要的显示结果！
                if (!RoleDataLogic.Instance().IsOnlyShowSimpleFace())
                {
                    MainUILogic.Instance().OpenTargetInfoDialog();
                }

                if (t_CurrentTarget != null && t_CurrentTarget.IsNPC())
                {
                    World.AoI.NPC t_TargetNPC = t_CurrentTarget as World.AoI.NPC;
                    if (t_TargetNPC != null)
                    {
                        Data.NPCTemplate t_NPCTemplate = t_TargetNPC.GetNPCTemplate();

                        // Only NPC targets whose template enables the damage rank bind
                        // FieldBossDamageManager to this id. The binding is released again when
                        // such a target is replaced.
                        if (t_NPCTemplate.IsShowDamageRank())
                        {
                            World.FieldBossDamageManager.Instance().SetAoIID(m_TargetID);
                        }
                    }
                }
            }
        }

        public ulong GetTarget()
        {
            return m_TargetID;
        }

        /// <summary>
        /// Returns false at the first missing link: no target, target not found, not an NPC, failed
        /// cast, or no template. Only after all of these pass does the template's IsShowDamageRank
        /// decide.
        /// </summary>
        public bool IsTargetShowDamageRank()
        {
            if (m_TargetID == 0)
            {
                return false;
            }

            World.AoI.AoIObject t_TargetObject = AoIObjectManager.Instance().GetAoIObject(m_TargetID);
            if (t_TargetObject == null)
            {
                return false;
            }

            if (!t_TargetObject.IsNPC())
            {
                return false;
            }

            World.AoI.NPC t_NPCObject = t_TargetObject as World.AoI.NPC;
            if (t_NPCObject == null)
            {
                return false;
            }

            Data.NPCTemplate t_NPCTemplate = t_NPCObject.GetNPCTemplate();
            if (t_NPCTemplate == null)
            {
                return false;
            }

            return t_NPCTemplate.IsShowDamageRank();
        }

        // 把主角设为当前目标。主要解决UI需要。
        // 在无target时关闭对话框等场合会用到
        public void SetMainPlayerAsTarget()
        {
            // Clears the target when no main player exists, so the call is valid before role data
            // arrives and after Clear.
            if (m_MainPlayer != null)
            {
                SetTarget(m_MainPlayer.GetAoIID());
            }
            else
            {
                SetTarget(0);
            }
        }

        // 观察目标玩家的装备
        public void ObserveTargetEquip()
        {
            // Sends the observe request only when the current target is still present and is a
            // Costar. Any other target type does nothing.
            if (m_TargetID == 0)
            {
                return;
            }

            World.AoI.AoIObject t_TargetObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(m_TargetID);
            if (t_TargetObject == null)
            {
                return;
            }

            if (!t_TargetObject.IsCostar())
            {
                return;
            }

            ItemLogic.Instance().RequestObserveCostar(m_TargetID);
        }

        // property change
        public void UpdateProperty(uint type, int value)
        {

        }


        /// <summary>
        /// Returns the shared instance, not a copy, so callers see later updates from scene enter
        /// and leave.
        /// </summary>
        public StatisticsLevelData GetStatisticsLevelData()
        {
            return m_statisticsLevelData;
        }

        /// <summary>
        /// Handles role data after login. It sets the server time, builds and fills the main
        /// player, gives several subsystems their first data, and sets the next game step to play.
        /// _CreateMainPlayer must run before any m_MainPlayer setter, and later handlers such as
        /// OnNetNotifyEnterScene use the player built here.
        /// </summary>
        private void OnNetNotifyRoleData(NotifyRoleData data)
        {
            Log.Info("收到角色信息，切换逻辑");

            // 关闭异常弹窗
            ConfirmDialogManager.Instance().CloseGameStatusDialog();

            LoadingLogic.Instance().OpenLoading();

            // server time
            World.WorldSingleton<ServerTime>.Instance().SetServerTimeZone(data.server_time_zone);
            World.WorldSingleton<ServerTime>.Instance().SetServerTime(data.server_time);

            // create main player
            _CreateMainPlayer();

            // If no main player was produced, no role data is applied and the game step is not
            // changed.
            if (m_MainPlayer == null)
            {
                return;
            }
            m_MainPlayer.SetRoleData(data.role_data);
            m_MainPlayer.SetFactionLevel(data.faction_level);
            m_MainPlayer.SetUserMoney(data.user_money);
            m_MainPlayer.SetOnceFlag(data.once_flag);
            m_MainPlayer.SetOnceStatus(data.once_status);

            //warning
            Log.Warning("初始化战力:" + data.combat_power);
            // Combat power is narrowed to int here. OnNetNotifyClientCombaPower later logs each
            // server value against the stored value.
            m_MainPlayer.InitCombatValue((int)data.combat_power);

            // consumable score
            m_MainPlayer.SetConsumableScore(data.song_jin_role_data_login.consumable_score);

            // wing
            m_MainPlayer.SetWingLevel(data.wing_lv);

            // guild
            m_MainPlayer.SetGuildID(World.Guild.GuildDataManager.Instance().ginfo.mg_id);
            // Guild id and name come from GuildDataManager's cached info, not from this message,
            // so they reflect what that manager holds at this moment.
            m_MainPlayer.SetGuildName(World.Guild.GuildDataManager.Instance().ginfo.mg_name);

            // cast listener
            m_MainPlayer.SetPetSkillCastListener(SkillLogic.Instance());

            // month sign
            m_MainPlayer.SetMonthSign(data.month_sign);

            //seven login timer
            m_MainPlayer.SetLoginData(data.seven_login_data);
            m_MainPlayer.SetSignTime(data.last_sign_time);
            m_MainPlayer.SetAddSignCount(data.add_sign_count);

            //显示皮肤
            m_MainPlayer.SetShowDress(data.is_dress_visible);

            //七天登陆
            m_MainPlayer.SetCreateRole(data.seven_login_last_effect_time);

            //creat time
            m_MainPlayer.SetRoleCreateTime((int)data.role_create_time);


            // 根据服务器发来的数据设置得设定显示avatar的外观
            // Main player show attachment model
            MainPlayerAvatarShow.SetAllAvatarShowDress(data.is_dress_visible);
            // Only the FIRST_EXCHANGE_USERMONEY bit of once_status is tested. A non-zero CheckBit
            // result submits role info to ExtSDK with argument 2.
            bool Vip = (BitHelper.CheckBit(data.once_status, (uint)RoleDef.OnceFlagMask.FIRST_EXCHANGE_USERMONEY) != 0);
            if (Vip)
            {
                ExtSDK.User().submitRoleInfo(2);//2--升级角色
            }
            // anti addiction
            AntiAddictionLogic.Instance().SetAddictionData(BitHelper.CheckBit(data.login_flag, 1) == 0, data.anti_addiction_online_time);

            // 新手引导
            int t_size = data.new_guide_data.data.Count;
            // Tutorial triggers are added by list position, so trigger i gets data[i]. An empty
            // list adds none.
            for (int i = 0; i < t_size; ++i)
            {
                World.TutorialManager.Instance().AddTrigger(i, data.new_guide_data.data[i]);
            }

            // change step
            GameStepManager.Instance().SetNextStep(GameStep.GameStep.GAMESTEP_PLAY);
            // Trigger data is recalculated here and again in OnNetNotifyEnterScene, after the main
            // player has joined the AoI manager.
            World.WorldSingleton<World.TriggerManager>.Instance().RecalTriggerData();


            //刷新角色数据
            RoleDataLogic.Instance().OnReceiveRoleData();

            // 刷新角色的金币等装备依赖的属性
            EquipLogic.Instance().OnRoleMoneyChange();
            // These refreshes run after SetUserMoney and SetRoleData above, so they read the new
            // role values.
            EquipLogic.Instance().OnRoleLevelChange();

            // 阵营拜师宗师最大等级红点
            FactionLogic.Instance().RefreshShowFactionRedPoint();

            // 刷新功能开放
            FunctionOpenLogic.Instance().RefreshAllTab();

            // 确定角色的经验开启系统开启
            RoleDataLogic.Instance().InitRoleExpHelper();

            // 请求翅膀数据
            WingLogic.Instance().RequestWingData();
            // 添加自己至队伍
            if (World.WorldSingleton<World.TeamDataManager>.Instance().HasTeam())
            {
                // The local player is added only to a team that already exists. With no team,
                // nothing happens.
                World.WorldSingleton<World.TeamDataManager>.Instance().AddSelfToTeam();
            }
        }

        // create main player
        private void _CreateMainPlayer()
        {
            // create main player
            m_MainPlayer = World.AoI.AoIObjectManager.Instance().CreateMainPlayer();

            // 障碍物透视
            m_MainPlayer.SetTransLook(SystemConfigLogic.Instance().IsObstacleTransLookEnable());

            // unit buffer listener
            m_MainPlayer.SetUnitBuffLisener(BuffLogic.Instance());
            // RoleDataLogic is registered as the player listener here and as the main player
            // listener below, so it receives both kinds of callbacks from this object.
            m_MainPlayer.SetPlayerListener(RoleDataLogic.Instance());

            // main player listener
            m_MainPlayer.SetMainPlayerListener(RoleDataLogic.Instance());

            // visible
            m_MainPlayer.SetHudVisible(World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().IsShowHud());

            // change property
            RoleDataLogic.Instance().RegisterMainPlayerPropChange();

            // move
            MainPlayerController.Instance().RegisterMoveListener();
        }

        // destroy main player
        private void _DestroyMainPlayer()
        {
            // Disposes the main player and drops the reference. Later calls then do nothing, and
            // SetMainPlayerAsTarget falls back to clearing the target.
            if (m_MainPlayer != null)
            {
                m_MainPlayer.Dispose();
                m_MainPlayer = null;
            }
        }

        public void StartOffline(ushort map_id)
        {

        }

        public void EnterOfflineScene()
        {

        }

        // reload offline scene
        public void ReloadOfflineScene()
        {

        }

        // NotifyPlayerBeKilledInfo
        private void OnNetNotifyPlayerBeKilledInfo(NotifyPlayerBeKilledInfo data)
        {
            // The three checks are independent. No killer at all shows the plain death tip. A
            // player name shows the killed-by tip and logs analytics event 3. An NPC id with a
            // known template shows the tip with the NPC's name. When both a name and an NPC id are
            // present, _ShowAutoReliveDialog runs twice, with the NPC tip second.
            if (string.IsNullOrEmpty(data.killer_player_name) && data.killer_npc_id == 0)
            {
                _ShowAutoReliveDialog(GlobalStringData.YOU_ARE_DEAD);
            }
            if (!string.IsNullOrEmpty(data.killer_player_name))
            {
                string t_szTip = string.Format(GlobalStringData.YOU_ARE_KILLED, data.killer_player_name);

                _ShowAutoReliveDialog(t_szTip);
                // 统计：被玩家击杀
                ExtSDK.Analytics().logEvent(3.ToString(), 0);
            }
            if (data.killer_npc_id != 0)
            {
                NPCTemplate t_NPCTemplate = NPCTemplateData.Instance().GetNPCTemplate(data.killer_npc_id);
                if (t_NPCTemplate != null)
                {
                    string t_szTip = string.Format(GlobalStringData.YOU_ARE_KILLED, t_NPCTemplate.Name);
                    _ShowAutoReliveDialog(t_szTip);
                }
            }
        }

        // NotifyPlayerKillInfo
        private void OnNetNotifyPlayerKillInfo(NotifyPlayerKillInfo data)
        {
            // 统计：击杀玩家
            if (!string.IsNullOrEmpty(data.target_player_name))
            {
                // Analytics event 2 is logged for a killed player. Event 1 is logged for a killed
                // boss, with the NPC id as its value. Kills of non-boss NPCs log nothing.
                ExtSDK.Analytics().logEvent(2.ToString(), 0);
            }
            // 统计：击杀Boss
            if (data.target_npc_id != 0)
            {
                NPCTemplate t_NPCTemplate = NPCTemplateData.Instance().GetNPCTemplate(data.target_npc_id);
                if (t_NPCTemplate != null && t_NPCTemplate.IsBoss())
                {
                    ExtSDK.Analytics().logEvent(1.ToString(), (int)data.target_npc_id);
                }
            }
        }

        // 离线修炼收益
        private void OnNetNotifyOfflineExerciseValue(NotifyOfflineExerciseValue data)
        {
            // Nothing is shown for a zero gain or when the GameConfig flag checked here is set. A
            // positive vip_value selects info 1029 with both amounts; otherwise info 1027 shows
            // only the base value.
            if (data.value > 0 && !GameConfig.REVIEW)
            {
                if (data.vip_value > 0)
                {
                    SystemInfoArgs t_Args = new SystemInfoArgs(2);
                    t_Args.SetValue(0, data.value);
                    t_Args.SetValue(1, data.vip_value);
                    SystemInfoManager.Instance().ShowSystemInfo(1029, t_Args);
                }
                else
                {
                    SystemInfoArgs t_Args = new SystemInfoArgs(1);
                    t_Args.SetValue(0, data.value);
                    SystemInfoManager.Instance().ShowSystemInfo(1027, t_Args);
                }
            }
        }

        // OnNetNotifyOnceFlag
        private void OnNetNotifyOnceFlag(NotifyOnceFlag data)
        {
            // once_flag and once_status are compared with the stored values separately, so each
            // block runs only when its own part changed.
            if (World.AoI.MainPlayer.Instance().GetOnceFlag() != data.once_flag)
            {
                World.AoI.MainPlayer.Instance().SetOnceFlag(data.once_flag);

                // 活动公告
                ActivityNoticeLogic.Instance().UpdateAllNoticeButton();

                FirstPayLogic.Instance().CloseFirstPayDialog();
            }

            if (World.AoI.MainPlayer.Instance().GetOnceStatus() != data.once_status)
            {
                // The XOR with the old value is taken before SetOnceStatus overwrites it, and it
                // gives exactly the changed bits. Example: old 0b0101 and new 0b0111 give 0b0010.
                // The switch matches only when the changed bits equal the BUY_GROWTH_FUND mask
                // alone. A message that flips that bit together with another bit does not call
                // OnPayGrowthFund.
                uint changedFlag = World.AoI.MainPlayer.Instance().GetOnceStatus() ^ data.once_status;
                
                World.AoI.MainPlayer.Instance().SetOnceStatus(data.once_status);
                FirstPayLogic.Instance().UpdateFirstPayAllItem();//刷新状态
                // 如果是成长基金完成了，由于两个红点是公用的
                switch (changedFlag)
                {
                    case (uint)RoleDef.OnceFlagMask.BUY_GROWTH_FUND:                     
                    {
                        WelfareLogic.Instance().OnPayGrowthFund();
                    }
                    break;
                }
                
            }
        }

        // NotifyClientCombaPower
        private void OnNetNotifyClientCombaPower(NotifyClientCombatPower data)
        {
            // The old value is read only for the log. Without a main player it logs 0 and an
            // error, and the handler then returns without storing anything.
            int oldPower = World.AoI.MainPlayer.isValid ? World.AoI.MainPlayer.Instance().GetCombatValue() : 0;
            if (oldPower == 0)
            {
                Log.Error("当前战力为0，主角被删了？？？");
            }
            Log.Warning("服务器通知客户端战力:" + data.combat_power + " 客户端当前战力:" + oldPower +
                " 差值:" + (data.combat_power - oldPower));
            if (World.AoI.MainPlayer.isValid == false)
            {
                return;
            }
            World.AoI.MainPlayer.Instance().SetCombatValue((int)data.combat_power);
        }

        private void OnNetNotifyExp(NotifyExp data)
        {
            //战斗经验改变
            if (data.log_event_type == TELNERIO.Common.LogDef.LogEventActiveType.BE_KILLED_BY_PLAYER && data.add_exp < 0)
            {
                // A negative add_exp from a player kill is shown as a positive loss: add_exp -500
                // displays 500 in info 6025. The current experience is set afterwards in every
                // case.
                SystemInfoArgs t_args = new SystemInfoArgs(1);
                t_args.SetValue(0, -data.add_exp);
                SystemInfoManager.Instance().ShowSystemInfo(6025, t_args);
            }

            World.AoI.MainPlayer.Instance().SetExp(data.cur_exp);
        }

        private void OnNetNotifyClientUpdataProperty(NotifyClientUpdataProperty data)
        {
            // When a team exists, the main player's team member entry is looked up once. Each
            // property is then applied to the main player and mirrored to that entry through
            // _UpdateTeamMemberPropertyChange.
            World.TeamMember t_TeamMember = null;
            if (World.WorldSingleton<World.TeamDataManager>.Instance().HasTeam())
            {
                t_TeamMember = World.WorldSingleton<World.TeamDataManager>.Instance().GetTeamMember(
                    World.AoI.MainPlayer.Instance().GetRoleID(), true);
            }

            foreach (DispatchBaseData prop in data.obj_pro_data)
            {
                // property
                World.AoI.MainPlayer.Instance().UpdateProperty((int)prop.pro_type, prop.pro_value);

                // team member update
                if (t_TeamMember != null)
                {
                    _UpdateTeamMemberPropertyChange(t_TeamMember, prop);
                }
            }
        }

        private void OnNetBroadcastClientUpdataProperty(BroadcastClientUpdataProperty data)
        {
            // Applies the property list to any visible object by AoI id. Unknown ids are logged
            // and dropped. For players, the matching team member entry, if any, gets the same
            // updates.
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetBroadcastClientUpdataProperty can't find the aoiObject:" + data.aoi_id);
                return;
            }

            World.TeamMember t_TeamMember = null;
            if (t_AoIObject.IsPlayer())
            {
                Player t_Player = t_AoIObject as Player;
                if (t_Player != null)
                {
                    t_TeamMember = World.WorldSingleton<World.TeamDataManager>.Instance().GetTeamMember(t_Player.GetRoleID(), false);
                }
            }

            foreach (DispatchBaseData prop in data.pro_value_array)
            {
                // 主角的速度由NotifySpeed同步
                bool t_IsSpeed = prop.pro_type == (uint)TELNERIO.Common.PropertyDef.UNIT_PROPERTY.UP_MOVE_SPEED;
                // The main player's move speed is skipped here because OnNetNotifySpeed applies it
                // under index ordering. Other objects take their move speed from this broadcast.
                if (t_IsSpeed && t_AoIObject.IsMainPlayer())
                {
                    continue;
                }
                t_AoIObject.UpdateProperty(prop.pro_type, prop.pro_value);
                if (t_TeamMember != null)
                {
                    _UpdateTeamMemberPropertyChange(t_TeamMember, prop);
                }
            }
        }

        // 光明山地图下，判断是否弹出原地复活的提示
        private bool _ShowReliveDialog()
        {
            // Returns true when it has shown a light mountain dialog itself, which tells
            // _ShowAutoReliveDialog not to open the normal relive dialog. Returns false outside
            // light mountain, or when no item-based relive can be offered.
            if (!World.WorldSingleton<World.MapManager>.Instance().IsLightMoutain())
            {
                return false;
            }

            // 需要判断是否超过可复活次数限制
            int t_MaxReliveCount = 0;
            int t_UsedReliveCount = 0;
            RoleLimitLogic.Instance().GetLightMountainReliveCount(out t_UsedReliveCount, out t_MaxReliveCount);
            // Example: 2 relives used out of 3 with at least one relive item shows info 5038,
            // passing RequestOriginalRelive and LightMoutainCanNotRelive as callbacks. 2 of 3 with
            // no item returns false. 3 of 3 shows info 5040 with LightMoutainCanNotRelive as its
            // callback.
            if (t_UsedReliveCount < t_MaxReliveCount)
            {
                ItemTemplate daTemplate = ItemTemplateData.Instance().GetItemTemplate(GlobalValueData.LIGHT_MOUTAIN_RELIVE_ITEM, true);

                if (null == daTemplate)
                {
                    return false;
                }

                // 当复活次数没用完时，如果持有物品能够用于原地复活，则使用持有道具提示玩家是否进行原地复活
                if (World.Item.BagManager.Instance().GetItemCountByTemplateID((uint)GlobalValueData.LIGHT_MOUTAIN_RELIVE_ITEM) < 1)
                {
                    return false;
                }

                SystemInfoArgs t_Args = new SystemInfoArgs(1);
                t_Args.SetValue(0, daTemplate.Name);
                SystemInfoManager.Instance().ShowSystemInfo(5038, t_Args, RequestOriginalRelive, LightMoutainCanNotRelive);
                return true;
            }
            else
            {
                // 复活次数已用完，不能进行原地复活
                SystemInfoManager.Instance().ShowSystemInfo(5040, LightMoutainCanNotRelive);
                return true;
            }
        }

        // 不能原地复活时，离开当前场景并回城复活
        public void LightMoutainCanNotRelive()
        {
            // Used as a dialog callback from _ShowReliveDialog. It sends a request to leave the
            // instance, then a camp relive.
            Instance().RequestLeaveCurScene();
            OnUICampRelive();
        }

        private void _ShowAutoReliveDialog(string szTip)
        {
            // 地图限制了所有复活方式
            MapLogicTemplate t_MapLogicTemplate = MapLogicData.Instance().GetMapTemplate(World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap());
            // If the map template forbids both camp and original relive, no dialog opens and the
            // auto relive countdown is not armed. A map with no logic template is not limited.
            if (null != t_MapLogicTemplate && t_MapLogicTemplate.IsLimitReliveCamp() && t_MapLogicTemplate.IsLimitReliveOriginal())
            {
                return;
            }   

            // 光明山地图的原地复活判断
            if (_ShowReliveDialog())
            {
                return;
            }

            // 开启自动复活倒计时
            if (m_bAutoRelive)
            {
                // Arms the Update countdown with the configured delay each time the dialog opens,
                // which restarts any countdown already running.
                m_fAutoReliveDelay = m_fAutoReliveTime;
            }

            // 打开复活界面
            ConfirmDialogManager.Instance().OpenReliveDialog(szTip);

            // Fills in the camp button text and the cooldown right after the dialog opens.
            UpdateReliveCountDown();
        }

        //------------------------------------------------------------------------------
        // 设置自动复活时间
        //------------------------------------------------------------------------------
        public void SetAutoRelive(int delay)
        {
            // A delay of 0 or less disables auto relive and keeps the last m_fAutoReliveTime.
            // Positive values below 10 are raised to 10, so 5 becomes 10 while 30 stays 30.
            if (delay <= 0)
            {
                m_bAutoRelive = false;
            }
            else
            {
                if (delay < 10)
                    delay = 10;
                m_bAutoRelive = true;
                m_fAutoReliveTime = delay;
            }
        }

        //------------------------------------------------------------------------------
        // 更新回城CD UI
        //------------------------------------------------------------------------------
        public void UpdateReliveCountDown()
        {
            // The countdown text is chosen only while CDLogic reports relive time left. With 0
            // left, the plain camp text is sent with duration 0.
            string t_FinalString = GlobalStringData.RETURN_CAMP;
            // 返回主城
            int t_CDDuration = 0;
            t_CDDuration = CDLogic.Instance().GetReliveTime();
            if (t_CDDuration > 0)
            {
                t_FinalString = GlobalStringData.RETURN_CAMP_COUNTDOWN;
            }
            ConfirmDialogManager.Instance().UpdateReliveDialogCountDown(t_FinalString, t_CDDuration);
        }

        private void _CloseReliveDialog()
        {
            ConfirmDialogManager.Instance().CloseReliveDialog();
        }

        /// <summary>
        /// Sends a level up request with no fields set.
        /// </summary>
        public void ManualRequestLevelUp()
        {
            TELNERIO.Proto.C2SS_Common.RequestLevelUp levelup = new TELNERIO.Proto.C2SS_Common.RequestLevelUp();
            World.CommManager.Instance().Send(levelup);
        }

        public void CheckAutoLevelUp()
        {
            // Sends the request only when the main player exists and RoleDataLogic.CantLevelUp
            // returns 0. Any non-zero result blocks it.
            if (false == World.AoI.MainPlayer.isValid)
            {
                return;
            }
            // 当场景与玩家可以升级，则发升级消息
            if (RoleDataLogic.Instance().CantLevelUp() != 0)
            {
                return;
            }
            ManualRequestLevelUp();
        }

        private void OnNetReplyReliveFailed(ReplyReliveFailed data)
        {
            ushort reason = data.fail_reason;
            Log.Error("AoILogic.OnNetReplyReliveFailed unhandle reason:" + data.fail_reason);
        }

        //原地满血复活
        public void OnUIOriginalRelive()
        {
            // A map that forbids original relive shows info 1020 and sends nothing. A map with no
            // logic template is not limited.
            MapLogicTemplate t_MapLogicTemplate = MapLogicData.Instance().GetMapTemplate(World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap());
            if (null != t_MapLogicTemplate && t_MapLogicTemplate.IsLimitReliveOriginal())
            {
                SystemInfoManager.Instance().ShowSystemInfo(1020);
                return;
            }
            SendOriginalOrAutoRelive();
        }

        // 回城复活
        public void OnUICampRelive()
        {
            // 光明山地图需要先请求离开当前场景
            if (World.WorldSingleton<World.MapManager>.Instance().IsLightMoutain())
            {
                // The leave request is sent before the cooldown check, so it goes out even when
                // the relive itself is then refused.
                Instance().RequestLeaveCurScene();
            }
            int t_CDDuration = CDLogic.Instance().GetReliveTime();

            // While CDLogic reports cooldown left, only info 1016 is shown. Otherwise relive_type
            // 1 is sent; RequestOriginalRelive sends 2.
            if (t_CDDuration > 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(1016);
                return;
            }
            RequestRelive t_RequestRelive = new RequestRelive();
            t_RequestRelive.relive_type = 1;
            World.CommManager.Instance().Send(t_RequestRelive);
        }

        // 钻石复活，弹出消耗确认框
        private void SendOriginalOrAutoRelive()
        {
            // 检测钻石是否足够
            ConsumeTemplate t_ConsumeTemplate = ConsumeTemplateData.Instance().GetConsumeTemplate(GlobalValueData.CONSUMEID_RELIVE, World.AoI.MainPlayer.Instance().GetLevel());
            // The cost template is chosen by CONSUMEID_RELIVE and the player's level. Without a
            // template, or when its first cost type is neither SMONEY nor BIND_SMONEY, the relive
            // is requested at once with no confirmation. Otherwise info 1013 shows ConsumeCount1,
            // and confirming runs OnNetNotifyOriginalReliveResult.
            if (t_ConsumeTemplate == null)
            {
                RequestOriginalRelive();
                return;
            }
            if (t_ConsumeTemplate.ConsumeType1 != (uint)TELNERIO.Common.PublicConsumeDef.ConsumeType.SMONEY 
                && t_ConsumeTemplate.ConsumeType1 != (uint)TELNERIO.Common.PublicConsumeDef.ConsumeType.BIND_SMONEY)
            {
                RequestOriginalRelive();
                return;
            }
            int t_IngotNumber = t_ConsumeTemplate.ConsumeCount1;
            SystemInfoArgs t_args = new SystemInfoArgs(1);
            t_args.SetValue(0, t_IngotNumber);
            SystemInfoManager.Instance().ShowSystemInfo(1013, t_args, OnNetNotifyOriginalReliveResult);
        }

        /// <summary>
        /// Runs as the confirm callback of info 1013; it is not registered with the message center.
        /// It reads the cost again and returns without a request if no template exists. With the
        /// client pre-check on, a cost above GetTotalSMoney shows info 1004 and stops: a cost of 50
        /// with 30 held stops here. Otherwise it logs the consume event and sends the relive.
        /// </summary>
        private void OnNetNotifyOriginalReliveResult()
        {
            // 钻石扣除
            int t_IngotNumber = 0;
            ConsumeTemplate t_ConsumeTemplate = ConsumeTemplateData.Instance().GetConsumeTemplate(GlobalValueData.CONSUMEID_RELIVE, World.AoI.MainPlayer.Instance().GetLevel());
            if (t_ConsumeTemplate == null)
            {
                return;
            }
            t_IngotNumber = t_ConsumeTemplate.ConsumeCount1;
            if (DebugLogic.Instance().GetClientPreCheck()
                && t_IngotNumber > World.AoI.MainPlayer.Instance().GetTotalSMoney())
            {
                SystemInfoManager.Instance().ShowSystemInfo(1004);
                return;
            }
            
            CommercialLogic.Instance().LogConsumeEvent(Game.External.SMoneyActionID.ORIGINAL_RELIVE, t_IngotNumber, 3);

            // 发送复活请求
            RequestOriginalRelive();
        }

        /// <summary>
        /// Sends relive_type 2 directly with no map or cost checks. _ShowReliveDialog passes it as
        /// a dialog callback, so that path bypasses the cost confirmation.
        /// </summary>
        public void RequestOriginalRelive()
        {
            RequestRelive t_RequestRelive = new RequestRelive();
            t_RequestRelive.relive_type = 2;
            World.CommManager.Instance().Send(t_RequestRelive);
        }

        // 进入场景
        private void OnNetNotifyEnterScene(NotifyEnterScene data)
        {
            // A scene counts as new when the map id, scene object id or instance guild id differs
            // from MapManager's current values. Only then is the old scene torn down, the map
            // loaded, BGM started, and the map-dependent logic notified. A repeated notice for the
            // same scene skips this block and only resets the main player below.
            Log.Info(string.Format("服务器通知客户端进场景:{0}", data.map_id));
            if (data.map_id != World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap()
                || data.scene_obj_id != World.WorldSingleton<World.MapManager>.Instance().GetSceneObjID()
                || data.instance_guild_id != World.WorldSingleton<World.MapManager>.Instance().GetBelongGuildID())
            {
                _LeaveScene();
                World.WorldSingleton<World.MapManager>.Instance().LoadMap(data.map_id);
                World.WorldSingleton<World.MapManager>.Instance().SetSceneObjID(data.scene_obj_id);
                World.WorldSingleton<World.MapManager>.Instance().SetBelongGuildID(data.instance_guild_id);
                World.WorldSingleton<World.MapManager>.Instance().SetBelongGuildName(data.instance_guild_name);
                World.WorldSingleton<World.MapManager>.Instance().SetSceneSeqID(data.scene_no);

                // bgm
                Data.MapDisplay t_MapDisplay = MapDisplayData.Instance().GetMapDisplay(data.map_id);
                if (t_MapDisplay != null)
                {
                    AudioSystem.Instance().PlayBGM(t_MapDisplay.BGMusic, 0, true);
                }

                MapLogic.Instance().UpdateScene();
                BattleFieldLogic.Instance().CheckBattleFieldMap();
                LadderLogic.Instance().OnEnterScene();
                TeamLogic.Instance().OnMapIDChange();
                ActivityGameLevelLogic.Instance().OnMapChange();
                GuildLogic.Instance().OnMapChange();
                // lastNormalMapID is updated only for maps that are not game level maps, so it
                // keeps the last ordinary map while the player is inside a level.
                if (!MapLogic.Instance().IsGameLevelMap())
                {
                    World.AoI.MainPlayer.Instance().lastNormalMapID = data.map_id;
                }
                World.AoI.MainPlayer.Instance().ShowUnitModelByCutScene(true);
            }

            // main player
            MoveData t_MoveData = new MoveData();
            // Everything from here uses the m_MainPlayer created in OnNetNotifyRoleData. The spawn
            // location is applied with move_op 0. The speed index restarts at 0, so the next
            // NotifySpeed needs index 1 or higher.
            t_MoveData.location = data.spawn_location;
            t_MoveData.move_op = 0;
            m_MainPlayer.SetMoveData(t_MoveData);
            m_MainPlayer.SetLogicStatus(data.logic_status);
            m_MainPlayer.SetAoIID(data.aoi_id);
            m_MainPlayer.SetSpeedIndex(0);
            // The server speed is scaled by 0.01, so 350 becomes 3.5.
            m_MainPlayer.SetSpeed(data.speed * 0.01f);
            m_MainPlayer.SetOnlineTime(data.online_total_time);
            m_MainPlayer.SetTodayOnlineTime(data.online_daily_time);
            m_MainPlayer.UpdateHudAllInfo();

            // scene time
            World.WorldSingleton<World.MapManager>.Instance().SetRemainTime(data.scene_remain_time * 0.001f);
            // The remaining scene time arrives in milliseconds and was stored in seconds just
            // above, so 90000 becomes 90. The scene time dialog is then opened or closed according
            // to MapLogic.
            if (MapLogic.Instance().IsShowExitGameLevel())
            {
                MainUILogic.Instance().OpenSceneTimeDialog();
            }
            else
            {
                MainUILogic.Instance().CloseSceneTimeDialog();
            }

            // reply move reset
            TELNERIO.Proto.C2SS_Common.ReplyMoveReset t_Reply = new TELNERIO.Proto.C2SS_Common.ReplyMoveReset();
            // Acknowledges the placement with a move reset reply that carries the local tick and
            // this scene object id. OnNetNotifyMoveReset sends the same reply.
            t_Reply.client_tick = World.WorldSingleton<World.ServerTime>.Instance().GetTickCount();
            t_Reply.scene_obj_id = data.scene_obj_id;
            World.CommManager.Instance().Send(t_Reply);

            // server time
            World.WorldSingleton<World.ServerTime>.Instance().SetServerTimeZone(data.server_time_zone);
            World.WorldSingleton<World.ServerTime>.Instance().SetServerTime(data.server_time);

            // The main player joins the AoI manager only after its data is set. Its fighting pet
            // and the trigger data follow. The camera is then pointed at the player with template
            // 1 and FOV 30, and zoom is enabled only when automatic camera control is off.
            World.AoI.AoIObjectManager.Instance().AddAoIObject(m_MainPlayer);
            m_MainPlayer.CreateFightPetByPetData();
            World.WorldSingleton<World.TriggerManager>.Instance().RecalTriggerData();

            // camera
            CameraController.Instance().SetTarget(m_MainPlayer.gameObject.transform);
            CameraController.Instance().SetCameraTemplate(1);
            CameraController.Instance().SetCameraFOV(30f, true);
            CameraController.Instance().EnableZoom(!SystemConfigLogic.Instance().IsAutoCameraControl());

            // relive
            if (World.AoI.MainPlayer.Instance().IsDead())
            {
                // Entering while dead opens the relive dialog. Otherwise any relive dialog left
                // from before is closed.
                _ShowAutoReliveDialog(GlobalStringData.YOU_ARE_DEAD);
            }
            else
            {
                _CloseReliveDialog();
            }

            PetLogic.Instance().RequestPetList();
            // Level statistics for the new scene start only after all the setup above.
            m_statisticsLevelData.EnterScene();
            WorldActivityLogic.Instance().RequestAllWorldActivityTime(true);
        }

        // 离开场景
        private void OnNetNotifyLeaveScene(NotifyLeaveScene data)
        {
            // A leave notice that does not match the current map, scene object id and guild is
            // ignored, so a notice for an earlier scene cannot tear down the current one.
            Log.Info("{NotifyLeaveScene}" + data.map_id);
            if (data.map_id != World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap()
                || data.scene_obj_id != World.WorldSingleton<World.MapManager>.Instance().GetSceneObjID()
                || data.instance_guild_id != World.WorldSingleton<World.MapManager>.Instance().GetBelongGuildID())
            {
                return;
            }

            _LeaveScene();
            MapLogic.Instance().OnSceneLeave();
            PetEggRewardLogic.Instance().OnLeaveScene();

            // 关卡统计
            if (m_statisticsLevelData.IsLevel())
            {
                // For a level, leaving with time remaining counts as a pass; leaving with no time
                // remaining counts as a time out.
                if (World.WorldSingleton<World.MapManager>.Instance().GetReaminTime() > 0)
                {
                    m_statisticsLevelData.PassLevel(0, true);
                }
                else
                {
                    m_statisticsLevelData.TimeOutLevel();
                }
            }
        }

        // 清除当前场景中的一切
        private void _LeaveScene()
        {
            // Clears the target first, while the old objects still exist. It then stops chanting,
            // skills, camera, movement and pathing before removing all AoI objects, fly objects
            // and loot, ending the bots and closing dialogs. OnNetNotifyEnterScene calls it when
            // switching scenes, and OnNetNotifyLeaveScene calls it on leave.
            SetTarget(0);
            if (World.AoI.MainPlayer.isValid)
            {
                World.AoI.MainPlayer.Instance().EndChant(true);
                World.AoI.MainPlayer.Instance().SetMoveByStop();
            }
            ChantLogic.Instance().EndChant();
            SkillLogic.Instance().Clear();
            CameraController.Instance().OnLeaveScene();
            MainPlayerController.Instance().SetSprinting(false);
            PathController.Instance().CancelPath();
            World.AoI.MainPlayer.Instance().SetMoveByStop();
            MoveRequestController.Instance().Reset();
            World.AoI.AoIObjectManager.Instance().RemoveAllAoIObject(true);
            World.WorldSingleton<World.FlyObjectManager>.Instance().RemoveAll();
            World.WorldSingleton<World.Loot.LootFlyObjectManager>.Instance().RemoveAll();
            World.WorldSingleton<World.Loot.LootManager>.Instance().RemoveAllRoot();
            World.WorldSingleton<World.Loot.LootObjectManager>.Instance().RemoveAllLoot();
            AuxBotLogic.Instance().EndAuxBot();
            QuestAutoCollect.Instance().EndAutoCollect();
            MainPlayerController.Instance().OnLeaveScene();
            TouchController.Instance().OnLeaveScene();
            GUIDialogManager.Instance().CloseAllDialog();
            TeamLogic.Instance().OnLeaveScene();
            MainUILogic.Instance().CloseSceneProfileDialog();
        }

        // 触发离开当前场景
        public void OnTriggerLeaveCurScene()
        {
            // Picks up loot automatically before asking with info 2008. RequestLeaveCurScene is
            // sent only through that dialog's callback.
            LootLogic.Instance().AutoPickLoot(true);
            SystemInfoManager.Instance().ShowSystemInfo(2008, RequestLeaveCurScene);
        }

        public void RequestLeaveCurScene()
        {
            // The exit is recorded in the statistics before the request is sent, so it is recorded
            // even before any reply arrives.
            m_statisticsLevelData.ActiveExitLevel();
            TELNERIO.Proto.C2SS_Common.RequestLeaveInstance t_Request = new TELNERIO.Proto.C2SS_Common.RequestLeaveInstance();
            World.CommManager.Instance().Send(t_Request);
        }

        public void RequestEnterVIPMap(ushort vipMapType, ushort consumeCount, ushort vipMapID, bool isClearCD = false)
        {
            // Copies the four arguments into the request unchanged; isClearCD defaults to false.
            TELNERIO.Proto.C2SS_Common.RequestEnterVIPMap t_Request = new TELNERIO.Proto.C2SS_Common.RequestEnterVIPMap();
            t_Request.vip_map_type = vipMapType;
            t_Request.consume_count = consumeCount;
            t_Request.vip_map_id = vipMapID;
            t_Request.is_clear_cd = isClearCD;
            World.CommManager.Instance().Send(t_Request);
        }

        private void OnNetNotifyRoleOLDailyTime(NotifyRoleOLDailyTime data)
        {
            // Updates today's online time on the main player that OnNetNotifyRoleData created.
            m_MainPlayer.SetTodayOnlineTime(data.online_daily_time);
        }

        // 传送结果
        private void OnNetNotifyTransferResult(NotifyTransferResult data)
        {
            // Logs every result at error level, closes the status dialog, and prepares one
            // argument holding param. Results 2 and 3 replace that argument with level text.
            // Results 11 and 19 enter the secret land; 12 and 20 enter the challenge. The rest
            // show fixed info ids: 21 and 31 share 2060, and 36 and 38 share 2063. Unknown results
            // are only logged.
            Log.Error("AoILogic.OnNetNotifyTransferResult errorCode:" + data.rlt_type);
            ConfirmDialogManager.Instance().CloseGameStatusDialog();
            SystemInfoArgs t_Args = new SystemInfoArgs(1);
            t_Args.SetValue(0, data.param);
            switch (data.rlt_type)
            {
                case 2:
                    {
                        string t_LevelText = RoleDataLogic.GetLevelText((ushort)data.param);
                        t_Args.SetValue(0, t_LevelText);
                        SystemInfoManager.Instance().ShowSystemInfo(2006, t_Args);
                    }
                    break;
                case 3:
                    {
                        string t_LevelText = RoleDataLogic.GetLevelText((ushort)data.param);
                        t_Args.SetValue(0, t_LevelText);
                        SystemInfoManager.Instance().ShowSystemInfo(2007, t_Args);
                    }
                    break;
                case 21:
                    SystemInfoManager.Instance().ShowSystemInfo(2060);
                    break;
                case 11:
                case 19:
                    ActivityLogic.Instance().EnterSecretLand();
                    break;
                case 12:
                case 20:
                    ActivityLogic.Instance().EnterChallenge();
                    break;
                case 22:
                    SystemInfoManager.Instance().ShowSystemInfo(2026);
                    break;
                case 23:
                    SystemInfoManager.Instance().ShowSystemInfo(2002);
                    break;
                case 24:
                    SystemInfoManager.Instance().ShowSystemInfo(2027);
                    break;
                case 27:
                    SystemInfoManager.Instance().ShowSystemInfo(2062);
                    break;
                case 31:
                    SystemInfoManager.Instance().ShowSystemInfo(2060);
                    break;
                case 33:
                    SystemInfoManager.Instance().ShowSystemInfo(2058);
                    break;
                case 35:
                    SystemInfoManager.Instance().ShowSystemInfo(2005);
                    break;
                case 36:
                    SystemInfoManager.Instance().ShowSystemInfo(2063);
                    break;
                case 5:
                    SystemInfoManager.Instance().ShowSystemInfo(6306);
                    break;
                case 37:
                    SystemInfoManager.Instance().ShowSystemInfo(2066);
                    break;
                case 38:
                    SystemInfoManager.Instance().ShowSystemInfo(2063);
                    break;
                default:
                    Log.Error("AoILogic.OnNetNotifyTransferResult unhandle result:" + data.rlt_type);
                    break;
            }
        }

        // 复活
        private void OnNetNotifyRelive(NotifyRelive data)
        {
            // Places the relived object at relive_loc with move_op 0.
            // CameraController.OnLeaveScene runs for any relived object that is found. Path
            // cancelling and the improve FX apply only when the id is the main player's.
            MoveData t_MoveData = new MoveData();
            t_MoveData.location = data.relive_loc;
            t_MoveData.move_op = 0;

            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyRelive can't find the aoiID :" + data.aoi_id);
                return;
            }

            CameraController.Instance().OnLeaveScene();
            t_AoIObject.SetMoveData(t_MoveData);

            if (data.aoi_id == World.AoI.MainPlayer.Instance().GetAoIID())
            {
                PathController.Instance().CancelPath();
                PathController.Instance().CancelMapPath();
                RoleDataLogic.Instance().SetShowRoleImproveFX(true);
            }
        }

        // 玩家进入视野
        private void OnNetNotifyPlayerAoIEnter(NotifyPlayerAoIEnter data)
        {
            Costar t_Costar = null;
            // An object still held for this AoI id is reused only if it is a Costar with the same
            // role id. Anything else is removed, and a new Costar is created, so an id that now
            // belongs to another player does not keep the old state.
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetLeaveAoIObject(data.aoi_id);

            // 判断是否已经创建
            if (t_AoIObject)
            {
                bool t_OK = false;
                if (!t_AoIObject.IsCostar())
                {
                    t_OK = false;
                }
                else
                {
                    t_Costar = t_AoIObject as Costar;
                    t_OK = t_Costar && t_Costar.GetRoleID() == data.role_id;
                }
                if (!t_OK)
                {
                    Log.Info("AoILogic.OnNetNotifyPlayerAoIEnter not match costar:" + data.role_id);
                    AoIObjectManager.Instance().RemoveAoIObject(data.aoi_id);
                    t_Costar = null;
                }
            }

            // The name is recorded under the role id whether the object is reused or new.
            World.PlayerInfoManager.Instance().AddPlayerInfo(data.role_id, data.name);

            if (t_Costar != null)
            {
                t_Costar.ShowUnitModel(World.AoI.AoIObjectManager.Instance().CanShowPlayer());
                t_Costar.Assign(data);
                // A reused Costar gets its model visibility from CanShowPlayer before Assign, and
                // ReEnterAoI then puts it back into the active set.
                World.AoI.AoIObjectManager.Instance().ReEnterAoI(t_Costar.GetAoIID());
            }
            else
            {
                // create new costar
                t_Costar = World.AoI.AoIObjectManager.Instance().CreateAoIObject<Costar>(data.aoi_id);
                if (t_Costar == null)
                {
                    Log.Error("AoILogic.OnNetNotifyPlayerAoIEnter can't create costar:" + data.aoi_id);
                    return;
                }
                t_Costar.Assign(data);
            }

            // Listeners and appearance values are applied on both paths, so reused and new costars
            // end up set up alike. Only the first pet profile is used, and a null or empty list
            // leaves the pet data untouched.
            t_Costar.SetPetSkillCastListener(SkillLogic.Instance());
            t_Costar.SetUnitBuffLisener(BuffLogic.Instance());
            t_Costar.SetPlayerListener(RoleDataLogic.Instance());
            t_Costar.SetPropListener(this);
            t_Costar.SetPvPMode((short)data.pvp_mode);
            t_Costar.SetWingLevel(data.wing_lv);
            t_Costar.SetGodWeponID(data.god_weapon_id);
            t_Costar.SetGodWeaponLevel(data.god_weapon_star_level);
            if (data.role_pet_profile != null && data.role_pet_profile.Count >= 1)
            {
                t_Costar.SetPetData(data.role_pet_profile[0]);
            }
        }

        // 服务端重置主角位置
        private void OnNetNotifyMoveReset(NotifyMoveReset data)
        {
            Log.Info("server movereset");
            // Resets addressed to any scene object other than the current one are logged and
            // rejected.
            if (data.scene_obj_id != World.WorldSingleton<World.MapManager>.Instance().GetSceneObjID())
            {
                Log.Error("AoILogic.OnNetNotifyMoveReset invalid scene object:" + data.scene_obj_id);
                return;
            }

            // 记录寻路信息，之后重新寻路
            bool t_IsPathFinding = PathController.Instance().IsPathFinding();
            // An active path is saved before the position jump, so it can be restarted from the
            // new location through m_requestRepath.
            if (t_IsPathFinding)
            {
                PathController.Instance().SaveCurPathInfo();
            }

            LocationEx t_Location = World.AoI.MainPlayer.Instance().GetLocationEx();
            m_tempMainPlayerPostion.Set(data.location.pos.x, 0, data.location.pos.y);
            // The server position is taken as (x, 0, y) and compared with the current 3D position.
            // Example: current (0, 0, 0) and server (30, 40) give a distance of 50, which is not
            // above 50, so no forced update. Server (30, 50) gives about 58.3 and triggers
            // ForceUpdatePos.
            float t_fDistance = Vector3.Distance(m_tempMainPlayerPostion, t_Location.pos);
            bool t_ForceUpdate = t_fDistance > 50f;

            m_MainPlayer.SetLocation(data.location);
            m_MainPlayer.SetMoveByStop();
            if (t_ForceUpdate)
            {
                m_MainPlayer.ForceUpdatePos();
            }
            MoveRequestController.Instance().Reset();
            // The speed index restarts at 0 after a reset, so afterwards OnNetNotifySpeed accepts
            // only messages with index 1 or more.
            m_MainPlayer.SetSpeedIndex(0);

            TELNERIO.Proto.C2SS_Common.ReplyMoveReset t_Reply = new TELNERIO.Proto.C2SS_Common.ReplyMoveReset();
            t_Reply.client_tick = World.WorldSingleton<World.ServerTime>.Instance().GetTickCount();
            t_Reply.scene_obj_id = World.WorldSingleton<World.MapManager>.Instance().GetSceneObjID();
            World.CommManager.Instance().Send(t_Reply);

            // In an aux bot dungeon, PathController is cleared and the bot is restarted instead of
            // retrying the path. Elsewhere, Update retries the path for up to REPATH_TIMEOUT
            // seconds.
            if (t_IsPathFinding && !AuxBotLogic.Instance().IsAuxBotDungeon())
            {
                m_requestRepath = true;
            }

            if (AuxBotLogic.Instance().IsAuxBotDungeon())
            {
                PathController.Instance().Clear();
                AuxBotLogic.Instance().StartAuxbot(true);
            }
        }

        private void OnNetReplyMoveOp(ReplyMoveOp data)
        {
            // On failure, the main player is snapped back to last_location and stopped, both path
            // kinds are cancelled, and pending move requests are reset. A successful reply changes
            // nothing.
            if (!data.result)
            {
                Log.Error("AoILogic.OnNetReplyMoveOp move failed");
                m_MainPlayer.SetLocation(data.last_location);
                m_MainPlayer.SetMoveByStop();
                PathController.Instance().CancelPath();
                PathController.Instance().CancelMapPath();
                MoveRequestController.Instance().Reset();
            }
        }

        private void OnNetNotifySpeed(NotifySpeed data)
        {
            if (data.scene_obj_id != World.WorldSingleton<World.MapManager>.Instance().GetSceneObjID())
            {
                Log.Error("AoILogic.OnNetNotifySpeed invalid sceneobject = " + data.scene_obj_id);
                return;
            }
            // Speed changes are ordered by index. With a current index of 3, a message with index
            // 3 or lower is logged and dropped, while index 4 is applied.
            if (data.index <= World.AoI.MainPlayer.Instance().GetSpeedIndex())
            {
                Log.Error(string.Format("AoILogic.OnNetNotifySpeed speedIndex is less than oringal, new index:{0}new index:{1}", data.index, World.AoI.MainPlayer.Instance().GetSpeedIndex()));
                return;
            }
            // Pending move requests are synced before the speed changes, and SyncNewSpeed runs
            // after the new index is stored.
            MoveRequestController.Instance().Sync();
            DispatchBaseData t_data = new DispatchBaseData();
            t_data.pro_type = (ushort)TELNERIO.Common.PropertyDef.UNIT_PROPERTY.UP_MOVE_SPEED;
            t_data.pro_value = data.speed;
            World.AoI.MainPlayer.Instance().UpdateProperty((int)t_data.pro_type, t_data.pro_value);
            World.AoI.MainPlayer.Instance().SetSpeedIndex(data.index);
            MoveRequestController.Instance().SyncNewSpeed();
        }

        // 技能瞬移
        private void OnNetNotifySkillTeleport(NotifySkillTeleport data)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifySkillTeleport can't find the aoiid:" + data.aoi_id);
                return;
            }
            // Moves the object straight to to_location and stops it. This applies to any object
            // found, including the main player.
            t_AoIObject.SetPosition(data.to_location);
            t_AoIObject.SetMoveByStop();
        }

        /// <summary>
        /// Only units track a target. An AoI object that is not a Unit is ignored without logging.
        /// </summary>
        private void OnNetNotifyCurTargetChange(NotifyCurTargetChange data)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyCurTargetChange can't find the unit:" + data.aoi_id);
                return;
            }
            Unit t_Unit = t_AoIObject as Unit;
            if (t_Unit == null)
            {
                return;
            }
            t_Unit.SetTargetID(data.target_id);
        }

        private void OnNetNotifyDressVisible(NotifyDressVisible data)
        {
            // Only costars have dress visibility; other objects are logged and skipped.
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null || !t_AoIObject.IsCostar())
            {
                Log.Error("AoILogic.OnNetNotifyDressVisible can't find the costar:" + data.aoi_id);
                return;
            }
            Costar t_Costar = t_AoIObject as Costar;
            if (t_Costar == null)
            {
                return;
            }
            t_Costar.SetShowDress(data.is_visible);
        }

        // 离开视野
        private void OnNetNotifyAoILeave(NotifyAoILeave data)
        {
            // The main player is never removed by a leave notice; such a notice is logged and
            // ignored.
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (!t_AoIObject)
            {
                Log.Error("AoILogic.OnNetNotifyAoILeave can't find the aoi:" + data.aoi_id);
                return;
            }
            if (t_AoIObject.IsMainPlayer())
            {
                Log.Error("AoILogic.OnNetNotifyAoILeave mainplayer must not leave:" + data.aoi_id);
                return;
            }

            bool t_Leave = true;
            if (t_AoIObject.IsCostar())
            {
                Costar t_Costar = t_AoIObject as Costar;
                if (!t_Costar)
                {
                    Log.Error("AoILogic.OnNetNotifyAoILeave not a costar:" + data.aoi_id);
                    return;
                }
                // 宠物一起离开
                if (t_Costar.GetPetData().fight_pet_template_id != 0)
                {
                    // A costar with a fighting pet takes the pet out too, using the AoI id that
                    // Pet.PetOwnerID2AoIID derives from the owner's id. TeamLogic is then told
                    // that the role left.
                    World.AoI.AoIObjectManager.Instance().LeaveAoI(Pet.PetOwnerID2AoIID(t_Costar.GetAoIID()));
                }
                TeamLogic.Instance().OnPlayerLeaveAoI(t_Costar.GetRoleID());
            }

            // Clears the selection when the leaving object is the current target.
            if (GetTarget() == data.aoi_id)
            {
                SetTarget(0);
            }

            // 主角附近的NPC和采集物直接删除
            if (t_AoIObject.IsNPC() || t_AoIObject.IsCollectObject())
            {
                // Example with m_nearMonsterRange at 12: an NPC 10 units from the main player is
                // removed with RemoveAoIObject. One at 15 units goes through LeaveAoI, as players
                // do.
                float t_fDistance = World.AoI.AoIObjectManager.Instance().CalDistance(t_AoIObject, m_MainPlayer);
                if (t_fDistance <= m_nearMonsterRange)
                {
                    t_Leave = false;
                }
            }

            // MapLogic is told before either removal, so it still gets a live object.
            MapLogic.Instance().OnAoIObjectLeave(t_AoIObject);
            if (t_Leave)
            {
                World.AoI.AoIObjectManager.Instance().LeaveAoI(data.aoi_id);
            }
            else
            {
                World.AoI.AoIObjectManager.Instance().RemoveAoIObject(data.aoi_id);
            }
        }

        // 单位状态改变
        private void OnNetNotifyUnitStatus(NotifyUnitStatus data)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyUnitStatus can't find the aoiObject:" + data.aoi_id);
                return;
            }
            Unit t_Unit = t_AoIObject as Unit;
            if (t_Unit == null)
            {
                Log.Error("AoILogic.OnNetNotifyUnitStatus not a unit:" + data.aoi_id);
                return;
            }

            // 旧状态
            bool t_WasDead = t_Unit.IsDead();
            // All old flags are captured before UpdateLogicStatus overwrites the status. Each
            // reaction below compares one of these snapshots with the new value.
            bool t_WasCombat = t_Unit.IsCombat();
            bool t_WasFirstAttack = t_Unit.IsFirstAttack();
            bool t_WasRetreat = t_Unit.IsNPCRetreat();
            bool t_WasTetanic = t_Unit.IsTetanic();
            bool t_WasPKCombat = t_Unit.IsPKCombat();
            bool t_WasRide = t_Unit.IsRide();

            t_Unit.UpdateLogicStatus(data.logic_status);

            bool t_FirstAttackChanged = false;
            // A change in first attack refreshes the HUD name, guild and pick display. It is also
            // remembered so that the player's pet can refresh its HUD text further down.
            if (t_WasFirstAttack != t_Unit.IsFirstAttack())
            {
                t_Unit.UpdateHudName();
                t_Unit.UpdateHudGuild();
                t_Unit.UpdatePicked();
                t_FirstAttackChanged = true;
            }

            if (t_WasDead != t_Unit.IsDead())
            {
                if (t_Unit.IsDead())
                {
                    t_Unit.HideHudPanel();
                }
                else
                {
                    t_Unit.ShowHudPanel();
                }
            }

            // 当前目标
            if (m_TargetID == data.aoi_id)
            {
                // A current target that has just died is deselected.
                if (!t_WasDead && t_Unit.IsDead())
                {
                    SetTarget(0);
                }
                if (t_WasCombat != t_Unit.IsPKCombat())
                {
                    MainUILogic.Instance().UpdateTargetPKStatus();
                }
            }

            // npc
            if (t_Unit.IsNPC())
            {
                bool t_RefreshBelong = false;
                // An NPC that has just died or just started retreating refreshes the loot belong
                // UI if it is the current target. A death also notifies MainPlayerController.
                if (!t_WasDead && t_Unit.IsDead())
                {
                    t_RefreshBelong = true;
                    MainPlayerController.Instance().OnNPCDeath(data.aoi_id);
                }
                if (!t_WasRetreat && t_Unit.IsNPCRetreat())
                {
                    t_RefreshBelong = true;
                }
                if (t_RefreshBelong && GetTarget() == t_Unit.GetAoIID())
                {
                    RefreshUITargetLootBelong();
                }
            }

            // 采集目标死亡，打断采集
            if (ChantLogic.Instance().IsChanting() && ChantLogic.Instance().GetTarget() == data.aoi_id && !t_WasDead && t_Unit.IsDead())
            {
                // A chant aimed at this unit is interrupted when the unit dies.
                ChantLogic.Instance().InterruptChant(true);
            }

            // 玩家宠物
            if (t_Unit.IsPlayer())
            {
                Player t_Player = t_Unit as Player;
                if (t_Player != null)
                {
                    // The player's pet follows its owner: it enters combat when the owner does,
                    // leaves combat when the owner leaves, and drops its cast target when the
                    // owner dies.
                    Pet t_Pet = t_Player.GetPlayerPet();
                    if (t_Pet != null)
                    {
                        if (t_FirstAttackChanged)
                        {
                            t_Pet.UpdateHudTextInfo();
                        }
                        if (!t_WasCombat && t_Player.IsCombat())
                        {
                            t_Pet.EnterCombat();
                        }
                        if (t_WasCombat && !t_Player.IsCombat())
                        {
                            t_Pet.LeaveCombat();
                        }
                        if (!t_WasDead && t_Unit.IsDead())
                        {
                            t_Pet.SetCastTarget(0);
                        }
                    }
                }
            }

            // 主角
            if (World.AoI.MainPlayer.Instance().GetAoIID() == data.aoi_id)
            {
                // For the main player: leaving the tetanic state rechecks the skill cache.
                // Entering combat outside any tutorial calls ForceShowSimpleRoleFace(false), and
                // leaving combat checks auto ride. Death clears the skill cache and the path,
                // relive closes the relive dialog, and a ride change updates the aux bot.
                if (t_WasTetanic && !t_Unit.IsTetanic())
                {
                    SkillLogic.Instance().CheckSkillCache();
                }
                if (t_WasPKCombat != t_Unit.IsPKCombat())
                {
                    Log.Info("AoILogic.OnNetNotifyUnitStatus not implement");
                }
                if (!t_WasCombat && t_Unit.IsCombat() && !TutorialLogic.Instance().IsShowAnyTutorial())
                {
                    RoleDataLogic.Instance().ForceShowSimpleRoleFace(false);
                }
                if (t_WasCombat && !t_Unit.IsCombat())
                {
                    MainPlayerController.Instance().CheckAutoRide();
                }
                // Unlike the transition checks around it, this forbid-move test runs on every
                // status message. Whenever movement is forbidden, it stops movement and cancels
                // both path kinds.
                if (World.AoI.MainPlayer.Instance().IsForbidMove())
                {
                    World.AoI.MainPlayer.Instance().SetMoveByStop();
                    PathController.Instance().CancelPath();
                    PathController.Instance().CancelMapPath();
                }
                if (!t_WasDead && t_Unit.IsDead())
                {
                    SkillLogic.Instance().ClearSkillCache();
                    PathController.Instance().Clear();
                }
                if (t_WasDead && !t_Unit.IsDead())
                {
                    _CloseReliveDialog();
                }
                if (t_Unit.IsForbidMove())
                {
                    MainPlayerController.Instance().OnEnterForbidMove();
                }
                if (t_WasRide != t_Unit.IsRide())
                {
                    AuxBotLogic.Instance().UpdateRideStatus();
                }
            }
        }

        // IPropertyChangeListener
        public void OnPropertyChange(ulong aoiID, AoIObject aoiObject, int type, int value)
        {
            // Only the current target refreshes its info panel. Property types 6, 7, 12 and 13
            // call UpdateTargetInfo(true), and type 41 calls it with false. These are the same
            // five types that _UpdateTeamMemberPropertyChange mirrors to team members.
            if (aoiID == m_TargetID)
            {
                switch (type)
                {
                    case 6:
                    case 7:
                    case 12:
                    case 13:
                        MainUILogic.Instance().UpdateTargetInfo(true);
                        break;
                    case 41:
                        MainUILogic.Instance().UpdateTargetInfo(false);
                        break;
                }
            }
        }

        public void OnExpChange(ulong aoiID, AoIObject aoiObject, long exp)
        {
            Log.Info(aoiID + " exp change:" + exp);
        }

        public void OnCombatValueChange(ulong aoiID, AoIObject aoiObject, int oldValue, int newValue)
        {
            // Combat value changes of costars are forwarded to TeamLogic; other objects are
            // ignored.
            if (aoiObject.IsCostar())
            {
                TeamLogic.Instance().OnAoIPlayerCombatValueChange(aoiObject as Costar);
            }
        }

        // NPC冒泡说话
        private void OnNetNotifyNpcTalkBubble(NotifyNpcTalkBubble data)
        {
            // The dialog template's text becomes the NPC's chat content, and its sound is played.
            // An unknown dialog id does nothing.
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.npc_aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyNpcTalkBubble can't find the aoi:" + data.npc_aoi_id);
                return;
            }
            if (!t_AoIObject.IsNPC())
            {
                Log.Error("AoILogic.OnNetNotifyNpcTalkBubble not a npc:" + data.npc_aoi_id);
                return;
            }
            NPC t_NPC = t_AoIObject as NPC;
            if (t_NPC != null)
            {
                NPCDialogTemplate t_DialogTemplate = NPCDialogData.Instance().GetDialogTemplate((uint)data.dialog_id);
                if (t_DialogTemplate != null)
                {
                    t_NPC.SetChatContent(t_DialogTemplate.Info);
                    AudioSystem.Instance().PlayMutexSound(t_DialogTemplate.Sound);
                }
            }
        }

        // NPC播放剧情动作
        private void OnNetNotifyStartAction(NotifyStartAction data)
        {
            // The scenario action is played only on NPCs; other or missing objects are logged.
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.npc_aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyStartAction can't find the aoi:" + data.npc_aoi_id);
                return;
            }
            if (!t_AoIObject.IsNPC())
            {
                Log.Error("AoILogic.OnNetNotifyStartAction not a npc:" + data.npc_aoi_id);
                return;
            }
            NPC t_NPC = t_AoIObject as NPC;
            if (t_NPC != null)
            {
                t_NPC.PlayScenarioAction(data.action_id);
            }
        }

        private void OnNetNotifyPlayFX(NotifyPlayFX data)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyPlayFX can't find the aoiObject:" + data.aoi_id);
                return;
            }
            // The FX id resolves to a template whose FXName is attached to the object. An unknown
            // FX id is ignored without logging.
            FXTemplate t_FXTemplate = FXTemplateData.Instance().GetFXName(data.fx_id);
            if (t_FXTemplate != null)
            {
                t_AoIObject.PlayAttachFX(t_FXTemplate.FXName, false);
            }
        }

        /// <summary>
        /// Attaches an FX by name instead of by template id. A missing object is logged.
        /// </summary>
        public void PlayAoIObjectFX(ulong aoiID, string fxName)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(aoiID);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.AddAoIObjectAttachment can't find the aoiObject:" + aoiID);
                return;
            }
            t_AoIObject.PlayAttachFX(fxName, false);
        }

        // INPCQuestListener
        public void OnQuestStatusChange(NPC npc, int status)
        {
            if (npc == null)
            {
                return;
            }
            // Status 2 plays the can-accept FX and status 4 the can-submit FX. Any other status
            // leaves t_FXName null, so the quest FX is removed.
            string t_FXName = null;
            switch (status)
            {
                case 2:
                    t_FXName = GlobalStringData.FX_QUEST_CAN_ACCEPT;
                    break;
                case 4:
                    t_FXName = GlobalStringData.FX_QUEST_CAN_SUBMIT;
                    break;
            }
            if (string.IsNullOrEmpty(t_FXName))
            {
                npc.RemoveQuestStatusFX();
            }
            else
            {
                npc.PlayQuestStatusFX(t_FXName);
            }
        }

        // INPCObjectListener
        public void OnNPCHasLootBelong(NPC npc, bool hasLootBelong)
        {
            // This callback and the two after it react only when the NPC is the current target.
            if (npc.GetAoIID() == GetTarget())
            {
                RefreshUITargetLootBelong();
            }
        }

        public void OnPlayerHasLootBelong(NPC npc, bool hasLootBelong)
        {
            if (npc.GetAoIID() == GetTarget())
            {
                RefreshUITargetLootBelong();
            }
        }

        public void OnTopDamageChange(NPC npc, string name, bool isTeam)
        {
            if (npc.GetAoIID() == GetTarget())
            {
                // Writes the top damage name into rank slot 0 and refreshes the damage rank UI for
                // the current target.
                World.FieldBossDamageManager.Instance().SetDamageRank(0, name, isTeam, 0);
                MainUILogic.Instance().UpdateTargetDamageRank();
            }
        }


        // NPC进入视野
        private void OnNetNotifyNpcAoIEnter(NotifyNpcAoIEnter data)
        {
            // 判断是不是梯子NPC
            bool bOk = (data.ladder_data != null) && data.ladder_data.Count > 0;
            // A non-empty ladder_data list marks a ladder costar. It is handled by
            // _OnNetHandleLadderCostar instead of as an NPC.
            if (bOk)
            {
                _OnNetHandleLadderCostar(data);
                return;
            }

            // create
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetLeaveAoIObject(data.aoi_id);

            // 判断是否已经创建
            NPC t_NPC = null;
            // An object held for this id is reused only if it is an NPC with the same template id.
            // Otherwise it is logged and removed, and a new NPC is created.
            if (t_AoIObject != null)
            {
                bool t_OK = false;
                if (!t_AoIObject.IsNPC())
                {
                    t_OK = false;
                }
                else
                {
                    t_NPC = t_AoIObject as NPC;
                    t_OK = t_NPC && t_NPC.GetTemplateID() == data.template_id;
                }
                if (!t_OK)
                {
                    Log.Error(string.Format("AoILogic.OnNetNotifyNpcAoIEnter aoiID:{0} is not a npc, template:{1}", data.aoi_id, data.template_id));
                    AoIObjectManager.Instance().RemoveAoIObject(data.aoi_id);
                    t_NPC = null;
                }
            }

            if (t_NPC != null)
            {
                // A reused NPC gets its quest listener and data again but not
                // SetNPCObjectListener. Only a newly created NPC receives that here.
                t_NPC.SetQuestListener(this);
                t_NPC.Assign(data);
                World.AoI.AoIObjectManager.Instance().ReEnterAoI(data.aoi_id);
            }
            else
            {
                // create new npc
                t_NPC = World.AoI.AoIObjectManager.Instance().CreateAoIObject<NPC>(data.aoi_id);
                if (t_NPC == null)
                {
                    Log.Error("AoILogic.OnNetNotifyNpcAoIEnter create NPC failed:" + data.aoi_id);
                    return;
                }
                t_NPC.SetQuestListener(this);
                t_NPC.SetNPCObjectListener(this);
                t_NPC.Assign(data);
            }

            // Buff and property listeners are set on both paths, and MapLogic is then told about
            // the NPC.
            t_NPC.SetUnitBuffLisener(BuffLogic.Instance());
            t_NPC.SetPropListener(this);

            // 地图逻辑
            MapLogic.Instance().OnNpcEnter(t_NPC);
        }

        private void OnNetNotifyNPCHasLootBelong(NotifyNPCHasLootBelong data)
        {
            // Looks up the object by npc_id. It logs and returns when the object is missing or is
            // not an NPC.
            AoIObject t_AoIObject = World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().GetAoIObject(data.npc_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyNPCHasLootBelong no aoiobject:" + data.npc_id);
                return;
            }
            World.AoI.NPC t_NPC = t_AoIObject as World.AoI.NPC;
            if (!t_NPC)
            {
                Log.Error("AoILogic.OnNetNotifyNPCHasLootBelong not a npc:" + data.npc_id);
                return;
            }
            t_NPC.SetNPCHasLootBelong(true);
        }

        private void OnNetNotifyPlayerHasLootBelongTo(NotifyPlayerHasLootBelongTo data)
        {
            AoIObject t_AoIObject = World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().GetAoIObject(data.npc_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyPlayerHasLootBelongTo no aoiobject:" + data.npc_id);
                return;
            }
            World.AoI.NPC t_NPC = t_AoIObject as World.AoI.NPC;
            if (!t_NPC)
            {
                Log.Error("AoILogic.OnNetNotifyPlayerHasLootBelongTo not a npc:" + data.npc_id);
                return;
            }
            t_NPC.SetPlayerHasLootBelong(true);
        }

        private void OnNetNotifyPlayerLoseLootBelongTo(NotifyPlayerLoseLootBelongTo data)
        {
            NPC t_NPC = World.AoI.AoIObjectManager.Instance().GetAoIObject<NPC>(data.npc_id);
            if (t_NPC == null)
            {
                Log.Error("AoILogic.OnNetNotifyPlayerLoseLootBelongTo can't find the npc:" + data.npc_id);
                return;
            }
            t_NPC.SetPlayerHasLootBelong(false);
        }

        private void OnNetNotifyMoveTo(NotifyMoveTo data)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyMoveTo can't find the aoiID:" + data.aoi_id);
                return;
            }
            // Movement notices for the main player are ignored. Its position changes through the
            // enter-scene, move-reset, teleport, skill-teleport and relive handlers and through
            // failed move replies.
            if (t_AoIObject.IsMainPlayer())
            {
                return;
            }
            // The position is set first, and the object then moves toward target_pos, with x and y
            // taken from that vector.
            t_AoIObject.SetLocation(data.location);
            // 避免AOI显示错误
            t_AoIObject.SetMoveByTarget(data.target_pos.x, data.target_pos.y);
        }

        private void OnNetNotifyMove(NotifyMove data)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyMove can't find the aoiID:" + data.aoi_id);
                return;
            }
            
            if (t_AoIObject.IsMainPlayer())
            {
                return;
            }
            t_AoIObject.SetLocation(data.location);
            // The server direction is converted with MathLib.GetClientYaw before the object moves
            // along it.
            t_AoIObject.SetMoveByDir(MathLib.GetClientYaw(data.location.dir));
        }

        private void OnNetNotifyStop(NotifyStop data)
        {
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyStop can't find the aoiID:" + data.aoi_id);
                return;
            }

            if (t_AoIObject.IsMainPlayer())
            {
                return;
            }

            // Snaps to the final location, then stops.
            t_AoIObject.SetLocation(data.location);
            t_AoIObject.SetMoveByStop();
        }

        // 手动传送
        private void OnNetNotifyTeleport(NotifyTeleport data)
        {
            Log.Info("AoILogic.OnNetNotifyTeleport");
            AoIObject t_AoI = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoI == null)
            {
                Log.Error("AoILogic.OnNetNotifyTeleport can't find the aoiid:" + data.aoi_id);
                return;
            }

            // 判断方向位置
            Vector3 t_To = new Vector3(data.to_location.pos.x, 0, data.to_location.pos.y);
            // The facing comes from the jump itself. The vector from the current position to the
            // destination (x, 0, y) is turned into a yaw and converted to server form for the
            // stored location. It must be taken before SetMoveData replaces the old position.
            Vector3 t_dir = t_To - t_AoI.GetLocationEx().pos;
            // 传送消息没有方向，按移动方向设置朝向
            float t_YawFromDirection = MathLib.GetYawFromDirection3D(t_dir);
            MoveData t_mData = new MoveData();
            t_mData.location = data.to_location;
            t_mData.location.dir = MathLib.GetServerYaw(t_YawFromDirection);
            t_mData.move_op = 0;    

            t_AoI.SetMoveData(t_mData);

            // camera
            if (t_AoI.IsMainPlayer())
            {
                // For the main player, pathing continues with the next map link. The camera is
                // forced to the new spot unless is_camera_follow is set, and in an aux bot dungeon
                // the bot is restarted.
                PathController.Instance().DoNextMapLink();
                if (!data.is_camera_follow)
                {
                    CameraController.Instance().ForceUpdateCamera();
                }
                t_dir.y = 0;
                if (AuxBotLogic.Instance().IsAuxBotDungeon())
                {
                    AuxBotLogic.Instance().StartAuxbot(true);
                }
            }
        }


        /// <summary>
        /// Follows the NPC path for ladder costars. An object held for the id is reused only if it
        /// is a LadderCostar, with no template check; otherwise it is removed and a new one is
        /// created. No quest or NPC object listener is set here, only the buff and property
        /// listeners.
        /// </summary>
        private void _OnNetHandleLadderCostar(NotifyNpcAoIEnter _data)
        {
            // create
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetLeaveAoIObject(_data.aoi_id);

            // 判断是否已经创建
            LadderCostar t_costarNPC = null;
            if (t_AoIObject != null)
            {
                bool t_OK = false;
                if (!t_AoIObject.IsLadderCostar())
                {
                    t_OK = false;
                }
                else
                {
                    t_costarNPC = t_AoIObject as LadderCostar;
                    t_OK = t_costarNPC;
                }
                if (!t_OK)
                {
                    Log.Error(string.Format("AoILogic.OnNetHandleLadderCostar aoiID:{0} is not a npc, template:{1}", _data.aoi_id, _data.template_id));
                    AoIObjectManager.Instance().RemoveAoIObject(_data.aoi_id);
                    t_costarNPC = null;
                }
            }

            if (t_costarNPC != null)
            {
                t_costarNPC.Assign(_data);
                World.AoI.AoIObjectManager.Instance().ReEnterAoI(_data.aoi_id);
            }
            else
            {
                // create new npc
                t_costarNPC = World.AoI.AoIObjectManager.Instance().CreateAoIObject<LadderCostar>(_data.aoi_id);
                if (t_costarNPC == null)
                {
                    Log.Error("AoILogic.OnNetNotifyNpcAoIEnter create NPC failed:" + _data.aoi_id);
                    return;
                }
                t_costarNPC.Assign(_data);
            }

            t_costarNPC.SetUnitBuffLisener(BuffLogic.Instance());
            t_costarNPC.SetPropListener(this);
        }

        // 处理玩家的帮会信息
        private void OnNetNotifyMediumGuildData(NotifyMediumGuildData data)
        {
            // Updates a costar's guild id and name and refreshes its HUD name. When a team exists,
            // both are mirrored to the member entry as TEAM_MEMBER_GUID data.
            AoIObject t_AoIObject = World.AoI.AoIObjectManager.Instance().GetAoIObject(data.aoi_id);
            if (t_AoIObject == null)
            {
                Log.Error("AoILogic.OnNetNotifyMediumGuildData can't find the aoiObject:" + data.aoi_id);
                return;
            }
            Costar t_Costar = t_AoIObject as Costar;
            if (t_Costar == null)
            {
                Log.Error("AoILogic.OnNetNotifyMediumGuildData not a costar:" + data.aoi_id);
                return;
            }
            t_Costar.SetGuildID(data.mg_id);
            t_Costar.SetGuildName(data.mg_name);
            t_Costar.UpdateHudName();
            // try team
            if (World.WorldSingleton<World.TeamDataManager>.Instance().HasTeam())
            {
                World.TeamMember t_TeamMember = World.WorldSingleton<World.TeamDataManager>.Instance().GetTeamMember(t_Costar.GetRoleID(), false);
                if (t_TeamMember != null)
                {
                    t_TeamMember.UpdateData(GameDefine_Globe.TEAM_MEMBER_GUID, data.mg_id, data.mg_name);
                }
            }
        }

        private void OnNetNotifyNpcGuildID(NotifyNpcGuildID data)
        {
            // Stores the owning guild id on the NPC; a missing NPC is logged.
            NPC t_NPC = World.AoI.AoIObjectManager.Instance().GetAoIObject<NPC>(data.npc_aoi_id);
            if (t_NPC == null)
            {
                Log.Error("AoILogic.OnNetNotifyNpcGuildID can't find the npcID:" + data.npc_aoi_id);
                return;
            }
            t_NPC.SetBelongGuildID(data.guild_id);
        }

        /// <summary>
        /// 测试创建一个离线的NPC
        /// </summary>
        /// <param name="templateid">模板ID</param>
        public void CreateOfflineNPC(ushort templateid)
        {
            // Works only when GameConfig.Offline is set and the main player is valid. It builds a
            // NotifyNpcAoIEnter by hand at level 99, using the main player's facing and position,
            // with world x and z stored as pos.x and pos.y. It then feeds that message to the
            // normal handler, and the empty ladder_data list keeps it on the NPC path.
            if (!GameConfig.Offline)
            {
                return;
            }
            if (!World.AoI.MainPlayer.isValid)
            {
                return;
            }
            NotifyNpcAoIEnter _data = new NotifyNpcAoIEnter();
            _data.aoi_id = ++m_CostarIdMin;
            _data.template_id = templateid;
            _data.level = 99;
            _data.move_data = new TELNERIO.Common.Define.MoveData();
            _data.move_data.location = new TELNERIO.Common.Define.Location();
            _data.buffs = new List<TELNERIO.Common.BuffInstDef.BuffInst>();
            _data.ladder_data = new List<TELNERIO.Common.LadderInst.LadderInstForClient>();
            _data.move_data.location.dir = World.AoI.MainPlayer.Instance().GetLocationEx().dir;
            _data.move_data.location.pos = new TELNERIO.Common.Define.Vector2D();
            _data.move_data.location.pos.x = World.AoI.MainPlayer.Instance().GetLocationEx().pos.x;
            _data.move_data.location.pos.y = World.AoI.MainPlayer.Instance().GetLocationEx().pos.z;
            OnNetNotifyNpcAoIEnter(_data);
        }
        /// <summary>
        /// 处理服务器发来的伤害排行
        /// </summary>
        private void OnNetNotifyNpcTopDamage(NotifyNpcTopDamage data)
        {
            // Passes the top damage name and team flag to the NPC. An NPC that is not found is
            // ignored without logging.
            NPC pNpc = World.AoI.AoIObjectManager.Instance().GetAoIObject<NPC>(data.npc_aoi_id);
            if (pNpc == null)
            {
                return;
            }
            pNpc.SetTopDamage(data.top_damage_name.name, data.top_damage_name.is_team);
        }
    }
}
