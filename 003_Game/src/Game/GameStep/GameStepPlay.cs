/*
 * Runs the main in-game step: the constructor registers the gameplay logic singletons and hooks
 * the dialog manager's common-layer callback. OnEnter turns the camera on, clears role-creation
 * leftovers, fires the START_GAME event and reports the login to the external SDK. OnLeave shows
 * the loading screen and reloads the role-creation map. Update fires a periodic heartbeat event
 * and, once a map load reaches 100 percent, runs the scene-loaded sequence: the server is notified
 * and the main player's state is refreshed.
 */
using UnityEngine;
using TELNERIO.Proto;
using Engine.Utility;
using Game.GameLogic;
using Game.UI;
using TY.UI.AI;
using World;
using Engine;
using Game.External;
using VFS;
using Module;
using Game.Logic;
using Ark;
using Game.Control;
using AoI = World.AoI;
using CameraController = Game.Control.CameraController;

namespace Game.GameStep
{
	public class GameStepPlay : GameStepBase
	{
		/// <summary>
		/// Value the heartbeat countdown is reset to, in the same units as the fDeltaTime that
		/// Update receives.
		/// </summary>
		const float ClickIntervalTime = 300.0f; //常规点击间隔
		/// <summary>
		/// Countdown to the next START_GAME_HEART_BEAT event; it starts at the full interval, so
		/// the first heartbeat also waits a whole interval of summed delta time.
		/// </summary>
		float ClickTimeTick = 300.0f;
		
