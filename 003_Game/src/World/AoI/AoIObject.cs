/*
 * Manages a visible object in an area-of-interest set: it owns one Entity, keeps logical movement
 * state in _moveData, and each Update advances that state by the frame delta. UpdateMove picks a
 * stop, move-to-target or move-by-direction step from the move op. Each step ends in
 * UpdatePosition, which adds map height, a vertical float arc and a horizontal hit or knock
 * offset, then eases the rendered entity toward the result. Entity callbacks report loading, which
 * runs the one-time animation and first-load hooks, and triggers, which can shake the camera.
 * Leaving and re-entering the area hides and shows the object and times the absence.
 */
using UnityEngine;
using System;
using Engine;
using TELNERIO.Common.Define;
using TELNERIO.Common.ObjectDef;

namespace World.AoI
{	
	/// <summary>
	/// Subclasses supply OnFirstLoadComplete and GetCombatRelation; the relation decides the pick
	/// effect, the outline colour and the IsFriendly, IsHostile and IsNeutral answers.
	/// </summary>
	public abstract class AoIObject : MonoBehaviour, IEntityListener, IEntityTriggerListener
	{
		/// <summary>
		/// Identifier set from outside through SetAoIID; SetFaceToTarget(UInt64) uses the same kind
		/// of id to find other objects through AoIObjectManager.
		/// </summary>
		protected ulong _AoIID;
		/// <summary>
		/// Yaw last applied to the entity through SetYaw; UpdateRotationTransition reads it as the
		/// current facing.
		/// </summary>
		protected float _yaw;
		protected int _aoiObjectType; 
		
		protected const string FX_NULL			= "NULL";
		
		protected const string FX_COMMON_PREFIX	= "FX_COMMON:";
		protected const string FX_GUIDE_PREFIX	= "FX_GUIDE:";
		protected const string FX_PICK_PREFIX	= "FX_PICK:";
		
		public const string DEFAULT_SKELETON_NAME	= "M_SKELETON";
		public const string DEFAULT_WING_NAME		= "M_WING";
		public const string DEFAULT_RIDE_NAME		= "M_RIDE";
		
		public const int OBJECT_TYPE_SCENARIO		= 999;
		
		//hitoff / knockoff parameters
		private const float HIT_OFF_TIME		= 0.15f;
		/// <summary>
		/// With HIT_OFF_ACC, the speed reaches zero after 10.666666 / 142.22221 = 0.075 s, at an
		/// offset of 10.666666 * 0.075 / 2 = 0.4. The offset is back at 0 at 0.15 s, which is
		/// HIT_OFF_TIME.
		/// </summary>
		private const float HIT_OFF_SPEED		= 10.666666f;
		private const float HIT_OFF_ACC			= -142.22221f;
		private const float KNOCK_OFF_TIME		= 0.1f;
		
		/// <summary>
		/// Kept so a recreated entity gets the same LOD level; SetLODLevel skips the entity call
		/// when the level is unchanged.
		/// </summary>
		private sbyte lodLevel = 0;
		
		protected IPropertyChangeListener _propListener;
		
		protected Entity _entity;
		
		protected bool _loadComplete = false;
		protected bool _isPicked = false;
		protected bool _isInclude = false;

		protected GameTime _gameTime;
		
		//float function
		private float _floatDist = 0.0f;
		private float _floatSpeed = 0.0f;
		private float _floatAcc = 0.0f;
		private float _floatTime = 0.0f;
		
		//hitoff function
		protected int _hitOffMode = 0;  // 0: normal, 1: out, 2: attack
		/// <summary>
		/// Horizontal offset along _hitOffDir. UpdatePosition adds it only to the rendered
		/// position, so _moveData.location.pos never includes it.
		/// </summary>
		protected float _hitOff = 0.0f;
		protected float _hitOffSpeed = 0.0f;
		protected float _hitOffTime = 0.0f;
		protected Vector3 _hitOffDir = new Vector3();
		protected float _hitAcc;
		/// <summary>
		/// Upper bound on _hitOff, checked only in knock-off mode. ActiveKnockOff sets it from the
		/// push strength and the map.
		/// </summary>
		protected float _hitMaxDist = 10000000000.0f;
		
		/// <summary>
		/// Last ground height the map returned. Pets fall back to it when a height lookup fails.
		/// </summary>
		private float _nodamageHeight = 0.0f;
		
		//scale
		protected float _scale = 1.0f;
		
		//outline
		private bool _outline = false;
		
		//transparent looking
		protected bool _transLook = false;
		
		//quest
		private bool _isPickWare = false;
		
		protected abstract void OnFirstLoadComplete();
		public abstract int GetCombatRelation();
		
		//-----------------------------------------------------------------
		// 基本                                                            
		//-----------------------------------------------------------------
		protected virtual void Awake() 
		{
			// called only once (by Unity engine)
			_aoiObjectType = 0;
			// Created before CreateEntity so Update has a timer from the first frame.
			_gameTime = new GameTime();
			
			CreateEntity();			
		}
		
