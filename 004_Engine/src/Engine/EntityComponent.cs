/*
 * Base class for one visual piece of an entity, such as a skeleton, skinned mesh or model, holding
 * per-instance state on top of a shared EntityComponentProperty. SetProp or ReEnter copies the
 * life and delay times from the property. Update does nothing until something sets the state to
 * STATE_FINISHED. After that the delay counts down, the object's active state is applied, and the
 * life time counts down to an optional auto release into STATE_DEAD. Setters for pause, scale,
 * play speed, outline and trans-look store the value and call a virtual hook for subclasses.
 * Dispose marks the component dead, and ManualDestroy lets a subclass free its objects.
 */
using UnityEngine;

namespace Engine
{
    public abstract class EntityComponent
    {
        /// <summary>
        /// 实体组件状态
        /// </summary>
        public enum ComponentState
        {
            STATE_NONE,             //初始状态
            STATE_LOADING,          //正在加载
            STATE_FINISHED,         //加载完成
            STATE_FAILED,           //加载失败(最终失败，之后不能被允许再次拉取)
            STATE_DEAD,             // 可以被回收
        };

        /// <summary>
        /// Shared description read by most getters. SetProp must run before ReEnter, InitialProcess
        /// or any getter that reads it.
        /// </summary>
        protected EntityComponentProperty _prop;
        /// <summary>
        /// Seconds left before auto release. It counts down only while the component is unpaused
        /// and in STATE_FINISHED, and only after the delay has run out.
        /// </summary>
        protected float _lifeTime;

        /// <summary>
        /// Seconds to wait after loading finishes before the object's active state is applied. Zero
        /// or less skips the wait.
        /// </summary>
        protected float _delayTime;
        /// <summary>
        /// Wanted visibility. It reaches the GameObject only once the component is loaded, so it
        /// can be set before the object exists.
        /// </summary>
        protected bool _visible = true;
        protected bool _autoRelease = false;
        protected bool _fixedRotate = false;
        /// <summary>
        /// Set by Abandon and by OnDispose, and cleared by ReEnter.
        /// </summary>
        protected bool _abandon = false;

        protected bool _outline = false;
        protected Color _outlineColor = Color.red;

        protected bool _transLook = false;
        protected Color _transLookColor = Color.green;

        protected string _aliasName;
        protected float _scale = 1f;         //实体表现比例

        public int sortWeight;       //参与排序的权重
        protected bool _hasPostGenerate;
        protected bool _pause = false;        //是否暂停

        /// <summary>
        /// Makes Dispose run OnDispose only once per use. ReEnter clears it so a pooled component
        /// can be disposed again.
        /// </summary>
        protected bool _disposed = false;
        protected float _playSpeed = 1f;

        protected static Vector3 DEFAULT_POS = new Vector3(-10f, 0f, -10f);   //空间中的默认坐标点
        protected ComponentState _compState = ComponentState.STATE_NONE;


        /// <summary>
        /// Also seeds the life and delay countdowns from the property, so calling it again restarts
        /// both.
        /// </summary>
        public void SetProp(EntityComponentProperty prop)
        {
            _prop = prop;
            _lifeTime = _prop.lifeTime;
            _delayTime = _prop.delayTime;
        }
        /// <summary>
        /// Puts a pooled component back to a fresh per-use state; EntityComponentManager.FromPool
        /// calls this on reuse. Life and delay times are reloaded from the property already held,
        /// so SetProp must have run once before.
        /// </summary>
        public virtual void ReEnter()
        {
            _disposed = false;
            _abandon = false;
            _lifeTime = _prop.lifeTime;
            _delayTime = _prop.delayTime;
            SetState(ComponentState.STATE_NONE);
            _hasPostGenerate = false;
            _playSpeed = 1f;
            _pause = false;
            _scale = 1f;
            _visible = true;
            _autoRelease = false;
            _transLook = false;
        }
        /// <summary>
        /// Receives the loaded asset bundle. It is called directly when the bundle is already
        /// loaded, or later from the loader's callback list. The base version does nothing.
        /// </summary>
        public virtual void LoadCompleteCallback(string path, AssetBundle ab, object param1, object param2, object param3) { }
        public abstract void Load();
        /// <summary>
        /// Base methods cast the result to GameObject and skip their work when the cast gives null.
        /// </summary>
        public abstract Object GetObject();
        public abstract bool CanAttachTo(EntityComponent comp);
        public virtual void Reset() { }
        /// <summary>
        /// 设置是否暂停
        /// </summary>
        /// <param name="value"></param>
        public void SetPause(bool value)
        {
            // Setting the same value again returns early, so OnPauseChange fires only on a real
            // change.
            if (_pause == value)
                return;

            _pause = value;
            OnPauseChange();
        }
        protected virtual void OnPauseChange()
        {

        }
        /// <summary>
        /// 设置当前组件状态
        /// </summary>
        /// <param name="value">组件状态</param>
        public void SetState(ComponentState value)
        {
            // Any state can be set from any other; no transition is checked.
            _compState = value;
        }
        /// <summary>
        /// 获取当前组建的状态信息
        /// </summary>
        /// <returns>组件状态</returns>
        public ComponentState GetState()
        {
            return _compState;
        }

