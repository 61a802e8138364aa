namespace Engine.UI
{
    using UnityEngine;

    /// <summary>
    /// Progress bar that moves to a new value over time: a full bar takes the time in its first UIParam
    /// (1 second by default), and onTweenEnd runs when a move ends.
    /// </summary>
    public class UITweenProgressBar : UIComponent
    {
        public delegate void TweenEndHandle();

        public TweenEndHandle onTweenEnd;
        public TweenProgressBar.UpdateValueDelegate onValueUpdate;

        private UIProgressBar mBar;
        private TweenProgressBar mTween;
        private float mTarget;
        private float mCurrent;
        private float mFullTime = 1f;

        protected override void Awake()
        {
            base.Awake();
            mBar = GetComponent<UIProgressBar>();
            mTween = GetComponent<TweenProgressBar>();
            if (mTween == null)
            {
                mTween = gameObject.AddComponent<TweenProgressBar>();
            }
            mTween.enabled = false;
            mTween.onValueUpdate = OnTweenValue;
            EventDelegate.Add(mTween.onFinished, OnTweenFinished);
            mFullTime = GetFloatUIParam(0, false, 1f);
            mCurrent = mTarget = mBar != null ? mBar.value : 0f;
        }

        public float GetTargetValue()
        {
            return mTarget;
        }

        /// <summary>
        /// Moves the bar to the value, over time when tween is set, at once otherwise.
        /// </summary>
        public void SetValue(float value, bool tween = true)
        {
            mTarget = value;
            if (!tween)
            {
                mTween.enabled = false;
                OnTweenValue(value);
                if (mBar != null)
                {
                    mBar.value = value;
                }
                return;
            }
            mTween.from = mCurrent;
            mTween.to = value;
            mTween.duration = Mathf.Abs(value - mCurrent) * mFullTime;
            mTween.ResetToBeginning();
            mTween.PlayForward();
        }

        private void OnTweenValue(float value)
        {
            mCurrent = value;
            if (onValueUpdate != null)
            {
                onValueUpdate(value);
            }
        }

        private void OnTweenFinished()
        {
            if (onTweenEnd != null)
            {
                onTweenEnd();
            }
        }
    }
}