		protected virtual void CreateEntity()
		{
			// A second call replaces the entity, so the old one is disposed and destroyed first.
			if(_entity != null)
			{
				_entity.Dispose();
				ResourceManager.Instance().DestroyObject(_entity);
				_entity = null;
			}
			
			_entity = EntityManager.Instance().CreateEntity(gameObject);
			_entity.SetPickLevel(0);
			// Registers this object for load callbacks, which drive OnEntityLoadComplete.
			_entity.SetListener(this);
			
			_entity.SetLODLevel(lodLevel);
			
			_entity.transform.localPosition = Vector3.zero;
			_entity.transform.localRotation = Quaternion.identity;
			_entity.transform.localScale = Vector3.one;
			_entity.transform.parent = gameObject.transform;
		}
				
		public virtual void OnTrigger(EntityComponentProperty prop)
		{
			// Only trigger properties are handled. resourceName must parse as an unsigned integer,
			// and xParam selects the action.
			if ( prop.type != EntityComponentProperty.TYPE_TRIGGER)
				return;
			
			UInt32 sourceResID = 0;
			try{
				// A non-numeric or out-of-range name throws here. The catch below logs it, so a
				// bad trigger is skipped instead of breaking the caller.
				sourceResID = UInt32.Parse(prop.resourceName);

				int funcType = prop.xParam;
				
				switch( funcType )
				{
					case 1:
						CameraShakeController cameraShake = WorldSingleton<CameraShakeController>.Instance();
						// The id is cast to UInt16, so only the low 16 bits of larger ids reach
						// the shake controller.
						cameraShake.ActiveShake((UInt16)sourceResID);
						break;
					
					default:
						Module.Log.Error("AoIObject.OnTrigger not handle:"+prop.xParam);
						break;
				}
			}
			catch(Exception exc){
				Module.Log.Error("AoIObject.OnTrigger : "+exc.Message);				
			}
			
		}

		protected virtual void Start() 
		{
			// called first time before the update
		}

		//-----------------------------------------------------------------
		// Entity Function                                                 
		//-----------------------------------------------------------------
		public virtual void Dispose()
		{
			// Unlike DestroyAvatar, this hands the entity back to EntityManager and drops the
			// reference. Later calls that use _entity without a null check, such as SetYaw,
			// SetScale or a forced UpdatePosition, then fail.
			if(_entity)
			{
				EntityManager.Instance().RemoveEntity(_entity);
				_entity=null;
			}
		}
		
		public virtual void DestroyAvatar()
		{
			if(_entity!=null)
			{
				// Clears the entity's components but keeps the entity itself, so the object can be
				// rebuilt on it.
				_entity.RemoveAllComponents();
			}
		}

		public void SetLODLevel(sbyte level)
		{
			if(lodLevel == level)
				return;
			
			lodLevel = level;
			
			if(_entity != null)
			{
				_entity.SetLODLevel(level);
			}
		}
	  
		/// <summary>
		/// Returns false when there is no entity, so callers need no separate null check.
		/// </summary>
		protected bool HasSequence(int idSequence)
		{
			return _entity!=null && _entity.HasSequence(idSequence);
		}
		
		public virtual void InitAnimation()
		{
		}

		//-----------------------------------------------------------------
		// AoI                                                             
		//-----------------------------------------------------------------
		
		public void SetAoIID(UInt64 id)
		{
			_AoIID = id;
		}

		public UInt64 GetAoIID() 
		{
			return _AoIID;
		}

		public Entity GetEntity()
		{
			return _entity;
		}

		public void SetLoadComplete( bool bLoadComplete )
		{
			_loadComplete = bLoadComplete;
		}
	
		public bool GetLoadComplete()		
		{
			return _loadComplete;
		}
		
		public void SetAoIObjectType(int type)
		{
			_aoiObjectType = type;
		}
		
		public int GetAoIObjectType()
		{
			return _aoiObjectType;
		}
		
	
		public bool IsNPC()					{ return _aoiObjectType == ObjectType.NPC; }
		public bool IsLadderCostar()		{ return _aoiObjectType == ObjectType.LADDER_COSTAR; }
		public bool IsMainPlayer()			{ return _aoiObjectType == ObjectType.MAIN_PLAYER; }
		public bool IsCostar()				{ return _aoiObjectType == ObjectType.COSTAR; }
		/// <summary>
		/// A unit is a player, NPC or ladder costar. A player is the main player or a costar. Pets
		/// and collect objects are neither.
		/// </summary>
		public bool IsUnit()				{ return IsPlayer() || IsNPC() || IsLadderCostar(); }
		public bool IsPlayer()				{ return IsMainPlayer() || IsCostar();	 }
		public bool IsPet()					{ return _aoiObjectType == ObjectType.PET; }
		public bool IsCollectObject()		{ return _aoiObjectType == ObjectType.COLLECTOBJ; }
		public virtual bool IsPetNPC()		{ return false; }
		public bool IsScenario() 			{ return _aoiObjectType == OBJECT_TYPE_SCENARIO; }
		