        public void SetAliasName(string value)
        {
            _aliasName = value;
        }
        /// <summary>
        /// 获取当前组件的别名
        /// </summary>
        /// <returns>组件的进程内别名</returns>
        public string GetAliasName()
        {
            return _aliasName;
        }

        /// <summary>
        /// 获取当前组件的属性
        /// </summary>
        /// <returns>组件属性</returns>
        public EntityComponentProperty GetComponentProp()
        {
            return _prop;
        }
        public string GetPropAliasName()
        {
            return _prop.aliasName;
        }
        public int GetComponentPropType()
        {
            return _prop.type;
        }
        /// <summary>
        /// 是否是骨骼动画实体组件
        /// </summary>
        /// <returns></returns>
        public bool IsSkeleton()
        {
            return _prop.type == EntityComponentProperty.TYPE_SKELETON;
        }
        /// <summary>
        /// 是否是蒙皮动画实体组件
        /// </summary>
        /// <returns></returns>
        public bool IsSkinMesh()
        {
            return _prop.type == EntityComponentProperty.TYPE_SKINMESH;
        }
        /// <summary>
        /// 是否是模型实体组件
        /// </summary>
        /// <returns></returns>
        public bool IsModel()
        {
            return _prop.type == EntityComponentProperty.TYPE_MODEL;
        }

        /// <summary>
        /// 在整体加载完成后，是否需要进行最后的处理
        /// </summary>
        /// <returns></returns>
        public bool IsHasPostGenerate()
        {
            return _hasPostGenerate;
        }

        public string GetName()
        {
            return _aliasName;
        }

        public string GetResourceName()
        {
            return _prop.resourceName;
        }
        public string GetUniqueName()
        {
            return _prop.GetUniqueName();
        }
        /// <summary>
        /// 生命时间自动回收
        /// </summary>
        public void SetAutoRelease()
        {
            _autoRelease = true;
        }
        /// <summary>
        /// transform固定在镜头面向的设置
        /// </summary>
        public void SetFixedRotate()
        {
            _fixedRotate = true;
        }
        /// <summary>
        /// 标记为丢弃，后续将被丢弃的组件不计入整体加载完成条件的判断
        /// </summary>
        public void Abandon()
        {
            _abandon = true;
        }
        /// <summary>
        /// 当前组件是否被丢弃
        /// </summary>
        /// <returns>true:丢弃 false:没丢弃</returns>
        public bool IsAbandon()
        {
            return _abandon;
        }

        protected virtual bool IsLoadDone()
        {
            return false;
        }

        protected virtual void OnAutoRelease()
        {

        }

        /// <summary>
        /// Runs once per frame from the owner, and paused or unfinished components return at once.
        /// Example: delay 0.5 with frame time 0.2 becomes 0.3, then 0.1, then -0.1. At that point
        /// OnDelayFinished runs, and the life countdown starts in the same frame.
        /// </summary>
        public virtual void Update(float frameTime)
        {
            if (_pause)
                return;

            if (GetState() != ComponentState.STATE_FINISHED)
                return;

            if (_delayTime > 0f)
            {
                _delayTime -= frameTime;
                if (_delayTime > 0f)
                    return;

                //延迟时间达到要求，立刻显示
                OnDelayFinished();
            }

            // With life at or below zero and no auto release, the component simply keeps living.
            // With auto release it becomes STATE_DEAD and OnAutoRelease runs. Later updates then
            // fail the STATE_FINISHED check, so this fires once. A life time of 0 with auto
            // release ends the component on its first finished frame.
            if (_lifeTime <= 0f)
            {
                if (_autoRelease)
                {
                    SetState(ComponentState.STATE_DEAD);
                    OnAutoRelease();
                }
            }
            else
            {
                _lifeTime -= frameTime;
            }
        }

        /// <summary>
        /// Applies _visible to the object once the delay ends.
        /// </summary>
        protected virtual void OnDelayFinished()
        {
            GameObject o = GetObject() as GameObject;
            if (o != null)
            {
                o.SetActive(_visible);
            }
        }
        /// <summary>
        /// Attaches the loaded object under parent and applies the property's local transform:
        /// uniform scale, a rotation built directly from the stored quaternion parts, and position.
        /// A null parent leaves the object untouched.
        /// </summary>
        public virtual void InitialProcess(GameObject parent)
        {
            if (parent == null)
                return;

            Object o = GetObject();
            GameObject goo = o as GameObject;
            if(goo)
            {
                // Activating first means Unity's activation callbacks on the object run even when
                // _visible then hides it.
                goo.SetActive(true);
                goo.SetActive(_visible);
                goo.transform.parent = parent.transform;
                goo.transform.localScale = new Vector3(_prop.scale, _prop.scale, _prop.scale);
                // The four values are used as they are, so the stored rotation must already be a
                // unit quaternion. rw defaults to 1, so an unset rotation is the identity.
                goo.transform.localRotation = new Quaternion(_prop.rx, _prop.ry, _prop.rz, _prop.rw);
                goo.transform.localPosition = new Vector3(_prop.x, _prop.y, _prop.z);
                if (_fixedRotate)
                    EnableFixedRoate();
            }
        }