		public GameStepPlay()
		{
			m_strName = "GameStepPlay";

			// Plain assignment, so this replaces whatever handler commonLayerChange held before
			// rather than adding to it.
			DialogManager.Instance().commonLayerChange = OnCommonLayerChange;

            //玩法

            AddLogic(TutorialLogic.Instance());
			// Each AddLogic registers a singleton with this step through the inherited
			// GameStepBase; AoILogic and TutorialLogic from this list are also called directly in
			// Update.
			AddLogic(MainUILogic.Instance());
			AddLogic(AoILogic.Instance());
			AddLogic(TriggerLogic.Instance());
			AddLogic(RoleDataLogic.Instance());
			AddLogic(RoleReincarnateLogic.Instance());
			AddLogic(RoleImproveLogic.Instance());
			AddLogic(MartialArtLogic.Instance());
			AddLogic(ChantLogic.Instance());
			AddLogic(SkillLogic.Instance());
			AddLogic(PvPLogic.Instance());
			AddLogic(FactionLogic.Instance());
			AddLogic(CombatLogic.Instance());
			AddLogic(CDLogic.Instance());
			AddLogic(BuffLogic.Instance());
			AddLogic(QuestLogic.Instance());
			AddLogic(QuestAuxbotLogic.Instance());
			AddLogic(LoopQuestLogic.Instance());
			AddLogic(DailyQuestLogic.Instance());
			AddLogic(FactionQuestLogic.Instance());
			
			AddLogic(SystemButtonLogic.Instance());
			AddLogic(ActivityLogic.Instance());
            AddLogic(ActivityInviteLogic.Instance());
			AddLogic(WorldActivityLogic.Instance());
            AddLogic(ActivityNoticeLogic.Instance());
            AddLogic(BossLogic.Instance());
			AddLogic(MapLogic.Instance());
			AddLogic(CommercialLogic.Instance());
			AddLogic(RoleLimitLogic.Instance());
			AddLogic(DialogLogic.Instance());
			AddLogic(ChatLogic.Instance());
            AddLogic(ChatVoiceLogic.Instance());
            AddLogic(AuxBotLogic.Instance());
            AddLogic(AuxBotTutorialLogic.Instance());
			AddLogic(MailLogic.Instance());
			AddLogic(ItemLogic.Instance());
            AddLogic(AutoBuyLogic.Instance());
            AddLogic(CostarObserveLogic.Instance());
            AddLogic(ItemDetailLogic.Instance());
			AddLogic(ItemAutoUseLogic.Instance());
            AddLogic(ItemRemakeLogic.Instance());
            AddLogic(ItemComposeLogic.Instance());
            AddLogic(ItemSourceLogic.Instance());
            AddLogic(BagLogic.Instance());
			AddLogic(RepositoryLogic.Instance());
			AddLogic(EquipLogic.Instance());
			AddLogic(FriendLogic.Instance());
			AddLogic(TitleLogic.Instance());
			AddLogic(AutoUseTitleLogic.Instance());
			AddLogic(RepeatNameLogic.Instance());
			AddLogic(MailLogic.Instance());
			AddLogic(RightMenuLogic.Instance());
			AddLogic(LootLogic.Instance());
			AddLogic(SpellLogic.Instance());
			AddLogic(ShortCutLogic.Instance());
			AddLogic(ScenarioLogic.Instance());
			AddLogic(CutSceneLogic.Instance());
			AddLogic(BattleFieldLogic.Instance());
			AddLogic(BillboardLogic.Instance());
			AddLogic(AuctionLogic.Instance());
			AddLogic(TreasureHuntLogic.Instance());
            AddLogic(GuildJoinLogic.Instance());
            AddLogic(GuildCreateLogic.Instance());
            AddLogic(GuildApplyMemberLogic.Instance());
            AddLogic(GuildLogic.Instance());
			AddLogic(GuildTitleGrantLogic.Instance());
			AddLogic(RequestLogic.Instance());
            AddLogic(TeamLogic.Instance());
            AddLogic(VIPLogic.Instance());
            AddLogic(WingLogic.Instance());
            AddLogic(WingRemakeLogic.Instance());
			AddLogic(WingRemakeCheckLogic.Instance());
            AddLogic(FateLogic.Instance());
            AddLogic(FateEquipLogic.Instance());
            AddLogic(FateBagLogic.Instance());
            AddLogic(FateDetailLogic.Instance());
            AddLogic(PetLogic.Instance());
            AddLogic(PetRemakeCheckLogic.Instance());
            AddLogic(PetRemakeLogic.Instance());
            AddLogic(RideRemakeLogic.Instance());
			AddLogic(RidePreviewLogic.Instance());
			AddLogic(RideRemakeCheckLogic.Instance());
            AddLogic(FunctionOpenLogic.Instance());
            AddLogic(ShopLogic.Instance());
            AddLogic(MultiShopLogic.Instance());
            AddLogic(MallLogic.Instance());
            AddLogic(ConsumeNoticeLogic.Instance());
            AddLogic(ExchangeLogic.Instance());
            AddLogic(PulseLogic.Instance());
            AddLogic(LadderLogic.Instance());
            AddLogic(SystemConfigLogic.Instance());
            AddLogic(PayLogic.Instance());
            AddLogic(FirstPayLogic.Instance());
            AddLogic(PetEggRewardLogic.Instance());
            AddLogic(AntiAddictionLogic.Instance());

            //副本 方式 日常 个人 活动 队伍 剧情 元宝掉落 VIP掉落

            AddLogic(GameLevelLogic.Instance());
            AddLogic(VIPGameLevelLogic.Instance());
			AddLogic(ActivityGameLevelLogic.Instance());
			AddLogic(TeamGameLevelLogic.Instance());
			AddLogic(DramaGameLevelLogic.Instance());
			AddLogic(MaterialGameLevelLogic.Instance());
			AddLogic(CoupleGameLevelLogic.Instance());
			AddLogic(SealLogic.Instance());
            AddLogic(SocialHandleLogic.Instance());
            AddLogic(BrotherhoodLogic.Instance());
            AddLogic(CoupleLogic.Instance());
            AddLogic(RedPacketLogic.Instance());
			AddLogic(WelfareLogic.Instance());
            AddLogic(PetPayTutorialLogic.Instance());
            AddLogic(GiftLogic.Instance());

			//Web运营活动
			AddLogic(WebActivityLogic.Instance());
			AddLogic(WebActivityTriggerLogic.Instance());
            AddLogic(RandomShopLogic.Instance());
            AddLogic(WeekGiftLogic.Instance());

            AddLogic(SystemPredictLogic.Instance());

            //* 转职修改
            AddLogic(JobLogic.Instance());
            //* 转职修改

            //*小地图修改
            AddLogic(SmallMapLogic.Instance());
            //*小地图修改
            AddLogic(BigMapLogic.Instance());
            AddLogic(GuildScoreLogic.Instance());

            AddLogic(GuildDomainLogic.Instance());
            AddLogic(WorldTechLogic.Instance());

			AddLogic(GameContentLogic.Instance());
			AddLogic(PushNoticeLogic.Instance());
            //精准push通用入口
            AddLogic(AccuratePushLogic.Instance());
			//专属push
            AddLogic(SpecialPushLogic.Instance());
            AddLogic(AchievementLogic.Instance());
            AddLogic(GodWeaponLogic.Instance());
            AddLogic(TargetDamageRankLogic.Instance());

			//金光boss
            AddLogic(GoldBossLogic.Instance());

            AddLogic(ActivityRewardLogic.Instance());
            AddLogic(CraftProductLogic.Instance());
            AddLogic(RingLogic.Instance());
            AddLogic(BuffListLogic.Instance());
            AddLogic(ExamLogic.Instance());

            AddLogic(WeekActivityLogic.Instance());
            AddLogic(CallTeamMemberLogic.Instance());
            AddLogic(BillboardActivityLogic.Instance());
        }

