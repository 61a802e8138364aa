/*
 * Keeps one loader per unique component name. It loads the asset bundle behind that name once and
 * passes the result to every component waiting on it. It also keeps a small stack of released
 * components for reuse. EntityComponentManager creates loaders, adds callbacks through
 * AppendCallback before calling Load, and pushes and pops components with ToPool and PopComponent.
 * The manager's Update reads remainTime, CanRecycle and HasComponent to decide when to trim or
 * drop a loader. Loaders are themselves pooled through SimplePool, and Reset empties every field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Module;
using VFS;
using Engine.Pool;

namespace Engine
{
    internal class EntityComponentLoader : SimplePool<EntityComponentLoader>, IPool<EntityComponentLoader>
    {
        public delegate void LoadCallback(string path, AssetBundle asset, System.Object param1, System.Object param2, System.Object param3);
        public const int RESERVE_COUNT = 5;     //一个底层AB → 组件保留数量

        public string key;
        public string path;       //加载路径
        public AssetBundle assetBundle;
        /// <summary>
        /// Passed to the load manager when Load starts a load, so it must be set first, as
        /// EntityComponentManager.Load does.
        /// </summary>
        public int loadPriority;

        /// <summary>
        /// Seconds until the manager next checks this loader. It is refreshed to ACTIVE_TIME on
        /// every PopComponent and after each check.
        /// </summary>
        public float remainTime;

        private bool _isLoading = false;
        /// <summary>
        /// Once a load fails, Load does nothing until Reset.
        /// </summary>
        private bool _isLoadFailed = false;
        /// <summary>
        /// Set by the first real Load call; the manager only drops loaders that have started.
        /// </summary>
        private bool _start;
        private List<LoadCallback> _callback = new List<LoadCallback>();
        private List<EntityComponent> _comps = new List<EntityComponent>();
        /// <summary>
        /// 是否加载完成
        /// </summary>
        /// <returns></returns>
        public bool IsLoadComplete()
        {
            // Completion is judged by the bundle alone, so a failed load never counts as complete.
            return assetBundle != null;
        }
        /// <summary>
        /// 当前存在可用的组件实例
        /// </summary>
        /// <returns></returns>
        public bool HasComponent()
        {
            return _comps.Count > 0;
        }

        public bool IsStart()
        {
            return _start;
        }

        /// <summary>
        /// 是否可以回收
        /// </summary>
        /// <returns></returns>
        public bool CanRecycle()
        {
            //正在加载则不允许回收
            if (_isLoading)
                return false;

            //当前回收队列中的数量小于保留值，才可以回收
            if (_comps.Count >= RESERVE_COUNT)
                return false;

            return true;
        }

        /// <summary>
        /// 销毁一定数量的组件
        /// </summary>
        /// <param name="count"></param>
        public void DestroySome(int count)
        {
            // Walks from the end of the list, newest pooled first, and calls ManualDestroy on each
            // component before removing it.
            for (int i = _comps.Count - 1; i >= 0 && count >= 0; --count, --i)
            {
                EntityComponent comp = _comps[i];
                comp.ManualDestroy();
                _comps.RemoveAt(i);
            }
        }

        /// <summary>
        /// 从回收队列中提取出组件实例
        /// </summary>
        /// <returns></returns>
        public EntityComponent PopComponent()
        {
            // Taking a component counts as use, so the idle countdown restarts even when there is
            // nothing to pop.
            ResetRemainTime();
            if (_comps.Count > 0)
            {
                // Last in, first out: the component returned most recently is reused first.
                EntityComponent comp = _comps[_comps.Count - 1];
                _comps.RemoveAt(_comps.Count - 1);
                return comp;
            }
            return null;
        }
        /// <summary>
        /// 向加载器添加回调函数
        /// </summary>
        /// <param name="callback"></param>
        public void AppendCallback(LoadCallback callback)
        {
            _callback.Add(callback);
        }

        public void ResetRemainTime()
        {
            remainTime = EntityComponentManager.ACTIVE_TIME;
        }

        public void Load()
        {
            //加载失败的资源不能被再次拉取
            if (_isLoadFailed)
                return;

            if (_isLoading)
                return;

            if (IsLoadComplete())
                return;

            _start = true;
            _isLoading = true;
            // A bundle already held by AssetBundleManager completes at once, so the callbacks run
            // before Load returns.
            AssetBundle ab = AssetBundleManager.Instance().GetAssetBundle(path, false);
            if(ab != null)
            {
                OnLoadComplete(path, ab, null, null, null);
                return;
            }

            // Otherwise the load is queued with this loader's priority, and OnLoadComplete runs
            // later.
            AssetLoadManager.Instance().LoadBundle(path, new AssetBundleManager.LoadBundleFinish(OnLoadComplete),
                null, null, null, null, loadPriority);
        }
        private void OnLoadComplete(string path, AssetBundle ab, System.Object param1, System.Object param2, System.Object param3)
        {           
            // A null bundle marks the loader as failed for good. Every waiting callback still
            // runs, with null, so no component is left waiting.
            _isLoading = false;
            if(ab == null)
            {
                _isLoadFailed = true;
                Log.Error("EntityComponentLoader.OnLoadComplete load failed:" + path);
                TriggerCallback(null);
                return;
            }

            assetBundle = ab;
            TriggerCallback(ab);
        }
        /// <summary>
        /// An exception in one callback is logged and the rest still run. The list is cleared
        /// afterwards, so each appended callback fires at most once.
        /// </summary>
        private void TriggerCallback(AssetBundle ab)
        {
            foreach (LoadCallback callback in _callback)
            {
                if (callback != null)
                {
                    try
                    {
                        callback(path, ab, null, null, null);
                    }
                    catch(Exception e)
                    {
                        Log.Error("EntityComponentLoader.TriggerCallback exception:" + e.Message);
                    }
                }
            }
            _callback.Clear();
        }

        /// <summary>
        /// Calls the component's Reset before storing it. A component already in the list is logged
        /// and not added twice.
        /// </summary>
        public void ToPool(EntityComponent comp)
        {
            comp.Reset();
            if(!_comps.Contains(comp))
            {
                _comps.Add(comp);
            }
            else
            {
                Log.Error("EntityComponentLoader.ToPool add an existed???" + comp.GetUniqueName());
            }
        }

        public EntityComponentLoader Reset()
        {
            key = string.Empty;
            path = string.Empty;
            assetBundle = null;
            ResetRemainTime();
            _callback.Clear();
            _comps.Clear();
            _start = false;
            _isLoadFailed = false;
            _isLoading = false;
            return this;
        }
    }
}