		/// <summary>
		/// Read-only here. Nothing in this class sets _isPicked or _isInclude, and SetPicked tracks
		/// its own flag, _isPickWare.
		/// </summary>
		public bool IsPicked()				{ return _isPicked; }
		public bool IsInclude()				{ return _isInclude; }
		
		//-----------------------------------------------------------------
		// Update                                                          
		//-----------------------------------------------------------------
		
		protected float _speed = 10.0f;
		
		/// <summary>
		/// Logical movement state: move op, location (position, dir, opDir), target and remaining
		/// distance. The entity's transform follows it with a lag.
		/// </summary>
		protected MoveDataEx _moveData = new MoveDataEx();
		
		/// <summary>
		/// Static scratch vectors shared by all instances and overwritten on each use. They carry
		/// no value between calls.
		/// </summary>
		private static Vector3 _offset = new Vector3();
		private static Vector3 _offsetHit = new Vector3();
		
		/// <summary>
		/// UpdatePosition's catch-up rate is _followRate times the speed. _defaultFollowSpeed
		/// stands in when _speed is zero or negative.
		/// </summary>
		private static float _followRate = 4.2358f;
		private static float _defaultFollowSpeed = 6.0f;
		
		public virtual void SetFaceToTarget(AoIObject target, bool forceset = false)
		{
			if(target == null)	return;
			if(target == this)	return;
			// While moving, the movement code owns the facing, so an unforced request is ignored.
			// Null and self targets are also ignored because they give no direction.
			if(IsMoving() && !forceset) return;
			
			float direction = MathLib.GetYawFromDirection3D(target.GetLocationEx().pos - GetLocationEx().pos);
			
			MathLib.NormalizeYaw(ref direction);
			
			if(_entity)
			{
				_entity.SetFaceTargetYaw(direction);
			}
			
			// The logical dir is updated too, so the next UpdatePosition keeps this facing instead
			// of turning back.
			_moveData.location.dir = direction;
		}
		
		public virtual void SetFaceToTarget(UInt64 id, bool forceset=false)
		{
			SetFaceToTarget(WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(id), forceset);
		}
		
		public void SetFaceToPosition(ref Vector3 kTarget, bool forceset=false)
		{
			if(IsMoving() && !forceset) return;
			
			float direction = MathLib.GetYawFromDirection3D(kTarget-GetLocationEx().pos);
			
			MathLib.NormalizeYaw(ref direction);
			
			if(_entity!=null)
			{
				_entity.SetFaceTargetYaw(direction);
			}
			
			_moveData.location.dir = direction;
		}
		
		public void SetFaceToDir(float direction)
		{
			MathLib.NormalizeYaw(ref direction);
			if(_entity != null)
			{
				_entity.SetFaceTargetYaw(direction);
			}
			
			_moveData.location.dir = direction;
		}
		
		public virtual void OnEntityLoadComplete(Entity entity)
		{
			// The previous flag is captured first so that later completions, for example after
			// components reload, do not repeat the one-time setup.
			bool oldLoadState = 	_loadComplete;
			
			SetLoadComplete(true);
			
			if (!oldLoadState)
			{
				// Animation is initialised before the subclass hook, so OnFirstLoadComplete can
				// rely on it.
				InitAnimation();
				OnFirstLoadComplete();
			}
		}
		public virtual void OnComponentLoadComplete(EntityComponent ec){ }
		public void OnEntityLoadProgress(float progress)
		{
		}	
	
		protected virtual void Update() 
		{ 
			// The timer advances first so UpdateMove uses this frame's delta.
			_gameTime.Update();
					
			UpdateMove(_gameTime.deltaTime); 
		}

		public bool IsMoving() 
		{
			return _moveData.moveOp == (int)MoveOp.MOVE_TO 
				|| _moveData.moveOp == (int)MoveOp.MOVE;
		}

	    public void SetLocation(Location location)
	    {
	    	_moveData.location.Assign(location);
	    }
	    
		public void SetPosition(Location location)
		{
			// A 2D location's y becomes world z, and height is left at 0 until UpdatePosition
			// fills it from the map.
			_moveData.location.pos.Set(location.pos.x, 0, location.pos.y);
		}

		public void SetPosition(float x, float y)
		{
			_moveData.location.pos.Set(x, 0, y);
		}

		
		/// <summary>
		/// Switches to move-to-target: the distance and facing are taken on the ground plane (y
		/// zeroed). UpdateMoveByTarget then uses up the distance along that dir.
		/// </summary>
		public void SetMoveByTarget(float x, float y)
		{
			int opOld = _moveData.moveOp;
			
			_moveData.moveOp = (int)MoveOp.MOVE_TO;
			_moveData.targetPos.Set(x, 0.0f, y);

			_offset = _moveData.targetPos - _moveData.location.pos;
			_offset.y = 0;
			
			_moveData.distance = _offset.magnitude;

			_moveData.location.dir = MathLib.GetYawFromDirection3D(_offset);
			
			OnMoveOpChange(opOld, _moveData.moveOp);
		}
		
