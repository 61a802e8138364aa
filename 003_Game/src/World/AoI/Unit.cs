/*
 * Keeps a client-side unit's server-driven logic status bitmask and drives its animation, effects,
 * chanting, buffs and overhead HUD from it. Status changes go through UpdateLogicStatus, which
 * recomputes an effect mask from a data table and then runs OnLogicStatusChange; that handler
 * re-picks the base animation and starts or stops overlay animations on bit edges. Chant state
 * lives in one ChantInst that BeginChant fills, Update advances in milliseconds and EndChant
 * resets. Buffs are held by a BuffInstManager that reports back through the IBuffListener
 * callbacks. Visibility of the model, effects and HUD is each a pair of a normal flag and a
 * cut-scene flag, and the effective value is the AND of both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Module;
using Engine;
using Engine.Utility;
using Data;
using ActionDefine = World.ActionDefine;

namespace World.AoI
{
	public abstract class Unit : AoIObject, IBuffListener
	{
		/// <summary>
		/// EndChant and EndFXBlinker remove every attached component whose name starts with this
		/// prefix, so chant effects must be attached under it to be cleaned up.
		/// </summary>
		protected const string FX_CHANT_PREFIX = "FX_CHANT:";
		/// <summary>
		/// EndFXBlinker removes every component whose name starts with this prefix together with
		/// the chant components.
		/// </summary>
		public const string FX_CASTHIT_PREFIX = "FX_CASTHIT:";
		public const string FX_SCNARIO_PREFIX = "FX_SCENARIO:";
		/// <summary>
		/// Buff effect component names are built from this prefix plus the buff object id, so each
		/// buff's effect can be found again by name; OnFXVisibleChange strips all of them when
		/// effects are hidden.
		/// </summary>
		protected const string FX_BUFF_PREFIX = "FX_BUFF:";
		/// <summary>
		/// Default local Y offset of the HUD anchor, returned by GetHudHeight and applied by
		/// CheckHudHeight.
		/// </summary>
		protected const float HUD_DEFAULT_HEIGHT = 2.5f;
		/// <summary>
		/// CheckHudScale divides this by the unit's scale so the HUD keeps a constant size: a unit
		/// at scale 2 gets a HUD local scale of 0.005.
		/// </summary>
		protected const float HUD_ORIGINAL_SCALE = 0.01f;
		/// <summary>
		/// Single bits in _hudComponentFlag; ShowHudComponent tests each bit separately, so several
		/// may be OR'd into one call.
		/// </summary>
		protected const uint HUDCOMPONENT_NAME = 1 << 0;
		protected const uint HUDCOMPONENT_FACTION = 1 << 1;
		protected const uint HUDCOMPONENT_GUILD = 1 << 2;
		protected const uint HUDCOMPONENT_HP = 1 << 3;
		protected const uint HUDCOMPONENT_POWER = 1 << 4;
		protected const uint HUDCOMPONENT_TITLE = 1 << 5;
		/// <summary>
		/// Indices returned by GetHudNameColorIndex and its overrides.
		/// </summary>
		protected const int HUD_COLOR_SELF = 0;
		protected const int HUD_COLOR_ENEMY = 1;
		protected const int HUD_COLOR_FRIENDLY_NPC = 2;
		protected const int HUD_COLOR_FRIENDLY_PLAYER = 3;
		protected const int HUD_COLOR_TEAM = 4;
		protected const int HUD_COLOR_FIRS_ATTACK = 5;

		/// <summary>
		/// Client-only bit in _clientFlag, set while the BUFF_COMBAT_READY2 buff is present;
		/// UpdateBaseAnimation then uses ACT_COMBATREADY_02 as the in-combat stand.
		/// </summary>
		public const uint CLIENT_FLAG_COMBAT_STAND2 = 1 << 0;
		/// <summary>
		/// Bitmask of UNIT_LOGIC_STATUS bits; _logicStatusEffect below is derived from it through
		/// UnitLogicStatusEffectData and must be recomputed whenever it is set through the public
		/// paths, because every IsForbid* query reads only the derived mask.
		/// </summary>
		protected uint _logicStatus;
		protected uint _logicStatusEffect;
		protected uint _clientFlag;
		/// <summary>
		/// ACT_WALK here means "choose walk or run by speed"; any other value is played as-is while
		/// moving.
		/// </summary>
		private ActionDefine _walkAction = ActionDefine.ACT_WALK;
		private bool _weaponVisible = true;
		/// <summary>
		/// Seconds left before the next idle wait attempt; reset to a random value between
		/// MIN_WAIT_IDLE_TIME and MAX_WAIT_IDLE_TIME.
		/// </summary>
		protected float _specialWaitTimer = 0.0f;

		protected static float MIN_WAIT_IDLE_TIME = 3.0f;
		protected static float MAX_WAIT_IDLE_TIME = 10.0f;
		/// <summary>
		/// With 3 and 10 the range is 7, so the wait timer lands uniformly in [3, 10] seconds.
		/// </summary>
		protected static float IDLE_TIME_RANG = MAX_WAIT_IDLE_TIME - MIN_WAIT_IDLE_TIME;
		/// <summary>
		/// Count of consecutive overlay sequence ids, starting at 2020, that CancelWaitAnimation
		/// deactivates.
		/// </summary>
		protected static int MAX_RIDEWAIT_COUNT = 5;
		/// <summary>
		/// Cleared by DestroyAvatar, so HasLoadSekeleton reports false until the flag is set again.
		/// </summary>
		private bool _hasLoadSekeleton = false;
		protected ulong _targetID = 0;
		protected bool _showUnitModel = true;
		protected bool _showUnitModelByCutScene = true;
		/// <summary>
		/// A single ChantInst is reused for every chant; BeginChant overwrites its fields and
		/// EndChant resets it.
		/// </summary>
		protected ChantInst _chantInst = new ChantInst();
		/// <summary>
		/// Seconds left until a weapon hidden by SkillAct is shown again; Update counts it down.
		/// </summary>
		private float _hitWeaponTime = 0.0f;
		/// <summary>
		/// Effect name currently registered with AoIFXManager for this unit; only ChangeFXBlinker
		/// replaces it.
		/// </summary>
		private string _fxBlinker;
		protected bool _fxVisible = true;
		protected bool _fxVisibleByCutScene = true;
		private BuffInstManager _buffManager;
		private IUnitBuffListener _unitBuffListener;

		/// <summary>
		/// All low 16 bits set, so every HUD component starts visible until the Update*Flag methods
		/// clear some.
		/// </summary>
		protected uint _hudComponentFlag = 0xFFFF;
		protected HudPanel _hudPanel = null;
		/// <summary>
		/// Cached "hud" child, used by UpdateHudHeight as the parent whose local position is moved.
		/// </summary>
		GameObject _hudObject = null;
		private HudFXPanel _hudFXPanel = null;
		protected bool _hudVisible = true;
		protected bool _hudVisibleByCutScene = true;

		protected Unit()
		{
		}

		public abstract int GetMaxHP();

		public abstract int GetCurHP();

		public abstract int GetMaxPower();

		public abstract int GetCurPower();

		public abstract ushort GetLevel();

		protected abstract void UpdateHudComponentFlagImpl();

		public abstract void UpdateHudName();

		public abstract void UpdateHudGuild();

		public abstract void UpdateHudFaction();

		public abstract void UpdateHudTitle();

		#region convert(unchange)
		/// <summary>
		/// Static scratch vector shared by every unit to avoid allocations; its value is only
		/// meaningful inside the call that sets it.
		/// </summary>
		private static Vector3 _tempScale = new Vector3();
		/// <summary>
		/// Global switch read by PlayFX; false suppresses floating damage text on all units.
		/// </summary>
		public static bool SHOW_DAMAGE_DIGIT = true;

		/// <summary>
		/// The buff manager and chant owner are wired up before the HUD panel is created.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			_buffManager = new BuffInstManager();
			_buffManager.SetListener(this);
			_chantInst.SetChantOwner(this);
			CreateHudPanel();
		}

		/// <summary>
		/// Buff displays are removed before base.Dispose because RemoveBuffDisplay uses _entity for
		/// each buff; the two HUD panels then go back to their pools.
		/// </summary>
		public override void Dispose()
		{
			RemoveAllBuffInst();
			DestroyHudPanel();
			DestroyHudFXPanel();
			base.Dispose();
		}

		/// <summary>
		/// Returns the panel to its pool and drops the reference, so a later ShowHudPanel builds a
		/// fresh one; a second call does nothing.
		/// </summary>
		private void DestroyHudPanel()
		{
			if (_hudPanel != null)
			{
				HudPanel.ToPool(_hudPanel);
				_hudPanel = null;
			}
		}

		private void DestroyHudFXPanel()
		{
			if (_hudFXPanel != null)
			{
				HudFXPanel.ToPool(_hudFXPanel);
				_hudFXPanel = null;
			}
		}

		/// <summary>
		/// The skeleton flag is cleared after the base class tears the avatar down.
		/// </summary>
		public override void DestroyAvatar()
		{
			base.DestroyAvatar();
			SetHasLoadSekeleton(false);
		}

		/// <summary>
		/// Overwrites the status without comparing it to the old value and without calling
		/// OnLogicStatusChange, so no edge-triggered overlays, knock-fly or HUD flag updates run;
		/// only weapon visibility (hidden while hunkering) and the base animation are refreshed.
		/// </summary>
		public virtual void SetLogicStatus(uint status)
		{
			_logicStatus = status;
			_logicStatusEffect = UnitLogicStatusEffectData.Instance().GetEffect(_logicStatus);
			SetWeaponVisible(!IsHunker());
			UpdateBaseAnimation();
		}

		public uint GetLogicStatus()
		{
			return _logicStatus;
		}

		public override void InitAnimation()
		{
			base.InitAnimation();
			UpdateBaseAnimation();
		}

		/// <summary>
		/// Works on a copy and hands it to UpdateLogicStatus, so setting a bit that is already set,
		/// or clearing one already clear, changes nothing and runs no handlers.
		/// </summary>
		public void UpdateLogicStatusBit(uint bit, bool value)
		{
			uint temp = _logicStatus;
			if (value)
				BitHelper.SetBit(ref temp, bit);
			else
				BitHelper.ClearBit(ref temp, bit);
			UpdateLogicStatus(temp);
		}

		public virtual void EnterCombat()
		{
			// EnterCombat sets only the combat bit and keeps every other status bit.
			UpdateLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_COMBAT, true);
		}

		public virtual void LeaveCombat()
		{
			// LeaveCombat clears the bit, recomputing the effect mask and running the change
			// handlers.
			UpdateLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_COMBAT, false);
		}

		public override void LeaveAoI()
		{
			base.LeaveAoI();
			RemoveAllBuffInst();
			EndFXBlinker();
		}

		/// <summary>
		/// Passes the raw sequence id through and returns silently while there is no entity.
		/// </summary>
		void ActiveLoopOverlayAction(int act)
		{
			if (_entity == null)
				return;
			_entity.ActiveLoopOverlayAnimation(act);
		}

		void ActiveLoopOverlayAction(ActionDefine act)
		{
			ActiveLoopOverlayAction((int)act);
		}

		protected virtual bool IsIgnoreWoundAnimation()
		{
			return false;
		}

		/// <summary>
		/// Negative ids are skipped, so the -1 that BeginChant uses when there is no display data
		/// plays nothing.
		/// </summary>
		void ActiveOnceOverlayAction(int act)
		{
			if (act < 0)
				return;
			if (_entity == null)
				return;
			_entity.ActiveOnceOverlayAnimation(act);
		}

		void ActiveOnceOverlayAction(ActionDefine act)
		{
			ActiveOnceOverlayAction((int)act);
		}

		protected void DeactiveOverlayAnimation(int act)
		{
			if (act < 0)
				return;
			if (_entity == null)
				return;
			_entity.DeactiveOverlayAnimation(act);
		}

		protected void DeactiveOverlayAnimation(ActionDefine act)
		{
			DeactiveOverlayAnimation((int)act);
		}

		/// <summary>
		/// The first chain is exclusive: within one status update only the first matching edge
		/// acts, so dead and knockdown set together play only ACT_DEATH. The chakra edge is checked
		/// independently of that chain.
		/// </summary>
		protected virtual void UpdateOverlayAnimation(uint oldStatus, uint newStatus)
		{
			if (CheckStatusTrigger(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_DEAD))
				ActiveOnceOverlayAction(ActionDefine.ACT_DEATH);
			else if (CheckStatusTrigger(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_KNOCKDOWN))
				ActiveOnceOverlayAction(ActionDefine.ACT_KNOCKDOWN);
			else if (CheckStatusReset(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_KNOCKDOWN))
			{
				DeactiveOverlayAnimation(ActionDefine.ACT_KNOCKDOWN);
				ActiveOnceOverlayAction(ActionDefine.ACT_KNOCKDOWN_UP);
			}
			else if (CheckStatusTrigger(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_HUNKER))
			{
				ActiveOnceOverlayAction(ActionDefine.ACT_HUNKER);
				SetWeaponVisible(false);
			}
			else if (CheckStatusReset(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_HUNKER))
			{
				DeactiveOverlayAnimation(ActionDefine.ACT_HUNKER);
				SetWeaponVisible(true);
			}

			if (CheckStatusTrigger(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_CHAKRA))
				FreezeAnimation(true);
			else if (CheckStatusReset(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_CHAKRA))
				FreezeAnimation(false);
		}

		protected void FreezeAnimation(bool value)
		{
		}

		/// <summary>
		/// True only when the bit is clear in the old status and set in the new one.
		/// </summary>
		protected static bool CheckStatusTrigger(uint oldStatus, uint newStatus, uint bit)
		{
			return BitHelper.CheckBit(oldStatus, bit) == 0 && BitHelper.CheckBit(newStatus, bit) != 0;
		}

		/// <summary>
		/// True only when the bit is set in the old status and clear in the new one.
		/// </summary>
		protected static bool CheckStatusReset(uint oldStatus, uint newStatus, uint bit)
		{
			return BitHelper.CheckBit(oldStatus, bit) != 0 && BitHelper.CheckBit(newStatus, bit) == 0;
		}

		/// <summary>
		/// True on either edge; the combat handler uses it so HUD HP and power flags refresh both
		/// on entering and on leaving combat.
		/// </summary>
		protected static bool CheckStatusChange(uint oldStatus, uint newStatus, uint bit)
		{
			return BitHelper.CheckBit(oldStatus, bit) != BitHelper.CheckBit(newStatus, bit);
		}

		/// <summary>
		/// An equal value returns early, so repeated updates with the same status do nothing. The
		/// effect mask is recomputed before the handler runs, so IsForbid* checks inside the
		/// handlers already see the new state.
		/// </summary>
		public void UpdateLogicStatus(uint statusValue)
		{
			if (_logicStatus != statusValue)
			{
				uint oldStatus = _logicStatus;
				_logicStatus = statusValue;
				_logicStatusEffect = UnitLogicStatusEffectData.Instance().GetEffect(_logicStatus);
				OnLogicStatusChange(oldStatus, _logicStatus);
			}
		}

		/// <summary>
		/// The wait animation is cancelled and the base sequence switched before the overlay edges
		/// are handled.
		/// </summary>
		protected virtual void OnLogicStatusChange(uint oldStatus, uint newStatus)
		{
			if (IsCombat() || IsDead() || IsSceneProtected() || IsNPCBorn() || IsHunker() || IsStall())
				CancelWaitAnimation();
			UpdateBaseAnimation();
			UpdateOverlayAnimation(oldStatus, newStatus);
			// Rising knock-fly starts a float and falling knock-fly cancels it; other bits leave
			// the float alone.
			if (CheckStatusTrigger(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_KNOCKFLY))
				ActiveFloat(1.75f, 0.8f, 0.0f);
			else if (CheckStatusReset(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_KNOCKFLY))
				CancelFloat();
			// Only the HP and power components are pushed to the panel here, after their flag has
			// been recomputed for the new combat state.
			if (CheckStatusChange(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_COMBAT))
			{
				UpdateHudHPFlag();
				ShowHudComponent((uint)(HUDCOMPONENT_HP | HUDCOMPONENT_POWER));
			}
			// Leaving the dead state cancels any pending hit-off.
			if (CheckStatusReset(oldStatus, newStatus, (uint)UNIT_LOGIC_STATUS.ULS_DEAD))
				CancelHitOff();
		}

		public bool IsDead()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_DEAD);
		}

		public bool IsSceneProtected()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_SCENE_PROTECTED);
		}

		public bool IsCombat()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_COMBAT);
		}

		public bool IsRide()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_RIDE);
		}

		public bool IsHunker()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_HUNKER);
		}

		public bool IsStall()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_STALL);
		}

		public bool IsTrade()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_TRADE);
		}

		public bool IsDuel()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_DUEL);
		}

		public bool IsStun()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_STUN);
		}

		public bool IsChakra()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_CHAKRA);
		}

		public bool IsKnockDown()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_KNOCKDOWN);
		}

		public bool IsKnockFly()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_KNOCKFLY);
		}

		public bool IsInteractive()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_INTERACTIVE);
		}

		public bool IsInstantCast()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_INSTANT);
		}

		public bool IsFirstAttack()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_FIRST_ATTACK);
		}

		public bool IsSprint()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_SPRINT);
		}

		public bool IsVIPTrial()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_VIP);
		}

		public bool IsPKCombat()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_PK_COMBAT);
		}

		public bool IsNPCBorn()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_BORN);
		}

		public bool IsNPCRetreat()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_RETREAT);
		}

		public bool IsHibernate()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_HIBERNATE);
		}

		public bool IsSilence()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_SILENCE);
		}

		public bool IsFrozen()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_FROZEN);
		}

		public bool IsInvincible()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_INVINCIBLE);
		}

		public bool IsTetanic()
		{
			return GetLogicStatusBit((uint)UNIT_LOGIC_STATUS.ULS_TETANIC);
		}

		public bool IsForbidPick()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_PICK);
		}

		public bool IsForbidUseItem()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_USE_ITEM);
		}

		public bool IsForbidUseSkill()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_USE_SKILL);
		}

		public bool IsForbidMove()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_MOVE);
		}

		public bool IsForbidHPRegen()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_REGEN_HP);
		}

		public bool IsForbidPowerRegen()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_REGEN_POWER);
		}

		public bool IsForbidMPRegen()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_REGEN_MP);
		}

		public bool IsForbidThewRegen()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_REGEN_THEW);
		}

		public bool IsForbidHurt()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_HURT);
		}

		public bool IsForbidHunker()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_HUNKER);
		}

		public bool IsForbidRide()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_RIDE);
		}

		public bool IsForbidSprint()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_SPRINT);
		}

		public bool IsForbidOpItem()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_OP_ITEM);
		}

		public bool IsForbidCombatSkill()
		{
			return GetLogicStatusEffectBit((uint)UNIT_LOGIC_MODULE.ULM_COMBAT_SKILL);
		}

		/// <summary>
		/// Reads the raw status; the IsForbid* queries use GetLogicStatusEffectBit on the derived
		/// mask instead.
		/// </summary>
		protected bool GetLogicStatusBit(uint bit)
		{
			return BitHelper.CheckBit(_logicStatus, bit) != 0;
		}

		protected bool GetLogicStatusEffectBit(uint bit)
		{
			return BitHelper.CheckBit(_logicStatusEffect, bit) != 0;
		}

		/// <summary>
		/// Both helpers change the raw status only, without recomputing _logicStatusEffect or
		/// running OnLogicStatusChange.
		/// </summary>
		protected void SetLogicStatusBit(uint bit)
		{
			BitHelper.SetBit(ref _logicStatus, bit);
		}

		protected void ResetLogicStatusBit(uint bit)
		{
			BitHelper.ClearBit(ref _logicStatus, bit);
		}

		/// <summary>
		/// The base animation is refreshed on every move-op change. Ops 1 and 2 form one group:
		/// entering that group from outside it cancels the wait animation, while leaving it or
		/// switching between 1 and 2 does nothing more.
		/// </summary>
		protected override void OnMoveOpChange(int oldOp, int newOp)
		{
			UpdateBaseAnimation();
			bool oldflag = (oldOp == 1 || oldOp == 2);
			bool newflag = (newOp == 1 || newOp == 2);
			if (oldflag != newflag)
			{
				if (newflag)
					CancelWaitAnimation();
			}
		}

		public bool IsChanting()
		{
			return _chantInst.IsChanting();
		}

		/// <summary>
		/// Rearms the wait timer and stops overlay sequences 20, 21 and 2020 to 2024. With a random
		/// value of 0.5 the timer becomes 3 + 7 × 0.5 = 6.5 seconds.
		/// </summary>
		protected void CancelWaitAnimation()
		{
			_specialWaitTimer = MIN_WAIT_IDLE_TIME + IDLE_TIME_RANG * UnityEngine.Random.Range(0.0f, 1.0f);
			if (_entity != null)
			{
				DeactiveOverlayAnimation(20);
				DeactiveOverlayAnimation(21);
				for (int index = 0; index < MAX_RIDEWAIT_COUNT; index++)
					DeactiveOverlayAnimation(2020 + index);
			}
		}

		/// <summary>
		/// The timer is rearmed first, so even with no entity the next attempt waits a fresh random
		/// delay; it returns early while the sequence reported for index 1 is one of the listed
		/// wait sequences.
		/// </summary>
		protected void ActiveWaitAnimation()
		{
			_specialWaitTimer = MIN_WAIT_IDLE_TIME + IDLE_TIME_RANG * UnityEngine.Random.Range(0.0f, 1.0f);
			if (_entity == null)
				return;
			int curSeq = _entity.GetCurSequence(1);
			if (curSeq == 20 || curSeq == 21)
				return;

			if (curSeq >= 2020 && curSeq < 2021)
				return;
		}

		/// <summary>
		/// Setting the same action again skips the animation refresh.
		/// </summary>
		public void SetWalkAction(int act)
		{
			if ((int)_walkAction == act)
				return;
			_walkAction = (ActionDefine)act;
			UpdateBaseAnimation();
		}

		/// <summary>
		/// Priority is dead, then NPC born, then moving, then hunker, then idle. While moving, a
		/// ride animation other than ACT_INIT is used; otherwise ACT_WALK picks walk or run by
		/// speed. While idle, a ride stand animation comes first, then the combat-ready stand
		/// (variant 02 with the client flag), then GetStandAction.
		/// </summary>
		protected virtual void UpdateBaseAnimation()
		{
			if (_entity == null)
				return;

			ActionDefine act = ActionDefine.ACT_INIT;
			if (IsDead())
				act = ActionDefine.ACT_CORPSE;
			else if (IsNPCBorn())
				act = ActionDefine.ACT_STAND;
			else if (IsMoving())
			{
				DeactiveOverlayAnimation(ActionDefine.ACT_STANDUP);
				if (IsRide())
				{
					act = (ActionDefine)GetRideAnimation();
					if (ActionDefine.ACT_INIT != act)
						_entity.SwitchSequence((int)act);
				}
				if (ActionDefine.ACT_INIT == act)
				{
					if (_walkAction == ActionDefine.ACT_WALK)
					{
						// The threshold is inclusive: a speed exactly equal to
						// WALK_SPEED_THRESHOLD still walks.
						if (GetSpeed() <= GlobalValueData.WALK_SPEED_THRESHOLD)
							act = ActionDefine.ACT_WALK;
						else
							act = ActionDefine.ACT_RUN;
					}
					else
						act = _walkAction;
				}
			}
			else if (IsHunker())
				act = ActionDefine.ACT_HUNKER;
			else
			{
				if (IsRide())
					act = (ActionDefine)GetRideStandAnimation();
				if (ActionDefine.ACT_INIT == act)
				{
					if (IsCombat())
					{
						if (HasClientFlag(CLIENT_FLAG_COMBAT_STAND2))
							act = ActionDefine.ACT_COMBATREADY_02;
						else
							act = ActionDefine.ACT_COMBATREADY;
					}
					else
						act = GetStandAction();
				}
			}
			_entity.SwitchSequence((int)act);
		}

		protected virtual ActionDefine GetStandAction()
		{
			return ActionDefine.ACT_STAND;
		}

		/// <summary>
		/// Reads the virtual height and moves the cached HUD anchor to it; it does nothing while no
		/// anchor was found.
		/// </summary>
		protected void CheckHudHeight()
		{
			UpdateHudHeight(GetHudHeight());
		}

		protected virtual float GetHudHeight()
		{
			return HUD_DEFAULT_HEIGHT;
		}

		/// <summary>
		/// These ride hooks return 0 by default; callers cast the result to ActionDefine and fall
		/// back to the normal choice when it equals ACT_INIT.
		/// </summary>
		protected virtual int GetRideAnimation()
		{
			return 0;
		}

		protected virtual int GetRideStandAnimation()
		{
			return 0;
		}

		protected virtual int GetRideWaitAnimation()
		{
			return 0;
		}

		protected bool HasLoadSekeleton()
		{
			return _hasLoadSekeleton;
		}

		protected void SetHasLoadSekeleton(bool value)
		{
			_hasLoadSekeleton = value;
		}

		/// <summary>
		/// Does nothing when _entity tests false.
		/// </summary>
		public void Load(string filePath)
		{
			if (_entity)
				_entity.Load(filePath, 0);
		}

		public void SetTargetID(ulong targetID)
		{
			_targetID = targetID;
		}

		public ulong GetTargetID()
		{
			return _targetID;
		}

		/// <summary>
		/// checkLoadComplete lets callers skip the attachment until the avatar has loaded;
		/// playOnlyOnce sets FLAG_AUTORELEASE. Callers need a live _entity, since it is used
		/// without a null test.
		/// </summary>
		public void AddAttachmentFX(bool checkLoadComplete, string compName, string fxName, bool playOnlyOnce = false, float speed = 1.0f)
		{
			if (checkLoadComplete && !GetLoadComplete())
				return;
			int flags = 0;
			if (playOnlyOnce)
				BitHelper.SetBit(ref flags, (uint)Entity.LoadFlag.FLAG_AUTORELEASE);
			_entity.AddAttachment(compName, fxName, flags, speed);
		}

		public bool IsWeaponVisible()
		{
			return _weaponVisible;
		}

		/// <summary>
		/// The flag is stored even without an entity, so the requested state is remembered; it is
		/// applied to the avatar only while one exists.
		/// </summary>
		public void SetWeaponVisible(bool visible)
		{
			_weaponVisible = visible;
			if (_entity != null)
				AvatarHelper.SetWeaponVisible(_entity, visible);
		}

		public bool GetShowUnitModel()
		{
			return _showUnitModel;
		}

		public bool GetShowUnitModelByCutScene()
		{
			return _showUnitModelByCutScene;
		}

		public bool IsShowUnitModel()
		{
			return _showUnitModel && _showUnitModelByCutScene;
		}

		/// <summary>
		/// OnShowUnitModelChange receives the combined value, so a hide still set by the cut-scene
		/// flag keeps the model hidden.
		/// </summary>
		public void ShowUnitModel(bool visible)
		{
			if (_showUnitModel == visible)
				return;
			_showUnitModel = visible;
			// 模型和血条不能同时隐藏，主角的HUD也不能自动隐藏
			if (!visible)
				SetHudVisible(true);
			OnShowUnitModelChange(IsShowUnitModel());
		}

		public void ShowUnitModelByCutScene(bool visible)
		{
			if (_showUnitModelByCutScene == visible)
				return;
			_showUnitModelByCutScene = visible;
			// 剧情显示也同时控制特效。
			SetFXVisibleByCutScene(visible);
			OnShowUnitModelChange(IsShowUnitModel());
		}

		/// <summary>
		/// Toggles the skeleton, wing and ride components, resets the animation, and rebuilds the
		/// avatar whenever the result is visible.
		/// </summary>
		protected virtual void OnShowUnitModelChange(bool visible)
		{
			if (_entity != null)
			{
				_entity.SetComponentVisible(DEFAULT_SKELETON_NAME, visible);
				_entity.SetComponentVisible(DEFAULT_WING_NAME, visible);
				_entity.SetComponentVisible(DEFAULT_RIDE_NAME, visible);
				_entity.ResetAnimation();
			}

			if (visible)
				RecreateAvatar();
		}

		public ChantInst GetChantInst()
		{
			return _chantInst;
		}

		/// <summary>
		/// Any running chant is interrupted first. The method returns quietly when there is no
		/// skill template or chant id, and logs an error for a missing chant template or for a type
		/// other than channel or normal. A channel chant that allows instant cast is skipped while
		/// the instant status bit is set.
		/// </summary>
		public void BeginChant(ushort chantID, ulong targetID, ref Vector3 targetPos, IFlyObjectListener listener, bool bFlyFX)
		{
			EndChant(true);

			SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(chantID, true);
			SkillDisplay skillDisplay = SkillDisplayData.Instance().GetSkillDisplay(chantID);
			if (skillTemplate == null)
				return;

			// 没有吟唱TID
			if (skillTemplate.ChantID == 0)
				return;

			ushort skilllTID = skillTemplate.ChantID;
			// Without display data the act stays -1 and the effect stays FX_NULL, so the animation
			// and effect steps below are both skipped.
			int chantAct = skillDisplay != null ? skillDisplay.ChantAct : -1;
			string chantFX = skillDisplay != null ? skillDisplay.ChantFX : FX_NULL;

			ChantTemplate chantTemplate = ChantTemplateData.Instance().GetChantTemplate(skilllTID);
			if (chantTemplate == null)
			{
				Log.Error("Unit.BeginChant invalid chantid : " + skilllTID);
				return;
			}

			switch (chantTemplate.ChantType)
			{
				case TELNERIO.Common.ChantDef.ChantType.CHANNEL:
				case TELNERIO.Common.ChantDef.ChantType.NORMAL:
					break;
				default:
					Log.Error(string.Format("Unit.BeginChant invalid chantID:{0}, chantType:{1}", skilllTID, chantTemplate.ChantType));
					return;
			}

			if (chantTemplate.ChantType == TELNERIO.Common.ChantDef.ChantType.CHANNEL && chantTemplate.IsAllowInstantCast && IsInstantCast())
				return;

			// 设置参数
			if (skillDisplay != null)
				_chantInst.showChantBar = skillDisplay.ShowChant;
			_chantInst.chantName = skillTemplate.Name;
			_chantInst.chantType = chantTemplate.ChantType;
			_chantInst.chantMaxTime = chantTemplate.ChantTime;
			_chantInst.chantTime = 0;
			_chantInst.chantAct = chantAct;
			_chantInst.interval = chantTemplate.EffectInterval;
			_chantInst.actAtStartTime = chantTemplate.IsChantActAtStart;
			_chantInst.actFlyFX = bFlyFX;
			_chantInst.casterAoIID = GetAoIID();
			_chantInst.targetAoIID = targetID;
			_chantInst.targetPos.Set(targetPos.x, targetPos.y, targetPos.z);
			_chantInst.skillTemplate = skillTemplate;
			_chantInst.skillDisplay = skillDisplay;
			_chantInst.listener = listener;
			_chantInst.chantIntervalCount = 0;
			// A zero interval leaves the count at 0 and avoids a division by zero; otherwise a
			// 3000 max time with a 500 interval gives 6.
			if (_chantInst.interval > 0)
				_chantInst.chantIntervalCount = _chantInst.chantMaxTime / _chantInst.interval;
			_chantInst.chantLastInterval = 0;
			if (_chantInst.actAtStartTime)
				_chantInst.chantLastInterval = _chantInst.interval;

			// 播放动作
			if (chantAct >= 0)
			{
				bool moving = (IsMoving() || IsRide());
				int temp = chantAct + (int)ActionDefine.ACT_BLEND_U_BEGIN;
				// 移动中，且骨骼有 移动 文件中定义的动作
				moving = false;
				if (moving && HasSequence(temp))
					chantAct = temp;

				// Channel chants loop their act and normal chants play it once; EndChant later
				// deactivates it through chantAct.
				if (chantTemplate.ChantType == TELNERIO.Common.ChantDef.ChantType.CHANNEL)
					ActiveLoopOverlayAction(chantAct);
				else
					ActiveOnceOverlayAction(chantAct);
			}

			// 增加特效
			if (chantFX != FX_NULL && IsShowUnitModel() && _fxVisible && CanPlayFX(chantFX))
			{
				ChangeFXBlinker(chantFX);
				AddAttachmentFX(true, FX_CHANT_PREFIX, chantFX, false, 1.0f);
			}

			// 动作隐藏武器
			_hitWeaponTime = 0.0f;
			// A non-zero ChantWeapon hides the weapon for the chant; otherwise the weapon is shown
			// again, except while hunkering, which keeps it hidden.
			if (skillDisplay != null && skillDisplay.ChantWeapon != 0)
			{
				if (IsWeaponVisible())
					SetWeaponVisible(false);
			}
			else
			{
				if (!IsWeaponVisible() && !IsHunker())
					SetWeaponVisible(true);
			}
		}

		/// <summary>
		/// Only units that need filtering (IsCostar) register their blinker effect with
		/// AoIFXManager; the old name is removed before the new one is added, and null or empty
		/// just clears it. For other units the call changes nothing.
		/// </summary>
		void ChangeFXBlinker(string fxName)
		{
			if (NeedFilterFX())
			{
				if (!string.IsNullOrEmpty(_fxBlinker))
				{
					AoIFXManager.Instance().RemoveFX(GetAoIID(), _fxBlinker);
					_fxBlinker = null;
				}
				_fxBlinker = fxName;
				if (!string.IsNullOrEmpty(_fxBlinker))
					AoIFXManager.Instance().AddFX(GetAoIID(), fxName, true);
			}
		}

		/// <summary>
		/// CanPlayFX allows everything for unfiltered units and defers to AoIFXManager for filtered
		/// ones.
		/// </summary>
		protected bool NeedFilterFX()
		{
			return IsCostar();
		}

		protected bool CanPlayFX(string fxName)
		{
			if (!NeedFilterFX())
				return true;
			return AoIFXManager.Instance().CanPlayFX(fxName);
		}

		protected override void OnFirstLoadComplete()
		{
		}

		protected void AddShadowFX()
		{
			AddAttachmentFX(false, "FOOT:", GlobalStringData.FX_FOOT, false, 1.0f);
		}

		/// <summary>
		/// A camp change re-picks the base animation.
		/// </summary>
		protected override void OnPropertyChange(int property, int value)
		{
			base.OnPropertyChange(property, value);
			switch ((OBJ_UINT32_PROPERTY)property)
			{
				case OBJ_UINT32_PROPERTY.OUP_CAMP:
					UpdateBaseAnimation();
					break;
			}
		}

		/// <summary>
		/// When not interrupted, the chant is advanced by the time it has left so ChantInst.Update
		/// can run its completion: a max of 2000 with 1500 elapsed calls Update(500). With no
		/// entity the method returns before Reset, and the chant stays in progress.
		/// </summary>
		public void EndChant(bool interrupt)
		{
			if (_chantInst.IsChanting())
			{
				if (!interrupt)
				{
					int left = _chantInst.chantMaxTime - _chantInst.chantTime;
					if (left > 0)
						_chantInst.Update(left);
				}

				if (_chantInst.skillDisplay != null && _chantInst.skillDisplay.ChantWeapon != 0 && !IsWeaponVisible() && !IsHunker())
					SetWeaponVisible(true);

				if (_entity == null)
					return;

				_entity.AutoDeletePrefixComponens(FX_CHANT_PREFIX);
				ChangeFXBlinker(null);
				DeactiveOverlayAnimation(_chantInst.chantAct);
				_chantInst.Reset();
			}
		}

		/// <summary>
		/// Ends any chant as completed rather than interrupted before the cast act plays.
		/// </summary>
		public void SkillAct(ushort skillID)
		{
			EndChant(false);

			SkillDisplay skillDisplay = SkillDisplayData.Instance().GetSkillDisplay(skillID);
			if (skillDisplay == null)
				return;

			if (skillDisplay.CastAct >= 0)
			{
				bool moving = (IsMoving() || IsRide());
				int temp = skillDisplay.CastAct + (int)ActionDefine.ACT_BLEND_U_BEGIN;
				// 移动中，且骨骼有 移动 文件中定义的动作
				moving = false;
				if (moving && HasSequence(temp))
					ActiveOnceOverlayAction(temp);
				else
					ActiveOnceOverlayAction(skillDisplay.CastAct);
			}

			// The cast effect is registered with AoIFXManager whenever it may play, for filtered
			// and unfiltered units alike, and is attached as auto-release.
			if (IsShowUnitModel() && skillDisplay.CastFX != FX_NULL && _fxVisible)
			{
				string fxCompName;
				UnitCastHitFXNameGenerator.Instance().Fetch(out fxCompName);
				if (CanPlayFX(skillDisplay.CastFX))
				{
					AoIFXManager.Instance().AddFX(GetAoIID(), skillDisplay.CastFX, false);
					AddAttachmentFX(true, fxCompName, skillDisplay.CastFX, true, 1.0f);
				}
			}

			// ActHideWeapon is in milliseconds: 1500 hides the weapon for 1.5 s until Update
			// restores it. Zero restores it right away unless hunkering, and a negative value
			// leaves the weapon and the timer as they are.
			if (skillDisplay.ActHideWeapon > 0)
			{
				_hitWeaponTime = skillDisplay.ActHideWeapon * 0.001f;
				if (IsWeaponVisible())
					SetWeaponVisible(false);
			}
			else if (skillDisplay.ActHideWeapon == 0)
			{
				_hitWeaponTime = 0.0f;
				if (!IsWeaponVisible() && !IsHunker())
					SetWeaponVisible(true);
			}
		}

		/// <summary>
		/// Removes every cast/hit and chant effect component and clears the blinker; LeaveAoI calls
		/// it.
		/// </summary>
		void EndFXBlinker()
		{
			if (_entity != null)
			{
				_entity.RemovePrefixComponents(FX_CASTHIT_PREFIX);
				_entity.RemovePrefixComponents(FX_CHANT_PREFIX);
				ChangeFXBlinker(null);
			}
		}

		public void SkillActTarget(ushort skillID)
		{
			SkillDisplay skillDisplay = SkillDisplayData.Instance().GetSkillDisplay(skillID);
			if (skillDisplay == null)
				return;

			if (IsShowUnitModel() && skillDisplay.TargetFX != FX_NULL && _fxVisible)
			{
				string fxCompName;
				UnitCastHitFXNameGenerator.Instance().Fetch(out fxCompName);
				// The inverse of the unit's scale is passed as the attachment's last argument: a
				// scale of 2 gives 0.5, and a scale of 0 or below gives 1.
				float fxScaleRevert = _scale > 0 ? 1.0f / _scale : 1.0f;
				AddAttachmentFX(true, fxCompName, skillDisplay.TargetFX, true, fxScaleRevert);
			}
		}

		/// <summary>
		/// Effective visibility is the AND with the cut-scene flag, so the handler receives the
		/// combined value, not the one just set.
		/// </summary>
		public void SetFXVisible(bool visible)
		{
			if (_fxVisible == visible)
				return;
			_fxVisible = visible;
			OnFXVisibleChange(IsFXVisible());
		}

		protected void SetFXVisibleByCutScene(bool visible)
		{
			if (_fxVisibleByCutScene == visible)
				return;
			_fxVisibleByCutScene = visible;
			OnFXVisibleChange(IsFXVisible());
		}

		public bool IsFXVisible()
		{
			return _fxVisible && _fxVisibleByCutScene;
		}

		/// <summary>
		/// Requires a live _entity. Hiding strips every buff effect component, and showing again
		/// does not restore them; AddAllBuffDisplay rebuilds them from the buff list.
		/// </summary>
		protected virtual void OnFXVisibleChange(bool visible)
		{
			_entity.SetFXVisible(visible);
			if (!visible)
				_entity.RemovePrefixComponents(FX_BUFF_PREFIX);
		}

		/// <summary>
		/// Scenario effects ignore the model and effect visibility flags and are attached as
		/// auto-release under a generated unique name.
		/// </summary>
		public void PlayScenarioFX(string fxName, float fxScale = 1.0f)
		{
			string fxCompName;
			UnitScenarioFXNameGenerator.Instance().Fetch(out fxCompName);
			AddAttachmentFX(false, fxCompName, fxName, true, fxScale);
		}

		public void PlayScenarioAction(int act)
		{
			if (_entity != null)
				ActiveOnceOverlayAction(act);
		}

		/// <summary>
		/// The hit effect plays when effects are visible or the caster is the main player. On a
		/// wound it may add blood, then plays knockdown or wound (unless IsIgnoreWoundAnimation),
		/// and, on units other than the main player, pushes the unit away from the caster.
		/// </summary>
		public void SkillHit(SkillDisplay skillDisplay, bool wound, Unit caster)
		{
			if (skillDisplay == null)
				return;

			// A null caster counts as not the main player, so the hit effect then needs _fxVisible
			// and no blood is added.
			bool isPlayer = caster != null ? caster.IsMainPlayer() : false;

			string fxCompName;
			if (IsShowUnitModel() && skillDisplay.HitFX != FX_NULL)
			{
				if (_fxVisible || isPlayer)
				{
					if (CanPlayFX(skillDisplay.HitFX))
					{
						UnitCastHitFXNameGenerator.Instance().Fetch(out fxCompName);
						float fxScaleRevert = _scale > 0 ? 1.0f / _scale : 1.0f;
						AddAttachmentFX(true, fxCompName, skillDisplay.HitFX, true, fxScaleRevert * GetHitFXScale());
						if (NeedFilterFX())
							AoIFXManager.Instance().AddFX(GetAoIID(), skillDisplay.HitFX, false);
					}
				}
			}

			if (wound)
			{
				if (isPlayer && IsShowUnitModel() && skillDisplay.BloodFX != 0 && HasBloodFX() && !GameConfig.REVIEW && !string.IsNullOrEmpty(GlobalStringData.FX_BLOOD))
				{
					UnitCastHitFXNameGenerator.Instance().Fetch(out fxCompName);
					float fxScaleRevert = _scale > 0 ? 1.0f / _scale : 1.0f;
					AddAttachmentFX(true, fxCompName, GlobalStringData.FX_BLOOD, true, fxScaleRevert * GetHitFXScale());
				}

				bool moving = (IsMoving() || IsRide());
				moving = false; // 不响应身法
				if (moving)
					ActiveOnceOverlayAction(ActionDefine.ACT_WOUND_U);
				else if (IsKnockDown())
					ActiveOnceOverlayAction(ActionDefine.ACT_KNOCKDOWN);
				else if (!IsIgnoreWoundAnimation())
					ActiveOnceOverlayAction(ActionDefine.ACT_WOUND);

				if (caster != null && !IsMainPlayer() && IsHitShake())
				{
					// The direction is this unit's position minus the caster's, pointing away from
					// the caster, and is passed on without normalising. A dead unit hit by a skill
					// with BeatOut is knocked off instead of shaken.
					if (IsDead() && skillDisplay.BeatOut > 0)
						ActiveKnockOff(GetLocationEx().pos - caster.GetLocationEx().pos);
					else
						ActiveHitOff(GetLocationEx().pos - caster.GetLocationEx().pos);
				}
			}
		}

		protected virtual bool IsHitShake()
		{
			return true;
		}

		protected virtual bool HasBloodFX()
		{
			return true;
		}

		protected virtual float GetHitFXScale()
		{
			return 1.0f;
		}

		public void SetUnitBuffLisener(IUnitBuffListener lisener)
		{
			_unitBuffListener = lisener;
		}

		/// <summary>
		/// The combat-ready-2 buff sets the client flag, which through OnClientFlagChange switches
		/// the stand animation, before the outside listener is told.
		/// </summary>
		public void OnBuffAdd(BuffInstEx buffInstOpt)
		{
			if (buffInstOpt.buff_id == GlobalValueData.BUFF_COMBAT_READY2)
				SetClientFlag(CLIENT_FLAG_COMBAT_STAND2);
			if (_unitBuffListener != null)
				_unitBuffListener.OnBuffAdd(this, buffInstOpt);
		}

		public void OnBuffUpdate(BuffInstEx buffInstOpt)
		{
			if (_unitBuffListener != null)
				_unitBuffListener.OnBuffUpdate(this, buffInstOpt);
		}

		/// <summary>
		/// The client flag is cleared and the buff's display removed before the listener is told.
		/// </summary>
		public void OnBuffRemove(BuffInstEx buffInstOpt)
		{
			if (buffInstOpt.buff_id == GlobalValueData.BUFF_COMBAT_READY2)
				ClearClientFlag(CLIENT_FLAG_COMBAT_STAND2);
			RemoveBuffDisplay(buffInstOpt);
			if (_unitBuffListener != null)
				_unitBuffListener.OnBuffRemove(this, buffInstOpt);
		}

		/// <summary>
		/// Only forwards the callback; RemoveAllBuffInst removes displays before the manager is
		/// cleared.
		/// </summary>
		public void OnBuffRemoveAll()
		{
			if (_unitBuffListener != null)
				_unitBuffListener.OnBuffRemoveAll(this);
		}

		#region buff
		/// <summary>
		/// The display is added from the raw ids before the manager stores the instance.
		/// </summary>
		public void AddBuffInst(TELNERIO.Common.BuffInstDef.BuffInst buffInst)
		{
			AddBuffDisplay(buffInst.buff_id, buffInst.buff_obj_id);
			_buffManager.AddBuffInst(buffInst);
		}

		/// <summary>
		/// A missing template skips everything. Polymorph buffs only log, and effects play only
		/// with a visible model and effects on. The buff act plays whenever the display has an
		/// effect; a negative act is ignored.
		/// </summary>
		void AddBuffDisplay(ushort buffTID, uint buffObjID)
		{
			BuffTemplate buffTemplate = BuffTemplateData.Instance().GetBuffTemplate(buffTID);
			if (buffTemplate == null)
				return;
			BuffDisplay buffDisplay = BuffDisplayData.Instance().GetBuffDisplay(buffTID);
			if (buffDisplay != null && buffDisplay.FX != FX_NULL)
			{
				if (buffTemplate.BUFFType == TELNERIO.Common.BuffDef.BuffType.POLYMORPH)
				{
					Log.Error("Unit.AddBuffInst polymorph not implement");
				}
				else if (IsShowUnitModel() && _fxVisible)
				{
					bool playBuffFX = CanPlayFX(buffDisplay.FX);
					if (playBuffFX)
					{
						if (NeedFilterFX())
							AoIFXManager.Instance().AddFX(GetAoIID(), buffDisplay.FX, true);
						string fxCompName;
						// The name is built from the prefix and the buff object id, so
						// RemoveBuffDisplay can rebuild the same name later.
						Engine.UniqueNameGenerator.FetchImpl(FX_BUFF_PREFIX, buffObjID, out fxCompName);
						// Starting from 1, the value changes only when BUFF_FX_SCALE_MAX is
						// between 0 and 1: a max of 0.8 gives 0.8, while 1.5 or 0 leaves it at 1.
						float fxScale = 1.0f;
						float fxScaleMax = GlobalValueData.BUFF_FX_SCALE_MAX;
						if (fxScale > fxScaleMax && fxScaleMax > 0.0f)
							fxScale = fxScaleMax / fxScale;
						AddAttachmentFX(false, fxCompName, buffDisplay.FX, false, fxScale);
					}
				}
				ActiveOnceOverlayAction(buffDisplay.Act);
			}
		}

		public void UpdateBuffInst(TELNERIO.Common.BuffInstDef.BuffInst buffInst)
		{
			_buffManager.UpdateBuffInst(buffInst);
		}

		/// <summary>
		/// The manager's own list is walked to remove each display, and only then is the manager
		/// cleared; the loop itself does not change the list.
		/// </summary>
		public void RemoveAllBuffInst()
		{
			List<BuffInstEx> buffInstList = _buffManager.buffs;
			foreach (BuffInstEx item in buffInstList)
				RemoveBuffDisplay(item);
			_buffManager.RemoveAllBuffInst();
		}

		public List<BuffInstEx> GetAllBuffInst()
		{
			return _buffManager.buffs;
		}

		/// <summary>
		/// Null entries are skipped; rebuilds every buff's display, for instance after effects have
		/// been stripped.
		/// </summary>
		protected void AddAllBuffDisplay()
		{
			List<BuffInstEx> buffInstList = _buffManager.buffs;
			for (int i = 0; i < buffInstList.Count; ++i)
			{
				BuffInstEx buffInst = buffInstList[i];
				if (buffInst == null)
					continue;
				AddBuffDisplay(buffInst.buff_id, buffInst.buff_obj_id);
			}
		}

		/// <summary>
		/// The instance is looked up before removal because removing its display needs its template
		/// and object id; a null result is ignored by RemoveBuffDisplay.
		/// </summary>
		public void RemoveBuffByTemplateID(uint buffTID)
		{
			BuffInstEx buffInstOpt = _buffManager.GetBuffInstByTemplateID(buffTID, false);
			RemoveBuffDisplay(buffInstOpt);
			_buffManager.RemoveBuffByTemplateID(buffTID);
		}

		public void RemoveBuffByObjID(uint buffObjID)
		{
			BuffInstEx buffInstOpt = _buffManager.GetBuffInstByInstID(buffObjID, false);
			RemoveBuffDisplay(buffInstOpt);
			_buffManager.RemoveBuffByObjID(buffObjID);
		}

		public bool HasBuff(uint buffTID)
		{
			return _buffManager.GetBuffInstByTemplateID(buffTID, false) != null;
		}

		public bool IsInPrison()
		{
			return HasBuff(GlobalValueData.PRISON_BUFF);
		}

		public bool IsExamming()
		{
			return HasBuff(GlobalValueData.EXAM_BUFF_ID);
		}

		/// <summary>
		/// The display is found through the template's BUFFID, and the AoIFXManager registration is
		/// dropped only for filtered units. The component is removed by the same
		/// prefix-plus-object-id name that AddBuffDisplay built, which requires a live _entity.
		/// </summary>
		void RemoveBuffDisplay(BuffInstEx buffInst)
		{
			if (buffInst == null || buffInst.buffTemplate == null)
				return;
			BuffTemplate buffTemplate = buffInst.buffTemplate;
			BuffDisplay buffDisplay = BuffDisplayData.Instance().GetBuffDisplay(buffTemplate.BUFFID);
			if (buffDisplay != null)
			{
				if (NeedFilterFX() && !string.IsNullOrEmpty(buffDisplay.FX) && buffDisplay.FX != FX_NULL)
					AoIFXManager.Instance().RemoveFX(GetAoIID(), buffDisplay.FX);
				string fxCompName;
				Engine.UniqueNameGenerator.FetchImpl(FX_BUFF_PREFIX, buffInst.buff_obj_id, out fxCompName);
				_entity.RemovePrefixComponents(fxCompName);
				DeactiveOverlayAnimation(buffDisplay.Act);
			}
		}
		#endregion

		#region HUD
		public override void SetScale(float value)
		{
			base.SetScale(value);
			CheckHudScale();
		}

		/// <summary>
		/// Counter-scales the HUD against the unit's scale: at 0.5 the HUD local scale becomes
		/// 0.02.
		/// </summary>
		void CheckHudScale()
		{
			if (_hudPanel != null)
			{
				float scale = HUD_ORIGINAL_SCALE / _scale;
				_tempScale.Set(scale, scale, scale);
				GameObject hudObject = base.transform.Find("hud").gameObject;
				if (hudObject != null)
					hudObject.transform.localScale = _tempScale;
			}
		}

		/// <summary>
		/// Places the anchor at (0, height, 0) in local space.
		/// </summary>
		protected void UpdateHudHeight(float height)
		{
			if (_hudObject != null)
			{
				_tempScale.Set(0, height, 0);
				_hudObject.transform.localPosition = _tempScale;
			}
		}

		/// <summary>
		/// Returns without a panel while HudPanel dependencies are not ready. A pooled panel is
		/// parented under the "hud" child with an identity local transform, and then
		/// scale-corrected.
		/// </summary>
		void CreateHudPanel()
		{
			if (!HudPanel.initDepComplete)
				return;
			_hudObject = base.transform.Find("hud").gameObject;
			if (_hudObject == null)
			{
				Log.Error("Unit.CreateHudPanel can't find the hud");
				return;
			}

			_hudPanel = HudPanel.FromPool();
			if (_hudPanel == null)
			{
				Log.Error("Unit.CreateHudPanel can't create hudPanel");
				return;
			}
			if (_hudObject)
			{
				_hudPanel.transform.parent = _hudObject.transform;
				_hudPanel.transform.localScale = Vector3.one;
				_hudPanel.transform.localRotation = Quaternion.identity;
				_hudPanel.transform.localPosition = Vector3.zero;
			}
			CheckHudScale();
		}

		public void HideHudPanel()
		{
			DestroyHudPanel();
		}

		/// <summary>
		/// Only builds a panel when none exists, then reapplies the component flags and all
		/// contents to it.
		/// </summary>
		public void ShowHudPanel()
		{
			if (_hudPanel == null)
			{
				CreateHudPanel();
				UpdateHudComponentFlag();
				UpdateHudAllInfo();
			}
		}

		public bool GetHudVisibleByCutScene()
		{
			return _hudVisibleByCutScene;
		}

		/// <summary>
		/// Hiding the HUD is refused while the model is hidden, so this flag cannot hide both; the
		/// cut-scene flag can still hide the HUD.
		/// </summary>
		public void SetHudVisible(bool visible)
		{
			if (_hudVisible == visible)
				return;
			if (!IsShowUnitModel() && !visible)
				return;
			_hudVisible = visible;
			OnHudVisibleChange(IsHudVisible());
		}

		public void SetHudVisibleByCutScene(bool visible)
		{
			if (_hudVisibleByCutScene == visible)
				return;
			_hudVisibleByCutScene = visible;
			OnHudVisibleChange(IsHudVisible());
		}

		public bool IsHudVisible()
		{
			return _hudVisible && _hudVisibleByCutScene;
		}

		public void RefreshHud()
		{
			OnHudVisibleChange(IsHudVisible());
		}

		/// <summary>
		/// Hiding returns the panel to the pool; showing recreates it if needed and refreshes the
		/// flags and contents.
		/// </summary>
		protected virtual void OnHudVisibleChange(bool visible)
		{
			if (visible)
			{
				ShowHudPanel();
				UpdateHudComponentFlag();
				UpdateHudAllInfo();
			}
			else
				HideHudPanel();
		}

		/// <summary>
		/// The derived class recomputes the flags, and then all six components are pushed to the
		/// panel.
		/// </summary>
		public void UpdateHudComponentFlag()
		{
			if (!IsHudVisible())
				return;
			UpdateHudComponentFlagImpl();
			ShowHudComponent();
		}

		void ShowHudComponent()
		{
			if (!IsHudVisible())
				return;
			ShowHudComponent((uint)HUDCOMPONENT_NAME);
			ShowHudComponent((uint)HUDCOMPONENT_HP);
			ShowHudComponent((uint)HUDCOMPONENT_POWER);
			ShowHudComponent((uint)HUDCOMPONENT_FACTION);
			ShowHudComponent((uint)HUDCOMPONENT_GUILD);
			ShowHudComponent((uint)HUDCOMPONENT_TITLE);
		}

		/// <summary>
		/// Each bit set in flag toggles its element. Titles are only handled on hide, where all
		/// MAX_USE_TITLE_COUNT sprites are cleared; showing them is left to UpdateHudTitle.
		/// </summary>
		protected void ShowHudComponent(uint flag)
		{
			if (_hudPanel == null)
				return;

			if (!IsHudVisible())
				return;

			bool visible = IsHudComponentVisible(flag);
			if (BitHelper.CheckBit(flag, HUDCOMPONENT_NAME) != 0)
				_hudPanel.ShowRoleName(visible);
			if (BitHelper.CheckBit(flag, HUDCOMPONENT_HP) != 0)
				_hudPanel.ShowHPBar(visible);
			if (BitHelper.CheckBit(flag, HUDCOMPONENT_POWER) != 0)
				_hudPanel.ShowPowerBar(visible);
			if (BitHelper.CheckBit(flag, HUDCOMPONENT_GUILD) != 0)
				_hudPanel.ShowGuildName(visible);
			if (BitHelper.CheckBit(flag, HUDCOMPONENT_FACTION) != 0)
				_hudPanel.ShowFactionName(visible);
			if (BitHelper.CheckBit(flag, HUDCOMPONENT_TITLE) != 0 && !visible)
			{
				for (int i = 0; i < GlobalValueData.MAX_USE_TITLE_COUNT; ++i)
					_hudPanel.ShowTitleSprite(i, false);
			}
		}

		/// <summary>
		/// HP and power show only in combat, and only if the global manager allows HP components.
		/// </summary>
		protected virtual void UpdateHudHPFlag()
		{
			if (!IsHudVisible())
				return;
			bool visible = IsCombat();
			if (!AoIObjectManager.Instance().IsHudVisible((uint)HUDCOMPONENT_HP))
				visible = false;
			SetHudComponentFlag((uint)(HUDCOMPONENT_HP | HUDCOMPONENT_POWER), visible);
		}

		protected virtual void UpdateHudNameFlag()
		{
			if (!IsHudVisible())
				return;
			SetHudComponentFlag((uint)HUDCOMPONENT_NAME, true);
		}

		protected virtual void UpdateHudGuildFlag()
		{
			if (!IsHudVisible())
				return;
			SetHudComponentFlag((uint)HUDCOMPONENT_GUILD, false);
		}

		protected virtual void UpdateHudFactionFlag()
		{
			if (!IsHudVisible())
				return;
			SetHudComponentFlag((uint)HUDCOMPONENT_FACTION, false);
		}

		protected virtual void UpdateHudTitleFlag()
		{
			if (!IsHudVisible())
				return;
			SetHudComponentFlag((uint)HUDCOMPONENT_TITLE, false);
		}

		/// <summary>
		/// Several flags may be combined, and all of them are set or cleared together.
		/// </summary>
		protected void SetHudComponentFlag(uint flag, bool value)
		{
			if (value)
				BitHelper.SetBit(ref _hudComponentFlag, flag);
			else
				BitHelper.ClearBit(ref _hudComponentFlag, flag);
		}

		protected bool IsHudComponentVisible(uint flag)
		{
			return BitHelper.CheckBit(_hudComponentFlag, flag) != 0;
		}

		public virtual void UpdateHudAllInfo()
		{
			if (!IsHudVisible())
				return;
			UpdateHudName();
			UpdateHudGuild();
			UpdateHudFaction();
			UpdateHudHP();
			UpdateHudPower();
			UpdateHudTitle();
		}

		public void UpdateHudTextInfo()
		{
			if (!IsHudVisible())
				return;
			UpdateHudName();
			UpdateHudGuild();
			UpdateHudFaction();
		}

		public void SetChatContent(string content)
		{
			if (_hudPanel != null)
				_hudPanel.SetChatContent(content);
		}

		/// <summary>
		/// Current HP 250 of 1000 gives 0.25. A negative current value is clamped to 0, a zero max
		/// gives 0, and a current value above max is passed on unclamped.
		/// </summary>
		public void UpdateHudHP()
		{
			if (!IsHudVisible())
				return;
			if (_hudPanel != null)
			{
				float hp = 0.0f;
				float maxHP = GetMaxHP();
				float curHP = GetCurHP();
				if (curHP < 0)
					curHP = 0.0f;
				if (maxHP != 0)
					hp = curHP / maxHP;
				_hudPanel.SetHP(hp);
			}
		}

		public void UpdateHudPower()
		{
			if (!IsHudVisible())
				return;
			if (_hudPanel != null)
			{
				float power = 0.0f;
				float maxPower = GetMaxPower();
				float curPower = GetCurPower();
				if (curPower < 0)
					curPower = 0.0f;
				if (maxPower != 0)
					power = curPower / maxPower;
				_hudPanel.SetPower(power);
			}
		}

		/// <summary>
		/// Text sent while the HUD or this component is hidden is dropped, not stored, so it
		/// appears only after the next UpdateHudAllInfo.
		/// </summary>
		protected void SetHudNameImpl(string name)
		{
			if (!IsHudVisible())
				return;
			if (!IsHudComponentVisible(HUDCOMPONENT_NAME))
				return;
			if (_hudPanel != null)
				_hudPanel.SetRoleName(name);
		}

		protected void SetHudFactionNameImpl(string name)
		{
			if (!IsHudVisible())
				return;
			if (!IsHudComponentVisible(HUDCOMPONENT_FACTION))
				return;
			if (_hudPanel != null)
				_hudPanel.SetFactionName(name);
		}

		protected void SetHudTitleImpl(int index, string spriteName, float time)
		{
			if (!IsHudVisible())
				return;
			if (!IsHudComponentVisible(HUDCOMPONENT_TITLE))
				return;
			if (_hudPanel != null)
				_hudPanel.SetTitleSprite(index, spriteName, time);
		}

		protected void SetHudGuildNameImpl(string name)
		{
			if (!IsHudVisible())
				return;
			if (!IsHudComponentVisible(HUDCOMPONENT_GUILD))
				return;
			if (_hudPanel != null)
				_hudPanel.SetGuildName(name);
		}

		protected void SetHudHP(float hp)
		{
			if (!IsHudVisible())
				return;
			if (_hudPanel != null)
				_hudPanel.SetHP(hp);
		}

		/// <summary>
		/// Parents a pooled FX panel under the "hud" child like CreateHudPanel, but without the
		/// scale correction.
		/// </summary>
		void CreateHudFXPanel()
		{
			if (!HudFXPanel.initDepComplete)
				return;
			GameObject hudObject = base.transform.Find("hud").gameObject;
			if (hudObject == null)
			{
				Log.Error("Unit.CreateHudFXPanel can't find the hud");
				return;
			}

			_hudFXPanel = HudFXPanel.FromPool();
			if (_hudFXPanel == null)
			{
				Log.Error("Unit.CreateHudFXPanel can't create fxpanel");
				return;
			}
			if (hudObject)
			{
				_hudFXPanel.transform.parent = hudObject.transform;
				_hudFXPanel.transform.localScale = Vector3.one;
				_hudFXPanel.transform.localRotation = Quaternion.identity;
				_hudFXPanel.transform.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// The FX panel is created on first use; if its dependencies are not ready, the damage text
		/// is dropped.
		/// </summary>
		public void PlayFX(int attackerHUD, string hitFX, string skillFX, int damage, string text)
		{
			if (!SHOW_DAMAGE_DIGIT)
				return;

			if (_hudFXPanel == null)
				CreateHudFXPanel();
			if (_hudFXPanel == null)
				return;
			_hudFXPanel.PlayFX(attackerHUD, hitFX, skillFX, damage, text);
		}

		/// <summary>
		/// Returns 0 instead of the target id while movement is forbidden.
		/// </summary>
		public virtual ulong GetAutoFaceToTarget()
		{
			if (IsForbidMove())
				return 0;
			return _targetID;
		}

		protected override void UpdateMoveByStop(float deltaTime)
		{
			UpdateAutoFaceToTarget(deltaTime);
			base.UpdateMoveByStop(deltaTime);
		}

		float _autoFaceToTargetLeftTime = 0.0f;
		const float AUTOFACETOTARGET_INTERVAL = 0.1f;
		/// <summary>
		/// Facing is refreshed at most every 0.1 s, and the first call runs at once. At 0.016 s per
		/// frame the countdown reaches zero on the seventh frame, and any leftover below zero is
		/// discarded.
		/// </summary>
		protected virtual void UpdateAutoFaceToTarget(float deltaTime)
		{
			_autoFaceToTargetLeftTime -= deltaTime;
			if (_autoFaceToTargetLeftTime > 0.0f)
				return;
			SetFaceToTarget(GetAutoFaceToTarget(), false);
			_autoFaceToTargetLeftTime = AUTOFACETOTARGET_INTERVAL;
		}

		protected bool IsForceShowHud()
		{
			return IsPicked() || IsInclude();
		}

		/// <summary>
		/// Order matters: the main player wins first, and hostility is checked before NPC or player
		/// type.
		/// </summary>
		public virtual int GetHudNameColorIndex()
		{
			if (IsMainPlayer())
				return HUD_COLOR_SELF;
			if (IsHostile())
				return HUD_COLOR_ENEMY;
			if (IsNPC())
				return HUD_COLOR_FRIENDLY_NPC;
			if (IsPlayer())
				return HUD_COLOR_FRIENDLY_PLAYER;
			return HUD_COLOR_SELF;
		}

		/// <summary>
		/// Already-set bits return early, so OnClientFlagChange runs only on a real change.
		/// </summary>
		public void SetClientFlag(uint bit)
		{
			if (BitHelper.CheckBit(_clientFlag, bit) != 0)
				return;
			uint oldFlag = _clientFlag;
			BitHelper.SetBit(ref _clientFlag, bit);
			OnClientFlagChange(oldFlag, _clientFlag);
		}

		public void ClearClientFlag(uint bit)
		{
			if (BitHelper.CheckBit(_clientFlag, bit) == 0)
				return;
			uint oldFlag = _clientFlag;
			BitHelper.ClearBit(ref _clientFlag, bit);
			OnClientFlagChange(oldFlag, _clientFlag);
		}

		public bool HasClientFlag(uint bit)
		{
			return BitHelper.CheckBit(_clientFlag, bit) != 0;
		}

		/// <summary>
		/// The XOR leaves only the bits that changed; a change to the combat-stand bit re-picks the
		/// stand animation.
		/// </summary>
		protected virtual void OnClientFlagChange(uint oldFlag, uint newFlag)
		{
			uint changeFlag = oldFlag ^ newFlag;
			if (BitHelper.CheckBit(changeFlag, CLIENT_FLAG_COMBAT_STAND2) != 0)
				UpdateBaseAnimation();
		}

		/// <summary>
		/// Each frame advances the chant, the buffs, the weapon-restore timer and the idle wait
		/// countdown, in that order.
		/// </summary>
		protected override void Update()
		{
			base.Update();

			float deltaTime = _gameTime.deltaTime;

			// The chant advances in whole milliseconds: 0.0166 s becomes 16, and the fraction is
			// dropped each frame.
			if (_chantInst.IsChanting())
				_chantInst.Update((int)(deltaTime * 1000.0f));

			if (_buffManager != null)
				_buffManager.Update(deltaTime);

			// 动作设置隐藏武器
			if (_hitWeaponTime > 0.0f)
			{
				_hitWeaponTime = _hitWeaponTime - deltaTime;
				if (_hitWeaponTime <= 0.0f)
				{
					if (!IsWeaponVisible() && !IsHunker())
						SetWeaponVisible(true);
				}
			}

			// The idle countdown runs only while the unit is none of moving, in combat, dead,
			// scene-protected, being born, hunkering, stalling or chanting.
			if (!IsMoving() &&
				!IsCombat() &&
				!IsDead() &&
				!IsSceneProtected() &&
				!IsNPCBorn() &&
				!IsHunker() &&
				!IsStall() &&
				!IsChanting())
			{
				_specialWaitTimer -= deltaTime;
				if (_specialWaitTimer <= 0.0f)
					ActiveWaitAnimation();
			}
		}

		public void AddHudSystemInfo(string info)
		{
			if (_hudPanel != null)
				_hudPanel.AddSystemInfo(info);
		}
		#endregion
		#endregion
	};

}