		public override void OnEnter()
		{
			// UI preload and camera enabling happen before base.OnEnter; the cleanup, event and
			// SDK calls below happen after it.
			UIAssets.LoadPreload2();
			CameraController.Instance().SetEnable(true);
			base.OnEnter();

			//清除临时数据
			RoleCreateLogic.Instance().ClearRoleCreateData();
			
			//设置地图可以自动回收，这个在creatrole里面可能由于选择界面的打断而设置无效
			WorldSingleton<SceneManager>.Instance().SetCanGC(true);

			// Removes the asset bundle for map 508, the same map id that OnLeave loads again.
			VFS.AssetBundleManager.Instance().DeleteAsset("media/Map/508.dat", true);
			
			//玩法
			EventHelper.DoEvent(global::Game.External.event_id.START_GAME, null, null);

			// Both SDK calls come after the START_GAME event has been dispatched.
			ExtSDK.User().submitRoleInfo(1);

			ExtSDK.AdTrack().onLogin();
		}
		
		public override void OnLeave()
		{
			// The loading screen opens before the map load is requested; base.OnLeave runs last,
			// after the map load and the role-creation camera setup.
			LoadingLogic.Instance().OpenLoading();

			WorldSingleton<MapManager>.Instance().LoadMap(508u);

            RoleCreateLogic.Instance().InitCamera();

			base.OnLeave();
		}
		
		public override void Update(float fDeltaTime)
		{
			base.Update(fDeltaTime);

			// Worked example: with the interval at 300 and deltas of 100, the tick goes 200, 100,
			// 0, then -100, so the event fires on the fourth update. The tick is then reset to the
			// full 300, and the overshoot is dropped.
			ClickTimeTick -= fDeltaTime;
			if (ClickTimeTick < 0)
			{
				ClickTimeTick = ClickIntervalTime;
				EventHelper.DoEvent(global::Game.External.event_id.START_GAME_HEART_BEAT, null, null);
			}

			// This block only does work while a map load is in progress; its progress is read as
			// an integer percentage.
			if (WorldSingleton<MapManager>.Instance().IsLoading())
			{
				int iProgress = WorldSingleton<MapManager>.Instance().GetProgress();

				// While the load is below 100 the method returns at once, so none of the
				// scene-loaded steps run early.
				if( iProgress < 100 )
				{
					return ;
				}

				// The camera controller is asked to leave the old scene only if its instance
				// exists.
				if (CameraController.Instance() != null)
				{
					CameraController.Instance().OnLeaveScene();
				}

				// The main player's position is forced to refresh before the server is told the
				// scene has loaded.
				if (AoI.MainPlayer.isValid)
					AoI.MainPlayer.Instance().ForceUpdatePos();

				///向服务器发送加载完成
				C2SS_Common.NotifySceneLoaded cmd = new C2SS_Common.NotifySceneLoaded();
				// The notification carries the client's current tick count from ServerTime.
				cmd.client_tick = WorldSingleton<ServerTime>.Instance().GetTickCount();
				CommManager.Instance().Send(cmd);
				// Speed index goes back to 0 after each load. This call checks isValid, like the
				// calls just before and after.
				if (AoI.MainPlayer.isValid)
					AoI.MainPlayer.Instance().SetSpeedIndex(0);
				Module.Log.Info("通知服务器加载完毕");

				// After the server has been notified, the auto level-up check and the tutorial's
				// scene-loaded trigger run, both before EndLoading.
				AoILogic.Instance().CheckAutoLevelUp();
                TutorialLogic.Instance().OnTriggerSceneLoadComplete();

				// EndLoading is called inside this block, so the steps after it see the map
				// manager in its post-load state.
				WorldSingleton<MapManager>.Instance().EndLoading();

				// The ancient-map flag is read after EndLoading and applied only if the main
				// player is valid.
				if (AoI.MainPlayer.isValid)
					AoI.MainPlayer.Instance().SetInAncient(WorldSingleton<MapManager>.Instance().IsAncientMap());

                // The auto-ride check comes last in the sequence.
                MainPlayerController.Instance().CheckAutoRide();
            }

			return ;
		}
	}
}