		public void SetMoveData(MoveData kmoveData)
		{
			int opOld = _moveData.moveOp;
			
			// Unlike SetMoveByTarget, the whole state is copied. For MOVE_TO, distance and dir are
			// recomputed from the copied target, and a forced update snaps the entity to the new
			// state.
			_moveData.Assign(kmoveData);
			
			if(_moveData.moveOp == (int)MoveOp.MOVE_TO)
			{
				Vector3 offset = _moveData.targetPos - _moveData.location.pos;
				offset.y = 0;			
				_moveData.distance = offset.magnitude;
				_moveData.location.dir = MathLib.GetYawFromDirection3D(offset);
			}
			
			UpdatePosition(0.0f, true);
			
			OnMoveOpChange(opOld, _moveData.moveOp);
		}
		
		/// <summary>
		/// Hook called after every move op change, even when the op did not change, with the old
		/// and new ops.
		/// </summary>
		protected virtual void OnMoveOpChange(int oldOp, int newOp)
		{
			// do nothing
		}
		
		public void SetMoveByDir(float fDir, bool uopDir = false)
		{
			int opOld = _moveData.moveOp;
			
			_moveData.moveOp = (int)MoveOp.MOVE;
			
			_moveData.location.dir = fDir;
			
			// When uopDir is true, opDir keeps its previous value and only the movement dir
			// changes.
			if(!uopDir)
			{
				_moveData.location.opDir = fDir;
			}
			
			OnMoveOpChange(opOld, _moveData.moveOp);
		}
		
		public virtual void SetMoveByStop()
		{
			int opOld       = _moveData.moveOp;
			_moveData.moveOp = (int)MoveOp.STOP;
			
			OnMoveOpChange(opOld, _moveData.moveOp);
		}

		public void ForceUpdatePos()	
		{ 
			UpdatePosition(0, true); 
		}
		
		/// <summary>
		/// An op other than STOP, MOVE_TO or MOVE does nothing, so UpdatePosition does not run that
		/// frame.
		/// </summary>
		protected void UpdateMove(float fTimeSlot)
		{
			switch (_moveData.moveOp)
			{
			case (int)MoveOp.STOP:
				UpdateMoveByStop(fTimeSlot);
				break;
			case (int)MoveOp.MOVE_TO:
				UpdateMoveByTarget(fTimeSlot);
				break;
			case (int)MoveOp.MOVE:
				UpdateMoveByDir(fTimeSlot);
				break;
			}
		}

		protected virtual void UpdateMoveByStop(float fTimeSlot)
		{
			UpdatePosition(fTimeSlot);
		}

		protected virtual void UpdateMoveByTarget(float fTimeSlot)
		{
			// Arrival is detected one frame after the last step used up the distance. For example,
			// at speed 10 and 0.05 s the step is 0.5; if 0.3 remains, it moves 0.3 and stops on
			// the next update.
			if (_moveData.distance <= float.Epsilon)
			{
				SetMoveByStop();
				return;
			}
			
			float speed = GetSpeed();
			
			MathLib.GetDirection3DFromYaw(_moveData.location.dir, ref _offset);

			_offset.Normalize();
			
			float fMove = speed * fTimeSlot;
			
			// Clamped so the object never passes the target.
			if (fMove > _moveData.distance)
			{
				fMove = _moveData.distance;
			}
			
			_moveData.distance -= fMove;
			
			_moveData.location.pos.x += _offset.x * fMove;
		    _moveData.location.pos.z += _offset.z * fMove;

		    UpdatePosition(fTimeSlot);
		}

		protected virtual void UpdateMoveByDir(float fTimeSlot)
		{
			float speed = GetSpeed();
			
		    MathLib.GetDirection3DFromYaw(_moveData.location.dir, ref _offset);
		
		    _offset.Normalize();
		
		    float fMove = speed * fTimeSlot;

		    _moveData.location.pos.x += _offset.x * fMove;
		    _moveData.location.pos.z += _offset.z * fMove;

			UpdatePosition(fTimeSlot);
		}
		
		public void SetVisible(bool visible)
		{
			gameObject.SetActive(visible);
		}
		
		// float function
		public void ActiveFloat(float height = 1.75f, float flyTime = 0.8f, float floatTime = 0.0f)
		{
			// The arc starts at upward speed acc and reaches zero speed at flyTime/2, which is the
			// peak. For the defaults, acc = 4 * 1.75 / 0.8 = 8.75 and _floatAcc = -21.875, which
			// gives a height of 8.75 * 0.4 - 0.5 * 21.875 * 0.16 = 1.75 at 0.4 s, back at 0 at 0.8
			// s.
			float acc = 4.0f * height / flyTime;
			_floatAcc = -2.0f * acc / flyTime;
			// A non-zero floatTime starts partway along the arc: speed and height are those
			// reached after floatTime, and only the rest of flyTime remains.
			_floatTime = flyTime - floatTime;
			_floatSpeed = acc + _floatAcc * floatTime;
			_floatDist = 0.5f * (acc + _floatSpeed) * floatTime;
		}
		
