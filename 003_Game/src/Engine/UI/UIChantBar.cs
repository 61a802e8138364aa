namespace Engine.UI
{
    using UnityEngine;

    /// <summary>
    /// Chant (casting) bar: shows the skill's name and fills its progress bar over the chant;
    /// playEnd runs when it is full. Children: Name (label), and a UIProgressBar on the bar or under it.
    /// </summary>
    public class UIChantBar : UIComponent
    {
        public Callback<UIChantBar> playEnd;

        private UILabel mName;
        private UIProgressBar mBar;
        private float mFullTime;
        private float mLeftTime;
        private bool mPlaying;

        protected override void Awake()
        {
            base.Awake();
            mName = GetChild<UILabel>("Name", false);
            mBar = GetComponentInChildren<UIProgressBar>();
        }

        /// <summary>
        /// Starts the bar for a chant of fullTime seconds with leftTime still to go; name is the skill's
        /// (its callers pass the chant's name), type its kind.
        /// </summary>
        public void SetChantInfo(string name, int type, float fullTime, float leftTime)
        {
            // Shown first: a bar saved hidden wakes (Awake finds its name) as it is shown.
            isVisible = true;
            mFullTime = fullTime;
            mLeftTime = leftTime;
            if (mName != null)
            {
                mName.text = name;
            }
            mPlaying = true;
            ShowProgress();
        }

        public void HideChantBar()
        {
            mPlaying = false;
            isVisible = false;
        }

        private void Update()
        {
            if (!mPlaying)
            {
                return;
            }
            mLeftTime -= Time.deltaTime;
            ShowProgress();
            if (mLeftTime <= 0f)
            {
                mPlaying = false;
                if (playEnd != null)
                {
                    playEnd(this);
                }
            }
        }

        private void ShowProgress()
        {
            if (mBar != null)
            {
                mBar.value = mFullTime > 0f ? 1f - Mathf.Max(mLeftTime, 0f) / mFullTime : 1f;
            }
        }
    }
}
