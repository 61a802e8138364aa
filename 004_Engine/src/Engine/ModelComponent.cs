using UnityEngine;
using VFS;

namespace Engine
{
    /// <summary>
    /// A part shown by a GameObject: its bundle is loaded through EntityComponentManager, the
    /// object is instantiated from the bundle's main asset and kept while the part sits in the
    /// pool, so a reused part skips the instantiation.
    /// </summary>
    public class ModelComponent : EntityComponent
    {
        protected GameObject _object;
        private sbyte _lodLevel;

        protected virtual int GetLoadPriority()
        {
            return AssetLoadManager.DEFAULT_PRIORITY;
        }

        public override void Load()
        {
            SetState(ComponentState.STATE_LOADING);
            EntityComponentManager.Instance().Load(this, GetLoadPriority());
        }

        public override void LoadCompleteCallback(string path, AssetBundle ab, object param1, object param2, object param3)
        {
            if (_object == null)
            {
                GameObject prefab = ab == null ? null : ab.mainAsset as GameObject;
                if (prefab == null)
                {
                    Module.Log.Error("ModelComponent.LoadCompleteCallback no object:" + path);
                    SetState(ComponentState.STATE_FAILED);
                    return;
                }
                _object = Object.Instantiate(prefab) as GameObject;
                // Part objects carry their alias, so Entity can skip "M_" parts when it collects bones.
                _object.name = GetPropAliasName();
                _object.transform.position = DEFAULT_POS;
                EntityManager.Instance().AddEntityComponent(_object);
                OnObjectCreated();
            }
            SetState(ComponentState.STATE_FINISHED);
            ApplyLODLevel();
            if (_transLook)
                SetTransLookImpl();
        }

        protected virtual void OnObjectCreated()
        {
            if (BitHelper.CheckBit(_prop.xParam, (int)Entity.LoadFlag.FLAG_NOPARTICAL) != 0)
            {
                foreach (ParticleSystem ps in _object.GetComponentsInChildren<ParticleSystem>(true))
                    ps.gameObject.SetActive(false);
            }
        }

        public override Object GetObject()
        {
            return _object;
        }

        public override bool CanAttachTo(EntityComponent comp)
        {
            return comp != null;
        }

        public override void InitialProcess(GameObject parent)
        {
            base.InitialProcess(parent);
            // Hidden until the delay runs out; OnDelayFinished shows it.
            if (_object != null && _delayTime > 0f)
                _object.SetActive(false);
        }

        public void SetLODLevel(sbyte level)
        {
            _lodLevel = level;
            ApplyLODLevel();
        }

        private void ApplyLODLevel()
        {
            if (_object == null)
                return;
            LODGroup lod = _object.GetComponent<LODGroup>();
            if (lod != null)
                lod.ForceLOD(_lodLevel);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            EntityComponentManager.Instance().ToPool(this);
        }

        /// <summary>
        /// Called when the part goes into the pool: the object is hidden and parked.
        /// </summary>
        public override void Reset()
        {
            if (_object == null)
                return;
            _object.SetActive(false);
            EntityManager.Instance().RemoveEntityComponent(_object);
        }

        protected override void OnManualDestroy()
        {
            if (_object != null)
                Object.Destroy(_object);
            _object = null;
        }
    }
}