		public void CancelFloat()
		{
			_floatDist = 0.0f;
			_floatSpeed = 0.0f;
			_floatTime = 0.0f;
		}
		
		protected void UpdateFloat(float timeSlot)
		{
			if (_floatTime <= 0.0f)
			{
				// time end
				_floatDist = 0.0f;
				return;
			}
			
			// move remain time
			_floatTime -= timeSlot;
			// update speed
			float speed = _floatSpeed + _floatAcc * timeSlot;
			// update height
			_floatDist += 0.5f * (_floatSpeed + speed) * timeSlot;

			// update speed
			_floatSpeed = speed;			
			// Landing early, for example through a long frame, ends the float at ground level.
			if (_floatDist < 0.0f)
			{
				// under ground
				_floatDist = 0.0f;
				_floatTime = 0.0f;
			}
		}

		public void CancelHitOff()
		{
			_hitOffMode = 0;
			_hitOff = 0.0f;
			_hitOffSpeed = 0.0f;
			_hitOffTime = 0.0f;
		}

		public void ActiveHitOff(Vector3 dir)
		{
			// An active knock-off is not interrupted by a hit-off; only the knock-off ends or
			// CancelHitOff clears mode 2.
			if (_hitOffMode == 2)	return;		// knockoff first

			_hitOffMode = 1;
			_hitOff = 0.0f;
			_hitOffDir.x = dir.x;
			_hitOffDir.z = dir.z;
			_hitOffDir.Normalize();
			_hitOffSpeed = HIT_OFF_SPEED;		// set final speed
			_hitOffTime = HIT_OFF_TIME;			// hitoff time length
			_hitAcc = HIT_OFF_ACC;
		}

		public void ActiveKnockOff(Vector3 dir)
		{
			if (_hitOffMode == 2)	return;		// knockoff first

			dir.y = 0;
			float dist = dir.magnitude;
			
			// almost no push
			if (dist < 0.01f) return;
			
			// A push distance of 2 or less gives rate 0, 5 or more gives 1, plus ±0.2 random
			// jitter, clamped. The rate is then mapped to a strength of 1.15 (close) down to 0.75
			// (far). For example, distance 3.5 with no jitter gives 0.5, then 0.95.
			float rate = (dist-2.0f)/3.0f;							// between 0(close) ~ 1 (far)
			rate += UnityEngine.Random.Range(-0.2f, 0.2f);	
			if(rate < 0.0f)	rate = 0.0f;
			else if(rate > 1.0f) rate = 1.0f;
			
			rate = 1.15f*(1.0f-rate)+0.75f*rate;
			
			// A strength of 0.95 lifts the object 0.665 over 0.25 s.
			ActiveFloat(0.7f*rate, 0.25f);
			
			_hitOffMode = 2;
			_hitOff = 0.0f;
			_hitOffDir.x = dir.x;
			_hitOffDir.z = dir.z;
			_hitOffDir.Normalize();

			// A strength of 0.95 gives speed 76 and deceleration 1520, so the speed reaches zero
			// after 0.05 s at an offset of 1.9. It is capped by _hitMaxDist, which starts at 7.6.
			_hitOffSpeed = 80.0f * rate;	// set final speed
			_hitOffTime = KNOCK_OFF_TIME;	// hitoff time length
			_hitAcc =-1600.0f * rate;

			_hitMaxDist= 8.0f*rate;
			
			// The map may shorten _hitMaxDist to the free distance along the push direction. The
			// model distance is then subtracted, with a floor of 0.
			WorldSingleton<MapManager>.Instance().CheckMoveDirDistance(
				_moveData.location.pos.x, 
				_moveData.location.pos.z,
				_hitOffDir.x, 
				_hitOffDir.z, 
				ref _hitMaxDist);
			
			_hitMaxDist -= GetModelDist();
			
			if(_hitMaxDist < 0.0f) _hitMaxDist = 0.0f;
		}

		protected void UpdateHitOff(float fTimeSlot)
		{
			if (_hitOffMode == 1)
			{
				if (_hitOffTime <= 0.0f)
				{
					// time end
					_hitOff = 0.0f;
					_hitOffTime = 0.0f;
					_hitOffMode = 0;
					return;
				}
				
				// move remain time
				_hitOffTime -= fTimeSlot;
				// update speed
				float speed = _hitOffSpeed + _hitAcc * fTimeSlot;
				// update offset
				_hitOff += 0.5f * (_hitOffSpeed + speed) * fTimeSlot;
				
				// update speed
				_hitOffSpeed = speed;
				
				// In the first half of the 0.15 s window the offset is held at the 0.4 peak. In
				// the second half, the speed, now negative, brings it back toward 0.
				if (_hitOffTime > 0.075f)
				{
					_hitOff = 0.4f;
					// ignore height check in flying
				}

				if (_hitOff < 0.0f)
				{
					// move under ground, stop off
					_hitOff = 0.0f;
					_hitOffTime = 0.0f;
					_hitOffMode = 0;
					
				}
			}
			else if (_hitOffMode == 2)
			{
				// Once the speed or time is used up, the mode stays 2 and _hitOff keeps its last
				// value, so the object stays displaced. This also blocks further hit-offs and
				// knock-offs until CancelHitOff.
				if (_hitOffSpeed <= 0.0f || _hitOffTime <= 0.0f)
				{
					_hitOffSpeed = 0.0f;
					_hitOffTime = 0.0f;
					return;
				}
				
				// move remain time
				_hitOffTime -= fTimeSlot;
				// update speed
				float speed = _hitOffSpeed;
				speed += _hitAcc * fTimeSlot;
				
				// Limits the step so the average speed over the frame is never negative and the
				// offset never shrinks. The stored speed then goes to zero or below, which ends
				// the push on the next update.
				if (speed + _hitOffSpeed < 0.0f)
				{
					// forbid to go back
					speed = -_hitOffSpeed;
				}

				// update offset
				_hitOff += 0.5f * (_hitOffSpeed + speed) * fTimeSlot;
				
				if(_hitOff > _hitMaxDist)
				{
					_hitOff = _hitMaxDist;
				}
				
				// update speed
				_hitOffSpeed = speed;
			}
		}

