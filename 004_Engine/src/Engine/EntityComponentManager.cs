/*
 * Pools and loads entity components by unique name, keeping one EntityComponentLoader per name in
 * a dictionary. FromPool hands out a reused component when its loader has finished and has a
 * spare; otherwise it creates a new one and makes sure a loader exists. Load then connects the
 * component to that loader's bundle, and ToPool gives the component back. Update counts down each
 * loader's idle time, trims loaders that run out, and drops started, idle loaders left holding
 * nothing. Awake sets the single instance, so Instance returns null before then.
 */
using UnityEngine;
using System;
using Engine;
using Engine.Pool;
using System.Collections.Generic;
using System.Reflection;

namespace Engine
{
    /// <summary>
    /// 游戏中使用到的表现组件管理
    /// </summary>
    public class EntityComponentManager : MonoBehaviour
    {
        /// <summary>
        /// Seconds a loader may stay idle before Update trims it. remainTime is also reset to this
        /// value.
        /// </summary>
        public static float ACTIVE_TIME = 120f;
        private static EntityComponentManager _inst;
        public static EntityComponentManager Instance()
        {
            return _inst;
        }

        /// <summary>
        /// Keyed by EntityComponentProperty.GetUniqueName. The loader's key field holds the same
        /// string, and Update uses it for removal.
        /// </summary>
        private Dictionary<string, EntityComponentLoader> _pathComponent = 
            new Dictionary<string, EntityComponentLoader>();

        /// <summary>
        /// Loaders to drop are gathered here because the dictionary cannot change while it is
        /// enumerated.
        /// </summary>
        private List<EntityComponentLoader> _delHelper = new List<EntityComponentLoader>();

        void Awake()
		{
			_inst = this;
		}

        /// <summary>
        /// Reuse needs both a finished load and a spare component; otherwise a new T is made. The
        /// property is applied only to new components. A reused one keeps its own property, which
        /// has the same unique name, and ReEnter reloads its timers from it.
        /// </summary>
        public T FromPool<T>(EntityComponentProperty prop) where T : EntityComponent, new()
        {
            if(prop == null || string.IsNullOrEmpty(prop.GetUniqueName()))
            {
                Module.Log.Error("EntityComponentManager.FromPool empty");
                return null;
            }

            EntityComponent comp = null;
            EntityComponentLoader loader = null;
            _pathComponent.TryGetValue(prop.GetUniqueName(), out loader);
            if(loader != null)
            {
                //已经加载完成 && 有可用的组件
                if(loader.IsLoadComplete() && loader.HasComponent())
                {
                    comp = loader.PopComponent();
                    comp.ReEnter();
                    return comp as T;
                }
            }

            // The loader is created here but not started; loading begins only in Load.
            if (loader == null)
            {
                loader = SimplePool<EntityComponentLoader>.FromPool();
                loader.key = prop.GetUniqueName();
                loader.path = prop.resourceName;
                loader.ResetRemainTime();
                _pathComponent.Add(prop.GetUniqueName(), loader);
            }

            //创建新的
            if (comp == null)
            {
                comp = new T();
            }
            
            comp.SetProp(prop);
            return comp as T;
        }

        
        /// <summary>
        /// Components whose loader is gone, for example dropped by Update, are destroyed instead of
        /// pooled. A component with no unique name is ignored.
        /// </summary>
        public void ToPool(EntityComponent comp)
        {
            if (comp == null)
                return;

            string key = comp.GetUniqueName();
            if (string.IsNullOrEmpty(key))
                return;

            EntityComponentLoader loader = null;
            _pathComponent.TryGetValue(key, out loader);
            if(loader == null)
            {
                comp.ManualDestroy();
                return;
            }

            loader.ToPool(comp);
        }

        /// <summary>
        /// 加载指定的组件
        /// </summary>
        /// <param name="entityComp"></param>
        /// <param name="priority"></param>
        public void Load(EntityComponent entityComp, int priority)
        {
            // Needs a loader created by FromPool; without one this logs and returns. An already
            // loaded bundle calls back at once. Otherwise the component's callback joins the
            // loader's list and the latest priority is set before Load, which does nothing while a
            // load is running.
            if (entityComp == null)
                return;

            string key = entityComp.GetUniqueName();
            EntityComponentLoader loader = null;
            _pathComponent.TryGetValue(key, out loader);
            if(loader == null)
            {
                Module.Log.Error("EntityComponentManager.Load no loader:" + key);
                return;
            }

            //组件已经加载过，直接做客户端的回调处理
            if (loader.IsLoadComplete())
            {
                entityComp.LoadCompleteCallback(entityComp.GetResourceName(), loader.assetBundle, null, null, null);
                return;
            }
                
            loader.AppendCallback(entityComp.LoadCompleteCallback);
            loader.loadPriority = priority;
            loader.Load();
        }

        /// <summary>
        /// Adds every loader's resource path to container. Paths already present are skipped, so
        /// one set can gather paths from several sources.
        /// </summary>
        public void CollectUsePath(HashSet<string> container)
        {
            foreach (KeyValuePair<string, EntityComponentLoader> entry in _pathComponent)
            {
                EntityComponentLoader loader = entry.Value;
                if (loader == null)
                    continue;

                if(!container.Contains(loader.path))
                {
                    container.Add(loader.path);
                }
            }
        }

        /// <summary>
        /// Example: with ACTIVE_TIME at 120, a loader untouched for 120 seconds has its pooled
        /// components destroyed. If it has started, is not loading and is then empty, it is removed
        /// and returned to the loader pool. Loaders that never started are only trimmed, never
        /// removed.
        /// </summary>
        public void Update()
        {
            EntityComponentLoader loader;
            foreach (KeyValuePair<string, EntityComponentLoader> entry in _pathComponent)
            {
                loader = entry.Value;
                loader.remainTime -= Time.deltaTime;

                //超时检测
                if (loader.remainTime <= 0f)
                {
                    loader.remainTime = ACTIVE_TIME;
                    loader.DestroySome(EntityComponentLoader.RESERVE_COUNT);

                    //满足回收标志
                    if (loader.IsStart())
                    {
                        if (loader.CanRecycle())
                        {
                            if (!loader.HasComponent())
                            {
                                _delHelper.Add(loader);
                            }
                        }
                    }
                }
            }

            foreach (EntityComponentLoader loader1 in _delHelper)
            {
                _pathComponent.Remove(loader1.key);
                SimplePool<EntityComponentLoader>.ToPool(loader1);
            }
            _delHelper.Clear();
        }
    }
}
