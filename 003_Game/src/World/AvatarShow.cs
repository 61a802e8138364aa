/*
 * Shows one character model for UI display, such as a preview, and follows its load through the
 * IEntityListener callbacks. CreateAvatar builds an entity from the avatar path, using the stored
 * position, rotation and scale, and starts the load. OnEntityLoadComplete then finds the
 * Animation, plays the current clip, moves the model to the avatar layer and applies the drag
 * setting. The setters store their value and also apply it to the entity if there is one, so
 * settings made before creation take effect when it is created. The dirty flag blocks ShowAvatar
 * until a load has been issued, and DestroyAvatar sets it again.
 */
using Engine;
using Engine.UI;
using Engine.Utility;
using UnityEngine;

namespace World
{
	/// <summary>
	/// 形象显示
	/// </summary>
	public class AvatarShow : IEntityListener
	{
        public const string DEFAULT_ANIMATION = "ACT_STAND";
        protected Entity _entity;
        private bool _loadCompleted = false;
        private Animation _animation;
        private string _animationName = "ACT_STAND";

		protected Vector3 _showPos;
		protected Vector3 _rotation;
		protected string _avatarPath;
		protected float _scale = 1.0f;
		/// <summary>
		/// True until CreateAvatar starts a load. ShowAvatar refuses to run while it is set.
		/// </summary>
		protected bool _dirty = true;
		protected bool _canDrag = true;

        private static Vector3 s_v3_temp = new Vector3();

        public AvatarShow()
        {
            // By default the model is turned 180 degrees on Y.
            _rotation.Set(0.0f, 180.0f, 0.0f);
        }

        // @brief 是否可以拖动
        public void SetCanDrag(bool canDrag)
        {
            _canDrag = canDrag;
            RefreshColliderEnable();
        }

        private void RefreshColliderEnable()
        {
            if (_entity == null)
            {
                return;
            }
            // The collider is switched on only when dragging is allowed. This is also called after
            // load, when the model's collider can exist.
            Collider col = _entity.gameObject.GetComponentInChildren<Collider>();
            if (col != null)
            {
                col.enabled = _canDrag;
            }
        }

		// @brief 设置形象位置
		public void SetShowPos(ref Vector3 v)
		{
			_showPos.Set(v.x, v.y, v.z);
			if (_entity != null)
			{
				_entity.SetTranslate(_showPos);
			}
		}

		// @brief 设置形象朝向
		public void SetRotation(ref Vector3 r)
		{
			_rotation = r;
			if (_entity != null)
			{
				_entity.SetRotation(ref r);
			}
		}

		// @brief 设置模型的缩放
		private void SetScale(float scale)
		{
			_scale = scale;
			if (_entity != null)
			{
				_entity.SetScale(scale);
			}
		}

		// @brief 播放动画
		public void PlayAnimation(string animation)
		{
			// The name is stored even without an Animation, so InitAnimation or ShowAvatar plays
			// it later.
			if (_animationName == animation)
			{
				return;
			}
            _animationName = animation;
			if (_animation != null)
			{
				if(_animation[_animationName] != null)
				{
					_animation.CrossFade(_animationName, 0.0f);
				}
				else
				{
					Module.Log.Error("AvatarShow.PlayAnimation no animation:" + _animationName);
				}
			}
		}

        public void PlayAnimation(ushort animationID)
        {
            Data.AnimationTemplate animationTemplate = Data.AnimationData.Instance().GetAnimationTemplate(animationID);
            if (animationTemplate != null)
            {
                PlayAnimation(animationTemplate.AnimationName);
            }
        }
		//
		// @brief 设置形象的展示位置
		//
		public void SetTransformByUI(GameObject node, float scale = 1.0f)
		{
			if (node == null)
			{
				return;
			}
			Vector3 pos = Vector3.zero;
			// Converts the UI node's position into a world position for the 3D camera.
			pos = UIManager.Instance().UIPosTo3DCameraWorldPos(node, pos);
			SetShowPos(ref pos);

			Transform transform = node.transform;
			Vector3 rotation = transform.localRotation.eulerAngles;
			float revert_scale = transform.localScale.z;
			SetRotation(ref rotation);
			// The final scale is UI scale × node Z scale × factor. Example: 0.8 × 1.5 × 1 gives
			// 1.2.
			SetScale(UIManager.Instance().GetUIScale() * revert_scale * scale);
		}

        //
        // @brief 隐藏形象
        //
        public void HideAvatar()
        {
            if (_entity != null)
            {
                _entity.gameObject.SetActive(false);
            }
        }

        public bool IsVisible()
        {
            return _entity != null && _entity.gameObject.activeSelf;
        }