		protected virtual void UpdatePosition(float fTimeSlot, bool bForce = false)
		{
			// Float and hit offsets advance even when the time slot is 0, though they then change
			// nothing.
			UpdateFloat(fTimeSlot);
			UpdateHitOff(fTimeSlot);
			
			float height = 0.0f;
			
			bool bGetHeight =  WorldSingleton<MapManager>.Instance().GetHeight(_moveData.location.pos.x, _moveData.location.pos.z, out height, true);
			if (!bGetHeight)
			{
				// When the height lookup fails, pets use the last known ground height. Other
				// objects get 0.
				if (IsPet())
				    height = _nodamageHeight;		
			}
			else
			{
				// update nodamageHeight
				_nodamageHeight = height;
			}
				

			// if not on ground use height float
			height+=_floatDist;

			_moveData.location.pos.y = height;

			
			// The forced path dereferences _entity, so it must not be called after Dispose.
			if (bForce)
			{
				// immediately update position and rotation
				_offset.Set(_moveData.location.pos.x+_hitOff*_hitOffDir.x, height, _moveData.location.pos.z+_hitOff*_hitOffDir.z);
				_entity.SetTranslate(_offset);
				SetYaw(_moveData.location.dir);
			
			}
			else
			{
				// prepare
				Transform tr = gameObject.transform;
				Vector3 pos = tr.position;
			
				pos.y = height;
			
				_offset.Set(pos.x, height, pos.z);
				_offsetHit.Set(_moveData.location.pos.x+_hitOff*_hitOffDir.x, height, _moveData.location.pos.z+_hitOff*_hitOffDir.z);
				// _offsetHit becomes the vector from the entity's current position to its goal:
				// the logical position plus the hit offset.
				_offsetHit -= _offset;
			
				float dist = _offsetHit.sqrMagnitude;
				float followSpeed = _speed > 0.0f ? _speed : _defaultFollowSpeed;
				// For example, speed 10 and a 0.02 s frame give 0.02 * 4.2358 * 10 ≈ 0.85 per
				// frame. A goal farther than that is approached by that step, and a nearer one is
				// snapped to.
				float moveSpeed = fTimeSlot * _followRate * followSpeed;
			
				if (moveSpeed * moveSpeed < dist)
				{
					_offsetHit.Normalize();
				
					_offset.x += moveSpeed * _offsetHit.x;
					_offset.z += moveSpeed * _offsetHit.z;
				
					pos.Set(_offset.x, _offset.y, _offset.z);
					
					_entity.SetTranslate(pos);
				
					// When the object is lagging while moving, it faces its actual travel
					// direction. Otherwise it faces the logical dir.
					UpdateRotationTransition(fTimeSlot,
											IsMoving() ? MathLib.GetYawFromDirection3D(_offsetHit) : _moveData.location.dir);
					
				}
				else
				{
					// immediately update position and rotation
					pos.Set(_moveData.location.pos.x+_hitOff*_hitOffDir.x, height, _moveData.location.pos.z+_hitOff*_hitOffDir.z);
					_entity.SetTranslate(pos);
				
					UpdateRotationTransition(fTimeSlot, _moveData.location.dir);
				}
			}
		}
		
