/*
 * Two-layer health bar: SetValue moves the front bar at once, while a UITweenProgressBar added to
 * the BackBar child follows the same value, tweened unless tween is false.
 */
namespace Engine.UI
{
    using UnityEngine;

    public class UIHealthBar : UIComponent
    {
        private UIProgressBar mFrontBar;
        private UITweenProgressBar mBackBar;

        protected override void Awake()
        {
            base.Awake();
            mFrontBar = GetChild<UIProgressBar>("FrontBar", true);
            mBackBar = AddComponentToChild<UITweenProgressBar>("BackBar", true);
        }

        public void SetValue( float value, bool tween = true )
        {
            if (mFrontBar != null)
            {
                mFrontBar.value = value;
            }
            if (mBackBar != null)
            {
                mBackBar.SetValue(value, tween);
            }
        }
    }
}
