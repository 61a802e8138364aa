/*
 * Builds one displayable object out of component descriptions read from an entity property file,
 * and keeps it alive frame by frame. A load request goes through EntityProperty, whose completion
 * callback hands each component description to AddComponent. AddComponent takes a component from a
 * pool or constructs one, configures it, inserts it into _queue in sortWeight order and starts its
 * load. Each Update, PollQueue drains the front of the queue: finished components are attached
 * under their parent component's node and moved into _components, and draining stops at the first
 * one still loading. Once the skin meshes (or, under full load, every queued component) are done,
 * skinned meshes are rebound to skeleton bones, post-generation runs and the listener hears of it.
 * Update then ticks live components, disposes dead ones and counts down the lifetime of
 * auto-release entities; static helpers read property files for preloading.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Engine.Utility;
using VFS;
using Module;
using Engine.Audio;

namespace Engine
{
    //
	//	entity
    //
	//	a lot of COM components, which can be hooked together, extremely flexible and scalable
	//	( simple, but powerful?  ( LoL )
    //
    public sealed class Entity : MonoBehaviour
    {
		/// <summary>
		/// Update only ever moves an auto-release entity from STATE_NORMAL to STATE_DEAD; nothing
		/// in this class sets STATE_DYING. Reaching DEAD does not destroy anything here, it is only
		/// reported through IsDead and GetState.
		/// </summary>
		public enum EntityState
		{
			STATE_NORMAL,
			STATE_DYING,
			STATE_DEAD,
		}

		/// <summary>
		/// CollectTransfer compares the first two characters of a transform name against this
		/// prefix ignoring case, so children named "m_..." or "M_..." and their whole subtrees are
		/// left out of the bone search.
		/// </summary>
		private const string COMPONENT_START = "m_";///<判断Entity的Component是否已"M_"开头，
		/// <summary>
		/// IsSkinMeshFX tests aliases against this prefix with a case-sensitive StartsWith, so only
		/// upper-case "M_" names can count as effect parts.
		/// </summary>
		private const string PART_START_NAME = "M_";

		/// <summary>
		/// Bit flags, OR-ed together into a plain int and tested with BitHelper.CheckBit or the
		/// EntityProperty helpers; FLAG_NODEPREFIX is never read in this class.
		/// </summary>
		public enum LoadFlag
		{
			FLAG_NONE =0,
			FLAG_AUTORELEASE = 1,///<自动释放
			FLAG_NOPARTICAL = 2,///<去掉粒子
			FLAG_MATCHPREFIX = 4,///<前缀匹配
			FLAG_NODEPREFIX = 8,
			FLAG_FIXED_ROTATE = 16,///<固定旋转
			FLAG_PAUSE = 32,///暂停，一般指音效
		}

		/// <summary>
		/// Signature of the predicate used by the filtering ForEachComponent overload: it gets a
		/// component plus one extra argument and returns whether the action should run.
		/// </summary>
		private delegate TOut Function<TIn1, TIn2, TOut>(TIn1 in1, TIn2 in2);

        public const sbyte MAX_LOD_LEVEL = 2;

		/// <summary>
		/// These match the literals that GetComponentStatus returns: 0 for an unknown name, 1 for
		/// an attached component, -1 for one still in the queue.
		/// </summary>
		public const int COMPONENT_STATUS_NONE = 0;
		public const int COMPONENT_STATUS_COMPLETE = 1;
		public const int COMPONENT_STATUS_LOADING = -1;
		public const int PRIORITY_HIGH = 1000;///<拾取等级

		//
		// data member
		//
		private bool			_autoRelease					=	false;							///< auto release ?  
		/// <summary>
		/// Only counted down while _autoRelease is set, by the game-time delta of each Update; it
		/// is taken from propData.lifeTime in Load.
		/// </summary>
		private float			_lifeTime						=	0.0f;							///< life time, float type?  
		private uint			_handle							=	0;								///< entity handle
		private EntityState		_state							=	EntityState.STATE_NORMAL;           

		/// <summary>
		/// Components that are still loading, kept in ascending sortWeight order and drained from
		/// the front by PollQueue, so their position decides the order in which they get attached.
		/// </summary>
		private List<EntityComponent>				_queue		=	new List<EntityComponent>();	///< queue
		/// <summary>
		/// Components that are attached and ticked each Update; lookups by parent name, such as
		/// FindExistedComponent, search only this list.
		/// </summary>
		private List< EntityComponent >				_components	=	new List<EntityComponent>();	///< component container

		/// <summary>
		/// Set whenever a skin-mesh component is added; while it stays true, Update waits for the
		/// loads and then runs Generate2, PostGeneration and the load-complete callback once.
		/// </summary>
		private bool					_updateSkinMesh				=	false;
		/// <summary>
		/// Set when a model component is attached; Update turns it into a PostGeneration call only
		/// if no skin-mesh pass is pending, because that pass runs PostGeneration itself.
		/// </summary>
		private bool _updateModel = false;
		private IEntityListener			_listener					=	null;							///< listener
		private IEntityTriggerListener		_triggerListener	=null;
		private IEntityColliderListener		_colliderListener	=	null;							///< addition collider listener


        private float					_playSpeed					=	1.0f;							///< play speed


		private bool					_fixedRotate				=	false;							///< fix rotate ?  maybe emit particle should not rotate ?  (just speculate)

		/// <summary>
		/// Scratch list reused by GetSkeletonAllChildTransform; it is cleared on each call and
		/// handed out as a copy through ToArray.
		/// </summary>
		private List<Transform> _allChildTransform = new List<Transform>();///<骨骼下的所有孩子节点

		/// <summary>
		/// Picks the condition Update waits for before the skin-mesh pass: true waits until the
		/// whole queue is empty, false only until no skin mesh remains queued.
		/// </summary>
		private bool fullLoad = false;///<全加载
		private sbyte _lodLevel = 0;///<lod等级
		private bool _dragOnEntity = false;
		/// <summary>
		/// Static, so the last mouse position is shared by every entity; OnMouseDown seeds it and
		/// OnMouseDrag moves it forward. VEC_HELPER is a shared scratch vector whose z stays at 1,
		/// because only x and y are ever written.
		/// </summary>
		private static Vector3 DRAG_POS = Vector3.one;
		private static Vector3 VEC_HELPER = Vector3.one;

		/// <summary>
		/// In an attachment file, a component whose alias starts with this character is skipped,
		/// and a parentComponent that starts with it has the character stripped and the attachment
		/// scale applied.
		/// </summary>
		private static char ATTACHMENT_SHADOW_COMPONENT_PREFIX = '!';
		private bool _fxVisible = true;///< 特效是否打开
		//
		//	operation
		//
		//
		GameTime _gameTime;
		/// <summary>
		/// Uniform entity scale, read from localScale.x in Awake; it is pushed to every new
		/// component as it is queued and compared in SetScale to skip calls that change nothing.
		/// </summary>
		float _scale = 1f;
		/// <summary>
		/// Upper-case aliases that count as solid avatar parts; any other "M_" alias is treated as
		/// an effect by IsSkinMeshFX and is dropped or retired while effects are hidden.
		/// </summary>
		private static readonly string[] AVATAR_SOLID_COMPONENETS_NAME = new string[]
		{
			"M_SKELETON",
			"M_WEAPON",
			"M_WEAPON_L",
			"M_WEAPON_R",
			"M_BODY",
			"M_HEAD",
			"M_FEET",
			"M_RIDE_BODY",
			"M_PENDANT",
			"M_PENDANT_L",
			"M_PENDANT_R",
			"M_WING",
			"M_RIDE",
		};
		/// <summary>
		/// Filled lazily from AVATAR_SOLID_COMPONENETS_NAME the first time IsSkinMeshFX runs, and
		/// shared by all entities.
		/// </summary>
		private static HashSet<string> _componentNameSet = new HashSet<string>(); 
		/// <summary>
		/// Static scratch list shared by every entity. Update, RemoveExistedComponents and
		/// RemovePrefixComponents each clear it before filling it, so none of them may be called
		/// while another is walking it. It exists because _components cannot be modified inside its
		/// own foreach.
		/// </summary>
		private static List<EntityComponent> delHelper = new List<EntityComponent>();

		/// <summary>
		/// Runs before any other call, so the game-time object Update relies on and the starting
		/// scale are ready.
		/// </summary>
		public void Awake()
		{
			_gameTime = new GameTime();
			// Only the x axis is read, so a non-uniform starting scale is recorded by its x value
			// alone.
			_scale = gameObject.transform.localScale.x;
		}

		public void Start()
		{
		}

		#region Entity UnityInterface
		/// <summary>
		/// Read on every Update, so a change takes effect while loading is still pending. Example:
		/// with true, one slow sound component still in the queue holds back bone binding; with
		/// false only queued skin meshes do.
		/// </summary>
		public void SetFullLoad(bool value)
		{
			fullLoad = value;
		}

		///遍历组件绿色
		private void ForEachComponent(List<EntityComponent> comps, Action<EntityComponent> action)
		{
			// The overloads below take Impl methods as callbacks; elements are passed through
			// unchecked, so each Impl guards against null where it needs to.
			if (action == null)
				return;

			foreach(EntityComponent comp in comps)
			{
				action(comp);
			}
		}

		/// <summary>
		/// Passes the same param to every component, so a single value such as a speed or a name
		/// can be broadcast without a closure.
		/// </summary>
		private void ForEachComponent<T>(List<EntityComponent> comps, T param, Action<EntityComponent, T> action)
		{
			if (action == null)
				return;

			foreach(EntityComponent comp in comps)
			{
				action(comp, param);
			}
		}

		/// <summary>
		/// Runs action only for components the adapter accepts; SetComponentScale uses it to filter
		/// by alias name.
		/// </summary>
		private void ForEachComponent<T, U>(List<EntityComponent> comps, Function<EntityComponent, U, bool> adapter, U adapterParam, T param,  Action<EntityComponent, T> action)
		{
			if (action == null || adapter == null)
				return;
			
			foreach(EntityComponent comp in comps)
			{
				if (adapter(comp, adapterParam))
					action(comp, param);
			}
		}
		///遍历组件结束

		public void SetPlaySpeed( float value )
		{
			// Components still loading receive the new speed as well, and ones added later pick up
			// _playSpeed in AddComponent, so all parts keep the same speed.
			if(_playSpeed == value)
				return;

			_playSpeed	=	value;
			ForEachComponent<float>(_components, _playSpeed, SetPlaySpeedImpl);
			ForEachComponent<float>(_queue, _playSpeed, SetPlaySpeedImpl);
		}
		
		private void SetPlaySpeedImpl(EntityComponent comp, float speed)
		{
			if(comp != null)
			{
				comp.SetPlaySpeed(speed);
			}
		}
		///设置LOD等级
		public void SetLODLevel( sbyte level )
		{
			// Only components that report IsModel and really are ModelComponent instances get the
			// level; every other kind ignores LOD.
			if( _lodLevel == level )
			{
				return;
			}
			
			_lodLevel =	level;

			ForEachComponent(_components, SetLODLevelImpl);
			ForEachComponent(_queue, SetLODLevelImpl);

		}
		///设置LOD等级
		private void SetLODLevelImpl(EntityComponent comp)
		{
			// The IsModel test and the cast both have to pass; a component that reports IsModel
			// but is not a ModelComponent is skipped without error.
			if( comp.IsModel() )
			{
				ModelComponent model	=	comp as ModelComponent;
				if( model != null )
				{
					model.SetLODLevel( _lodLevel );
				}
			}
		}

		/// <summary>
		/// The delta is measured from the last stored mouse position. Example: press at x=100, drag
		/// to x=112 and the listener gets (12, dy, 1). DRAG_POS moves only when x changes, so
		/// vertical motion alone keeps building up in y until the next horizontal move.
		/// </summary>
		public void OnMouseDrag()
		{
			VEC_HELPER.x = Input.mousePosition.x - DRAG_POS.x;
			VEC_HELPER.y = Input.mousePosition.y - DRAG_POS.y;
			if (VEC_HELPER.x != 0)
			{
				if (_colliderListener != null)
				{
					_colliderListener.OnEntityDrag(VEC_HELPER);
				}

				DRAG_POS.Set(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
			}
		}

		public void OnMouseUp()
		{
			_dragOnEntity = false;
		}

		/// <summary>
		/// Records the press position so the first drag delta is measured from here rather than
		/// from an older drag.
		/// </summary>
		public void OnMouseDown()
		{
			_dragOnEntity = true;
			DRAG_POS.Set(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
		}

		///设置实体id
		public void SetHandle( uint value )
		{
			_handle	=	value;
		}
		///获取实体id
		public uint GetHandle()
		{
			return _handle;
		}
		///设置监听器
		public void SetListener( IEntityListener value )
		{
			_listener	=	value;
		}

		public void SetTriggerListener(IEntityTriggerListener value)
		{
			_triggerListener = value;
		}

		public void SetColliderListener(IEntityColliderListener value)
		{
			_colliderListener = value;
		}
		
		///设置是否固定旋转
		public void SetFixedRotate( bool value )
		{
			_fixedRotate	=	value;
		}
		///实体去虚的化
		public void Dispose()
		{
			// Components are released first, while the entity still exists to own them, and the
			// fields are reset before the object goes back to ResourceManager.
			RemoveAllComponents();

			_autoRelease	=	false;
			_lifeTime		=	0.0f;
			fullLoad = false;
			_scale = 1f;
			ResourceManager.Instance().DestroyObject( gameObject, false );
		}
		///update，删除dead的componen，设置auto release， 处理加载完成的componen
		public void Update()
		{
			// The queue is polled first, so a component that finished loading is attached and
			// counted in the same frame as the checks below.
			_gameTime.Update();
			PollQueue();

			// Runs post-generation for newly attached models only when no skin-mesh pass is
			// pending; otherwise that pass handles it.
			if (_updateModel && !_updateSkinMesh)
			{
				_updateModel = false;
				PostGeneration();
			}
			//
			// check all skinmesh loading and transform skinmesh to model
			//
			if( _updateSkinMesh )
			{
                // Ternary selects the completion test: under fullLoad the whole queue has to be
                // empty, otherwise only queued skin meshes matter.
                if (fullLoad ? IsLoadComplete() : IsLoadSkinMeshComplete())
				{ 
					_updateSkinMesh	=	false; 

					Generate2();
					PostGeneration();

					if( _listener != null )
					{
						_listener.OnEntityLoadComplete( this );
					}
				}
			}

			//
			// delete dead component
			//
			delHelper.Clear();

			// Dead components are gathered first and removed after the loop, because removing from
			// _components during its own foreach would throw.
			foreach( EntityComponent _comp in _components )
			{
				if( _comp.GetState() == EntityComponent.ComponentState.STATE_DEAD )
				{
					delHelper.Add(_comp);
				}
				else
				{
					_comp.Update( _gameTime.deltaTime );
				}
			}

			// Each dead component is disposed before it is dropped from the list, so its resources
			// are released while it is still reachable.
			foreach(EntityComponent _comp in delHelper)
			{
				_comp.Dispose();
				_components.Remove(_comp);
			}

			//
			// if we've done our job, we just go away silently ( xiao se jing de qu )
			//
			if( _autoRelease )
			{
				// The lifetime is tested before it is decremented. Example: 0.05 s with 0.033 s
				// frames: 0.05 then 0.017 then -0.016 pass through, and the third frame sees a
				// value of zero or less and marks the entity dead.
				switch(_state)
				{
				case EntityState.STATE_NORMAL:
				if( _lifeTime <= 0.0f )
				{ 
					_state	=	EntityState.STATE_DEAD; 
				}
					break;
				case EntityState.STATE_DYING:
					break;
				case EntityState.STATE_DEAD:
					break;
				}
				// Keeps counting down after the entity is dead; only the NORMAL case reads it.
				_lifeTime	-=	_gameTime.deltaTime;
			}
		}
		///刷新加载进度
		private void UpdateLoadPercent()
		{
			// Progress is attached over attached plus queued. Example: 3 attached and 1 queued
			// gives 0.75; with both lists empty it reports 0 rather than dividing by zero.
			int curCompCount = _components.Count;
			int queueCompCount = _queue.Count;
			int allCount = curCompCount + queueCompCount;
			float percent = allCount == 0 ? 0 : (float)curCompCount / allCount;
			if (_listener != null)
			{
				_listener.OnEntityLoadProgress(percent);
			}
		}
		///
		///进入后加载
		///
		private void PostGeneration()
		{
			// Walks only attached components; queued ones get their post-generation pass on a
			// later Update.
			ForEachComponent(_components, PostGenerationImpl);
		}

		private void PostGenerationImpl(EntityComponent comp)
		{
			if( comp != null )
			{
				// Components that already report IsHasPostGenerate are skipped.
				if( !comp.IsHasPostGenerate() )
				{		comp.PostGeneration();		}
			}
		}
		///生成2
		private void Generate2()
		{
			// Rebinds the bones of every attached skin mesh; it runs only once the skin-mesh
			// loading condition in Update is met, so all those meshes are in _components.
			ForEachComponent(_components, Generate2Impl);
		}

		private void Generate2Impl(EntityComponent comp)
		{
			if( comp == null )
			{
				return;
			}
			// Only components whose property says skin mesh are rebound; the cast below assumes
			// that such a property belongs to a SkinMeshComponent.
			if( !comp.GetComponentProp().IsSkinMesh() )
			{
				return;
			}
			SkinMeshComponent skinmesh_comp	=	comp as SkinMeshComponent;
			SetSkinMeshBones( skinmesh_comp );
		}
		///设置骨骼
		private void SetSkinMeshBones(SkinMeshComponent skinMeshComponent)
		{
			// Rebinds a skinned renderer by name against the skeleton it was attached under, then
			// clears rootBone. Any missing link (renderer, its object, its parent, the bone list,
			// the name list) ends the call and leaves the renderer unchanged.
			SkinnedMeshRenderer renderer = skinMeshComponent.GetSkinnedMeshRenderer();
			if (renderer == null)
				return;
	
			GameObject skinmeshGo = renderer.gameObject;
			if (skinmeshGo == null)
				return;
			// The skeleton is taken to be the direct parent of the renderer's object, which
			// follows from AttachComponent parenting a skin mesh under its parent component's
			// node.
			Transform skinmeshParent = skinmeshGo.transform.parent;
			if (skinmeshParent == null)
				return;
			GameObject skeletonGo = skinmeshParent.gameObject;

			Transform[] skeletonBones = CollectSkeletonBones(skeletonGo);
			if (skeletonBones == null)
				return;

			string[] boneNames = skinMeshComponent.GetBonesName();	
			if (boneNames == null)
				return ;
			int boneCount = boneNames.Length;
			Transform[] bones = new Transform[boneCount];
			// For each name the first skeleton bone with that exact name wins. A name with no
			// match leaves a null slot, which keeps the indices lined up with the mesh's bone
			// weights.
			for(int i = 0; i < boneCount; i++)
			{
				string boneName = boneNames[i];
				foreach(Transform bone in skeletonBones)
				{
					if(bone == null)
						continue;

					if(boneName == bone.name)
					{
						bones[i] = bone;
						break;
					}
				}
			}

			renderer.bones	=	bones;
			// Root bone is cleared after the bone array has been set.
			renderer.rootBone = null;
			return;
		}

		/// <summary>
		/// Caches the bone list on a SkinnedMeshRenderer on the skeleton object, adding that
		/// renderer if it is missing. Only the first skin mesh on a skeleton pays for the search;
		/// later ones reuse the stored array.
		/// </summary>
		private Transform[] CollectSkeletonBones(GameObject skeleton)
		{
			SkinnedMeshRenderer skinMeshForBone = skeleton.GetComponent<SkinnedMeshRenderer>();
			if (skinMeshForBone == null)
				skinMeshForBone = skeleton.AddComponent<SkinnedMeshRenderer>();

			// Collection runs only when the cache is empty, so transforms added under the skeleton
			// after that first collection are never included.
			if (skinMeshForBone.bones == null || skinMeshForBone.bones.Length == 0)
			{
				Transform[] allChildTrans = GetSkeletonAllChildTransform(skeleton);

				List<Transform> containsBonesTransform = new List<Transform>(allChildTrans.Length);
				foreach(Transform t in allChildTrans)
				{
					if(t==null)
						continue;
					if (skeleton == t.gameObject)
						continue;

					containsBonesTransform.Add(t);
				}
				//每一个兄弟结点都可能是骨骼
				skinMeshForBone.bones = containsBonesTransform.ToArray();
			}

			return skinMeshForBone.bones;
		}

		/// <summary>
		/// Depth-first walk over every descendant of the skeleton, without the skeleton itself; a
		/// null skeleton gives null, which makes the caller stop binding.
		/// </summary>
		private Transform[] GetSkeletonAllChildTransform(GameObject skeleton)
		{
			if (skeleton == null)
				return null;

			// The shared list is cleared here and copied out at the end, so a later call does not
			// change the array a caller is holding.
			_allChildTransform.Clear();
			Transform skeletonTransform = skeleton.transform;
			foreach(Transform t in skeletonTransform)
			{
				CollectTransfer(t, _allChildTransform);
			}

			return _allChildTransform.ToArray();
		}

		private void CollectTransfer(Transform t, List<Transform> transformContainer)
		{
			if (t == null)
				return;

			// Case-insensitive compare of the first two characters; a zero result means the name
			// starts with "m_" in any case, and that node and everything under it are skipped.
			int cmp = string.Compare(t.name, 0, COMPONENT_START, 0, 2, true);
			if (cmp == 0)
				return;

			transformContainer.Add(t.transform);
			foreach(Transform tr in t)
			{
				CollectTransfer(tr, transformContainer);
			}
		}

		/////生成
		private GameObject Generate(GameObject root)
		{
			// Merges every attached skin mesh into the SkinnedMeshRenderer on root, which must
			// already exist. Each submesh becomes its own CombineInstance and the materials are
			// appended in the same order, so submesh i lines up with material i. The source
			// renderer objects are destroyed afterwards.
			List<CombineInstance> combineInstances = new List<CombineInstance>();
			List<Material> materials = new List<Material>();
			List<Transform> bones = new List<Transform>();

			Transform[] allTrans = root.GetComponentsInChildren<Transform>();

			List<SkinMeshComponent> allSkinMeshComponets = GetAllSkinMeshComponent();

			foreach (SkinMeshComponent meshComponent in allSkinMeshComponets)
			{
				SkinnedMeshRenderer renderer = meshComponent.GetSkinnedMeshRenderer();

				if (renderer == null)
				{
					Log.Error("smr is empty");
					continue;
				}
					

				materials.AddRange(renderer.materials);

				// One combine entry per shared material slot, all pointing at the same mesh with a
				// rising subMeshIndex.
				for (var sub = 0; sub < renderer.sharedMaterials.Length; sub++)
				{
					CombineInstance combineInstance = new CombineInstance();
					combineInstance.mesh = renderer.sharedMesh;
					combineInstance.subMeshIndex = sub;
					combineInstances.Add(combineInstance);
				}

				string[] boneNames = meshComponent.GetBonesName();

				// Every transform under root whose name matches is added, so a name that appears
				// twice in the hierarchy contributes two bones.
				foreach (string str in boneNames)
				{
					foreach (Transform bone in allTrans)
					{
						if (bone.name != str)
							continue;
						bones.Add(bone);
					}
				}

				// The source object is destroyed once its mesh, materials and bone names have been
				// copied into the lists.
				UnityEngine.Object.Destroy(renderer.gameObject);
			}

			//
			//	rebuild the mesh
			//
			SkinnedMeshRenderer root_skinmesh_comp	=	root.GetComponent< SkinnedMeshRenderer >();
			// mergeSubMeshes false keeps one submesh per material entry; useMatrices false
			// combines the vertices without applying any transform matrix.
			root_skinmesh_comp.sharedMesh			=	new Mesh();
			root_skinmesh_comp.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
			root_skinmesh_comp.bones				=	bones.ToArray();
			root_skinmesh_comp.materials			=	materials.ToArray();

			return root;
		}

		/// <summary>
		/// Selects by the property's skin-mesh flag and casts with as, so an entry whose object is
		/// not a SkinMeshComponent would appear as null.
		/// </summary>
		private List<SkinMeshComponent> GetAllSkinMeshComponent()
		{
			List<SkinMeshComponent> list = new List<SkinMeshComponent>();

			foreach( EntityComponent comp in _components )
			{
				if( comp.GetComponentProp().IsSkinMesh() )
				{
					list.Add( comp as SkinMeshComponent );
				}
			}
			return list;
		}
		#endregion

		#region API getter setter
		///获取状态
		public EntityState GetState()
		{
			return _state;
		}
		///加载实体
		public void Load(string fileName, int flags = (int) LoadFlag.FLAG_NONE)
		{
			// Loads asynchronously: flags are stored on the property and OnLoadEntityPropComplete
			// forwards them to the other Load once the file is read. An empty name does nothing.
			if(string.IsNullOrEmpty(fileName))
				return;

			EntityProperty entityProp		=	new EntityProperty();
			entityProp.flag					=	flags;
			entityProp.completeHandle		=	OnLoadEntityPropComplete;
			entityProp.Load( fileName);
		}
		///加载实体
		public void Load( EntityProperty entityProp, int flags = (int) LoadFlag.FLAG_NONE )
		{
			// Each missing level of data logs and aborts before any state is changed, so a bad
			// file leaves the entity exactly as it was.
			if( entityProp == null )
			{
				Log.Error( "Entity.Load entity prop is null"  ); 
				return;
			}

			if( entityProp.propData == null)
			{
				Log.Error("Entity.Load propData is null");
				return;
			}

			if( entityProp.propData.component == null )
			{
				Log.Error( "Entity.Load component is null");
				return;
			}
		
			// The flags are written before the option queries below run.
			entityProp.flag					=	flags;

			// set options
			bool autoRelease				=	entityProp.IsAutoRelease();
			bool fixedRotate				=	entityProp.IsFixedRotate();
			bool paused						=	entityProp.IsPause();
			
			//
			// lifetime less than 0 means this entity need not load
			//
			if( !(autoRelease && (entityProp.propData.lifeTime <= 0.0f)) )
			{
				//
				// add components
				//
				List< EntityComponentProperty > list	=	entityProp.propData.component;
				// An auto-release entity whose lifetime is zero or less loads no components at
				// all, yet lifetime and auto-release are still recorded below, so its first Update
				// marks it dead.
				foreach( EntityComponentProperty prop in list)
				{
					if(!IsComponentHideByFX(prop))
					{
						AddComponent( prop, false, fixedRotate, paused, prop.aliasName );
					}
				}
			}
			//
			// record options
			//
			_lifeTime		=	entityProp.propData.lifeTime;
			_autoRelease	=	autoRelease;
			
		}
		///添加component
		private bool AddComponent(EntityComponentProperty prop, 
		                          bool autoRelease, 
		                          bool fixedRotate,
                                  bool paused,
		                          string aliasName)
		{
			// Skeleton, skin-mesh and model components come from EntityComponentManager's pool,
			// while trigger and sound components are constructed here. Returns false only for a
			// null property, an unknown type or a null component.
			if (prop == null)
			{
				return false;
			}

			
			EntityComponent comp	=	null;
			switch( prop.type )
			{
			case EntityComponentProperty.TYPE_SKELETON:
                comp = EntityComponentManager.Instance().FromPool<SkeletonComponent>(prop);
				break;
            case EntityComponentProperty.TYPE_SKINMESH:
					// Adding any skin mesh arms the bone-binding pass in Update.
					_updateSkinMesh	=	true;	
					comp = EntityComponentManager.Instance().FromPool<SkinMeshComponent>(prop);
					break;
            case EntityComponentProperty.TYPE_MODEL:
                comp = EntityComponentManager.Instance().FromPool<ModelComponent>(prop);
				break;

			case EntityComponentProperty.TYPE_TRIGGER:
                    // While paused, trigger and sound components are not created at all; the call
                    // still reports true, so callers see success.
                    if (paused)
                        return true;
					comp = new TriggerComponent(prop, _triggerListener);
					break;
			case EntityComponentProperty.TYPE_SOUND:
					if (paused)
						return true;

					comp = new SoundComponent(prop);
					break;
			// An unknown type is logged; comp stays null and the method returns false just below.
			default:
					Log.Error("Entity.AddComponent unknown type:" + prop.type);
					break;
			}
			if (comp == null)
				return false;

			// Settings are applied before the component is queued and loaded; fixed rotation
			// applies when either the entity or this call asks for it.
			comp.SetPause(paused);
			comp.SetAliasName( aliasName );

			if( _fixedRotate || fixedRotate )
			{		comp.SetFixedRotate();		}
			if( autoRelease )
			{		comp.SetAutoRelease();		}

			// The current play speed is copied in, so components added after SetPlaySpeed match
			// the rest.
			comp.SetPlaySpeed( _playSpeed );
			
			// add it to the component
			AddComponentToQueue( comp );
			// load it, since no data existed, we won't do the resource processing here
			comp.Load();

			return true;
		}
		///添加到队列
		private void AddComponentToQueue(EntityComponent comp)
		{
			// A duplicate is only logged; insertion still goes ahead.
			if (_queue.Contains(comp))
			{
				Log.Error("Entity.AddComponentToQueue erroro aaaaa");
			}
			int index = -1;
			
			// Weight is the property type times 10; weapon aliases are forced to 21 and
			// "shadow_eff" to 19, which puts them just after or just before the components
			// weighted 20.
			int sortWeight = comp.GetComponentPropType() * 10;
			string aliasName = comp.GetPropAliasName();
			if (aliasName.Equals("WEAPON") || aliasName.Equals("WEAPON_L") || aliasName.Equals("WEAPON_R"))
			{
				sortWeight = 21;
			}

			if (aliasName == "shadow_eff")
			{
				sortWeight = 19;
			}
			comp.sortWeight = sortWeight;
			bool isSkinMesh = comp.IsSkinMesh();
				
			// Scans from the back for the last entry whose weight is not above the new one and
			// inserts after it, so the order stays ascending and equal weights keep their arrival
			// order. Example: weights [10,20,20,30] with a new 21 gives [10,20,20,21,30].
			index = _queue.Count - 1;
			for(; index>=0; index--)
			{
				EntityComponent waitComp = _queue[index];
				if(sortWeight >= waitComp.sortWeight)
				{
					index++;
					break;
				}
			}
			// If every queued weight is higher, or the queue is empty, the scan ends at -1 and the
			// component goes to the front.
			if(index < 0)
			{
				index = 0;
			}

			comp.SetScale(_scale);
			_queue.Insert(index, comp);

			UpdateLoadPercent();

		}
		///添加附件
		public bool AddAttachment(string attachmentPrefix, string entityPath, int flag, float scale = 1.0f)
		{
			// Loads another entity file and merges its components into this one; the prefix and
			// scale ride along on the property and are applied in OnLoadAttachmentComplete.
			if( string.IsNullOrEmpty(entityPath) )
			{
				Log.Error("Entity.AddAttachment empty");
				return false;
			}

			EntityProperty entityProp		=	new EntityProperty();
			entityProp.textParam			=	attachmentPrefix;
			entityProp.flag					=	flag;
			entityProp.floatParam			=	scale;
			entityProp.completeHandle		=	OnLoadAttachmentComplete;
			entityProp.Load( entityPath);
			return true;
		}

		private void OnLoadAttachmentComplete( EntityProperty entityProp )
		{
			// Every accepted component gets the prefix put in front of its alias, for example
			// "wing_" with "M_WING" gives "wing_M_WING".
			if( entityProp == null )
			{
				Log.Error( "Entity.OnLoadAttachmentComplete empty comp" );
				return;
			}

			// An attachment that finishes loading after this entity has died is dropped.
			if( IsDead() )
			{
				Log.Error( "Entity.OnLoadAttachmentComplete already dead" );
				return;
			}
							
			string url	=	entityProp.textParam;
			try
			{
				EntityPropertyData propData			=	entityProp.propData;
                if (propData == null)
                {
                    Log.Error(string.Format("Entity.OnLoadAttachmentComplete no propData, pathName:{0}, prefix is{1}", entityProp.resPathName, entityProp.textParam));
                    return;
                }
				List<EntityComponentProperty> list	=	propData.component;
				
				string compName						=	"";
				float scale							=	1.0f;
				
				foreach( EntityComponentProperty prop in list )
				{
					if( !string.IsNullOrEmpty( prop.aliasName ) )
					{
						// Components with no alias, a '!' alias, or ones hidden while effects are
						// off are not added.
						if( prop.aliasName[ 0 ] != ATTACHMENT_SHADOW_COMPONENT_PREFIX &&  !IsComponentHideByFX(prop) )
						{
							compName	=	url + prop.aliasName;
							// Only top-level parts and parts whose parent carries the '!' marker
							// are scaled, because parts nested inside the attachment inherit that
							// scale through their parent.
							if( string.IsNullOrEmpty( prop.parentComponent ) )
							{
								prop.scale *= entityProp.floatParam;
							}
							else if( prop.parentComponent[ 0 ] == ATTACHMENT_SHADOW_COMPONENT_PREFIX )
							{
								prop.parentComponent = prop.parentComponent.Remove( 0, 1 );
								prop.scale	*= entityProp.floatParam;
							}
							
							// With FLAG_NOPARTICAL set, model components get the whole flag value
							// in xParam.
							if( BitHelper.CheckBit( entityProp.flag, (int)LoadFlag.FLAG_NOPARTICAL ) != 0)
							{
								if( prop.IsModel() )
								{
									prop.xParam	=	entityProp.flag;
								}
							}
							
							// Per-component options come straight from the attachment's flag bits,
							// unlike Load, which leaves component auto-release off.
							bool autoRelease							=	BitHelper.CheckBit( entityProp.flag, (int)LoadFlag.FLAG_AUTORELEASE ) != 0;
							bool fixedRotate							=	BitHelper.CheckBit( entityProp.flag, (int)LoadFlag.FLAG_FIXED_ROTATE ) != 0;
							bool paused									=	BitHelper.CheckBit( entityProp.flag, (int)LoadFlag.FLAG_PAUSE ) != 0;
							
							AddComponent( prop, autoRelease, fixedRotate, paused, compName );						
						}
					}
				}
			}
			catch( System.Exception e)
			{
                // Any exception while the components are walked is logged and the remaining
                // components of that file are not added.
                Log.Error("Entity.OnLoadAttachmentComplete error:" + e.Message);
			}
		}
		
		public bool AddPartials(string partName, string entityPath, int flag = (int) LoadFlag.FLAG_NONE)
		{
			// Loads an entity file but keeps only the components whose alias equals partName, or
			// starts with it when FLAG_MATCHPREFIX is set.
			if( string.IsNullOrEmpty(entityPath) )
			{
				Log.Error("Entity.AddPartials empty");
				return false;
			}
			
			// load it
			EntityProperty entityProp		=	new EntityProperty();
			entityProp.textParam			=	partName;
			entityProp.flag					=	(int) flag;
			entityProp.completeHandle		=	OnLoadPartialComplete;
			entityProp.Load( entityPath);
			return true;
		}
		///加载组件结果
		private void OnLoadPartialComplete( EntityProperty entityProp )
		{
			// Unlike attachments, aliases are kept as they are and the entity's death is not
			// checked.
			if( entityProp == null )
			{
				Log.Error("Entity.OnLoadPartialComplete no entity" );
				return;
			}
			
			EntityPropertyData propData			=	entityProp.propData;
            if (propData == null)
            {
                Log.Error("Entity.OnLoadPartialComplete no data");
                return;
            }

			List< EntityComponentProperty > list		=	propData.component;
            if (list == null)
            {
                Log.Error("Entity.OnLoadPartialComplete no component");
                return;
            }
			foreach( EntityComponentProperty prop in list)
			{
				if( !string.IsNullOrEmpty( prop.aliasName ) )
				{
					// While effects are visible every part passes; otherwise effect parts are
					// filtered out by IsComponentHideByFX.
					if(IsFXVisible() || !IsComponentHideByFX(prop))
					{
						bool check_name		=	false;
						
						// Prefix matching: partName "M_WEAPON" with FLAG_MATCHPREFIX accepts
						// "M_WEAPON_L" as well as "M_WEAPON".
						if( (BitHelper.CheckBit( entityProp.flag, (int)LoadFlag.FLAG_MATCHPREFIX )) != 0 )
						{
							check_name		=	prop.aliasName.StartsWith( entityProp.textParam );

							///检查组件是否已指定前缀开头
							check_name	=	(string.Compare(prop.aliasName, 0, entityProp.textParam, 0, entityProp.textParam.Length) == 0);
						}
						else
						{
							// Without the prefix flag the alias has to equal partName exactly.
							check_name		=	prop.aliasName == entityProp.textParam;
						}
						
						if( check_name )
						{
							bool autoRelease							=	entityProp.IsAutoRelease();
							bool fixedRotate							=	entityProp.IsFixedRotate();
							bool paused									=	entityProp.IsPause();
							
							AddComponent( prop, autoRelease, fixedRotate, paused, prop.aliasName );
						}
					}
				}
			}
		}

		private static void InitComponentNameSet()
		{
			// Fills the set only when it is empty, so repeated calls add nothing.
			if (_componentNameSet.Count == 0)
			{
				foreach(string name in AVATAR_SOLID_COMPONENETS_NAME)
				{
					_componentNameSet.Add(name);	
				}
			}
		}

		public static bool IsSkinMeshFX(string aliasName)
		{
			// Non-"M_" names are never effects; an "M_" name is an effect unless it is in the
			// solid-part set. Example: "M_WING" gives false, "M_GLOW" gives true.
			if (!aliasName.StartsWith(PART_START_NAME))
				return false;
			if (_componentNameSet.Count == 0)
				InitComponentNameSet();

			return !_componentNameSet.Contains(aliasName);
		}

		private bool IsComponentHideByFX(EntityComponentProperty prop)
		{
			// A null property counts as hidden. Otherwise only model or skin-mesh parts are
			// hidden, only while effects are off, and the alias is upper-cased first so "m_trail"
			// is tested as "M_TRAIL".
			if (prop == null)
				return true;
			if (!IsFXVisible())
			{
				if (prop.IsModel() || prop.IsSkinMesh())
				{
					if(IsSkinMeshFX(prop.aliasName.ToUpperInvariant()))
					{
						return true;
					}
				}
			}
			
			return false;
		}

		#endregion


		#region Innper method

		
		//
		//	poll component queue ( repaid component )
		//
		///遍历组件
		private void PollQueue()
		{
			
			// Drains the queue strictly from the front: a component still loading stops the drain,
			// so everything behind it waits even if it has already finished.
			try
			{
				while( _queue.Count > 0 )
				{
				
					// Null entries are dropped so they cannot block the queue.
					EntityComponent comp	=	_queue[ 0 ];
					if( comp == null )
					{
						Log.Error("Entity.PollQueue empty node");
						_queue.RemoveAt( 0 );
						continue;
					}
					
					switch( comp.GetState() )
					{
					case EntityComponent.ComponentState.STATE_FINISHED://完成
						{
							// The inner try makes sure that a failed attach or listener call still
							// lets the component be removed from the queue below.
							try
							{
								switch( comp.GetComponentPropType() )
								{
								case EntityComponentProperty.TYPE_SKELETON:
								case EntityComponentProperty.TYPE_SKINMESH:
								case EntityComponentProperty.TYPE_MODEL:
									// A finished resource component with no object is only logged;
									// it is still attached.
									if( (UnityEngine.Object)comp.GetObject() == null )
									{
										string tip	=	string.Format( "Entity.PollQueue {0} losing object,name is {1},alias name is {2}",
										                               comp.GetResourceName(), comp.GetName(), comp.GetAliasName());
										Log.Error( tip );
									}
									break;
								}

								AttachComponent(comp);
								if( _listener != null )
								{
									_listener.OnComponentLoadComplete(comp);
								}
							}
							catch(System.Exception e)
							{
								Log.Error("Entity.PollQueue AddComponent failed???" + e.Message);
							}
						}
						break;
					case EntityComponent.ComponentState.STATE_FAILED://失败
					{
						// Failed loads are logged and dropped from the queue without being
						// attached.
						Log.Error( string.Format("{0} failed to load {1}", comp.GetName(), comp.GetResourceName()) );
					}
						break;
					case EntityComponent.ComponentState.STATE_LOADING:
						{
							// Returns without removing anything; the same component is checked
							// again next Update.
							return;
						}
					case EntityComponent.ComponentState.STATE_DEAD:
						{
							comp.Dispose();
						}
						break;
					default:
						Log.Error("Entity.PollQueue invalid state:" + comp.GetState());
						break;
					}
					
					// Every state except loading reaches this point, so each processed component
					// leaves the queue and progress is updated.
					_queue.RemoveAt( 0 );
					UpdateLoadPercent();
				}
			}
			catch( System.Exception e)
			{
                // An exception here ends this frame's drain; whatever is at the front stays and is
                // tried again next Update.
                Log.Error("Entity.PollQueue fatal error:" + e.Message);
			}
		}

		public void EnableUpdateOffScreen(bool value)
		{
			// Reaches only attached skin meshes; components still in the queue keep their own
			// setting.
			ForEachComponent(_components, value, EnableUpdateOffScreenImpl);
		}

		private void EnableUpdateOffScreenImpl( EntityComponent comp, bool value)
		{
			if(comp.GetComponentPropType() == EntityComponentProperty.TYPE_SKINMESH)
			{
				SkinMeshComponent skinmeshComp = comp as SkinMeshComponent;
				if(skinmeshComp == null)
					return;

				SkinnedMeshRenderer smr = skinmeshComp.GetSkinnedMeshRenderer();

				if(smr == null)
					return;

				smr.updateWhenOffscreen = value;
			}
		}

		///
		/// attachecoponent
		///
		private void AttachComponent(EntityComponent comp)
		{
			// Components abandoned while loading are disposed here instead of being attached.
			if(comp == null)
			{
				Log.Error("Entity.AttachComponent empty node");
				return;
			}
			if( comp.GetState() != EntityComponent.ComponentState.STATE_FINISHED )
			{
				Log.Error("Entity.AttachComponent not finish");
				return;
			}
			
			// Abandoned components are disposed and go no further.
			if( comp.IsAbandon() )
			{
				comp.Dispose();
				return;
			}
			EntityComponentProperty prop	= comp.GetComponentProp();
			if( prop == null )
			{
				Log.Error( "Entity.AttachComponent no prop" );
				return;
			}
            GameObject parentObject = null;
			
			// With no parent component named, the part hangs directly under the entity's own
			// object.
			if( string.IsNullOrEmpty( prop.parentComponent ) )
			{
				parentObject			=	gameObject;
			}
			else
			{
                // The parent has to be attached already; a parent still in the queue counts as
                // missing and the child is disposed, which is why the sort weights place parents
                // first.
                EntityComponent parentComp		=	FindExistedComponent(prop.parentComponent);
				if( parentComp == null )
				{
					Log.Error(string.Format("Entity.AttachComponent can't find {0} for {1}", prop.parentComponent, comp.GetName()));
					comp.Dispose();
					return;
				}
				
				if( !comp.CanAttachTo( parentComp ) )
				{
					Log.Error(string.Format("Entity.AttachComponent can't attach to {0} for {1}", prop.parentComponent, comp.GetName()));
					comp.Dispose();
					return;
				}
				
				// An empty node name means the parent component's root object; otherwise the node
				// is found by name anywhere inside it.
				parentObject			=	FindAttachNodeInComponent( parentComp, prop.parentNode );
				if( parentObject == null )
				{
					Log.Error(string.Format("Entity.AttachComponent AttachNode {0} on parentComponent {1} invalid or not found", prop.parentNode, prop.parentComponent));
					comp.Dispose();
					return;
				}
			}
			
			int propType		= 	comp.GetComponentPropType();
            // Marks that a model needs post-generation on the next Update.
            if (propType == EntityComponentProperty.TYPE_MODEL)
            {
                _updateModel = true;
            }
			//
			//	do initial proccess
			//	set its parent and initial position, scale, etc ...
			//
			comp.InitialProcess( parentObject );
			
			//
			//	remove existed component and add this component to the list ready to render
			//
	
			RemoveExistedComponents(comp.GetName());

			// A component with the same name was disposed just above, so the newest load replaces
			// an older part of that name.
			_components.Add( comp );
		}
		///删除指定前缀的组件
		public void AutoDeletePrefixComponens(string compNamePrefix)
		{
			// Attached matches are given auto-release so they end on their own, while queued
			// matches are abandoned and disposed when they finish loading.
			foreach(EntityComponent comp in _components)
			{
				if(comp.GetName().StartsWith(compNamePrefix))
				{
					comp.SetAutoRelease();
				}
			}

			// Queued components are only marked; they stay in the queue until PollQueue reaches
			// them.
			foreach(EntityComponent comp in _queue)
			{
				if(comp.GetName().StartsWith(compNamePrefix))
				{
					comp.Abandon();
				}
			}
		}

		public void SetFXVisible(bool value)
		{
			// Repeated calls with the same value do nothing.
			if (_fxVisible == value)
				return;

			_fxVisible = value;
			OnShowFXChange(value);
		}

		private bool IsFXVisible()
		{
			return _fxVisible;
		}

		private void OnShowFXChange(bool value)
		{
			// Only hiding acts on existing parts; showing effects again does not reload the ones
			// that were retired.
			if (!value)
			{
				AutoDeleteSkinMeshFX();
			}
		}

		private void AutoDeleteSkinMeshFX()
		{
			// Names are tested as they stand, without upper-casing; attached effect parts
			// auto-release and queued ones are abandoned.
			foreach(EntityComponent comp in _components)
			{
				if(IsSkinMeshFX(comp.GetName()))
				{
					comp.SetAutoRelease();
				}
			}
			
			foreach(EntityComponent comp in _queue)
			{
				if(IsSkinMeshFX(comp.GetName()))
				{
					comp.Abandon();
				}
			}
		}

		///不满足指定前缀的将被删除
		public void AutoDeleteNonPrefixComponents(string compNamePrefix)
		{
			// Same handling as AutoDeletePrefixComponens, with the test inverted.
			foreach(EntityComponent comp in _components)
			{
				if(!comp.GetName().StartsWith(compNamePrefix))
				{
					comp.SetAutoRelease();
				}
			}

			foreach(EntityComponent comp in _queue)
			{
				if(!comp.GetName().StartsWith(compNamePrefix))
				{
					comp.Abandon();
				}
			}
		}
		///查找结点
		private GameObject FindAttachNodeInComponent( EntityComponent comp, string nodeName )
		{
			// Returns null when the component has no GameObject, so callers treat that the same as
			// a missing node.
			if( comp == null )
			{ return null; }
			
			GameObject go	=	comp.GetObject() as GameObject;
			if( go == null )
			{ return null; }
			
			if( string.IsNullOrEmpty( nodeName ) )
			{
				return go;
			}
			return FindNodeInComponentImpl(go, nodeName);
		}
		///查找结点实现
		private GameObject FindNodeInComponentImpl(GameObject go, string nodeName)
		{
			if( go == null )
			{ return null; }
			
			// Pre-order search: the object itself is tested first, then its children in order, and
			// the first match is returned.
			if( go.name == nodeName )
			{				
				return go;
			}

			foreach(Transform tf in go.transform)
			{
				var target = FindNodeInComponentImpl(tf.gameObject, nodeName);
				// Uses Unity's object truth test, so a destroyed object counts as not found.
				if(target)
				{	
					return target;
				}
			}
			
			return null;
		}

		public void EnableComponentOutline(string compName , ref Color outlineColor)
		{
			// The name is matched in both the attached and the queued lists, so a part still
			// loading gets the outline too.
			foreach(EntityComponent comp in _components)
			{
				if (comp == null)
					continue;

				if (comp.GetName() != compName)
					continue;
				
				comp.EnableOutline(ref outlineColor);
			}

			foreach(EntityComponent comp in _queue)
			{
				if (comp == null)
					continue;

				if (comp.GetName() != compName)
					continue;
				
				comp.EnableOutline(ref outlineColor);
			}
		}

		public void DisableComponentOutline(string compName)
		{
			// Disables outlines in both lists through the broadcasting overload, with the name
			// passed along.
			ForEachComponent(_components, compName, DisableComponentOutlineImpl);
			ForEachComponent(_queue, compName, DisableComponentOutlineImpl);
		}

		private void DisableComponentOutlineImpl(EntityComponent comp, string compName)
		{
			if (comp == null)
				return;
			if(comp.GetName() != compName)
				return;

			comp.DisableOutline();
		}

		public void EnableComponentTransLook(string compName, ref Color trasnLookColor)
		{
			foreach(EntityComponent comp in _components)
			{
				if (comp == null)
					continue;

				if (comp.GetName() != compName)
					continue;
				
				comp.EnableTransLook(ref trasnLookColor);
			}
			foreach(EntityComponent comp in _queue)
			{
				if (comp == null)
					continue;
				
				if (comp.GetName() != compName)
					continue;
				
				comp.EnableTransLook(ref trasnLookColor);
			}
		}
		///禁止组件半透
		public void DisableComponentTransLook(string compName)
		{
			ForEachComponent(_components, compName, DisableComponentTransLookImpl);
			ForEachComponent(_queue, compName, DisableComponentTransLookImpl);
		}
		///禁止组件半透实现
		private void DisableComponentTransLookImpl(EntityComponent comp, string compName)
		{
			if (comp == null)
				return;
			if(comp.GetName() != compName)
				return;
			
			comp.DisableTransLook();
		}

		///删除存在的组件
		public void RemoveExistedComponents(string aliasName)
		{
			// Checks attached components only and disposes every one with that name at once;
			// queued ones are left alone.
			delHelper.Clear();
			
			foreach(EntityComponent comp in _components)
			{
				if( comp.GetName() == aliasName )
				{
					delHelper.Add(comp);
				}
			}
			foreach(EntityComponent comp in delHelper)
			{
				comp.Dispose();
				_components.Remove(comp);
			}
		}
		///删除指定前缀的组件
		public void RemovePrefixComponents( string prefix )
		{
			// Attached matches are disposed immediately, unlike AutoDeletePrefixComponens, which
			// lets them play out.
			delHelper.Clear();

			foreach(EntityComponent comp in _components)
			{
				if( comp.GetName().StartsWith( prefix ) )
				{
					delHelper.Add(comp);
				}
			}
			foreach(EntityComponent comp in delHelper)
			{
				comp.Dispose();
				_components.Remove(comp);
			}

			delHelper.Clear();
			// Queued matches can only be abandoned; they are disposed when they reach the front of
			// the queue.
			foreach(EntityComponent comp in _queue)
			{
				if( comp.GetName().StartsWith( prefix ) )
				{
					comp.Abandon();
				}
			}
		}
		///查找存在的组件
		private EntityComponent FindExistedComponent(string aliasName)
		{
			// First attached component whose name matches; queued components are never returned.
			foreach(EntityComponent comp in _components)
			{
				if( comp.GetName() == aliasName )
				{
					return comp;
				}
			}
			return null;
		}
		///遗弃组件
		private void MarkQueueComponentAbandon(string aliasName)
		{
			// Marks queued components with the name so AttachComponent disposes them instead of
			// attaching.
			foreach(EntityComponent comp in _queue)
			{
				if( comp.GetName() == aliasName )
				{
					comp.Abandon();
				}
			}
		}
		/// 获取component对应的GameObject
		public GameObject GetComponentObject(string aliasName)
		{
			// Returns the first attached match's GameObject, or null when there is none or its
			// object is not a GameObject.
			foreach(EntityComponent comp in _components)
			{
				if( comp.GetName() == aliasName )
				{
					GameObject go	=	comp.GetObject() as GameObject;
					return go;
				}
			}
			return null;
		}
		///获取组件状态
		// -1:在队列中
		// 1:存在数组中
		//0:不存在
		public int GetComponentStatus(string aliasName)
		{
			// The queue is checked first, so a name that is both attached and being reloaded
			// reports -1.
			foreach (EntityComponent comp in _queue)
			{
				if (comp.GetName() == aliasName)
					return -1;
			}

			foreach(EntityComponent comp in _components)
			{
				if(comp.GetName() == aliasName)
				{
					return 1;
				}
			}
			return 0;
		}
		///获取结点位置
		public bool GetTargetNodePosition( string compName, string nodeName, ref Vector3 pos, bool warning = true)
		{
			// pos is zeroed first, so every false return leaves it at the origin.
			pos.Set(0.0f, 0.0f, 0.0f);
			
			//
			//	find the target model
			//
			EntityComponent comp					=	FindExistedComponent( compName );
			if( comp == null )
			{
				Log.Error("Entity.GetTargetNodePosition can't find the targetcomp:" + compName);
				return false;							//	can't find target model
			}
			
			//
			//	find the target node
			//
			GameObject node							=	FindAttachNodeInComponent( comp, nodeName );
			if( node == null )
			{
                if(warning)
                    Log.Error("Entity.GetTargetNodePosition can't find the node:" + nodeName);
				return false;							//	can't find target node
			}	
		
			// Transforming the zero point gives the node's world position.
			pos										=	node.transform.TransformPoint(pos);

			return true;
		}
		///侦听文件加载
		private void OnLoadEntityPropComplete(EntityProperty entityProp)
		{
			// Uses the flag value that Load(string) stored on the property.
			Load(entityProp, entityProp.flag);
		}
		///加载完成
		public bool IsLoadComplete()
		{
			// Only means the queue is empty right now; any later Load, attachment or part call
			// makes it false again.
			return _queue.Count == 0;
		}

		///加载骨骼mesh组件
		private bool IsLoadSkinMeshComplete()
		{
			// Skips nulls; one queued skin mesh is enough to keep bone binding waiting.
			foreach(EntityComponent comp in _queue)
			{
				if(comp != null && comp.IsSkinMesh())
				{
					return false;
				}
			}
			return true;

		}
		///是否死亡
		public bool IsDead()
		{
			return _state == EntityState.STATE_DEAD;
		}
		///设置缩放
		public void SetScale( float value )
		{
			// Setting the same value does nothing; otherwise the entity object takes a uniform
			// scale and every component, queued or attached, gets the value.
			if(_scale == value)
				return;

			_scale = value;
			gameObject.transform.localScale = new Vector3(value, value, value);
			foreach(EntityComponent comp in _components)
			{
				if(comp == null)
					continue;
				comp.SetScale(value);
			}

			// Queued components are included, so parts still loading show up at the new scale.
			foreach(EntityComponent comp in _queue)
			{
				if(comp == null)
					continue;

				comp.SetScale(value);
			}
		}
		///移动
		public void SetTranslate( Vector3 pos )
		{
			transform.position = pos;
		}
		///移动
		public void SetTranslate(float x, float y, float z)
		{
			transform.position = new Vector3(x, y, z);
		}
		///设置航向
		public void SetYaw( float yaw )
		{
			// yaw is in radians; after MathLib normalizes it, it is converted to degrees and
			// applied as world rotation around Y with pitch and roll zero.
			MathLib.NormalizeYaw(ref yaw);
			transform.eulerAngles = new Vector3(0, yaw*Mathf.Rad2Deg, 0);
		}
		///设置四元数
		public void SetRotation(Quaternion q)
		{
			// Sets world rotation; the ref overload below sets local Euler angles.
			transform.rotation = q;
		}
		///设置朝向
		public void SetRotation( ref Vector3 eulerAngles )
		{
			// Applies the angles relative to the parent transform.
			transform.localEulerAngles	=	eulerAngles;
		}
		///设置组件可见
		public void SetComponentVisible(string aliasName, bool visible)
		{
			// Matches by GetName in both lists, so parts still loading get the visibility as well.
			foreach(EntityComponent comp in _queue)
			{
				if(comp.GetName() == aliasName)
				{
					comp.SetVisble(visible);
				}
			}
			foreach(EntityComponent comp in _components)
			{
				if(comp.GetName() == aliasName)
				{
					comp.SetVisble(visible);
				}
			}
		}
		///设置组件缩放
		public void SetComponentScale(string aliasName, float scale)
		{
			// Matches by GetAliasName, unlike the visibility and outline setters, which match
			// GetName.
			ForEachComponent(_queue, IsComponentScaleAdapter, aliasName, scale, SetComponentScaleImpl);
			ForEachComponent(_components, IsComponentScaleAdapter, aliasName, scale, SetComponentScaleImpl);
		}

		private bool IsComponentScaleAdapter(EntityComponent comp, string aliasName)
		{
			// Null-safe test used as the adapter for the filtering ForEachComponent.
			return comp != null && comp.GetAliasName() == aliasName;
		}

		private void SetComponentScaleImpl(EntityComponent comp, float scale)
		{
			if (comp != null)
				comp.SetScale(scale);
		}

		///设置朝向目标的航向
		public void SetFaceTargetYaw(float yaw)
		{
			SetYaw( yaw );
		}
		///pick level
		int _pickLevel = 0;
		///设置拾取等级
		public void SetPickLevel(int value)
		{
			// Only stored and returned; nothing else in this class reads it.
			_pickLevel = value;
		}
		///返回拾取等级
		public int GetPickLevel()
		{
			return _pickLevel;
		}

		bool _visible = true;
		///设置可见
		public void SetVisible( bool value )
		{
			// Visibility and culling are combined; an object is active only when visible and not
			// culled.
			_visible = value;
			UpdateVisibleAndCull();
		}
		///返回可见
		public bool GetVisible()
		{
			return _visible;
		}

		bool _culled = false;
		///设置剔除
		public void SetCulled(bool value)
		{
			// Culling goes through the same combined update as visibility.
			_culled = value;
			UpdateVisibleAndCull();
		}
		///返回剔除
		public bool GetCulled()
		{
			return _culled;
		}
		///设置并剔除
		private void UpdateVisibleAndCull()
		{
			// When any skeleton is attached, only skeleton objects are toggled; only an entity
			// with no skeleton toggles every attached part's object.
			bool hasSkeleton = false;
			foreach(EntityComponent comp in _components)
			{
                if (comp.IsSkeleton())
                {
                    SkeletonComponent modelComp = comp as SkeletonComponent;
                    if (modelComp != null)
                    {
                        hasSkeleton = true;
                        GameObject go = modelComp.GetObject() as GameObject;
                        if(go != null)
                        {
                            go.SetActive(_visible && !_culled);
                        }
                    }
                }
			}

            // Queued components are not affected by this pass.
            if (!hasSkeleton)
            {
                foreach (EntityComponent comp in _components)
                {
                    GameObject go = comp.GetObject() as GameObject;
                    if (go != null)
                    {
                        go.SetActive(_visible && !_culled);
                    }
                }
            }
		}
		///清除所有组件
		public void RemoveAllComponents()
		{
			// Queued parts are abandoned and attached ones disposed, then both lists are emptied,
			// so PollQueue never reaches the abandoned entries.
			foreach(EntityComponent comp in _queue)
			{
				comp.Abandon();
			}
			foreach(EntityComponent comp in _components)
			{
				comp.Dispose();
			}
			// Clearing comes after both loops, because neither list may change while it is being
			// iterated.
			_queue.Clear();
			_components.Clear();
		}
		///收集使用的路径
		public void CollectUsePath( HashSet< string > container )
		{
			// Gathers resource names from queued and attached components; empty names and
			// duplicates are skipped.
			foreach(EntityComponent comp in _queue)
			{
				CollectUsePath(container, comp);
			}
			
			foreach(EntityComponent comp in _components)
			{
				CollectUsePath(container, comp);
			}
		}
		///收集使用组件
		private void CollectUsePath( HashSet< string > container, EntityComponent comp )
		{
			if( comp == null || comp.GetComponentProp() == null )
			{
				return;
			}
			
			// A component with no property is skipped by the check above before its resource name
			// is read.
			string path	=	comp.GetComponentProp().resourceName;
			if( string.IsNullOrEmpty( path ) )
			{
				return;
			}
			
			if( container.Contains( path ) )
			{
				return;
			}
			
			container.Add( path );
		}
		#endregion

		#region static preload
		///预加载
		public static void Preload(string filename)
		{
			// Reads the file's component list through EntityProperty.Fetch without creating an
			// entity; a file that yields no data does nothing.
			EntityPropertyData prop = EntityProperty.Fetch( filename );
			if( prop == null )
			{
				return;
			}
			
			List< EntityComponentProperty > list	=	prop.component;
			foreach( EntityComponentProperty comp in list )
			{
				if( comp == null )
				{
					continue;
				}
				
				switch( comp.type )
				{
				case EntityComponentProperty.TYPE_SKELETON:
				case EntityComponentProperty.TYPE_SKINMESH:
				case EntityComponentProperty.TYPE_MODEL:
					{
                        // Only skeleton, skin-mesh and model resources are queued with
                        // AssetLoadManager; triggers and sounds are ignored.
                        VFS.AssetLoadManager.Instance().Enqueue(comp.resourceName);
					}
					break;
				}
			}
		}
		///是否骨骼实体
		public static bool IsEntityContainsSkeleton(string filename)
		{
			// True as soon as any component in the file is a skeleton; a missing file gives false.
			EntityPropertyData prop					=	EntityProperty.Fetch( filename );
			if( prop == null )
			{
				return false;
			}
			List< EntityComponentProperty > list	=	prop.component;
			foreach( EntityComponentProperty comp in list )
			{
				if( comp == null )
				{
					continue;
				}
				
				switch( comp.type )
				{
				case EntityComponentProperty.TYPE_SKELETON:
					return true;
				}
			}
			return false;
		}
		///添加预加载
		public static void AppendPreloadFile(string filename, HashSet< string > container)
		{
			// Adds the file's mesh resources, plus sound URLs, to the caller's set.
			EntityPropertyData prop					=	EntityProperty.Fetch( filename );
			if( prop == null )
			{
				return;
			}
			
			List< EntityComponentProperty > list	=	prop.component;
			foreach( EntityComponentProperty comp in list )
			{
				if( comp == null )
				{
					continue;
				}
				
				switch( comp.type )
				{
				case EntityComponentProperty.TYPE_SKELETON:
				case EntityComponentProperty.TYPE_SKINMESH:
				case EntityComponentProperty.TYPE_MODEL:
					{
						if( !container.Contains( comp.resourceName ) )
						{
							container.Add( comp.resourceName );
						}
					}
					break;
				case EntityComponentProperty.TYPE_SOUND:
					{
						try
						{
							// A sound's resourceName is parsed as an integer ID and mapped to a
							// URL; a non-numeric name throws, gets logged and is skipped.
							string url = AudioSystem.Instance().GetSoundURLByID(int.Parse(comp.resourceName));
							if (!container.Contains(url))
							{
								container.Add(url);
							}
						}
						catch(Exception e)
						{
							Log.Error("Entity.AppendPreloadFile " + e.Message);
						}
					}
					break;
				}
			}
		}
		///返回生命时间
		public static float GetLifeTimeFromFile(string fileName)
		{
			// A missing file gives a lifetime of 0.
			EntityPropertyData prop = EntityProperty.Fetch(fileName);
			if (prop == null)
				return 0.0f;

			return prop.lifeTime;
		}

		#endregion
		#region  annimation
		///重置动画
		public void ResetAnimation()
		{
			// Every animation call below acts only on skeleton components, in both the attached
			// and the queued list.
			ForEachComponent(_components, ResetAnimationImpl);
			ForEachComponent(_queue,ResetAnimationImpl);
		}

		public bool HasSequence(int action)
		{
			// Attached skeletons only; true if any of them has the sequence.
			return HasSequenceImpl(_components, action);
		}

		public int  GetCurSequence(int layer)
		{
			// Returns the sequence of the first attached skeleton on that layer that reports one
			// other than -1, else -1.
			foreach(EntityComponent comp in _components)
			{
				if(comp == null ||!comp.IsSkeleton())
					continue;

				SkeletonComponent skComp = comp as SkeletonComponent;
				if(skComp == null)
					continue;

				int seq = skComp.GetCurSequence(layer);
				if( seq != -1)
				{
					return seq;
				}

			}
			return -1;
		}

		public void SwitchSequence(int action)
		{
			// Queued skeletons get the switch as well as attached ones.
			ForEachComponent(_components, action, SwitchSequenceImpl);
			ForEachComponent(_queue, action, SwitchSequenceImpl);
		}

		public void ActiveOnceOverlayAnimation(int action)
		{
			ForEachComponent(_components, action, ActiveOnceOverlayAnimationImpl);
			ForEachComponent(_queue, action, ActiveOnceOverlayAnimationImpl);
		}

		public void ActiveLoopOverlayAnimation(int action)
		{
			ForEachComponent(_components, action, ActiveLoopOverlayAnimationImpl);
			ForEachComponent(_queue, action, ActiveLoopOverlayAnimationImpl);
		}

		public void DeactiveOverlayAnimation(int action)
		{
			ForEachComponent(_components, action, DeactiveOverlayAnimationImpl);
			ForEachComponent(_queue, action, DeactiveOverlayAnimationImpl);
		}



		private void ResetAnimationImpl(EntityComponent comp)
		{
			if(comp != null && comp.IsSkeleton())
			{
				SkeletonComponent skComp = comp as SkeletonComponent;
				if(skComp != null)
				{
					skComp.ResetAnimation();
				}
			}
		}

		private bool HasSequenceImpl(List<EntityComponent> comps, int action)
		{
			foreach(EntityComponent comp in comps)
			{
				if (comp == null || !comp.IsSkeleton())
					continue;

				SkeletonComponent skComp = comp as SkeletonComponent;
				if (skComp == null)
					continue;

				if (skComp.HasSequence(action))
					return true;
			}

			return false;

		}

		private void SwitchSequenceImpl(EntityComponent comp, int action)
		{
			if( comp != null && comp.IsSkeleton())
			{
				SkeletonComponent skComp = comp as SkeletonComponent;
				if( skComp != null )
				{
					skComp.SwitchSequence(action);
				}
			}
		}

		private void ActiveOnceOverlayAnimationImpl(EntityComponent comp, int action)
		{
			if(comp != null && comp.IsSkeleton())
			{
				SkeletonComponent skComp = comp as SkeletonComponent;
				if(skComp != null)
				{
					skComp.ActiveOnceOverlayAnimation(action);
				}
			}
		}

		private void DeactiveOverlayAnimationImpl(EntityComponent comp, int action)
		{
			if(comp != null && comp.IsSkeleton())
			{
				SkeletonComponent skComp = comp as SkeletonComponent;
				if(skComp != null)
				{
					skComp.DeactiveOverAnimation(action);
				}
			}
		}

		private void ActiveLoopOverlayAnimationImpl(EntityComponent comp, int action)
		{
			if(comp != null && comp.IsSkeleton())
			{
				SkeletonComponent skComp = comp as SkeletonComponent;
				if(skComp != null)
				{
					skComp.ActiveLoopOverlayAnimation(action);
				}
			}
		}

		public bool MoveComponent(string componentName, string parentComponentName, string parentNodeName)
		{
			// Matches by GetAliasName among attached components; the first match is reparented and
			// the method returns.
			foreach(EntityComponent comp in _components)
			{
				if(comp.GetAliasName() == componentName)
				{
					GameObject parentObject		= null;
					
					// The choice depends on parentNodeName: when it is empty the part goes back
					// under the entity root even if a parent component name was given.
					if( string.IsNullOrEmpty( parentNodeName ) )
					{
						parentObject			=	gameObject;
					}
					else
					{
						EntityComponent parentComp		=	FindExistedComponent(parentComponentName);
						if( parentComp == null )
						{
							Log.Error(string.Format("Entity.MoveComponent can't find parent {0} at {1}", parentComponentName, comp.GetAliasName()));
							return false;
						}
						
						if( !comp.CanAttachTo( parentComp ) )
						{
							Log.Error(string.Format("Entity.MoveComponent can't attach to parent {0} for {1}", parentComponentName, comp.GetAliasName()));
							return false;
						}
						
						parentObject			=	FindAttachNodeInComponent( parentComp, parentNodeName );
						if( parentObject == null )
						{
							Log.Error(string.Format("Entity.MoveComponent can't find parent Node {0} at {1}", parentNodeName, parentComponentName));
							return false;
						}
					}
					if( parentObject == null )
					{
						return false;
					}
					
					// Re-runs the initial setup under the new parent; the part stays where it is
					// in _components.
					comp.InitialProcess( parentObject );
					return true;
				}
			}
			return false;
		}
		#endregion
    }
}