		/// <summary>
		/// Static, so it is shared by all instances; UpdateRotationTransition overwrites it before
		/// each use.
		/// </summary>
		protected static float transitionSpeed = 9.424778f;  // 180 degree per second
		protected const float rotationTransitionSpeed = 9.424778f;  // 180 degree per second
		protected const float minTransitionSpeed = 1.0471976f; //60 degree per second
		protected const float transitionSpeedRate = 2.0f; // 只以下倍数达到转向目标朝向
		
		
		protected void UpdateRotationTransition(float fTimeSlot, float newYaw)
		{
			MathLib.NormalizeYaw(ref newYaw);
			
			float currYaw = MathLib.NormalizeYaw(GetYaw());
			
			float diff = MathLib.NormalizeYaw(newYaw - currYaw);
			
			if (Mathf.Abs(diff) <= float.Epsilon) return;
			
			// 18.849556 is 6π, so the turn rate is 6 times the remaining angle per second, an
			// easing approach. For example, a 90° gap turns at 3π rad/s. The 60°/s floor lets
			// small gaps finish.
			transitionSpeed = 18.849556f * (Mathf.Abs(diff) / Mathf.PI);
			
			if(transitionSpeed <= minTransitionSpeed) transitionSpeed = minTransitionSpeed;
				
			float timeSlot = transitionSpeed * fTimeSlot;
			
			// Rotates in the direction of the normalised difference and snaps to the target when
			// this frame's step would overshoot it.
			if(diff>=0)
			{
				if(timeSlot > diff)
				{
					currYaw = newYaw;
				}
				else
				{
					currYaw += timeSlot;
				}
			}
			else
			{
				if(timeSlot > -diff)
				{
					currYaw = newYaw;
				}
				else
				{
					currYaw -= timeSlot;
				}
			}
			
			SetYaw(currYaw);
		}
		
		public void SetYaw(float yaw)
		{
			MathLib.NormalizeYaw(ref yaw);
			_yaw = yaw;
			// _entity must be non-null here.
			_entity.SetYaw(yaw);
		}
		
		public float GetYaw()
		{
			return _yaw;
		}

		public virtual void SetScale(float scale)
		{
			_scale = scale;
			_entity.SetScale(scale);
		}
		
		public float GetScale()
		{
			return _scale;
		}
		
		public float GetSpeed() 
		{ 
			return _speed;
		}
		

		public void SetSpeed(float speed)
		{
			_speed = speed;
		}
			
		//-----------------------------------------------------------------
		// Perception                                                      
		//-----------------------------------------------------------------
        private float _leaveTime = -1.0f;
        
		public float GetLeaveTime()
		{
			return _leaveTime;
		}

		public bool IsLeaveAoI()
		{
			return _leaveTime >= 0.0f;
		}

		public virtual void LeaveAoI()
		{
			if (!IsLeaveAoI())
			{
				// Repeated calls keep the running timer instead of restarting it. The timer counts
				// up in UpdateLeave until EnterAoI sets it back to -1.
				_leaveTime = 0.0f;
			}
			
			SetVisible(false);
			
			if(_entity!=null)
			{
				_entity.ResetAnimation();
			}
		}

		public virtual void EnterAoI()
		{
			_leaveTime = -1.0f;
			
			// Resets the object's timer on re-entry, so the time away is not fed to the first
			// update as one frame's delta.
			_gameTime.ResetTime();
			
			SetVisible(true);
		}

		public virtual void UpdateLeave(float fTimeSlot)
		{
			if (IsLeaveAoI())
			{
				_leaveTime += fTimeSlot;
			}
		}
		
		//-----------------------------------------------------------------
		// 消息处理
		//-----------------------------------------------------------------
		public MoveDataEx GetMoveDataEx()
		{
			return _moveData;
		}
		
		public LocationEx GetLocationEx()
		{
			return _moveData.location;
		}

		public void SetPicked(bool bPicked)
		{
			// Removes any earlier pick effect by its shared prefix before attaching a new one, so
			// repeated calls, including UpdatePicked, replace the effect rather than stack it.
			if(_isPickWare && _entity != null)
			{
				_entity.RemovePrefixComponents(FX_PICK_PREFIX);
			}
			
			if(_entity == null)
				return;
			
			if (bPicked)
			{
				string fxName = string.Empty;
				// The effect follows the current combat relation. An unknown relation is logged.
				switch(GetCombatRelation())
				{
					case (int)CombatRelation.COMBATRELATION_FRIENDLY:
						{
							fxName = Data.GlobalStringData.FX_PICKEDTARGET_FRIENDLY;
						}
					break;
					case (int)CombatRelation.COMBATRELATION_HOSTILE:
						{
							fxName = Data.GlobalStringData.FX_PICKEDTARGET_HOSTILE;
						}
					break;
					case (int)CombatRelation.COMBATRELATION_NEUTRAL:
						{
							fxName = Data.GlobalStringData.FX_PICKEDTARGET_NEUTRAL;
						}
					break;
					default:
						Module.Log.Error("AoIObject.SetPicked unhandle relation:"+GetCombatRelation());
						break;
				}
				
				
				_entity.AddAttachment( FX_PICK_PREFIX, fxName, 0, 1.0f);
			}

			_isPickWare = bPicked;
		}
		
		/// <summary>
		/// Re-applies the pick effect so it matches a relation that may have changed since it was
		/// attached.
		/// </summary>
		public void UpdatePicked()
		{
			if(_isPickWare)
			{
				SetPicked(true);
			}
		}

		public void SetPropListener( IPropertyChangeListener propListener )
		{
			_propListener = propListener;
		}
		
		public virtual void UpdateProperty(int type, int value)
		{
		}