		//
		// @brief 设置是否需要刷新
		//
		public void SetDirty(bool dirty)
		{
			_dirty = dirty;
		}

		//
		// @brief 是否需要刷新
		//
		public bool GetDirty()
		{
			return _dirty;
		}

		//
		// @brief 显示形象
		//
		public void ShowAvatar()
		{
			// Needs a prior CreateAvatar that started a load. Otherwise it only logs an error.
			if (_dirty)
			{
				Module.Log.Error("AvatarShow.ShowAvatar data has change");
				return;
			}
			if(_entity == null)
			{
				Module.Log.Error("AvatarShow.ShowAvatar empty entity");
				return;
			}
			_entity.gameObject.SetActive(true);
			s_v3_temp.Set(0.0f, 180.0f, 0.0f);
			if (_animation != null && _animation[_animationName] != null)
			{
				_animation.CrossFade(_animationName, 0.0f);
			}
		}

		// @brief 销毁形象
		public virtual void DestroyAvatar()
        {
			// Marks the avatar dirty, so ShowAvatar fails until the next CreateAvatar.
			SetDirty(true);
            _avatarPath = string.Empty;
			_loadCompleted = false;
            _animation = null;
            _animationName = DEFAULT_ANIMATION;
            if (_entity != null)
            {
                EntityManager.Instance().RemoveEntity(_entity);
                _entity = null;
            }
        }

		//
		// @brief 创建形象
		//
		public void CreateAvatar(string avatarPath)
		{
			// The same path re-shows the existing model instead of reloading it. Empty and "null"
			// in any letter case are not shown.
			if (_avatarPath == avatarPath)
			{
				if (string.IsNullOrEmpty(avatarPath) == false
					&& avatarPath.ToLower() != "null")
				{
					ShowAvatar();
				}
				return;
			}
			_avatarPath = avatarPath;
			// The previous entity is removed before a new path is loaded.
			if(_entity != null)
			{
				_loadCompleted = false;
                _animation = null;
				EntityManager.Instance().RemoveEntity(_entity);
				_entity = null;
			}
			// An empty path leaves no entity and does not change _dirty.
			if (string.IsNullOrEmpty(avatarPath))
			{
				return;
			}
			_entity = EntityManager.Instance().CreateEntity("Model/PlayerRoot", null);
			_entity.SetListener(this);
			_entity.gameObject.transform.localScale = Vector3.one;
			_entity.gameObject.transform.localPosition = Vector3.zero;
			_entity.gameObject.transform.position = _showPos;
			_entity.gameObject.transform.localEulerAngles = _rotation;
            // SpinWithMouse is attached only if dragging is allowed when the entity is created.
            if (_canDrag && _entity.gameObject.GetComponent<SpinWithMouse>() == null)
            {
                _entity.gameObject.AddComponent<SpinWithMouse>();
            }
			_entity.SetScale(_scale);
			_entity.Load(avatarPath, 0);
			// Cleared as soon as the load is issued, before the load completes.
			_dirty = false;
		}

	    // @brief 实体加载完成
		public virtual void OnEntityLoadComplete(Entity entity)
		{
            // The layer is set on every load completion, but the Animation is looked up only once
            // for each entity.
            GameLayer.SetLayer(_entity.gameObject, GameLayer.AvatarLayerID, true);
			if (_loadCompleted == false)
			{
				_loadCompleted = true;
				InitAnimation();
			}
			if (_animation != null
				 && _animation[_animationName] != null)
			{
				_animation.CrossFade(_animationName, 0.0f);
			}
            _entity.EnableUpdateOffScreen(true);
            RefreshColliderEnable();
		}

		// @brief 实体加载进度
		public void OnEntityLoadProgress(float rate) { }

		//
		// @brief 初始化动画
		//
		private void InitAnimation()
		{
			// Looks for the Animation on M_SKELETON first and falls back to M_RIDE.
			Transform skeleton = _entity.gameObject.transform.FindChild("M_SKELETON");
			if(skeleton == null)
			{
				skeleton = _entity.gameObject.transform.FindChild("M_RIDE");
			}
			if (skeleton)
			{
				_animation = skeleton.gameObject.GetComponent<Animation>();
			}
			if (_animation != null)
			{
				if(_animation[_animationName] != null)
				{
					_animation.Play(_animationName);
				}
				else
				{
					Module.Log.Error("AvatarShow.InitAnimation no animation:" + _animationName);
				}
				
			}
		}

		//
		// @brief 组件加载完成
		//
		public void OnComponentLoadComplete(EntityComponent component)
		{
            // Parts loaded later also get the avatar layer.
            GameLayer.SetLayer(_entity.gameObject, GameLayer.AvatarLayerID, true);
		}

		// @brief 复位外形
		protected virtual void ResetAvatar() { }
	}
}
