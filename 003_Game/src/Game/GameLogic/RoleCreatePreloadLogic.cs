/*
 * Preloads one model entity for each non-shielded creation slot, taking the slot's job and file
 * names from RoleCreateLogic. Loading either starts at once through LoadAllEntity or is deferred.
 * In the deferred case, PendingAllEntity stores each entity's paths and registers it with
 * MapManager as a load-percent listener, and DoPendingLoad later starts every stored load. Each
 * PreloadEntity owns one engine Entity placed at a fixed far-off position and reports progress
 * through loadPercent with a weight of one fifth. _isLoadedAll blocks repeated loading until
 * RemoveAllEntity disposes the entities.
 */
using System.Collections.Generic;
using Data;
using Engine;
using TELNERIO.Proto;
using UnityEngine;
using VFS;
using World;

namespace Game.GameLogic
{
    public class RoleCreatePreloadLogic
    {
        private static RoleCreatePreloadLogic s_instance;

        private GameObject _preloadScene = null;
        private List<PreloadEntity> _preloadEntityList = new List<PreloadEntity>();
        /// <summary>
        /// Set by LoadAllEntity and PendingAllEntity, and cleared by RemoveAllEntity.
        /// </summary>
        private bool _isLoadedAll = false;
        //分次加载资源用于首次进入游戏
        private bool _isPendingRoleCreateResource = false;

        public RoleCreatePreloadLogic()
        {
        }

