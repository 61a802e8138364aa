namespace Engine.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Row of star sprites named Star1, Star2 ... (up to the first missing one). ShowStar lights the
    /// first stars; the others are shown dimmed, or hidden in simple mode.
    /// </summary>
    public class UIStarCtrl : UIComponent
    {
        private static readonly Color DIM_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);

        private List<UISprite> mStars = new List<UISprite>();
        private bool mSimple;
        private int mCount;

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; ; i++)
            {
                UISprite star = GetChild<UISprite>("Star" + (i + 1), false);
                if (star == null)
                {
                    break;
                }
                mStars.Add(star);
            }
        }

        /// <summary>
        /// In simple mode only the lit stars are shown.
        /// </summary>
        public void SetSimpleStar(bool simple)
        {
            mSimple = simple;
            ShowStar(mCount);
        }

        public void ShowStar(int count)
        {
            mCount = count;
            for (int i = 0; i < mStars.Count; i++)
            {
                bool lit = i < count;
                mStars[i].isVisible = lit || !mSimple;
                mStars[i].color = lit ? Color.white : DIM_COLOR;
            }
        }
    }
}
