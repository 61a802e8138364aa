/*
 * Drives the local player's skill casting on the client and replays server-broadcast casts for
 * every visible unit. A cast starts in UseSkill, which checks learning, cooldowns, resources and
 * target rules, picks or validates a target, may start pathing into range, and finally sends a
 * RequestCastSkill. The pending request id then blocks further casts until the local player's
 * chant or release notify, a failing reply or a one-second timeout clears it. The NotifySkillCast,
 * NotifySkillAct and ReplyCastSkill handlers drive chants, facing, projectiles and hit effects,
 * and after each of the local player's notifies a cached skill or the next auto basic attack is
 * tried. Update counts down the public cooldown, the request timeout and the basic-attack combo
 * window.
 */
using System.Reflection;
using System.Collections.Generic;
using TELNERIO.Proto.C2SS_SkillCast;
using TELNERIO.Proto.SS2C_SkillCast;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.C2SS_RemakeItem;
using World;
using World.AoI;
using AoI = World.AoI;
using Data;
using UnityEngine;
using Sheath;
using GameToLua;
using Game.Control;
using Module;
using Core.UI;
using Platform.UI;
using PKit;

namespace Game.GameLogic
{
	///<summary>
	///处理技能相关
	///</summary>
	public class SkillLogic : LogicBase, IPathControllerListener, IChantListener, AoI.IPetSkillCastListener, IFlyObjectListener
	{
		#region
		/// <summary>
		/// Filled on the first Instance call; the constructor that call runs registers the server
		/// message handlers, so no notify reaches this class before then.
		/// </summary>
		private static SkillLogic logic;
		#endregion
		/// <summary>
		/// Seconds, counted down in Update with the raw frame time; when it runs out
		/// ResetSkillDispTimer returns the basic-attack combo to its first step.
		/// </summary>
		private const float SKILL_DISPLAY_TIME = 2f;// 技能名显示时间
		private const float SKILL_PICK_RANGE = 15f;

		/// <summary>
		/// 技能之间的公共cd时间
		/// </summary>
		private int curPublicCD = 0;
		/// <summary>
		/// Milliseconds; ActivePublicCD copies it into curPublicCD, and GetSkillCD reports it as
		/// the maximum while the public cooldown is the longer one.
		/// </summary>
		private int defaultPublicCD = 0;

		/// <summary>
		/// 当前技能请求
		/// </summary>
		private ushort skillRequest = 0;
		/// <summary>
		/// 当前技能请求超时时间
		/// </summary>
		private int requestTimeOut = 0;

		/// <summary>
		/// 自动释放普通攻击
		/// </summary>
		private bool autoNormalAttack = false;

		/// <summary>
		/// 是否要缓存技能
		/// </summary>
		private bool needAddCache = false;

		/// <summary>
		/// 当前普通攻击序号
		/// </summary>
		private int nIndex = 0;

		/// <summary>
		/// 下一个普通技能ID
		/// </summary>
		private int nNextNomalSkillId = 0;

		/// <summary>
		/// 技能名显示计时
		/// </summary>
		private float skillNameDispTimer = 0f;

		/// <summary>
		/// 技能名是否已在吟唱开始时显示
		/// </summary>
		private bool needNotifyBegin = false;

		/// <summary>
		/// 技能缓存
		/// </summary>
		private SkillCache skillCache = new SkillCache();

		/// <summary>
		/// 技能目标对象
		/// </summary>
		private class SkillTargetObject
		{
			/// <summary>
			/// Lower values sort first in GetSkillTargetBySkillTemplate, so players (1) come before
			/// boss NPCs (2) and other NPCs (99) when candidates are in the same list.
			/// </summary>
			public const int TYPE_COSTAR = 1;// 玩家
			public const int TYPE_BOSS = 2;// NPCBoss
			public const int TYPE_OTHER = 99;// 其他目标
			/// <summary>
			/// Set by Reset; an entry keeps it when the unit is neither a player nor an NPC, which
			/// sorts it after every other type.
			/// </summary>
			public const int TYPE_INVALID = 100;// 自定义无效类型

			public AoI.AoIObject aoiObject;
			/// <summary>
			/// Horizontal distance from the main player with height ignored, used to order
			/// candidates of the same type.
			/// </summary>
			public float distance;
			public int targetType;

			public SkillTargetObject()
			{
			}

			/// <summary>
			/// 对象池
			/// </summary>
			private static List<SkillTargetObject> pool = new List<SkillTargetObject>();

			/// <summary>
			/// 从对象池获取
			/// </summary>
			public static SkillTargetObject FromPool()
			{
				// Takes the last pooled entry so removal needs no shifting; pooled entries were
				// already reset in ToPool, so only a newly built one needs Reset here.
				SkillTargetObject obj = null;
				if (pool.Count > 0)
				{
					obj = pool[pool.Count - 1];
					pool.RemoveAt(pool.Count - 1);
				}
				else
				{
					obj = new SkillTargetObject();
					obj.Reset();
				}
				return obj;
			}

			/// <summary>
			/// 返回对象池
			/// </summary>
			public static void ToPool(SkillTargetObject obj)
			{
				if (obj == null)
					return;
				// Reset runs before the duplicate test so even an entry already in the pool drops
				// its AoI reference; the IndexOf test keeps one object from sitting in the pool
				// twice and being handed out to two callers.
				obj.Reset();
				if (pool.IndexOf(obj) != -1)
					return;
				pool.Add(obj);
			}

			public SkillTargetObject Reset()
			{
				aoiObject = null;
				distance = 0f;
				targetType = TYPE_INVALID;
				return this;
			}
		}
		/// <summary>
		/// Scratch lists reused by each target search and emptied back into the pool after it;
		/// costars receives candidates inside the facing cone and npcs those outside it, whatever
		/// kind of unit they are.
		/// </summary>
		private List<SkillTargetObject> costars = new List<SkillTargetObject>();
		private List<SkillTargetObject> npcs = new List<SkillTargetObject> ();

		/// <summary>
		/// 技能目标检查的技能坐标
		/// </summary>
		private Vector3 tempSkillPos = new Vector3();

		#region 封包
		/// <summary>
		/// Hooks the chant-start, cast-reply and release messages to this object's handlers.
		/// </summary>
		public SkillLogic () 
		{
			MessageCenter.Instance ().Register<NotifySkillCast> (onSSNoitfySkillCast);
			MessageCenter.Instance ().Register<ReplyCastSkill> (onSSReplyCastSkill);
			MessageCenter.Instance ().Register<NotifySkillAct> (onSSNotifySkillAct);
		}
		#endregion

		/// <summary>
		/// Static scratch vectors shared by several methods: the first carries the server cast
		/// position in both notify handlers and the player's facing direction during target search,
		/// so its value only holds right after the line that sets it.
		/// </summary>
		private static Vector3 tempNotifySkillCastPos = new Vector3();
		private static Vector3 tempTargetDir = new Vector3();
		/// <summary>
		/// Lazily builds the single instance; every static entry point of the game reaches the
		/// skill state through it.
		/// </summary>
		public static SkillLogic Instance() 
		{
			if (logic == null) 
			{
				logic = new SkillLogic();
			}
			return logic;
		}
		
		/// <summary>
		/// 主动触发公共CD
		/// </summary>
		public void ActivePublicCD()
		{
			// Starts the shared cooldown that blocks every skill whose IsPublicCDEffect is true
			// until Update counts it down to zero.
			curPublicCD = defaultPublicCD;
		}

		/// <summary>
		/// 清除缓存
		/// </summary>
		public void ClearSkillCache ()
		{
			skillCache.Clear ();
		}

		/// <summary>
		/// 清除公共CD
		/// </summary>
		public void ClearPublicCD()
		{
			curPublicCD = 0;
		}

		// 服务器已取消正在释放的技能
		private void ClearCurSkillRequest()
		{
			// Looks the pending skill up before zeroing it so that a pending basic attack repeats
			// the SetLogicForbidMove call made when the request was sent.
			if (skillRequest != 0) 
			{
				SkillTemplate curSkill = SkillTemplateData.Instance().GetSkillTemplate(skillRequest);
				if (curSkill != null && curSkill.IsNormalAttack())
				{
					MainPlayer.Instance().SetLogicForbidMove();
				}
			}
			// Zeroing skillRequest ends IsCastRequesting, which lets the next CheckUseSkill pass;
			// the timeout is zeroed with it so Update stops counting.
			skillRequest = 0;
			requestTimeOut = 0;
		}

		/// <summary>
		/// 本地主角发起释放技能请求
		/// </summary>
		/// <param name="skillId">技能ID</param>
		/// <param name="targetID">目标</param>
		private void MainPlayerRequestCastSkill(ushort skillId, ulong targetID)
		{
			// A non-zero skillRequest makes IsCastRequesting true; it is cleared by the local
			// player's chant or release notify, a failed reply, or by Update after 1000 ms.
			skillRequest = skillId;// 转为特效时间后赋为0
			requestTimeOut = 1000;

			// Self-targeted skills never turn the player; others turn toward the target when its
			// object is in view.
			bool autoTargetFace = true;
			SkillTemplate skill = SkillTemplateData.Instance ().GetSkillTemplate (skillId);
			if (skill != null && skill.IsCastTargetSelf ()) 
			{
				autoTargetFace = false;
			}
			if (autoTargetFace && targetID != 0) 
			{
				AoI.AoIObject target = AoIObjectManager.Instance().GetAoIObject(targetID);
				if (target != null) 
					AoI.MainPlayer.Instance().SetFaceToTarget(target, true);
			}

			if (skill != null && skill.IsNormalAttack()) 
			{
				MainPlayer.Instance().SetLogicForbidMove();
			}

			MainPlayerController.Instance().ForceSyncMoveData();

			if (skill.IsSpecial())
			{
				SceneManager.Instance().BeginDarkScene();
			}

			CameraController.Instance().TweenPinchToFight();

			// The position comes from tempSkillPos, which the last target search left at zero when
			// it found a candidate and at a ground point ahead of the player otherwise; world z
			// becomes the protocol's y.
			RequestCastSkill castSkill = new RequestCastSkill();
			castSkill.skill_id = skillId;
			castSkill.op_aoi_id = targetID;
			castSkill.is_pet_skill = false;
			castSkill.pos = new TELNERIO.Common.Define.Vector2D ();
			castSkill.pos.x = tempSkillPos.x;
			castSkill.pos.y = tempSkillPos.z;
			CommManager.Instance().Send(castSkill);
		}