        public static RoleCreatePreloadLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new RoleCreatePreloadLogic();
            }
            return s_instance;
        }

        public void ClearSaveScene()
        {
            _preloadScene = null;
        }

        public void ShowScene(bool isShow)
        {
        }

        public void LoadAllEntity()
        {
            if (_isLoadedAll)
            {
                return;
            }

            _isLoadedAll = true;

            //预先加载
            int job = 0;
            // Entities are reused by list position. The list grows only when no entry exists at
            // that position, so repeated loads keep its size.
            for (int i = 0; i < RoleCreateLogic.CREATE_ROLE_COUNT; ++i)
            {
                if (RoleCreateLogic.Instance().IsShieldIndex(i))
                {
                    continue;
                }
                job = RoleCreateLogic.Instance().GetCreateRoleJob(i);
                if (job == 0)
                {
                    continue;
                }
                string entityFile = RoleCreateLogic.Instance().GetEntityFile(job);
                // The FX attachment file is indexed by job, like the model file.
                string fxFile = GlobalStringData.ROLE_CREATE_SHOWFX[job];

                PreloadEntity entity = null;
                if (i < _preloadEntityList.Count)
                {
                    entity = _preloadEntityList[i];
                }
                if (null == entity)
                {
                    entity = new PreloadEntity();
                    _preloadEntityList.Add(entity);
                }
                // LoadEntity removes any entity this wrapper already held before it creates a new
                // one.
                entity.LoadEntity(entityFile, fxFile);
            }
        }

        //分次加载引擎实体
        public bool HasPendingEntity()
        {
            return _isPendingRoleCreateResource;
        }

        //初始化引擎实体
        public void PendingAllEntity()
        {
            // Marks everything as loaded, so a later LoadAllEntity does not start a second load.
            _isLoadedAll = true;
            _isPendingRoleCreateResource = true;

            //预先加载
            int job = 0;
            for (int i = 0; i < RoleCreateLogic.CREATE_ROLE_COUNT; ++i)
            {
                if (RoleCreateLogic.Instance().IsShieldIndex(i))
                {
                    continue;
                }
                job = RoleCreateLogic.Instance().GetCreateRoleJob(i);
                if (job == 0)
                {
                    continue;
                }
                string entityFile = RoleCreateLogic.Instance().GetEntityFile(job);
                string fxFile = GlobalStringData.ROLE_CREATE_SHOWFX[job];

                PreloadEntity entity = null;
                if (i < _preloadEntityList.Count)
                {
                    entity = _preloadEntityList[i];
                }
                if (null == entity)
                {
                    entity = new PreloadEntity();
                    _preloadEntityList.Add(entity);
                }
                // Disposing first drops any loaded entity and resets progress to 0 until
                // DoPendingLoad runs.
                entity.Dispose();
                entity.SetPendingPath(entityFile, fxFile);

                // MapManager can then read this entity's loadPercent and loadWeight.
                World.WorldSingleton<MapManager>.Instance().PluginLoadPercentListener(entity);

            }
        }

        //加载每一帧一次
        public void DoPendingLoad()
        {
            // The pending flag is cleared before the loads start, so HasPendingEntity reports
            // false from here on.
            _isPendingRoleCreateResource = false;
            foreach (PreloadEntity entity in _preloadEntityList)
            {
                if (entity != null)
                {
                    entity.DoPendingLoad();
                }
            }
        }

        public void RemoveAllEntity()
        {
            foreach (PreloadEntity entity in _preloadEntityList)
            {
                if (entity != null)
                {
                    entity.Dispose();
                }
            }
            // Lets LoadAllEntity or PendingAllEntity run again.
            _isLoadedAll = false;
        }
    }

    class PreloadEntity: System.IDisposable, IEntityListener, ILoadPercentListener
    {
        private Entity _entity = null;
        private float _percent = 0f;
        /// <summary>
        /// Fixed far position (-99, -99, -99) where each newly loaded model is placed.
        /// </summary>
        private static Vector3 OutWorldPos = new Vector3(-99, -99, -99);

        private string _pendingModelPath;
        private List<string> _pendingAttachmentPath;

        public PreloadEntity()
        { }

        public void SetPendingPath(string pathOfModel, params string[] pathOfAttachments)
        {
            // Only stores the paths. Nothing loads until DoPendingLoad.
            _pendingModelPath = pathOfModel;
            if (_pendingAttachmentPath == null)
            {
                _pendingAttachmentPath = new List<string>();
            }
            _pendingAttachmentPath.Clear();
            foreach (string file in pathOfAttachments)
            {
                _pendingAttachmentPath.Add(file);
            }
        }

        public void DoPendingLoad()
        {
            // With no model path there is nothing to load, so progress is reported as complete.
            if (string.IsNullOrEmpty(_pendingModelPath))
            {
                _percent = 1.0f;
                return;
            }
            LoadEntity(_pendingModelPath, _pendingAttachmentPath.ToArray());
        }

        public void LoadEntity(string path, params string[] pathOfAttachments)
        {
            if (_entity != null)
            {
                EntityManager.Instance().RemoveEntity(_entity);
                _entity = null;
            }
            _percent = 0;
            // Each load creates a fresh Model/PlayerRoot entity at priority 32, registers this
            // object for load callbacks, and adds each attachment under the FX: prefix.
            _entity = EntityManager.Instance().CreateEntity("Model/PlayerRoot", null);
            _entity.SetFullLoad(true);
            _entity.SetListener(this);
            int priority = 32;
            _entity.Load(path, priority);
            _entity.transform.position = OutWorldPos;

            foreach (string file in pathOfAttachments)
            {
                _entity.AddAttachment("FX:", file, priority, 1f);
            }
        }

        //实体加载完成
        public void OnComponentLoadComplete(EntityComponent entityComponent)
        {
        }

        public void OnEntityLoadComplete(Engine.Entity entity)
        {
            _percent = 1.0f;
        }

        //实体加载进度
        public void OnEntityLoadProgress(float progress)
        {
            _percent = progress;
        }
        //加载数量5
        public float loadWeight
        {
            // Each entity weighs 0.2, since CREATE_ROLE_COUNT is 5, so five entities add up to 1.
            get { return 1.0f / RoleCreateLogic.CREATE_ROLE_COUNT; }
        }

        //加载进度,正常处理了每帧加载资源1个的方式，进度为1.0f
        public float loadPercent
        {
            get { return _percent; }
            set { _percent = value; }
        }

        public void Dispose()
        {
            // Calling this again with no entity only resets progress.
            _percent = 0f;
            if (_entity != null)
            {
                EntityManager.Instance().RemoveEntity(_entity);
                _entity = null;
            }
        }
    }
}
