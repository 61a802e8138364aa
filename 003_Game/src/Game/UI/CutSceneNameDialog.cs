/*
 * Shows a cut-scene speaker name as a sprite and fades it in and out with one tweener. _isFadeIn
 * records which direction was last requested. The shared finish handler closes the dialog only
 * after a fade-out, so FadeOut ends by closing while FadeIn leaves the dialog open.
 */
using Engine.UI;
using UnityEngine;

namespace Game.UI 
{
	public class CutSceneNameDialog : Dialog 
	{
        UISprite _roleName = null;                          //角色名称
        UITweener _roleNameTween = null;                    //角色名称淡入淡出操作
        bool _isFadeIn = true;                              //角色名称是否是淡入淡出

		protected override void Awake() 
		{
			base.Awake();

            _roleName = GetChild<UISprite>("RoleName", true);
            _roleNameTween = GetChild<UITweener>("RoleName", true);

            if (null != _roleNameTween)
            {
                EventDelegate.Add(_roleNameTween.onFinished, OnRoleNameTweenComplete);
            }
		}

        /// <summary>
        /// 设置角色名称
        /// </summary>
        /// <param name="roleName"></param>
		public void SetRoleName(string roleName)
        {
            if (null != _roleName)
            {
                _roleName.spriteName = roleName;
            }
        }

        //角色名称淡入淡出结束回调
        private void OnRoleNameTweenComplete()
        {
            // A finished fade-in leaves the dialog open. If FadeIn is called while a fade-out is
            // running, the flag flips back to true and the close is cancelled.
            if (!_isFadeIn)
            {
                Close();
            }
        }

		public void FadeIn()
        {
            _isFadeIn = true;
            if (null != _roleNameTween)
            {
                _roleNameTween.ResetToBeginning();
                _roleNameTween.PlayForward();
            }

        }

        public void FadeOut()
        {
            _isFadeIn = false;
            if (null != _roleNameTween)
            {
                _roleNameTween.PlayReverse();
            }

        }
	}
}