		/// <summary>
		/// 发起技能请求公共逻辑
		/// </summary>
		/// <param name="casterAoIID">释放对象</param>
		/// <param name="targetID">op_aoi_id</param>
		/// <param name="skillID">技能ID</param>
		/// <param name="pos">技能位置</param>
		private bool CastSkillBroadcast(ulong casterAoIID, ulong targetID, ushort skillID, ref Vector3 pos)
		{
			// Called for every caster's chant start; returns false when the template, caster
			// object or unit cast fails, true otherwise, though its one caller ignores the result.
			SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(skillID);
			if (template == null) 
			{
				return false;
			}
			// Pet skills are announced with the owner's id as caster: the owner turns to the
			// target, the owner's pet plays the chant when the skill has one, and the method ends
			// there.
			if (template.IsPetSkill())
			{
				AoI.Player caster = AoIObjectManager.Instance().GetPlayerObject(casterAoIID);
				if (caster != null)
				{
					if (casterAoIID != targetID)
					{
						caster.SetFaceToTarget(targetID, false);
					}
					AoI.Pet pet = caster.GetPlayerPet();
					if (pet != null && template.ChantID != 0)
					{
						bool displayModel = caster.IsShowUnitModel();
						AoIObject target = AoIObjectManager.Instance().GetAoIObject(targetID);
						// Chant visuals run when the owner's model is shown or when the local
						// player is the target.
						bool targetIsMainPlayer = target != null ? target.IsMainPlayer() : false;
						pet.BeginChant(skillID, targetID, ref pos, this, displayModel || targetIsMainPlayer);
					}
				}
				return true;
			}
			
			// For the local player the server has now accepted the cast, so the pending request
			// ends and the client-side chant bar starts.
			if (casterAoIID == MainPlayer.Instance().GetAoIID()) 
			{
				ClearCurSkillRequest();

				if (template.ChantID != 0)
				{
					ChantLogic.Instance().StartChant(template.ChantID, template.SkillTemplateID, this, targetID);
				}
			}

			// From here on the caster may be any unit in view; a missing or non-unit object stops
			// the visuals.
			AoIObject aoiObj = AoIObjectManager.Instance().GetAoIObject(casterAoIID);
			if (aoiObj == null) 
			{
				return false;
			}
			if (!aoiObj.IsUnit ()) 
			{
				return false;
			}

			// Turns toward a distinct target; with no target and a non-self skill the unit turns
			// toward the ground position instead.
			if (casterAoIID != targetID && targetID != 0) 
			{
				aoiObj.SetFaceToTarget(targetID, false);
			}
			if (targetID == 0 && !template.IsCastTargetSelf ())
			{
				aoiObj.SetFaceToPosition(ref pos, true);
			}
			
			// Every chanting unit plays its chant, the local player included, on top of the chant
			// bar started above.
			if (template.ChantID != 0)
			{
				AoI.Unit unit = aoiObj as AoI.Unit;
				if (unit == null)
				{
					return false;
				}

				bool displayModel = unit.IsShowUnitModel();
				bool targetIsMainPlayer = false;
				if (targetID != 0)
				{
					AoIObject target = AoIObjectManager.Instance().GetAoIObject(targetID);
					targetIsMainPlayer = target != null ? target.IsMainPlayer() : false;
				}
				unit.BeginChant(skillID, targetID, ref pos, this, displayModel || targetIsMainPlayer);
			}

			// Refreshes the chant bar of the player's selected target when that target is this
			// caster.
			if (template.ChantID != 0 && casterAoIID == AoILogic.Instance().GetTarget())
			{
				MainUILogic.Instance().UpdateTargetChantBar();
			}

            // 如果操作对象为宠物，则通知宠物当前目标
			if (template.IsNegative)
			{
				AoI.Player caster = aoiObj as AoI.Player;
				if (caster != null && caster.GetAoIID() != targetID)
				{
					AoI.Pet pet = caster.GetPlayerPet();
					if (pet != null)
					{
						pet.SetCastTarget(targetID);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// 返回技能CD进度:公共CD生效且大于技能剩余CD时返回公共CD
		/// </summary>
		/// <param name="skillID"></param>
		/// <param name="maxCD"></param>
		/// <param name="remainCD"></param>
		/// <returns></returns>
		public bool GetSkillCD (ushort skillID, out int maxCD, out int remainCD)
		{
			// Both outputs stay zero whenever the method returns false.
			maxCD = remainCD = 0;
			SkillInstEx skillIns = WorldSingleton<SkillInstManager>.Instance().GetSkillInst(skillID);
			if (skillIns == null) 
			{
				return false;
			}
			SkillTemplate skill = skillIns.skillTemplate;
			if (skill == null) 
			{
				return false;
			}
			// The public cooldown is reported only when the skill obeys it and it is longer.
			// Example: remainCD 300, curPublicCD 800, defaultPublicCD 1000 reports 1000 and 800;
			// once curPublicCD drops below 300 the skill's own values are reported.
			if (skill.IsPublicCDEffect () && curPublicCD > skillIns.remainCD) 
			{
				maxCD = defaultPublicCD;
				remainCD = curPublicCD;
			}
			else
			{
				maxCD = skillIns.maxCD;
				// remainCD is truncated to whole milliseconds for the caller.
				remainCD = (int)skillIns.remainCD;
			}
			return true;
		}

		// 飞行完成
		public void OnFlyEnd(ulong casterAoiID, ulong targetAoiID, ulong skillID) 
		{
			// Called directly from DoSkillAct for skills without flight speed and as the
			// IFlyObjectListener callback for projectiles created there; the id is narrowed from
			// ulong to ushort and any zero id ends the call.
			ushort curSkillID = (ushort)skillID;
			if (curSkillID == 0 || casterAoiID == 0 || targetAoiID == 0) 
			{
				return;
			}
			AoIObject casterAoi = AoIObjectManager.Instance().GetAoIObject(casterAoiID);
			if (casterAoi == null || !casterAoi.IsUnit())
			{
				return;
			}
			AoI.Unit casterUnit = casterAoi as AoI.Unit;
            if (casterUnit == null)
            {
                return;
            }
            bool displayModel = casterUnit.IsShowUnitModel();
            // With FX hidden, hits from other players and from pets are not shown unless the local
            // player is the target.
            if (!AoIObjectManager.Instance().IsFXVisible())
            {
				if (casterUnit.IsCostar() || casterUnit.IsPet()) 
				{
					displayModel = false;
				}
            }

			AoIObject targetAoi = AoIObjectManager.Instance().GetAoIObject(targetAoiID);
			if (targetAoi == null || !targetAoi.IsUnit())
			{
				return;
			}
			AoI.Unit target = targetAoi as AoI.Unit;
			if (target == null)
			{
				return;
			}

			if (displayModel || target.IsMainPlayer()) 
			{
				// Plays the hit reaction on the target unit only; damage numbers are not handled
				// here.
				target.SkillActTarget(curSkillID);
			}
		}

		// 当前读条被打断
		public void OnChantInterrupt() 
		{
			// The public cooldown is refunded only if a chant is still active at this point; the
			// cache and auto attack are dropped in every case.
			if (ChantLogic.Instance().IsChanting())
			{
				ClearPublicCD();
			}
			ClearSkillCache();
			SetAutoNormalAttack(false);
		}

		#region 供SkillInstManager调用的接口
		/// <summary>
		/// CheckUseSkill sets it when a cast is blocked only by a pending request, a chant, a
		/// channel or a stiff state; UseSkill resets it before every check and SetSkillCache reads
		/// it.
		/// </summary>
		public void SetNeedAddCache(bool value)
		{
			needAddCache = value;
		}
		
		public bool GetNeedAddCache()
		{
			return needAddCache;
		}

		/// <summary>
		/// Remaining public cooldown in milliseconds, zero when none is running.
		/// </summary>
		public int GetPublicCD()
		{
			return curPublicCD;
		}
		#endregion

		#region 更新
		public override void Update (float elapse)
		{
			base.Update (elapse);
			// Converts the frame time to whole milliseconds by truncation: a 0.0166 s frame counts
			// as 16 ms.
			int elapseInt = (int)(elapse * 1000f);
			if (skillNameDispTimer > 0)
			{
				skillNameDispTimer -= elapse;
				if (skillNameDispTimer <= 0)
				{
					ResetSkillDispTimer ();
				}
			}
			// 公共CD
			if (curPublicCD > 0) 
			{
				// When the public cooldown ends the cache is cleared, so a skill queued during the
				// cooldown is dropped unless a notify cast it first.
				curPublicCD -= elapseInt;
				if (curPublicCD <= 0) 
				{
					curPublicCD = 0;
					ClearSkillCache();
				}
			}

			// 当前技能请求
			if (skillRequest > 0 && requestTimeOut > 0) 
			{
				requestTimeOut -= elapseInt;
				if (requestTimeOut <= 0) 
				{
					// The request id is logged before ClearCurSkillRequest zeroes it.
					Log.Error(string.Format("SkillLogic.Update skillRquest {0} time out", skillRequest));
					ClearCurSkillRequest();
				}
			}
		}

		private void ResetSkillDispTimer()
		{
			// The next UseNormalAttack uses combo step 0 again.
			nIndex = 0;
			nNextNomalSkillId = 0;
		}
		#endregion

		/// <summary>
		/// 设置自动释放普通攻击
		/// </summary>
		/// <param name="value"></param>
		public void SetAutoNormalAttack (bool value)
		{
			// Repeated calls with the same value do nothing, so one basic attack at the current
			// selection is fired only on the change from off to on.
			if (autoNormalAttack == value) 
			{
				return;
			}
			autoNormalAttack = value;
			if (autoNormalAttack) 
			{
				ulong target = AoILogic.Instance ().GetTarget ();
				// Uses the dynamic-target flag, so the attack may pick its own target and change
				// the selection.
				UseNormalAttack (target, false, false, false, true);
			}
		}

		/// <summary>
		/// 是否自动释放普通攻击
		/// </summary>
		/// <returns></returns>
		public bool GetAutoNormalAttack ()
		{
			return autoNormalAttack;
		}

		/// <summary>
		/// 设置技能缓存，把当前技能保存起来待下次机会后尝试使用
		/// </summary>
		/// <param name="skillTemplate"></param>
		public void SetSkillCache (SkillTemplate skillTemplate, ulong targetAoIID)
		{
			if (skillTemplate == null) 
			{
				return;
			}
			// When the last CheckUseSkill did not ask for caching, a failed cast also wipes any
			// older cached skill.
			if (!GetNeedAddCache ()) 
			{
				ClearSkillCache ();
				return;
			}
			if (skillTemplate.CanCache ()) 
			{
				// Only one skill is held; a newer cacheable skill replaces the older one, and the
				// target argument is not stored.
				skillCache.skillID = skillTemplate.SkillTemplateID;
			}
		}
		
		[Obfuscation(Exclude = true)]
		private bool UseSkillTargetCheck(SkillTemplate skillTemplate, ref ulong targetAoIID, bool warning = true)
		{
			if (skillTemplate == null) 
			{
				return false;
			}
			// With no explicit target the current selection is used; with neither, the check
			// passes and the cast goes out without a target.
			if (targetAoIID == 0)
			{
				targetAoIID = AoILogic.Instance().GetTarget();
			}
			if (targetAoIID == 0) 
			{
				return true;
			}
			// When DebugLogic turns client pre-checks off, all target rules are left to the
			// server.
			if (!DebugLogic.Instance().GetClientPreCheck()) 
			{
				return true;
			}
			AoIObject target = AoIObjectManager.Instance().GetAoIObject(targetAoIID);
			if (target == null) 
			{
				return false;
			}
			AoI.Unit targetUnit = null;
			bool targetDead = false;
			if (target.IsUnit()) 
			{
				targetUnit = target as AoI.Unit;
				targetDead = targetUnit.IsDead();
				// Skills of the HUNKER catalogue need the target to be in that state too.
				if (skillTemplate.SkillCatalogue == (byte)NewSkillTab.SkillCatalogue.HUNKER && !targetUnit.IsHunker()) 
				{
					if (warning)
					{
						Log.Error("SkillLogic.UseSkillTargetCheck no hunker");
					}
					return false;
				}
			}

			bool targetIsNoCombatNPC = false;
			if (target.IsNPC())
			{
				AoI.NPC npc = target as AoI.NPC;
				targetIsNoCombatNPC = npc.IsNoCombatNPC();
				// Pet NPCs are rejected here for every target type.
				if (npc.IsPetNPC())
				{
					return false;
				}
			}

			bool targetIsDuel = false;
			if (target.IsCostar()) 
			{
				Costar targetCostar = target as Costar;
				targetIsDuel = targetCostar.IsDuel();
			}

			// 在保护地图中对非决斗玩家释放攻击技能时，需要二次确认
			bool needConfirm = skillTemplate.IsNegative && target.IsCostar() && !targetIsDuel && WorldSingleton<MapManager>.Instance().IsProectedMap();

			// OperateTargetType may rewrite targetAoIID: 1 forces the player, 5 to 7 fall back to
			// the player when the selection does not fit, the other listed types reject an unfit
			// target, 0 keeps it, and unknown values are logged and kept. Example: type 5 with a
			// hostile player selected casts on the caster instead.
			switch (skillTemplate.OperateTargetType) 
			{
			case 1: // 持有者
				targetAoIID = AoI.MainPlayer.Instance().GetAoIID();
				break;
			case 2: // 所有非敌对玩家，含自己
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetDeadValid(targetDead, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsCostar() && !IsEnemy(target),warning)) 
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
			case 3: // 所有可战斗的非敌对NPC
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetDeadValid(targetDead, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsNPC() && !targetIsNoCombatNPC && !IsEnemy(target), warning))
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
			case 4: // 所有非任务NPC和非自己玩家
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetDeadValid(targetDead, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsUnit() && !targetIsNoCombatNPC && !target.IsMainPlayer() && !IsEnemy(target), warning)) 
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
			case 5: // 玩家或角色
				// Fallback types never fail in the switch; a missing, dead or hostile selection
				// simply becomes the player.
				if (target && target.IsCostar() && !targetDead && !IsEnemy(target)) 
				{
					targetAoIID = target.GetAoIID();
				}
				else
				{
					targetAoIID = AoI.MainPlayer.Instance().GetAoIID();
				}
				break;
			case 6: // 玩家或角色，含自己
				if (target && target.IsCostar() && !targetDead)
				{
					targetAoIID = target.GetAoIID();
				}
				else
				{
					targetAoIID = AoI.MainPlayer.Instance().GetAoIID();
				}
				break;
			case 7: // 非任务NPC和玩家，否则为自己
				if (target && target.IsUnit() && !targetIsNoCombatNPC && !targetDead && !IsEnemy(target))
				{
					targetAoIID = target.GetAoIID();
				}
				else
				{
					targetAoIID = AoI.MainPlayer.Instance().GetAoIID();
				}
				break;
			case 8: // 所有玩家，敌对关系，二次确认
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetDeadValid(targetDead, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsCostar() && !IsFriendly(target), warning)) 
				{
					return false;
				}
				// In a protected map a hostile skill against a player who is not in a duel is
				// refused here.
				if (!CheckNeedConfirmValid(needConfirm, warning)) 
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
			case 9: // 所有非任务NPC，敌对关系，二次确认
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetDeadValid(targetDead, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsNPC() && !targetIsNoCombatNPC && !IsFriendly(target), warning)) 
				{
					return false;
				}
				if (!CheckNeedConfirmValid(needConfirm, warning)) 
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
			case 10: // 所有非任务NPC和非自己玩家，敌对关系，二次确认
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetDeadValid(targetDead, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsUnit() && !targetIsNoCombatNPC && !target.IsMainPlayer() && !IsFriendly(target), warning)) 
				{
					return false;
				}
				if (!CheckNeedConfirmValid(needConfirm, warning)) 
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
			// The only type that requires a dead target, and hostility is still excluded.
			case 11: // 死亡的非敌对玩家
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsCostar() && targetDead && !IsEnemy(target),warning)) 
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
			case 13: // 所有玩家
				if (!CheckTargetValid(target, warning)) 
				{
					return false;
				}
				if (!CheckTargetDeadValid(targetDead, warning)) 
				{
					return false;
				}
				if (!CheckTargetValid(target.IsCostar(), warning)) 
				{
					return false;
				}
				targetAoIID = target.GetAoIID();
				break;
            case 14: // 敌对或者未标记玩家或非任务NPC
                if (!CheckTargetValid(target, warning))
                {
                    return false;
                }
                if (!CheckTargetDeadValid(targetDead, warning))
                {
                    return false;
                }
                if (!CheckTargetValid(target.IsUnit() && !targetIsNoCombatNPC && !target.IsMainPlayer(), warning))
                {
                    return false;
                }
                targetAoIID = target.GetAoIID();
                break;
			case 0:
				break;
			default:
				Log.Error("SkillLogic.UseSkillTargetCheck unhandle targetType:" + skillTemplate.OperateTargetType);
				break;
			}
			// Re-reads the object because the switch may have replaced the id with the player's
			// own.
			target = AoIObjectManager.Instance().GetAoIObject(targetAoIID);
			if (!CheckTargetValid(target, warning)) 
			{
				return false;
			}
			if (!target.IsUnit()) 
			{
				Log.Error("SkillLogic.UseSkillTargetCheck target not a unit");
				return false;
			}
			targetUnit = target as AoI.Unit;
			if (!CheckTargetValid(target, warning))
			{
				return false;
			}
			// The level floor applies to both sides; the caster is checked first, so that message
			// wins when both are too low.
			if (target.IsCostar () && skillTemplate.IsNegative) 
			{
				if (MainPlayer.Instance().GetLevel() < GlobalValueData.CAN_ATTACK_LEVEL) 
				{
					if (warning)
						SystemInfoManager.Instance().ShowSystemInfo ((int)SYSTEM_TIPS.CAN_ATTACK_MAIN_LEVEL);
					return false;
				}
				Costar costar = target as Costar;
				if (costar && costar.GetLevel() < GlobalValueData.CAN_ATTACK_LEVEL) 
				{
					if (warning)
						SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.CAN_ATTACK_TARGET_LEVEL);
					return false;
				}
			}

			if (skillTemplate.IsCapture())
			{
				// Capture skills need an NPC whose template is marked as a pet; this first check
				// always warns, whatever the warning flag says.
				if (!CheckTargetValid(target.IsNPC(), true))
				{
					return false;
				}
				NPC npc = target as NPC;
				if (!CheckTargetValid(npc, warning))
				{
					return false;
				}
				NPCTemplate npcTemplate = npc.GetNPCTemplate();
				if (npcTemplate == null || !npcTemplate.IsPet())
				{
					return false;
				}
			}

			// The local player may still target itself while units are forbidden from being
			// picked.
			if (targetUnit.IsForbidPick () && !targetUnit.IsMainPlayer()) 
			{
				if (warning)
				{
					Log.Error("forbid pick");
				}
				return false;
			}
			// A missing required buff always logs, even when warnings are off.
			if (skillTemplate.TargetRequireBuffID != 0 && !targetUnit.HasBuff (skillTemplate.TargetRequireBuffID)) 
			{
				Log.Error(" no buff:" + skillTemplate.TargetRequireBuffID);
				return false;
			}
			
			return true;
		}

		private bool IsFriendly(AoIObject target)
		{
			return target.IsFriendly ();
		}

		private bool IsEnemy(AoIObject target)
		{
			return target.IsHostile();
		}

		[Obfuscation(Exclude = true)]
		private bool CheckTargetValid<T>(T obj, bool warning = true)
		{
			if (obj == null) 
			{
				if(warning)
					SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.TARGET_NULL);
				return false;
			}
			return true;
		}

		private bool CheckTargetValid(bool valid, bool warning = true)
		{
			if (!valid) 
			{
				if (warning) 
				{
					SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.TARGET_INVALID);
				}
				return false;
			}
			return true;
		}

		private bool CheckTargetDeadValid(bool isTargetDead, bool warning = true)
		{
			if (isTargetDead) 
			{
				if (warning) 
				{
					Log.Error(" dead");
				}
				return false;
			}
			return true;
		}

		private bool CheckNeedConfirmValid(bool needConfirm, bool warning = true)
		{
			if (needConfirm) 
			{
				if (warning) 
				{
					Log.Error("forbid negative");
				}
				return false;
			}
			return true;
		}

		private void onSSReplyCastSkill(ReplyCastSkill data)
		{
			SkillTemplate skillTemplate = null;
			if (data.skill_id != 0)
			{
				skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(data.skill_id);
			}
			// Any reply for a pet skill restarts the local pet's attack timer, whatever the
			// result.
			if (skillTemplate != null && skillTemplate.IsPetSkill())
			{
				Pet pet = MainPlayer.Instance().GetPlayerPet();
				if (pet != null)
				{
					pet.ResetAttackTime();
				}
			}
			// Success and the public-cooldown-not-ended code show no message; every other code
			// goes through HandleCastErrorCode.
			switch (data.skill_result)
			{
			case SkillErrorCode.OK:
				break;
			case SkillErrorCode.COMMONCD_NOT_END:
				break;
			default:
				HandleCastErrorCode(data.skill_id, data.skill_result);
				break;
			}

			if(data.skill_result != SkillErrorCode.OK)
			{
				// For the player's own skills a failure drops the pending request, interrupts the
				// chant and refunds the public cooldown so the next input is not blocked.
				bool isPetSkill = (skillTemplate != null && skillTemplate.IsPetSkill());
				if (!isPetSkill)
				{
					ClearCurSkillRequest();
					ChantLogic.Instance().InterruptChant(false);
					ClearPublicCD();
				}

				if (data.skill_result == SkillErrorCode.COMMONCD_NOT_END && GetAutoNormalAttack())
				{
					// 可能是服务器和客户端公共cd不同步了
					CheckSkillCache();
				}
			}
		}

		private void HandleCastErrorCode(ushort skillid, ushort result)
		{
			switch (result)
			{
			// Remake failures arrive on the skill reply; each shows its tip and tells
			// ItemRemakeLogic the remake failed. Other codes are only logged.
			case SkillErrorCode.ADVANCE_REMAKE_LEVEL_NOT_ENOUGH:
				SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.REMAKE_LEVEL_NOT_ENOUGH);
				ItemRemakeLogic.Instance().OnRemakeFailed();
				break;
			case SkillErrorCode.ADVANCE_REMAKE_EQUIPTYPE_ERR:
				SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.REMAKE_EQUIPTYPE_ERROR);
				ItemRemakeLogic.Instance().OnRemakeFailed();
				break;
			case SkillErrorCode.ADVANCE_REMAKE_COMPOSITETYPE_ERR:
				SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.REMAKE_COMPOSITETYPE_ERROR);
				ItemRemakeLogic.Instance().OnRemakeFailed();
				break;
			case SkillErrorCode.ADVANCE_REMAKE_LEVEL_EXCEED_LIMIT:
				SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.NEXT_LEVEL_ITEM_NOT_MATCH);
				ItemRemakeLogic.Instance().OnRemakeFailed();
				break;
			default:
				Log.Error ("SkillLogic.HandleCastErrorCode unhandle code:" + result);
				break;
			}
		}

		// 技能开始吟唱
		private void onSSNoitfySkillCast (NotifySkillCast data)
		{
			// 服务器广播角色的实时技能位置
			tempNotifySkillCastPos.Set(data.pos.x, 0, data.pos.y);
			// Server x and y become world x and z with height 0; the shared scratch vector is
			// passed by reference and changes on the next notify or target search.
			CastSkillBroadcast(data.caster_aoi_id, data.op_aoi_id, data.skill_id, ref tempNotifySkillCastPos);
			if (data.caster_aoi_id == MainPlayer.Instance().GetAoIID())
			{
				// beginChant true arms needNotifyBegin, so the release notify of the same cast
				// does not show the name a second time.
				ShowSkillName(data.skill_id, true);
			}

			if (data.caster_aoi_id == MainPlayer.Instance().GetAoIID()) 
			{
				// A cached skill the server has just started is dropped, then the cache or auto
				// attack gets another try.
				if (data.skill_id == skillCache.skillID)
				{
					skillCache.Clear();
				}
				CheckSkillCache();
			}
		}

		/// <summary>
		/// Stores the shortcut bar's successor of a basic-attack skill in nNextNomalSkillId; other
		/// skills leave it untouched.
		/// </summary>
		private void SetNormalSkillIndex(ushort skillId)
		{
			SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(skillId);
			if (template != null)
			{
				if (template.IsNormalAttack())
				{
					nNextNomalSkillId = WorldSingleton<ShortCutManager>.Instance().GetNextNormalSkillID(skillId);
				}
			}
		}

		public void ShowSkillName(ushort skillId, bool beginChant = false)
		{
			// Calls pair up: one with beginChant true shows the name and sets the flag, the next
			// only clears it. Example: a chanted attack shows its name at chant start and stays
			// silent at release, while an instant skill shows it at release.
			if (needNotifyBegin)
			{
				needNotifyBegin = false;
				return;
			}
			needNotifyBegin = beginChant;
			SkillTemplate curSkill = SkillTemplateData.Instance().GetSkillTemplate (skillId);
			// Only physical or spell attack skills show a name; any other skill has still updated
			// the flag above.
			if (curSkill.SkillType == (byte)NewSkillTab.SkillType.PHYSICS ||
				curSkill.SkillType == (byte)NewSkillTab.SkillType.SPELL) // 物理技能和法术技能才显示技能名
			{
				if (curSkill.SkillCatalogue == (byte)NewSkillTab.SkillCatalogue.ATTACK)   // 只有攻击技能才显示技能名
				{
					MainUILogic.Instance().ShowSkillName(curSkill.Name);
				}
			}
		}

		private void onSSNotifySkillAct (NotifySkillAct data)
		{
			if (data.caster_aoi_id == MainPlayer.Instance().GetAoIID()) 
			{
				ShowSkillName(data.skill_id);
			}
			tempNotifySkillCastPos.Set(data.pos.x, 0, data.pos.y);
			DoSkillAct(data.caster_aoi_id, data.op_aoi_id, ref tempNotifySkillCastPos, data.skill_id);

			if (data.caster_aoi_id == MainPlayer.Instance().GetAoIID()) 
			{
				if (data.skill_id == skillCache.skillID)
				{
					skillCache.Clear();
				}
				SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(data.skill_id);
				if (template != null)
				{
					// Each local basic-attack release restarts the two-second combo window and
					// moves the combo index to the step after the one just used.
					if (template.IsNormalAttack())
					{
						skillNameDispTimer = SKILL_DISPLAY_TIME;
						AutoAddNomalSkillIndex(data.skill_id);
					}
				}

				CheckSkillCache();
			}
		}

		public void OnNetNotifyCombatResult(NotifyCombatResult data)
		{
			// 技能效果暂时只有COMMON类型
			if (data.result_type != CombatResultType.COMMON) 
			{
				return;
			}
			// Only COMMON results with both a template and a display entry play hits; the id is
			// narrowed to a ushort skill id.
			SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate((ushort)data.id);
			if (skillTemplate == null) 
			{
				return;
			}
			SkillDisplay skillDisplay = SkillDisplayData.Instance().GetSkillDisplay((ushort)data.id);
			if (skillDisplay == null)
			{
				return;
			}

			AoIObject casterObj = AoIObjectManager.Instance().GetAoIObject(data.caster_aoi_id);
			if (casterObj == null || !casterObj.IsUnit())
			{
				return;
			}
            AoI.Unit casterUnit = casterObj as AoI.Unit;
            if (casterUnit == null)
            {
                return;
            }
            bool displayModel = casterUnit.IsShowUnitModel();

			// Each result node is one target; targets out of view or not units are skipped without
			// stopping the loop.
			for (int index = 0; index < data.results.Count; index++) 
			{
				CombatResultNode resultNode = data.results[index] as CombatResultNode;
				AoIObject targetObj = AoIObjectManager.Instance().GetAoIObject(resultNode.target_aoi_id);
				if (targetObj == null || !targetObj.IsUnit()) 
				{
					continue;
				}
				AoI.Unit targetUnit = targetObj as AoI.Unit;
				if (targetUnit == null) 
				{
					continue;
				}

				bool targetIsMainChar = targetObj.IsMainPlayer();
				// Hit effects play when the caster's model is shown or when the local player is
				// hit.
				if (displayModel || targetIsMainChar) 
				{
					targetUnit.SkillHit(skillDisplay, skillTemplate.IsNegative, casterUnit);
				}
			}

			// 如果操作对象为宠物，则通知宠物当前目标
			if (skillTemplate.IsNegative)
			{
				AoI.Player caster = casterUnit as AoI.Player;
				if (caster != null)
				{
					AoI.Pet pet = caster.GetPlayerPet();
					// Only the first result's target is passed to the caster's pet.
					if (pet != null && data.results.Count > 0)
					{
						pet.SetCastTarget(data.results[0].target_aoi_id);
					}
				}
			}
		}
		
		// 技能释放
		public void DoSkillAct (ulong casterAoiID, ulong targetAoiID, ref Vector3 skillPos, ushort skillId)
		{
			SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(skillId);
			if (template == null) 
			{
				return;
			}
			bool isPetSkill = template.IsPetSkill();
			// The local player's own release closes the pending request and ends the chant bar;
			// pet skills leave both untouched.
			if (casterAoiID == MainPlayer.Instance().GetAoIID() && !isPetSkill)
			{
				ClearCurSkillRequest();
				ChantLogic.Instance().EndChant();
			}
			AoIObject casterAoI = AoIObjectManager.Instance().GetAoIObject(casterAoiID);
			if (casterAoI == null || !casterAoI.IsUnit())
			{
				return;
			}
			// A pet NPC casting is treated as an ordinary unit; for a player caster with a pet
			// skill the player's pet becomes the acting unit and its pending cast ends.
			if (casterAoI.IsPetNPC())
			{
				isPetSkill = false;
			}
			AoI.Unit casterUnit = null;
			if (isPetSkill)
			{
				AoI.Player player = casterAoI as AoI.Player;
				if (player != null)
				{
					AoI.Pet pet = player.GetPlayerPet();
					casterUnit = pet;
					if (pet != null)
					{
						pet.RequestCastPetSkillEnd();
						pet.ResetAttackTime();
					}
				}
			}
			else
			{
				casterUnit = casterAoI as AoI.Unit;
			}
			
			if (casterUnit == null)
			{
				return;
			}

			// Model visibility and the FX switch decide below whether the projectile or hit is
			// drawn.
			bool displayModel = casterUnit.IsShowUnitModel();
			bool isFXVisible = true;
			//宠物的效果受总开关影响
			if(casterUnit.IsCostar() && casterUnit.IsPet())
			{
				// For a unit that is both a player and a pet, its own FX switch can hide the
				// effect.
				isFXVisible = casterUnit.IsFXVisible();
			}
			bool isTargetMainPlayer = false;
			AoIObject targetAoi = null;
			if (targetAoiID != 0) 
			{
				targetAoi = AoIObjectManager.Instance().GetAoIObject(targetAoiID);
				// If the target has left view, the caster still plays the action but does not turn
				// and no projectile or hit is shown.
				if (targetAoi == null) 
				{
					casterUnit.SkillAct(skillId);
					return;
				}
				isTargetMainPlayer = targetAoi != null ? targetAoi.IsMainPlayer() : false;
				bool faceToTarget = casterAoiID != targetAoiID;
				// NPC templates decide whether the caster turns toward them, overriding the
				// default of turning toward any distinct target.
				if (targetAoi.IsNPC())
				{
					NPC npc = targetAoi as NPC;
					if (npc != null && npc.GetNPCTemplate() != null)
					{
						faceToTarget = npc.GetNPCTemplate().IsTurnAround;
					}
				}
				if (faceToTarget)
				{
					casterUnit.SetFaceToTarget(targetAoi, false);// 自动回目标
				}
			}
			if (targetAoiID == 0 && !template.IsCastTargetSelf ())
			{
				casterUnit.SetFaceToPosition(ref skillPos, false);// 自动回目标
			}
			casterUnit.SkillAct(skillId);

			//如果宠物效果开关关闭，并且跟主控目标没有关系，则不飞效果。
			if (displayModel && isFXVisible || isTargetMainPlayer) 
			{
				if (template.FlySpeed > 0f) 
				{
					ChantTemplate chantTemplate = null;
					if (template.ChantID != 0)
					{
						chantTemplate = ChantTemplateData.Instance().GetChantTemplate(template.ChantID);
					}
					// Chants of the CastToFire type create no projectile here, and no immediate
					// hit either.
					if (chantTemplate == null || chantTemplate.ChantType != (int)NewSkillTab.ChantType.CastToFire)
					{
						SkillDisplay skillDisplay = SkillDisplayData.Instance().GetSkillDisplay(skillId);
						if (skillDisplay != null) 
						{
							// Taken from a shared pool and returned right after CreateFlyObject,
							// so flyParam must not be kept past that call.
							FlyObjectParam flyParam = Engine.Pool.SimplePool<FlyObjectParam>.FromPool();
							if (targetAoiID != 0)
							{
								flyParam.flyType = (int)NewSkillTab.FlyType.Target;
								flyParam.targetAoIID = targetAoiID;
								flyParam.targetNode = skillDisplay.FlyFXHitPoint;
							}
							else
							{
								flyParam.flyType = (int)NewSkillTab.FlyType.Location;
								// Ground-targeted projectiles fly along the yaw toward skillPos
								// for the caster's model radius plus EffectDist1 for self-cast
								// skills or Distance otherwise; radius 0.5 and Distance 8 give
								// 8.5.
								flyParam.targetDir = MathLib.GetYawFromDirection3D (skillPos - casterAoI.GetMoveDataEx().location.pos);
								flyParam.targetDirDistance = casterAoI.GetModelDist() + (template.IsCastTargetSelf() ? template.EffectDist1 : template.Distance);
							}
							flyParam.flyFX = skillDisplay.FlyFX;
							// CastDelay is milliseconds in the template and seconds here: 300
							// becomes 0.3.
							flyParam.castDelay = template.CastDelay * 0.001f;
							flyParam.flySpeed = template.FlySpeed;
							if (isPetSkill) 
							{
								// For pet skills the projectile starts at the pet, whose id is
								// derived from the owner's id.
								flyParam.srcAoIID = Pet.PetOwnerID2AoIID(casterAoI.GetAoIID());
							}
							else
							{
								flyParam.srcAoIID = casterAoiID;
							}
							flyParam.srcNode = skillDisplay.FlyFXShootPoint;
							WorldSingleton<FlyObjectManager>.Instance().CreateFlyObject(flyParam, this, skillId);
							Engine.Pool.SimplePool<FlyObjectParam>.ToPool(flyParam);
						}

					}
				} 
				else
				{
					// Skills without flight speed hit at once through the same path a landed
					// projectile uses.
					OnFlyEnd(casterAoiID, targetAoiID, skillId);
				}
			}
		}

		/// <summary>
		/// 检查技能缓存
		/// </summary>
		public void CheckSkillCache()
		{
			// The cached skill is tried first against the current selection; auto basic attack
			// runs only if no cached skill was cast.
			if (skillCache.IsEmpty () && !GetAutoNormalAttack ()) 
			{
				return;
			}
			if (!skillCache.IsEmpty ()) 
			{
				ulong target = AoILogic.Instance ().GetTarget ();
				AoIObject targetAoi = AoIObjectManager.Instance().GetAoIObject(target);
				// With the selection gone, the cached skill is cast with dynamic targeting so a
				// new target is searched; that result ends the method either way.
				if (targetAoi == null) 
				{
					UseSkill (skillCache.skillID, 0, false, false, true, true);
					return;
				}
				if (targetAoi.IsUnit()) 
				{
					AoI.Unit targetUnit = targetAoi as AoI.Unit;
					// A dead selection empties the cache and skips auto attack this round.
					if (targetUnit && targetUnit.IsDead()) 
					{
						ClearSkillCache();
						return;
					}
				}
				// Fixed target, no dynamic search; a failure falls through to the auto attack
				// below.
				if (UseSkill (skillCache.skillID, target, false, false, false, true)) 
				{
					return;
				}
			}
			// Auto basic attack, when enabled, fills in whenever no cached skill was cast.
			if (!GetAutoNormalAttack ())
			{
				return;
			}
			UseNormalAttack(AoILogic.Instance().GetTarget(), false, false, false, true);
		}

		public void ReInitDefaultPublicCD ()
		{
			defaultPublicCD = 0;
		}

		/// <summary>
		/// Client-side gate used by UseSkill; checks run in this order and the first failure
		/// returns false, and some steps have side effects such as dismounting, cancelling hunker
		/// or ending a sprint.
		/// </summary>
		private bool CheckUseSkill(SkillInstEx skillInst, bool warning = true)
		{
			if (skillInst == null || !skillInst.is_learned) 
			{
				if (warning)
				{
					SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.SKILL_NOT_LEARN);
				}
				return false;
			}

			SkillTemplate skillTemplate = skillInst.skillTemplate;
			if (skillTemplate == null) 
			{
				return false;
			}

			// With client pre-checks off, only learning state and template presence are checked.
			if (!DebugLogic.Instance().GetClientPreCheck()) 
			{
				return true;
			}
			// 基于前置条件的检查
			if (skillTemplate.IsHunker ())
			{
				// Hunker skills dismount first, then refuse while the player moves or may not
				// hunker.
				if (!MainPlayer.Instance().IsHunker () && MainPlayer.Instance ().IsRide()) 
				{
					Game.Control.MainPlayerController.Instance().CancelRide ();
				}
				if (MainPlayer.Instance().IsMoving() || MainPlayer.Instance().IsForbidHunker())
				{
					return false;
				}
			}
			
			// Maps that limit non-job skills refuse any skill whose spell type is not Job.
			MapLogicTemplate mapLogic = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
			if (mapLogic != null && mapLogic.IsLimitNonJobSkill() && skillTemplate.spellTemplate != null && skillTemplate.spellTemplate.SpellType != (byte)NewSkillTab.SpellType.Job)
			{
				if (warning)
				{
					Log.Error(" limit non job skill");
				}
				return false;
			}
			if (skillTemplate.SkillCatalogue == (byte)NewSkillTab.SkillCatalogue.HUNKER && !MainPlayer.Instance().IsHunker()) 
			{
				if (warning)
				{
					Log.Error("not prana");
				}
				return false;
			}
			// The ride skill leaves hunker first, then refuses when dead, forbidden, or when the
			// map is unknown or bans riding.
			if (skillTemplate.IsRide() && !MainPlayer.Instance().IsRide()) 
			{
				if (MainPlayer.Instance ().IsHunker()) 
				{
					Game.Control.MainPlayerController.Instance ().CancelHunker ();
				}
				if (MainPlayer.Instance().IsDead()) 
				{
					if (warning)
						SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.DEADSTAT_FORBID_RIDE);
					return false;
				}
				if (MainPlayer.Instance().IsForbidRide()) 
				{
					if (warning)
						SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.CURSTAT_FORBID_RIDE);
					return false;
				}
				if (mapLogic == null)
				{
					return false;
				}
				if (mapLogic.IsLimitRide())
				{
					if (warning)
						SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.CURMAP_FORBID_RIDE);
					return false;
				}
				Game.Control.MainPlayerController.Instance().EndSprinting ();
			}

			// Only these two blocks set needAddCache, so UseSkill's SetSkillCache stores the skill
			// for CheckSkillCache to retry after the next notify.
			if (IsCastRequesting()) 
			{
				SetNeedAddCache(true);
				return false;
			}
			if (ChantLogic.Instance().IsChanting() || ChantLogic.Instance().IsChanneling() || MainPlayer.Instance().IsTetanic())
			{
				SetNeedAddCache(true);
				return false;
			}
			// A running public or own cooldown refuses without caching.
			if (skillTemplate.IsPublicCDEffect() && curPublicCD > 0) 
			{
				return false;
			}
			if (skillInst.remainCD > 0) 
			{
				return false;
			}

			// 由服务器确认的检查
			if (MainPlayer.Instance ().IsRide () && skillTemplate.CanAutoRideOff()) 
			{
				MainPlayerController.Instance ().CancelRide ();
			}
			// While skills are forbidden, only the ride skill used while mounted passes, so the
			// player can dismount.
			if (MainPlayer.Instance().IsForbidUseSkill())
			{
				if ( !(skillTemplate.IsRide () && MainPlayer.Instance().IsRide()) ) 
				{
					return false;
				}
			}
			// Chanted skills also need ChantLogic to accept the chant id.
			if (skillTemplate.ChantID != 0 && !ChantLogic.Instance().CanChant(skillTemplate.ChantID, warning)) 
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 能否使用skill
		/// </summary>
		/// <param name="skillID"></param>
		/// <returns></returns>
		public bool CheckUseSkill(ushort skillID, bool warning = true)
		{
			return CheckUseSkill(WorldSingleton<SkillInstManager>.Instance().GetSkillInst(skillID, warning), warning);
		}

		/// <summary>
		/// 使用普通攻击
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public bool UseNormalAttack(ulong target, bool warning = true, bool needRunToTarget = false, bool isJump = true, bool dynamicTarget = true)
		{
			// nIndex picks combo step 0 to 2; UseSkill takes dynamicTarget before isJump, so the
			// arguments are passed in that order.
			SkillInstEx normalAttackInst = WorldSingleton<SkillInstManager>.Instance().GetNormalAttackByIndex(nIndex);
			if (normalAttackInst == null) 
			{
				return false;
			}
			bool bret = UseSkill(normalAttackInst.id, target, warning, needRunToTarget, dynamicTarget, isJump);
			return bret;
		}

		private void AutoAddNomalSkillIndex(ushort skillId)
		{
			// -1 means the skill is not an indexed basic attack and the combo index stays as it
			// is.
			int curNormalIndex = WorldSingleton<ShortCutManager>.Instance().GetNormalSkillIndex(skillId);
			if (curNormalIndex == -1)
			{
				return;
			}
			nIndex = curNormalIndex;
			StepNextAttack ();
		}

		private void StepNextAttack()
		{
			++nIndex;
			// Wraps over three steps: after index 2 comes 0.
			nIndex = nIndex % 3;
		}

		private ushort GetNextAttackId()
		{

			SkillInstEx normalAttackInst = WorldSingleton<SkillInstManager>.Instance().GetNormalAttackByIndex(nIndex);
			if (normalAttackInst != null)
			{
				return normalAttackInst.id;
			}
			else
			{
				return 0;
			}
		}

		public int GetCurNormalAttackIndex(){
			return nIndex;
		}

		/// <summary>
		/// 获取普通技能目标
		/// </summary>
		/// <returns></returns>
		public ulong GetNormalAttackTarget()
		{
			SkillInstEx normalAttackInst = WorldSingleton<SkillInstManager>.Instance().GetNormalAttackByIndex(nIndex);
			if (normalAttackInst == null)
			{
				return 0;
			}

			// Asks AoIObjectManager for the first target of the current combo step's skill; zero
			// when that step has no skill instance.
			return WorldSingleton<AoIObjectManager>.Instance().GetFirstAttackTarget(normalAttackInst.id);
		}
		
		/// <summary>
		/// 使用skill
		/// </summary>
		/// <param name="skillID"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		public bool UseSkill(ushort skillID, ulong target, bool warning = true, bool needRunToTarget = true, bool dynamicTarget = true, bool isJump = true)
		{
			// 暂停勾选任务的主角自动寻路
			QuestAutoCollect.Instance().EndAutoCollect();

			// Order matters: instance, CheckUseSkill, target search, self checks, target rules,
			// range and pathing, hunker or ride toggles, then the request. Only the request path
			// and the toggles return true; the toggles send nothing.
			SkillInstEx skillIns = WorldSingleton<SkillInstManager>.Instance().GetSkillInst(skillID, warning);
			if (skillIns == null) 
			{
				return false;
			}
			
			// Reset so that only a CheckUseSkill failure that sets it again makes SetSkillCache
			// keep the skill.
			SetNeedAddCache (false);
			if (!CheckUseSkill(skillIns, warning))
			{
				if (skillIns != null)
				{
					SetSkillCache(skillIns.skillTemplate, target);
				}
				return false;
			}
			SkillTemplate skill = skillIns.skillTemplate;
			if (skill == null) 
			{
				return false;
			}
			if (dynamicTarget) 
			{
				// isJump is passed as the search's warning flag, which widens the pick distance;
				// the found target, zero if none, replaces the caller's and becomes the selection.
				GetSkillTargetBySkillTemplate(skill, out target, isJump);
				AoILogic.Instance().SetTarget(target);
			}
			if (!UseSkillConsumeCheck(skill, warning))
			{
				return false;
			}
			if (!UseSkillTargetCheck(skill, ref target, warning)) 
			{
				return false;
			}
			// 距离检查
			if (target != 0)
			{
				AoIObject targetAoI = AoIObjectManager.Instance().GetAoIObject(target);
				if (targetAoI == null) 
				{
					return false;
				}
				float aoidist = 0f;
				// CheckConnectiveAfterRun returns false, so the distance always comes from
				// CalDistance in the else branch.
				if (target != 0 && target != AoI.MainPlayer.Instance().GetAoIID())
				{
					// 目标不是玩家自己， 距离上需要实际检查连通性
					if (CheckConnectiveAfterRun() &&
					    !AoIObjectManager.Instance().CheckConnectiveDistance(AoI.MainPlayer.Instance(), targetAoI, out aoidist))
					{
						// 不连通
						if (!AoI.MainPlayer.Instance().CanMove())
						{
							if (warning)
								SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.BLOCK_PATH);
						}
						else if (needRunToTarget)
						{
							bool pathFindResult = PathController.Instance().StartPath((ushort)WorldSingleton<MapManager>.Instance().GetCurrentMap(), targetAoI.GetLocationEx().pos.x, targetAoI.GetLocationEx().pos.z, false, this, target, skillID, (uint)(skill.Distance * 1000), false);
							if (!pathFindResult && warning)
							{
								SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.BLOCK_PATH);
							}
						}
						// Any pathing branch drops the cache so the skill is retried only through
						// OnPathFinished.
						ClearSkillCache();
						return false;
					}
					else
					{
						// 目标和玩家连通
						aoidist = AoIObjectManager.Instance().CalDistance(targetAoI, AoI.MainPlayer.Instance());
					}
				}
				if (skill.Distance > 0 && target != AoI.MainPlayer.Instance().GetAoIID() && target != 0)
				{
					// Range adds both model radii. Example: Distance 5, player radius 0.5, target
					// radius 1 allow 6.5; at 7 the player starts pathing unless forbidden to move
					// or in the HUNKER catalogue, and no request is sent.
					float limitAoiDist = skill.Distance + AoI.MainPlayer.Instance().GetModelDist() + targetAoI.GetModelDist();
					if (aoidist > limitAoiDist) 
					{
						if (AoI.MainPlayer.Instance().IsForbidMove())
						{
							if (warning)
								Log.Error(" fobid move");
						}
						else if (skill.SkillCatalogue == (byte)NewSkillTab.SkillCatalogue.HUNKER)
						{
							if (warning)
								Log.Error(" prana move");
						}
						else
						{
							// The path keeps the target, skill and range in thousandths;
							// OnPathFinished retries UseSkill on arrival.
							PathController.Instance().StartPath((ushort)WorldSingleton<MapManager>.Instance().GetCurrentMap(), targetAoI.GetLocationEx().pos.x, targetAoI.GetLocationEx().pos.z, false, this, target, skillID, (uint)(skill.Distance * 1000), false);
						}
						ClearSkillCache();
						return false;
					}
				}
			}
			// Using the hunker or ride skill while already in that state only cancels it and
			// reports success.
			if (UseHunkerSkillCheckAndDoCancel(skill)) 
			{
				return true;
			}
			if (UseRideSkillCheckAndDoCancel(skill))
			{
				return true;
			}
			MainPlayerRequestCastSkill(skillID, target);
			// 捕获技能后停止缓存和自动普攻
			if (skill.IsCapture())
			{
				ClearSkillCache();
				SetAutoNormalAttack(false);
			}
			// The public cooldown starts locally at request time; a failing reply clears it again.
			if (skill.IsPublicCDEffect ()) 
			{
				ActivePublicCD();
			}
			// Casting the cached skill directly consumes the cache.
			if (skillID == skillCache.skillID)
			{
				ClearSkillCache();
			}
			return true;
		}

		// 跑向目标后是否要再连通距离检查一下
		private bool CheckConnectiveAfterRun()
		{
			return false;
		}

		// 宠物技能释放
		private bool UsePetSkill(ulong casterAoiID, ushort skillId, ulong opAoIID)
		{
			// Sends a pet cast request with an empty position and no client target checks.
			SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skillId);
			if (skillTemplate == null)
			{
				return false;
			}
			AoIObject aoiObject = AoIObjectManager.Instance().GetAoIObject(casterAoiID);
			if (aoiObject == null)
			{
				return false;
			}
			AoI.Pet pet = aoiObject as AoI.Pet;
			if (pet == null)
			{
				return false;
			}
			// The attack timer is reset before the target test, so a dead target still restarts it
			// and the method reports true without sending.
			pet.ResetAttackTime();
			AoIObject opObj = AoIObjectManager.Instance().GetAoIObject(opAoIID);
			if(opObj != null)
			{
				AoI.Unit unit = opObj as AoI.Unit;
				if(unit != null && unit.IsDead())
				{
					return true;
				}
			}
			RequestCastSkill castSkill = new RequestCastSkill();
			castSkill.pos = new TELNERIO.Common.Define.Vector2D ();
			castSkill.skill_id = skillId;
			castSkill.op_aoi_id = opAoIID;
			castSkill.is_pet_skill = true;
			CommManager.Instance().Send(castSkill);
			return true;
		}

		// 宠物使用技能时的条件检查
		private bool UsePetSkillTargetCheck (SkillTemplate skillTemplate, ref ulong opAoIID, bool warning)
		{
			if (skillTemplate == null)
			{
				return false;
			}
			// Pet skills need an explicit target; zero fails.
			if (opAoIID == 0)
			{
				return false;
			}
			if (!DebugLogic.Instance ().GetClientPreCheck ()) 
			{
				return true;
			}
			AoIObject target = AoIObjectManager.Instance().GetAoIObject(opAoIID);
			if (target == null) 
			{
				return false;
			}
			AoI.Unit targetUnit = null;
			bool targetDead = true;
			if (target != null && target.IsUnit()) 
			{
				targetUnit = target as AoI.Unit;
				if (targetUnit == null)
				{
					return false;
				}
				targetDead = targetUnit.IsDead();
				if (skillTemplate.SkillCatalogue == (byte)NewSkillTab.SkillCatalogue.HUNKER)
				{
					return false;
				}
			}

			// Beneficial pet skills are aimed at the owner: the id is mapped from pet to owner
			// before the unit and buff checks.
			if (!skillTemplate.IsNegative)
			{
				opAoIID = AoI.Pet.PetAoIID2OwnerID (opAoIID);
			}
			target = AoIObjectManager.Instance().GetAoIObject(opAoIID);
			if (target == null) 
			{
				return false;
			}
			if (!target.IsUnit()) 
			{
				return false;
			}
			targetUnit = target as AoI.Unit;
			if (targetUnit == null) 
			{
				return false;
			}

			if (skillTemplate.TargetRequireBuffID != 0 && !targetUnit.HasBuff (skillTemplate.TargetRequireBuffID)) 
			{
				Log.Error("SkillLogic.UsePetSkillTargetCheck no buff:" + skillTemplate.TargetRequireBuffID);
				return false;
			}
			
			return true;
		}

		private bool UseHunkerSkillCheckAndDoCancel(SkillTemplate skillTemplate)
		{
			if (skillTemplate == null)
			{
				return false;
			}
			if (!skillTemplate.IsHunker())
			{
				return false;
			}
			if (!MainPlayer.Instance ().IsHunker ()) 
			{
				return false;
			}
			// Cancels the current hunker, which UseSkill reports as success instead of sending a
			// request.
			MainPlayerController.Instance ().CancelHunker ();
			return true;
		}

		private bool UseRideSkillCheckAndDoCancel(SkillTemplate skillTemplate)
		{
			if (skillTemplate == null)
			{
				return false;
			}
			if (!skillTemplate.IsRide())
			{
				return false;
			}
			if (!MainPlayer.Instance ().IsRide ()) 
			{
				return false;
			}
			// Dismounts, which UseSkill reports as success instead of sending a request.
			MainPlayerController.Instance ().CancelRide ();
			return true;
		}
		
		/// <summary>
		/// 使用盘坐技能
		/// </summary>
		public bool UseHunkerSkill(bool warning = true)
		{
			return UseSkill(SkillTemplateData.Instance().GetHunkerSkillID(), 0, warning);
		}

		/// <summary>
		/// 使用骑乘技能
		/// </summary>
		public bool UseRideSkill(bool warning = true)
		{
			ushort skillId = SkillTemplateData.Instance().GetRideSkillID();
			// The learned instance's id replaces the template id when one exists, so the learned
			// ride skill is cast.
			SkillInstEx skillInst = WorldSingleton<SkillInstManager>.Instance().GetLearnSkillInst(skillId, warning);
			if (skillInst != null)
			{
				skillId = skillInst.id;
			}
			return UseSkill(skillId, 0, warning);
		}

		private bool UseSkillConsumeCheck(ushort consumeType, int consumeValue, bool warning = true)
		{
			// Type None or a non-positive value costs nothing and passes.
			if (consumeType != (byte)NewSkillTab.ConsumeType.None && consumeValue > 0) 
			{
				switch (consumeType) 
				{
				case (byte)NewSkillTab.ConsumeType.MP:
					if (consumeValue > MainPlayer.Instance().GetCurMP())
					{
						if (warning) 
						{
							Log.Error(" no mp");
						}
						return false;
					}
					break;
				case (byte)NewSkillTab.ConsumeType.Power:
					if (consumeValue > MainPlayer.Instance().GetCurPower())
					{
						if (warning)
							SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.POWER_LACK);
						return false;
					}
					break;
				case (byte)NewSkillTab.ConsumeType.HP:
					if (consumeValue > MainPlayer.Instance().GetCurHP())
					{
						if (warning)
							SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.HP_LACK);
						return false;
					}
					break;
				case (byte)NewSkillTab.ConsumeType.MPPrecent:
					// Percentage costs compare against a share of the maximum: maxMP 1000 and
					// value 20 need at least 200 current MP.
					if (MainPlayer.Instance().GetCurMP() < MainPlayer.Instance().GetMaxMP() * consumeValue * 0.01f)
					{
						if (warning) 
						{
							Log.Error(" no max mp percent");
						}
						return false;
					}
					break;
				case (byte)NewSkillTab.ConsumeType.PowerPrecent:
					if (MainPlayer.Instance().GetCurPower() < MainPlayer.Instance().GetMaxPower() * consumeValue * 0.01f)
					{
						if (warning)
							SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.HP_LACK);
						return false;
					}
					break;
				case (byte)NewSkillTab.ConsumeType.HPPrecent:
					if (MainPlayer.Instance().GetCurHP() < MainPlayer.Instance().GetMaxHP() * consumeValue * 0.01f)
					{
						if (warning)
							SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.HP_LACK);
						return false;
					}
					break;
				case (byte)NewSkillTab.ConsumeType.Thew:
					if (MainPlayer.Instance().GetCurThew() < consumeValue)
					{
						if (warning) 
						{
							Log.Error(" no thew");
						}
						return false;
					}
					break;
				// Unknown consume types are logged and allowed.
				default:
					Log.Error("SkillLogic.UseSkillConsumeCheck unhandle consumeType:" + consumeType);
					break;
				}
			}
			return true;
		}

		// 主要是基于自身的检查
		private bool UseSkillConsumeCheck(SkillTemplate skillTemplate, bool warning = true)
		{
			if (skillTemplate == null) 
			{
				return false;
			}

			if (!DebugLogic.Instance().GetClientPreCheck()) 
			{
				return true;
			}

			// 基于自身的检查
			if (skillTemplate.IsRide() && !MainPlayer.Instance().IsRide() && MainPlayer.Instance().GetRidable() == 0) 
			{
				// The ride skill needs a ridable mount unless the player is already riding.
				if (warning)
					SystemInfoManager.Instance().ShowSystemInfo((int)SYSTEM_TIPS.SKILL_CURSTA_FORBID);
				return false;
			}
			if (skillTemplate.SelfRequireBuffID != 0 && !AoI.MainPlayer.Instance().HasBuff (skillTemplate.SelfRequireBuffID)) 
			{
				if (warning)
				{
					Log.Error(" no self buff");
				}
				return false;
			}
			// Both consume slots are checked with warnings on, whatever the caller's flag says.
			if (!UseSkillConsumeCheck(skillTemplate.ConsumeType1, skillTemplate.ConsumeValue1, true) ||
				!UseSkillConsumeCheck(skillTemplate.ConsumeType2, skillTemplate.ConsumeValue2, true))
			{
				if (warning)
				{
					Log.Error(" no consume ");
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// 有技能请求还未返回
		/// </summary>
		/// <returns></returns>
		public bool IsCastRequesting()
		{
			// True from MainPlayerRequestCastSkill until ClearCurSkillRequest runs.
			return skillRequest != 0;
		}

		/// <summary>
		/// 是否正在请求普通攻击
		/// </summary>
		/// <returns></returns>
		public bool IsRequetingCastNormalAttack()
		{
			if (!IsCastRequesting())
			{
				return false;
			}
			// Looks at the pending skill's template, so the result follows the request rather than
			// the combo index.
			SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(skillRequest);
			if (template != null)
			{
				return template.IsNormalAttack();
			}
			return false;
		}

		public bool CheckPathFinished(ulong targetAoIID, uint skillID, uint skillDist)
		{
			// Range test for the path listener: skillDist arrives in thousandths and only the
			// target's model radius is added; 5000 with radius 1 accepts distances up to 6.
			if (targetAoIID == 0)
			{
				return false;
			}
			AoIObject targetAoI = AoIObjectManager.Instance().GetAoIObject(targetAoIID);
			if (targetAoI == null)
			{
				return false;
			}
			float aoidist = 0.0f;
			if (CheckConnectiveAfterRun() && !AoIObjectManager.Instance().CheckConnectiveDistance(AoI.MainPlayer.Instance(), targetAoI, out aoidist))
			{
				return false;
			}
			else
			{
				aoidist = AoIObjectManager.Instance().CalDistance(targetAoI, AoI.MainPlayer.Instance());
			}
			float skillDistInMeter = (float)skillDist * 0.001f;
			float dist = skillDistInMeter + targetAoI.GetModelDist();
			if (aoidist > dist)
			{
				return false;
			}
			return true;
		}

		public void OnPathFinished(ulong targetAoIID, uint skillID, uint skillDist)
		{
			if (targetAoIID == 0)
			{
				return;
			}
			ushort curSkillID = (ushort)skillID;
			// Retries the full UseSkill with default flags, so every check runs again and pathing
			// may restart.
			UseSkill(curSkillID, targetAoIID);
		}

		public void OnCrossMapLinkArrived(ulong targetAoIID, uint skillID, uint skillDist, ref float sx, ref float sz)
		{
		}

		public void OnCancelPath()
		{
		}

		#region SkillTarget

		// 有玩家优先选玩家，否则选NPC，NPC中BOSS优先，相同时选最近的
		public bool GetSkillTargetBySkillTemplate(SkillTemplate skillTemplate, out ulong targetAoIID, bool warning = true)
		{
			// Runs the search, prefers the cone list over the outside list, sorts by type then
			// distance and returns the first id; pooled entries are returned before leaving.
			// Example: a boss at 3 and a player at 7 both in the cone, the player wins.
			targetAoIID = 0;
			bool retret = false;
			GetSkillTargetBySkillTemplate(skillTemplate, costars, npcs, ref tempSkillPos, warning);
			List<SkillTargetObject> tempList = null;
			if (costars.Count > 0)
			{
				tempList = costars;
			}
			else if (npcs.Count > 0)
			{
				tempList = npcs;
			}
			if (tempList != null)
			{
				retret = true;
				tempList.Sort(delegate(SkillTargetObject c1, SkillTargetObject c2) 
				{
					if (c1.targetType == c2.targetType)
					{
						return (int)(c1.distance - c2.distance);
					}
					return c1.targetType - c2.targetType;
				});
				// The chosen id is read before the lists are emptied back into the pool.
				targetAoIID = tempList[0].aoiObject.GetAoIID();
			}
			InvalidSkillTargetObject(costars);
			InvalidSkillTargetObject(npcs);
			return retret;
		}

		/// <summary>
		/// 失效技能目标对象
		/// </summary>
		/// <param name="list"></param>
		private void InvalidSkillTargetObject(List<SkillTargetObject> list)
		{
			if (list == null)
				return;
			foreach (SkillTargetObject obj in list)
			{
				SkillTargetObject.ToPool(obj);
			}
			// Clearing after pooling leaves both scratch lists empty for the next search.
			list.Clear();
		}

		/// <summary>
		/// 获取技能目标
		/// </summary>
		/// <param name="skillTemplate"></param>
		private void GetSkillTargetBySkillTemplate(SkillTemplate skillTemplate, List<SkillTargetObject> costars, List<SkillTargetObject> npcs, ref Vector3 skillPos, bool warning = true)
		{
			if (skillTemplate == null)
				return;
			if (costars == null)
				return;
			if (npcs == null)
				return;

			Dictionary<ulong, AoIObject> objs = AoIObjectManager.Instance().AoIObjects;
			// Reach is the player's model radius plus EffectDist1 for MainChar skills, which also
			// widen the cone to 180 degrees so every direction counts, or plus Distance for
			// others.
			float dist = MainPlayer.Instance().GetModelDist ();
			float pickRange = GlobalValueData.SKILL_PICK_DEGREE / 2f;//技能搜寻范围
			if (skillTemplate.OperateTargetType == (byte)NewSkillTab.OperateTargetType.MainChar)
			{
				dist += skillTemplate.EffectDist1;
				pickRange = 180f;
			}
			else
			{
				dist += skillTemplate.Distance;
			}

			float aoidist = 0f;
			// The shared scratch vector now holds the player's facing direction for the angle test
			// below.
			MathLib.GetDirection3DFromYaw(AoI.MainPlayer.Instance().GetYaw(), ref tempNotifySkillCastPos);
			Vector3 vPos = AoI.MainPlayer.Instance().GetLocationEx().pos;
			float dAngle = 0f;
			SkillTargetObject stObj;
			AoI.Unit unit;
			float allDist = 0f;
			bool isBoss = false;

			foreach (KeyValuePair<ulong, AoIObject> kvp in objs)
			{
				AoIObject aoi = kvp.Value;
				if (aoi == null)
					continue;
				if (aoi.IsMainPlayer())
					continue;
				if (!aoi.IsUnit())
					continue;
				unit = aoi as AoI.Unit;
				if (unit == null)
					continue;
				if (unit.IsDead())
					continue;
				// Only living, hostile, non-pet units qualify; NPCs also need IsNPCSelect in their
				// template.
				if (!unit.IsHostile())
					continue;
				if (aoi.IsPetNPC())
					continue;
				if (unit.IsNPC())
				{
					AoI.NPC npc = unit as AoI.NPC;
					if (npc != null)
					{
						NPCTemplate npcTemplate = npc.GetNPCTemplate();
						if (npcTemplate != null)
						{
							isBoss = npcTemplate.IsBoss();
							if (!npcTemplate.IsNPCSelect)
								continue;
						}
					}
				}

				MoveDataEx md = aoi.GetMoveDataEx();
				Vector3 tPos = md.location.pos;

				tempTargetDir.x = tPos.x - vPos.x;
				tempTargetDir.y = 0;
				tempTargetDir.z = tPos.z - vPos.z;
				aoidist = tempTargetDir.magnitude;

				// Each candidate's range adds its model radius and, when warning is true,
				// SKILL_PICK_DISTANCE. Example: reach 6.5 and radius 1 give 7.5 plus the pick
				// distance.
				allDist = dist + aoi.GetModelDist();
				
				if (warning)
				{
					allDist += GlobalValueData.SKILL_PICK_DISTANCE;
				}

				if (aoidist > allDist)
					continue;

				// Pooled entries carry the candidate until the caller's InvalidSkillTargetObject
				// returns them.
				stObj = SkillTargetObject.FromPool();
				stObj.aoiObject = aoi;
				stObj.distance = aoidist;
	            if (unit.IsCostar())
	            {
	                stObj.targetType = SkillTargetObject.TYPE_COSTAR;
	            }
	            else if (unit.IsNPC())
	            {
	                stObj.targetType = isBoss ? SkillTargetObject.TYPE_BOSS : SkillTargetObject.TYPE_OTHER;                
	            }
	            
				// Vector3.Angle yields 0 to 180 degrees, so units within half of SKILL_PICK_DEGREE
				// on either side of the facing go into the first list.
				dAngle = Vector3.Angle(tempNotifySkillCastPos, tempTargetDir);
				if (Mathf.Abs(dAngle) <= pickRange) 
				{
					costars.Add(stObj);
				}
				else
				{
					npcs.Add(stObj);
				}
			}

			// tempSkillPos stays at zero whenever any candidate was found; only an empty search
			// sets a ground point.
			tempSkillPos.Set(0, 0, 0);
			if (costars.Count == 0 && npcs.Count == 0)
			{
				if (skillTemplate.IsCastTargetSelf())
				{
					tempTargetDir.Set(0, 0, 0);
				}
				else
				{
					// With no candidate, a non-self skill aims at the point reach units straight
					// ahead: facing +x with reach 6.5 gives the player's x plus 6.5; self skills
					// aim at the player's own position.
					tempTargetDir.Set(tempNotifySkillCastPos.x, tempNotifySkillCastPos.y, tempNotifySkillCastPos.z);
					tempTargetDir.Normalize();
					tempTargetDir.x *= dist;
					tempTargetDir.y = 0;
					tempTargetDir.z *= dist;
				}

				tempSkillPos.x = vPos.x + tempTargetDir.x;
				tempSkillPos.y = 0;
				tempSkillPos.z = vPos.z + tempTargetDir.z;

				float destX = tempTargetDir.x;
				float destZ = tempTargetDir.z;

				// The walkable check then writes the reachable end point into tempSkillPos x and
				// z, replacing the values computed above.
				WorldSingleton<MapManager>.Instance().CheckConnectiveByWalkable(vPos.x, vPos.z, tempSkillPos.x, tempSkillPos.z, out destX, out destZ);
				tempSkillPos.x = destX;
				tempSkillPos.z = destZ;
			}
		}
		#endregion
		
		#region IPetSkillCastListener

		public void OnCanCastSkill(AoI.Pet pet)
		{
			if (pet == null)
			{
				return;
			}

			// Only the local player's pet is driven from here; pets of other owners return, and an
			// owner not in view is not filtered out.
			AoIObject aoi = AoIObjectManager.Instance().GetAoIObject(pet.GetOwnerAoIID());
			if (aoi != null && !aoi.IsMainPlayer())
			{
				return;
			}

			UsePetSkill(pet.GetAoIID(), pet.GetPetSkill(), pet.GetCastTarget());
		}
		#endregion

		/// <summary>
		/// 检查技能目标
		/// </summary>
		public ulong CheckCastTarget (SkillTemplate skillTemplate, ulong target)
		{
			ulong retTarget = target;
			// The check result is ignored; the id is rewritten only when the check reaches the
			// owner mapping for a non-negative skill, otherwise the input comes back unchanged.
			UsePetSkillTargetCheck (skillTemplate, ref retTarget, false);
			return retTarget;
		}
	}
}
