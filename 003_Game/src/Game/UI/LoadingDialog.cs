/*
 * Loading screen. Awake attaches a tweening progress bar, sets it to 0 without animation, and
 * routes its value updates and tween-end events to the public onLoadingValueUpdate and
 * onLoadingEnd callbacks. onLoadingEnd fires only once the bar's target value has reached 1, so
 * intermediate tweens do not end the loading.
 */
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    internal class LoadingDialog : Dialog
    {
        
        private UITweenProgressBar m_loadingProgressBar;
        private UILabel mLoadingText;
        public UITweenProgressBar.TweenEndHandle onLoadingEnd;
        public TweenProgressBar.UpdateValueDelegate onLoadingValueUpdate;


        public LoadingDialog()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            
            m_loadingProgressBar = this.AddComponentToChild<UITweenProgressBar>("LoadingProgressBar", true);
            mLoadingText = this.GetChild<UILabel>("LoadingText", true);

            if(m_loadingProgressBar != null)
            {
                m_loadingProgressBar.onValueUpdate = OnProgressUpdate;
                m_loadingProgressBar.onTweenEnd = OnLoadingEnd;

                // Setting 0 without animation puts the bar at empty at once, with no tween.
                m_loadingProgressBar.SetValue(0, false);
            }
        }

        /// <summary>
        /// withAnimation defaults to true, so a call that passes only a progress value tweens
        /// toward it.
        /// </summary>
        public void SetLoadingProgress(float progress, bool withAnimation = true)
        {
            if(m_loadingProgressBar == null)
            {
                return;
            }

            m_loadingProgressBar.SetValue(progress, withAnimation);
        }

        void OnProgressUpdate(float progress)
        {
            if(onLoadingValueUpdate != null)
            {
                onLoadingValueUpdate(progress);
            }
        }

        /// <summary>
        /// The target value is tested, not the displayed one: a tween ending at 0.6 is ignored,
        /// while one ending at 1.0 triggers onLoadingEnd.
        /// </summary>
        void OnLoadingEnd()
        {
            float currProgress = m_loadingProgressBar.GetTargetValue();

            if(currProgress >= 1.0f)
            {
                if(onLoadingEnd != null)
                {
                    onLoadingEnd();
                }
            }
        }
        

        public void SetLoadingText(string text)
        {
            mLoadingText.text = text;
        }
    }
}
