/*
 * Registry and per-frame cleaner for scene entities. CreateEntity adds an Entity component to a
 * loaded or given GameObject, gives it the next numeric handle and stores it in a dictionary.
 * Update removes and disposes any entity that reports itself dead, and disposes components queued
 * through AddDelayDeleteComponent. The manager also moves component objects between the "Entity"
 * container and the recycle pool found by name in Awake. It gathers in-use resource paths from the
 * component manager and from all entities.
 */
using System.Collections.Generic;
using UnityEngine;
using VFS;

namespace Engine
{ 
    public sealed class EntityManager : MonoBehaviour
    {
        public const string EMPTY_FLYOBJECT = "Model/FlyObjectRoot";           //创建飞行物用到的空模型
        public const string EMPTY_PLAYOBJECT = "Model/PlayerRoot";             //创建玩家用到的空模型
        public const string EMPTY_ENTITYOBJECT = "Model/EntityRoot";           //创建boss或者NPC用到的空模型
        public const string EMPTY_LOOTOBJECT = "Model/LootObjectRoot";         //掉落物Root

        private static EntityManager _inst;

        private GameObject scene;
        private GameObject entityContainer;
        private GameObject _recyclePool;

        /// <summary>
        /// Last handle given out. It is incremented before use, so the first entity gets 1 and 0 is
        /// never assigned.
        /// </summary>
        private uint _entityID = 0;


        private int _lastPickLevel = 0;
        private List<Entity> _entitys = new List<Entity>();
        private Dictionary<uint, Entity> _data = new Dictionary<uint, Entity>();
        private List<EntityComponent> _delayDeleteComponent = new List<EntityComponent>();
        private List<Entity> _delHelper = new List<Entity>();
        private float _lastPickDistance = float.MinValue;


        public static EntityManager Instance()
        {
            return _inst;
        }


		/// <summary>
		/// The three scene objects are looked up by name once. AddEntityComponent and
		/// RemoveEntityComponent return early when their container was not found.
		/// </summary>
		void Awake()
		{
			_inst = this;
            scene = GameObject.Find("Scene");
            entityContainer = GameObject.Find("Entity");
            _recyclePool = GameObject.Find("RecylePool");
		}

        void Start()
        {
        }

        public void AddEntityComponent(GameObject go)
        {
            if (go == null || entityContainer == null)
                return;

            go.transform.parent = entityContainer.transform;
        }
        
        /// <summary>
        /// Parks the object under the recycle pool at the pool's origin.
        /// </summary>
        public void RemoveEntityComponent(GameObject go)
        {
            if (go == null || _recyclePool == null)
                return;

            go.transform.parent = _recyclePool.transform;
            go.transform.localPosition = Vector3.zero;
        }
        
        /// <summary>
        /// The component manager's paths are added first, then each registered entity's.
        /// </summary>
        public void CollectUsePath(HashSet<string> usePathContainer)
        {
            EntityComponentManager.Instance().CollectUsePath(usePathContainer);
            foreach (Entity entity in _data.Values)
            {
                if (entity == null)
                    continue;

                entity.CollectUsePath(usePathContainer);
            }
        }

        /// <summary>
        /// Add the component in the delay delete list.
        /// </summary>
        public void AddDelayDeleteComponent(EntityComponent com)
        {
            // Queued components are disposed on the next Update. A component queued twice is
            // disposed once, because Dispose ignores repeat calls.
            _delayDeleteComponent.Add(com);
        }


       
            
        /// <summary>
        /// Dead entities are collected first and removed afterwards, since the dictionary cannot
        /// change while it is enumerated. The components added for delayed deletion are disposed
        /// here, and the list emptied.
        /// </summary>
        void Update()
        {
            _delHelper.Clear();
            foreach(Entity entity in _data.Values)
            {
                if(entity.IsDead())
                {
                    _delHelper.Add(entity);
                }
            }
            foreach(Entity entity1 in _delHelper)
            {
                _data.Remove(entity1.GetHandle());
                entity1.Dispose();
            }
            foreach(EntityComponent com in _delayDeleteComponent)
            {
                com.Dispose();
            }
            _delayDeleteComponent.Clear();

        }

        //创建一个包含可以被选中的Entity表现
        public Entity CreateEntity(string emptyMode, GameObject parent = null)
        {
            // Loads and instantiates the named root model. A failed load returns null and uses no
            // handle.
            GameObject go = ResourceManager.Instance().InstantiateLoad(emptyMode);
            if (null == go)
                return null;

            Entity entity = go.AddComponent<Entity>();
            _entityID++;
            entity.SetHandle(_entityID);
            _data[_entityID] = entity;
            
            if(parent != null)
            {
                go.transform.parent = parent.transform;
            }
            else
            {
                // Without a parent, the entity goes under the "Scene" object found in Awake.
                go.transform.parent = scene.transform;
            }

            return entity;
        }

        
        /// <summary>
        /// Wraps an existing GameObject and registers it without changing its parent.
        /// </summary>
        public Entity CreateEntity(GameObject entityGameObject)
        {
            if (entityGameObject == null)
                return null;

            Entity entity = entityGameObject.AddComponent<Entity>();
            if (entity == null)
                return null;

            _entityID++;
            entity.SetHandle(_entityID);
            _data[_entityID] = entity;
            return entity;
        }

        /// <summary>
        /// Removes the entity at once rather than waiting for Update. Dictionary.Remove returns
        /// false for an unknown handle, and Dispose still runs.
        /// </summary>
        public bool RemoveEntity(Entity entity)
        {
            if (entity == null)
                return false;

            _data.Remove(entity.GetHandle());
            
            entity.Dispose();
            return true;
        }

        public void RestartPick()
        {
            _lastPickLevel = 0;
            _lastPickDistance = float.MinValue;
        }

        public bool PickIfCloser(Entity entity, float distance)
        {
            if (entity == null)
                return false;

            // Null, culled or hidden entities are rejected before the pick level is looked at.
            if (entity.GetCulled() || !entity.GetVisible())
                return false;

            if (entity.GetPickLevel() == Entity.PRIORITY_HIGH)
                return false;
            else
                return false;
        }
    }
}
