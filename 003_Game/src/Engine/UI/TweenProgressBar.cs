namespace Engine.UI
{
    using UnityEngine;

    /// <summary>
    /// Tween of the progress bar (UIProgressBar or UISlider) on the same object, from one fill to another.
    /// onValueUpdate gets every value it sets.
    /// </summary>
    public class TweenProgressBar : UITweener
    {
        public delegate void UpdateValueDelegate(float value);

        public float from = 0f;
        public float to = 1f;
        public UpdateValueDelegate onValueUpdate;

        private UIProgressBar mBar;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            float value = Mathf.Lerp(from, to, factor);
            if (mBar == null)
            {
                mBar = GetComponent<UIProgressBar>();
            }
            if (mBar != null)
            {
                mBar.value = value;
            }
            if (onValueUpdate != null)
            {
                onValueUpdate(value);
            }
        }
    }
}