        /// <summary>
        /// Records that the post-load step has run. IsHasPostGenerate reports this flag and ReEnter
        /// clears it.
        /// </summary>
        public virtual void PostGeneration()
        {
            _hasPostGenerate = true;
        }


        //析构
        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            OnDispose();
        }

        /// <summary>
        /// Leaves the component dead and left out: abandoned, with no auto release and zero life.
        /// </summary>
        protected virtual void OnDispose()
        {
            _abandon = true;
            _autoRelease = false;
            _lifeTime = 0f;
            SetState(ComponentState.STATE_DEAD);
        }

        /// <summary>
        /// Before STATE_FINISHED only the flag is stored; InitialProcess and OnDelayFinished apply
        /// it later.
        /// </summary>
        public virtual void SetVisble(bool value)
        {
            _visible = value;
            if (GetState() == ComponentState.STATE_FINISHED)
            {
                Object o = GetObject();
                GameObject go = o as GameObject;
                if (go)
                    go.SetActive(_visible);
            }
        }
        /// <summary>
        /// 设置当前实体的表现比例
        /// </summary>
        /// <param name="value"></param>
        public void SetScale(float value)
        {
            // Equal values return early, so the hooks run only on a change; UpdateScaleImpl runs
            // before OnEntityScaleChange.
            if (_scale == value)
                return;

            _scale = value;
            UpdateScaleImpl();
            OnEntityScaleChange();
        }
        /// <summary>
        /// 实际更新实体动画的动画比例
        /// </summary>
        protected virtual void UpdateScaleImpl()
        {
            
        }
        protected virtual void OnEntityScaleChange()
        {

        }

        /// <summary>
        /// Adds FixedRotate only if the object lacks one and enables it in both cases, so repeated
        /// calls do not stack components.
        /// </summary>
        private void EnableFixedRoate()
        {
            GameObject o = GetObject() as GameObject;
            if (o != null)
            {
                FixedRotate fr = o.GetComponent<FixedRotate>();
                if(fr == null)
                {
                    fr = o.AddComponent<FixedRotate>();
                }
                fr.enabled = true;
            }
        }

        /// <summary>
        /// The color is passed by reference but only read. An unchanged color while the outline is
        /// already on returns early. Unlike EnableTransLook, SetOutlineImpl runs whatever the load
        /// state is, so overrides must cope with an object that is not loaded yet.
        /// </summary>
        public void EnableOutline(ref Color outlineColor)
        {
            if (_outline == true && _outlineColor == outlineColor)
                return;

            _outline = true;
            _outlineColor = outlineColor;
            SetOutlineImpl();
        }
        public void DisableOutline()
        {
            if (_outline == false)
                return;

            _outline = false;
            SetOutlineImpl();
        }
        protected virtual void SetOutlineImpl()
        {
        }
        public void EnableTransLook(ref Color transLookColor)
        {
            if (_transLook == true && _transLookColor == transLookColor)
                return;

            _transLook = true;
            _transLookColor = transLookColor;
            // Before loading finishes, only the flag and color are stored.
            if (GetState() == ComponentState.STATE_FINISHED)
                SetTransLookImpl();
        }
        public void DisableTransLook()
        {
            if (_transLook == false)
                return;

            _transLook = false;
            SetTransLookImpl();
        }
        /// <summary>
        /// Swaps every material's shader for the trans-look or plain variant named by GameShader.
        /// Enabling also sets the tint color and texture. renderer.materials returns per-object
        /// material instances, so shared materials are not changed.
        /// </summary>
        protected virtual void SetTransLookImpl()
        {
            Object o = GetObject();
            if (o == null)
                return;

            GameObject go = o as GameObject;
            if (GetState() == ComponentState.STATE_FINISHED && go != null)
            {
                if(_transLook)
                {
                    Material[] mats = go.renderer.materials;
                    foreach(Material m in mats)
                    {
                        m.shader = Shader.Find(GameShader.GetShaderNameByTransLook(m.shader.name, true));
                        m.SetColor("_TransLookColor", _transLookColor);
                        m.SetTexture("_TransLookTex", GameShader.transLookTexture);
                    }
                }
                else
                {
                    Material[] mats = go.renderer.materials;
                    foreach (Material m in mats)
                    {
                        m.shader = Shader.Find(GameShader.GetShaderNameByTransLook(m.shader.name, false));
                    }
                }
            }
        }

        public void SetPlaySpeed(float value)
        {
            if (_playSpeed == value)
                return;

            _playSpeed = value;
            UpdatePlaySpeedImpl();
        }
        /// <summary>
        /// 动画播放速度更新
        /// </summary>
        protected virtual void UpdatePlaySpeedImpl()
        {

        }

        /// <summary>
        /// Unlike Dispose, this has no repeat guard and does not change state. Loaders and the
        /// manager call it when a component is dropped rather than pooled.
        /// </summary>
        public void ManualDestroy()
        {
            OnManualDestroy();
        }
        protected virtual void OnManualDestroy()
        {

        }
    }
}