		protected void UpdatePropertyImpl(int _value, ref int oldValue, out int offValue)
		{
			// offValue is the signed change. For example, old 100 and new 130 give 30. The
			// assignment into the narrower field is left to PropertyAssignHelper.
			offValue = _value - oldValue;
			PropertyAssignHelper.Assign(ref oldValue, _value);
		}

		protected void UpdatePropertyImpl(int _value, ref short oldValue, out int offValue)
		{
			offValue = _value - oldValue;
			PropertyAssignHelper.Assign(ref oldValue, _value);
		}

		protected void UpdatePropertyImpl(int _value, ref ushort oldValue, out int offValue)
		{
			offValue = _value - oldValue;
			PropertyAssignHelper.Assign(ref oldValue, _value);
		}

		protected virtual void OnPropertyChange(int prop, int NewVal)
		{
			
		}
		
		public virtual float GetModelDist()
		{
			return 1.0f;
		}
		
		public virtual bool IsFriendly()
		{
			return GetCombatRelation() == (int)CombatRelation.COMBATRELATION_FRIENDLY;
		}
		
		public virtual bool IsNeutral()
		{
			return GetCombatRelation() == (int)CombatRelation.COMBATRELATION_NEUTRAL;
		}
		
		public virtual bool IsHostile()
		{
			return GetCombatRelation() == (int)CombatRelation.COMBATRELATION_HOSTILE;
		}
		
		private static Color _friendlyOutlineColor = new Color(0.23f, 1.0f, 0.32f, 1.0f);
		private static Color _hostileOutlineColor = new Color(0.956f, 0.0588f, 0.0588f, 1.0f);
		private static Color _neutralOutlineColor = new Color(1.0f, 0.9058f, 0.1529f, 1.0f);
		
		public void SetOutline(bool outline)
		{
			_outline = outline;
	
			if(_entity==null)
				return;
			
			if(_outline)
			{
				Color outlineColor;
				
				if(this.IsFriendly())
				{
					outlineColor = _friendlyOutlineColor;
				}
				else if(this.IsHostile())
				{
					outlineColor = _hostileOutlineColor;
				}
				else
				{
					outlineColor = _neutralOutlineColor;
				}
			}
		}
		
		public void SetTransLook(bool bTrans)
		{
			_transLook = bTrans;
			
			if(_entity==null)
				return;	
			
			if(_transLook)
			{
				AvatarHelper.EnableAvatarTransLook( _entity );
			}
			else
			{
				AvatarHelper.DisableAvatarTransLook( _entity );
			}
		}
		
		public virtual void RecreateAvatar()
		{
			if(_entity!=null)
			{
				_entity.RemoveAllComponents();
			}
		}
		
		//-----------------------------------------------------------------
		// fx
		//-----------------------------------------------------------------
		private class AoIObjectCommonFXNameGenerator
		{
			/// <summary>
			/// Created on first use with FX_COMMON_PREFIX and shared by all objects, so names from
			/// it have that prefix.
			/// </summary>
			private static UniqueNameGenerator instance;
			
			public AoIObjectCommonFXNameGenerator(){}
			public static UniqueNameGenerator Instance()
			{
				if(instance == null)
					instance = new UniqueNameGenerator(FX_COMMON_PREFIX);
				
				return instance;
			}
		}

		/// <summary>
		/// xParam: 16 bit: play for me only
		/// </summary>
		public void PlayAttachFX(string fxPath, bool bForMeOnly = false)
		{
			if(_entity == null)
				return;
			
			if(String.IsNullOrEmpty(fxPath) || fxPath == FX_NULL)
				return;
			
			string uniqueFXName;
			
			// A fresh name per call lets several effects be attached at once without replacing
			// each other.
			AoIObjectCommonFXNameGenerator.Instance().Fetch(out uniqueFXName);
			
			int flag = (int)LodFlag.Lod_High_Middle;
			
			if(bForMeOnly)
			{
				// The effect starts at the high and middle LOD flag. FLAG_ME_ONLY is added when it
				// is for this client only.
				BitHelper.SetBit(ref flag,(uint)EntityFlag.FLAG_ME_ONLY);
			}
			
			_entity.AddAttachment(uniqueFXName,fxPath,flag, 1.0f);
		}
		
		/// <summary>
		/// fx on ground
		/// </summary>
		/// <param name="fxName"></param>
		public void PlayFixedFX(string fxName)
		{
			if(_entity==null)	return;
			
			LocationEx location = GetLocationEx();
			
			// The effect gets its own entity, placed at the current logical position with fixed
			// rotation, and is not parented to this object.
			Entity fxEntity = EntityManager.Instance().CreateEntity("Model/EntityRoot", null);
			if(fxEntity==null)
				return;
			
			int userData = 1;
			
			if(IsMainPlayer())
			{
				// Only the main player listens to the effect's triggers, so trigger actions in
				// OnTrigger, such as camera shake, fire only for it.
				fxEntity.SetTriggerListener(this);
			}
			
			fxEntity.SetTranslate(location.pos);
			fxEntity.SetFixedRotate(true);
			fxEntity.Load(fxName,userData);
			
			
		}
	}
}
