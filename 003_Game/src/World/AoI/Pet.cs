/*
 * Drives a player's pet on the client. It maps between owner and pet AoI IDs by a top-bit mask,
 * and in combat it paces skill casts and closes distance to the cast target. Update picks between
 * the attack loop and the base class's non-combat behavior every frame. The attack loop counts
 * down _attackTime, checks the target and owner, and asks the cast listener whether to retarget.
 * It then either stops and reports that the skill can be cast, or chases at attack speed. The
 * interval is restarted only by an outside call to ResetAttackTime, and entering or leaving combat
 * clears it.
 */
using UnityEngine;

using Engine;
using Engine.Utility;

using Module;
using ModuleManager;
using Network;
using Data;

namespace World.AoI
{
	public class Pet : PetBase
	{
		/// <summary>
		/// A pet's AoI ID is its owner's ID with the top bit set. For example, owner 5 maps to
		/// 0x8000000000000005, and masking with PET_OWNER_BIT_MASK gives 5 back.
		/// </summary>
		private const ulong PET_AOI_BIT_MASK			= 0x8000000000000000;
		private const ulong PET_OWNER_BIT_MASK			= 0x7fffffffffffffff;

		private ushort _petSkill = 0;		//宠物技能
		private SkillTemplate _skillTemplate;
		private ulong _castTarget = 0;		//施法目标
		/// <summary>
		/// Counts down by frame time. A cast is considered only once it is zero or below.
		/// </summary>
		private float _attackTime = 0;		//攻击间隔

		private IPetSkillCastListener _skillCastListener;

		#region mask
		public static ulong PetAoIID2OwnerID( ulong petAoIID )
		{
			return petAoIID & PET_OWNER_BIT_MASK;
		}

		public static ulong PetOwnerID2AoIID( ulong ownerID )
		{
			return ownerID | PET_AOI_BIT_MASK;
		}
		#endregion

		#region life_cycle
		public Pet()
			: base()
		{
		}

		#endregion

		#region params
		protected override bool IsSecuricar()
		{
			return false;
		}

		#endregion

		#region attack_target

		public ulong GetCastTarget()
		{
			return _castTarget;
		}

		public void SetCastTarget(ulong targetId)
		{
			_castTarget = targetId;
		}

		public void SetCastListener(IPetSkillCastListener castListener)
		{
			_skillCastListener = castListener;
		}

		/// <summary>
		/// Setting 0 clears the skill template, which stops UpdateAttackTarget from acting.
		/// RequestCastPetSkillEnd uses this.
		/// </summary>
		public void SetPetSkill(ushort skillId)
		{
			_petSkill = skillId;

			_skillTemplate = null;
			if (_petSkill != 0)
			{
				_skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(_petSkill, true);
			}
		}

		public ushort GetPetSkill()
		{
			return _petSkill;
		}
		#endregion

		#region update
		protected override void Update()
		{
			base.Update();

			// The attack path is taken only while in combat with a non-zero cast target. Otherwise
			// the base non-combat update runs, such as following the owner.
			if (IsCombat() && GetCastTarget() != 0)
			{
				UpdateAttackTarget(_gameTime.deltaTime);
			}
			else
			{
				UpdateNoCombat(_gameTime.deltaTime);
			}
		}

		private void UpdateAttackTarget(float _deltaTime)
		{
			if (_castTarget == 0 || _skillTemplate == null)
				return;

			_attackTime -= _deltaTime;
			//还没到时间
			if (_attackTime > 0)
				return;

			AoIObject aoiObj = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(_castTarget);
			if (aoiObj == null || !aoiObj.IsUnit())
				return;

			Unit target = aoiObj as Unit;
			if(target == null)
				return;

			// A dead target or a dead owner clears the cast target, so the next frame falls back
			// to the non-combat update.
			if( target.IsDead())
			{
				SetCastTarget(0);
				return;
			}

			Player player = GetOwnerObject();
			if (player == null)
				return;

			//死亡
			if (player.IsDead())
			{
				SetCastTarget(0);
				return;
			}

			//本人需要重新选择目标
			ulong newTarget = 0;
			if (_skillCastListener != null)
			{
				newTarget = _skillCastListener.CheckCastTarget(_skillTemplate, GetCastTarget());
			}
			// If the listener returns the owner's ID, the cast proceeds without a range check.
			// With no listener, newTarget stays 0 and the range check runs.
			if (newTarget != GetOwnerAoIID())
			{
				Vector3 distance = target.GetMoveDataEx().location.pos - GetMoveDataEx().location.pos;
				distance.y = 0;

				float len = distance.magnitude;
				// Horizontal gap minus both model sizes and the skill range. For example, 10 - 1 -
				// 0.5 - 8 = 0.5, which is above epsilon, so the pet chases the target's x/z
				// position. A result of 0 or less stops the pet and signals that it can cast.
				float reson = len - target.GetModelDist() - GetModelDist() - _skillTemplate.Distance;
				//距离判断
				if (reson < float.Epsilon)
				{
					SetMoveByStop();

					if (_skillCastListener != null)
					{
						_skillCastListener.OnCanCastSkill(this);
					}
				}
				else
				{
					//追击距离
					SetSpeed(GlobalValueData.PET_ATTACK_MOVESPEED);
					SetMoveByTarget( target.GetMoveDataEx().location.pos.x, target.GetMoveDataEx().location.pos.z);
				}			
			}
			else if (_skillCastListener != null)
			{			
				_skillCastListener.OnCanCastSkill(this);
			}
		}

		public void RequestCastPetSkillEnd()
		{
			SetPetSkill(0);
		}

		public void ResetAttackTime()
		{
			_attackTime = GlobalValueData.PET_ATTACK_INTERVAL;
		}
		#endregion

		#region unit_apis
		public override void EnterCombat()
		{
			base.EnterCombat();

			SetMoveByStop();
			// Zeroing the timer lets the first cast check happen on the next combat frame.
			_attackTime = 0;
		}

	
		public override void LeaveCombat()
		{
			base.LeaveCombat();
			Idle();

			_attackTime = 0;
			SetCastTarget(0);
		}

		protected override float GetMaxFollowDistance()
		{
			return GlobalValueData.PET_MAX_FOLLOW_DISTANCE;
		}

		protected override float GetMinFollowDistance()
		{
			return GlobalValueData.PET_MIN_FOLLOW_DISTANCE;
		}

		protected override float GetFollowStopDistance()
		{
			return GlobalValueData.PET_FOLLOW_STOP_DISTANCE;
		}

		protected override void UpdateVisibleOnCreate(Player owner)
		{
			if (owner != null)
			{
				// A pet starts hidden while its owner rides, and visible otherwise.
				SetVisible(!owner.IsRide());	//除了骑乘状态，初始皆可见
			}
		}

		public override ulong GetOwnerAoIID()
		{
			return PetAoIID2OwnerID(GetAoIID());
		}

		protected override ulong GetAoIIDByOwnerAoIID( ulong ownerAoiID)
		{
			return PetOwnerID2AoIID(ownerAoiID);
		}

		protected override string GetPetGuild(Player owner)
		{
			if (owner != null)
			{
                return string.Format(GlobalStringData.PET_OWNER_FORMAT, owner.GetName());
			}

			return string.Empty;
		}
		#endregion
	}
}
