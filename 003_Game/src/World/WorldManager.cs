/*
 * Builds the list of world managers and drives them every frame. The constructor, run once through
 * Instance, registers a fixed sequence of managers, most of them WorldSingleton instances and some
 * obtained through their own Instance methods. It then finds the "Sword/World" GameObject and adds
 * a CommManager to it. Update calls Update on each registered manager in registration order, so
 * that order is also the per-frame update order. RegisterWorldMgr skips any manager already in the
 * list, so no manager is updated twice in one call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace World
{
	public class WorldManager
	{
		/// <summary>
		/// Looked up by path in the constructor and used only to hold the CommManager component.
		/// </summary>
		private GameObject _worldGo; // World GameObject
		private static WorldManager              _instance;
		/// <summary>
		/// Registration order here is the order in which Update is called each frame.
		/// </summary>
		private List<WorldBaseManager> _worldMgrList = new List<WorldBaseManager> ();
		public WorldManager ()
		{
			{
				// ServerTime is registered first, so it updates before every other manager in each
				// frame.
				RegisterWorldMgr(WorldSingleton<ServerTime>.Instance ());		//计时器
				RegisterWorldMgr(WorldSingleton<CameraShakeController>.Instance());
				RegisterWorldMgr(WorldSingleton<TriggerManager>.Instance());
				
				// World逻辑管理器
				RegisterWorldMgr(WorldSingleton<World.AoI.AoIObjectManager>.Instance());           // AoIObject管理管理器
				RegisterWorldMgr(WorldSingleton<World.AoI.ScenarioObjectManager>.Instance());      // 剧场AoIObject管理管理器
				RegisterWorldMgr(WorldSingleton<World.AoI.AoIFXManager>.Instance());               // AoIFX管理管理器
				RegisterWorldMgr(WorldSingleton<SceneManager>.Instance());                         // 场景管理器
				RegisterWorldMgr(WorldSingleton<MapManager>.Instance());
				RegisterWorldMgr(WorldSingleton<FlyObjectManager>.Instance());
				RegisterWorldMgr(WorldSingleton<SkillInstManager>.Instance());                     // 技能管理器
				RegisterWorldMgr(WorldSingleton<SpellInstManager>.Instance());                     // 法术管理器
				RegisterWorldMgr(WorldSingleton<CreateSkillManager>.Instance());                   // CreateSkill管理管理器
				RegisterWorldMgr(WorldSingleton<RoleLimitManager>.Instance());                   // 角色属性限制管理器
				RegisterWorldMgr(WorldSingleton<CDManager>.Instance());                            // CD Manager
				RegisterWorldMgr(WorldSingleton<QuestDataManager>.Instance());                     // QuestDataManager
				RegisterWorldMgr(WorldSingleton<LoopQuestDataManager>.Instance());
				RegisterWorldMgr(WorldSingleton<WorldActivityManager>.Instance());                 // WorldActivityManager
				RegisterWorldMgr(WorldSingleton<WebActivityManager>.Instance());                   // WebActivityManager
				RegisterWorldMgr(WorldSingleton<PKManager>.Instance());
				RegisterWorldMgr (World.Item.BagManager.Instance ());                   // 背包管理器
				RegisterWorldMgr (World.Item.EquipManager.Instance ());                 // 装备管理器
				RegisterWorldMgr (World.Item.CostarObserveManager.Instance ());         // 飞行坐骑观战管理器
				RegisterWorldMgr (World.Item.RepositoryManager.Instance ());            // 仓库管理器
				
				RegisterWorldMgr (WorldSingleton<World.Loot.LootObjectManager>.Instance ());      // 拾取对象管理器
				RegisterWorldMgr (WorldSingleton<World.Loot.LootFlyObjectManager>.Instance ());   // 拾取对象管理器
				RegisterWorldMgr (WorldSingleton<World.Loot.LootManager>.Instance ());      // 拾取对象管理器
				
				RegisterWorldMgr(WorldSingleton<FriendDataManager>.Instance());                            // Friend Data Manager
				RegisterWorldMgr(WorldSingleton<RepeatNameManager>.Instance());
				RegisterWorldMgr(WorldSingleton<MailInstManager>.Instance());
				RegisterWorldMgr(WorldSingleton<ChatInstManager>.Instance());
				RegisterWorldMgr(WorldSingleton<ChatItemManager>.Instance());
				RegisterWorldMgr(WorldSingleton<ChatFateManager>.Instance());
				RegisterWorldMgr(WorldSingleton<ChatVoiceManager>.Instance());
				RegisterWorldMgr(WorldSingleton<ShortCutManager>.Instance());

				RegisterWorldMgr(WorldSingleton<BillboardInstManager>.Instance());                            // 排行榜管理器

				// 阵营战
				RegisterWorldMgr(World.BattleField.FactionBattleFieldManager.Instance());					/// 战场管理器

				// 关卡系统
				RegisterWorldMgr(WorldSingleton<GameLevelManager>.Instance());
				RegisterWorldMgr(WorldSingleton<DramaGameLevelManager>.Instance());
				RegisterWorldMgr(WorldSingleton<TeamGameLevelManager>.Instance());

				//交易行
				RegisterWorldMgr(AuctionManager.Instance());
				RegisterWorldMgr(ConsignmentManager.Instance());
			
				RegisterWorldMgr(WorldSingleton<TeamDataManager>.Instance());                            // 组队对象管理器
				RegisterWorldMgr(WorldSingleton<NearbyTeamManager>.Instance());                            // 附近队伍管理器

				RegisterWorldMgr(WorldSingleton<VIPDataManager>.Instance());                            // VIP对象管理器
				RegisterWorldMgr(WorldSingleton<TitleManager>.Instance());                            // 称号管理器
				
				RegisterWorldMgr(WorldSingleton<RequestDataManager>.Instance());
				RegisterWorldMgr(WorldSingleton<World.Mall.MallInstManager>.Instance());                    // MallManager
				RegisterWorldMgr(WorldSingleton<MallBuyLimitManager>.Instance());                            // 商城购买限制管理器

				RegisterWorldMgr(WorldSingleton<WingManager>.Instance());                            // 坐骑管理器
				RegisterWorldMgr(WorldSingleton<World.Pulse.PulseInstManager>.Instance());                    // 经脉管理器

				RegisterWorldMgr(PetManager.Instance());                            // 坐骑管理器
				RegisterWorldMgr(WorldSingleton<RideActivateManager>.Instance());                            // 骑乘管理器

				RegisterWorldMgr(WorldSingleton<LadderInstManager>.Instance());
				RegisterWorldMgr(WorldSingleton<LadderReportManager>.Instance());

				// Calling these Instance methods creates the fate managers on first use;
				// FateEquipManager's constructor sizes its slot list at that point.
				RegisterWorldMgr(FateBagManager.Instance());                        // 缘分背包
				RegisterWorldMgr(FateEquipManager.Instance());                            // 缘分装备

                RegisterWorldMgr(WorldSingleton<GiftDataManager>.Instance());                            // 兑换码管理器
                RegisterWorldMgr(WorldSingleton<DailyGoalDataManager>.Instance());                            // 每日目标管理器
				RegisterWorldMgr(WorldSingleton<RandomShopManager>.Instance());                            // 限时商店管理器
                RegisterWorldMgr(WorldSingleton<PayDataManager>.Instance());                            // 累计充值数据管理器

				RegisterWorldMgr(WorldSingleton<World.Guild.GuildManorManager>.Instance());   //行会自管理器
				RegisterWorldMgr(WorldSingleton<World.Guild.GuildTechManager>.Instance());   //行会科技管理器
				RegisterWorldMgr(WorldSingleton<GuildTechEffectManager>.Instance());   //行会科技效果管理器
				RegisterWorldMgr(WorldSingleton<World.Guild.GuildActivityManager>.Instance()); // 行会活动
				RegisterWorldMgr(WorldSingleton<World.Guild.GuildDomainManager>.Instance());  // 行会领土
				RegisterWorldMgr(WorldSingleton<AccuratePushManager>.Instance());      //精准推送管理器
				RegisterWorldMgr(WorldSingleton<AchievementManager>.Instance());      //成就系统管理器
				
				RegisterWorldMgr(World.Social.CoupleManager.Instance());					 // 好友CoupleManager
				RegisterWorldMgr(World.Social.BrotherhoodManager.Instance());					 // Brotherhood
                
				RegisterWorldMgr(WorldSingleton<RedPacketManager>.Instance());                         // 红包管理
                RegisterWorldMgr(WorldSingleton<SealManager>.Instance());							   // 封印
			    // The field boss and gold boss rankings are separate instances, so each keeps its
			    // own lists, rank and score.
			    RegisterWorldMgr(FieldBossDamageManager.Instance());//伤害排行榜
			    RegisterWorldMgr(GoldBossDamageManager.Instance());//伤害排行榜
				RegisterWorldMgr(WorldSingleton<GodWeaponManager>.Instance());                         // 神兵管理
				
				RegisterWorldMgr(WorldSingleton<FactionManager>.Instance());                         //阵营管理器
			    RegisterWorldMgr(WorldSingleton<FactionOccupyManager>.Instance());                      //阵营占领战管理器

				RegisterWorldMgr(WorldSingleton<RingManager>.Instance());                               //婚戒管理器
				RegisterWorldMgr(WorldSingleton<ExamManager>.Instance());                               //答题管理器
				RegisterWorldMgr(WorldSingleton<CallTeamMemberManager>.Instance());                               //应受召唤管理器
				RegisterWorldMgr(WorldSingleton<BillboardActivityManager>.Instance());


				// GameObject.Find returns null when no active object exists at this path, and the
				// AddComponent call below would then throw. The scene object must therefore exist
				// before Instance is first called.
				_worldGo = GameObject.Find ("Sword/World");     //World GameObject
				
				// Attaching CommManager here means it exists as soon as WorldManager is created.
				_worldGo.AddComponent<CommManager> ();
			}
		}

		public static WorldManager Instance ()
		{
			return _instance ?? (_instance = new WorldManager ());
		}
		void RegisterWorldMgr (WorldBaseManager mgr)
		{
			// A manager that is already registered is ignored, which keeps one manager from being
			// updated twice per frame.
			if (_worldMgrList.IndexOf (mgr) == -1) {
				_worldMgrList.Add (mgr);
			}
		}

		public void Update (float timeElapsed)
		{
			// Entries are checked for null because RegisterWorldMgr does not reject a null
			// argument.
			foreach (WorldBaseManager mgr in _worldMgrList) {
				if (mgr != null) {
					mgr.Update (timeElapsed);
				}
			}
		}
	}
}
