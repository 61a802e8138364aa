/*
 * Shows the button of a newly opened function, flies it to a target position with a TweenPosition
 * and plays a particle effect on it. Awake disables the tween so it does not run on its own and
 * routes its finish to OnTweenComplete, which hides the button and tells FunctionOpenLogic. A
 * click on the button stops the effect and also reports to FunctionOpenLogic. SetButtonRes makes
 * the button visible again with new sprites before a new flight.
 */
using Engine.UI;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI 
{
	public class FunctionOpenDialog : Dialog 
	{
        UIButton _functionButton = null;            //功能按钮
        UISprite _functionSprite = null;            //功能按钮图片
        TweenPosition _tweenPos = null;             //功能按钮TWEEN
        GameObject _effect = null;                  //播放粒子特效相关
        ParticleSystem[] _particleSystems = null;

		protected override void Awake() 
		{
			base.Awake();

            _functionButton = GetChild<UIButton>("FunctionButton", true);
            _functionSprite = GetChild<UISprite>("FunctionButton", true);
            _tweenPos = GetChild<TweenPosition>("FunctionButton", true);

            if (null != _functionButton)
            {
                EventDelegate.Add(_functionButton.onClick, OnFunctionButton);
            }

            if (null != _tweenPos)
            {
                _tweenPos.enabled = false;
                EventDelegate.Add(_tweenPos.onFinished, OnTweenComplete);
            }

            _effect = GetChildObject("FunctionButton/anniu_eff", true);
            if (null != _effect)
            {
                // The particle systems under the effect object are collected once here and
                // replayed by PlayEffect. An effect object with no particle systems leaves an
                // empty array.
                _particleSystems = _effect.GetComponentsInChildren<ParticleSystem>();
            }
		}

        //播放粒子特效
        public void PlayEffect()
        {
            if(null != _effect)
            {
                 _effect.SetActive(true);
            }
            if(null != _particleSystems)
            {
                foreach(var ps in _particleSystems)
                {
                    if(null != ps)
                    {
                        ps.Play();
                    }
                }
            }
        }

        public void StopEffect()
        {
            if(null != _effect)
            {
                _effect.SetActive(false);
            }
        }

        private void OnTweenComplete()
        {
            if (null != _functionButton)
            {
                _functionButton.isVisible = false;
            }
            FunctionOpenLogic.Instance().OnTweenToTargetComplete();
        }

        public void HideFunctionButton()
        {
            if (null != _functionButton)
            {
                _functionButton.isVisible = false;
            }
        }

        public void ResetTween()
        {
            // Unlike the other methods, ResetTween and TweenToTarget assume that Awake found the
            // FunctionButton tween.
            _tweenPos.ResetToBeginning();
        }

        public void TweenToTarget(ref Vector3 target)
        {
            // The end point is written before the reset, so the restarted tween runs from its
            // start position to the new target.
            _tweenPos.to.Set(target.x, target.y, target.z);
            _tweenPos.ResetToBeginning();
            _tweenPos.PlayForward();
        }

        public void SetButtonRes(UIAtlas atlas, string normal, string pressed)
        {
            if (null != _functionSprite)
            {
                _functionSprite.atlas = atlas;
            }

            if (null != _functionButton)
            {
                _functionButton.isVisible = true;
                _functionButton.normalSprite = normal;
                // The hover state reuses the pressed sprite, so only two sprite names are needed.
                _functionButton.hoverSprite = pressed;
                _functionButton.pressedSprite = pressed;
            }
        }

        private void OnFunctionButton()
        {
            StopEffect();
            FunctionOpenLogic.Instance().OnTriggerFunctionButton();
        }
	}
}
