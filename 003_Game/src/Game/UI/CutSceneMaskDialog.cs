/*
 * Shows a full-screen black or white cover for cut scenes, with only one of the two visible at a
 * time. Awake hides both sprites and hooks both tweeners' finish events to one handler, which
 * calls the public tweenComplete callback. From the callback alone, a caller cannot tell which
 * cover finished. Each fade method first makes its own sprite visible and hides the other. It then
 * optionally sets the tween duration and plays forward to fade in or backward to fade out.
 */
using Engine.UI;

namespace Game.UI 
{
	public class CutSceneMaskDialog : Dialog 
	{
		UISprite _black = null;		                                //黑幕UI对象
		UITweener _blackTween = null;		                            //黑幕Tween动效

		UISprite _white = null;		                                //白幕UI对象
		UITweener _whiteTween = null;		                            //白幕Tween动效

        /// <summary>
        /// Callers set this before a fade. It is invoked each time either cover's tween finishes
        /// and is skipped when null.
        /// </summary>
        public Callback tweenComplete = null;                       //TWEEN结束回调

		protected override void Awake() 
		{
			base.Awake();

            _black = GetChild<UISprite>("Black", true);
            _blackTween = GetChild<UITweener>("Black", true);

            if (null != _blackTween)
            {
                EventDelegate.Add(_blackTween.onFinished, OnTweenComplete);
            }

            if (null != _black)
            {
                _black.isVisible = false;
            }

            _white = GetChild<UISprite>("White", true);
            _whiteTween = GetChild<UITweener>("White", true);
            
            if (null != _whiteTween)
            {
                EventDelegate.Add(_whiteTween.onFinished, OnTweenComplete);
            }

            if (null != _white)
            {
                _white.isVisible = false;
            }
		}

        private void OnTweenComplete()
        {
            if (null != tweenComplete)
            {
                tweenComplete();
            }
        }

        
        /// <summary>
        /// 黑幕淡出
        /// </summary>
        /// <param name="second"></param>
		public void FadeOutBlack(float second = 0)
        {
            if (null != _white)
            {
                _white.isVisible = false;
            }

            if (null != _black)
            {
                _black.isVisible = true;
            }

            if (null != _blackTween)
            {
                // A second of 0 keeps the tweener's existing duration; any other value replaces
                // it.
                if (0 != second)
                {
                    _blackTween.duration = second;
                }

                // Playing in reverse starts from the tween's current position, so a fade-out right
                // after a fade-in moves back from wherever the fade-in reached.
                _blackTween.PlayReverse();
            }
        }

        /// <summary>
        /// 黑幕淡入
        /// </summary>
        /// <param name="second"></param>
        public void FadeInBlack(float second = 0)
        {
            if (null != _white)
            {
                _white.isVisible = false;
            }

            if (null != _black)
            {
                _black.isVisible = true;
            }

            if (null != _blackTween)
            {
                if (0 != second)
                {
                    _blackTween.duration = second;
                }

                _blackTween.PlayForward();
                // Resetting after the forward play call rewinds the tween to its start, so each
                // fade-in begins from the start value rather than from where an earlier tween
                // stopped.
                _blackTween.ResetToBeginning();
            }
        }

        /// <summary>
        /// 白幕淡出
        /// </summary>
        /// <param name="second"></param>
        public void FadeOutWhite(float second = 0)
        {
            if (null != _black)
            {
                _black.isVisible = false;
            }

            if (null != _white)
            {
                _white.isVisible = true;
            }

            if (null != _whiteTween)
            {
                if (0 != second)
                {
                    _whiteTween.duration = second;
                }

                _whiteTween.PlayReverse();
            }
        }

        /// <summary>
        /// 白幕淡入
        /// </summary>
        /// <param name="second"></param>
        public void FadeInWhite(float second = 0)
        {
            if (null != _black)
            {
                _black.isVisible = false;
            }

            if (null != _white)
            {
                _white.isVisible = true;
            }

            if (null != _whiteTween)
            {
                if (0 != second)
                {
                    _whiteTween.duration = second;
                }

                _whiteTween.PlayForward();
                // This is the same rewind as in FadeInBlack: the white tween restarts from its
                // start value on every fade-in.
                _whiteTween.ResetToBeginning();
            }
        }
	}
}
