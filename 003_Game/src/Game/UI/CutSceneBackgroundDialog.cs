/*
 * Drives the cut-scene background tween. FadeIn plays the Background tweener forward and FadeOut
 * plays it backward, and each can override the duration first. Both calls do nothing if Awake
 * found no Background tweener.
 */
using UnityEngine;

namespace Game.UI 
{
	public class CutSceneBackgroundDialog : Dialog 
	{
		UITweener _background = null;                 //剧情背景

		protected override void Awake() 
		{
			base.Awake();

			_background = GetChild<UITweener>("Background", true);
		}

        /// <summary>
        /// 黑幕淡入操作
        /// </summary>
        /// <param name="second">TWEEN时间</param>
		public void FadeIn(float second = 0)
        {
            if (null != _background)
            {
                // A second of 0, the default, keeps whatever duration the tweener already has,
                // including one set by an earlier call.
                if (0 != second)
                {
                    _background.duration = second;
                }
                _background.PlayForward();
            }
        }

        /// <summary>
        /// 黑幕淡出操作
        /// </summary>
        /// <param name="second">TWEEN时间</param>
        public void FadeOut(float second = 0)
        {
            if (null != _background)
            {
                if (0 != second)
                {
                    _background.duration = second;
                }
                _background.PlayReverse();
            }
        }
	}
}
