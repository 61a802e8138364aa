namespace Engine.UI
{
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Item icon slot. Its optional children: Icon (sprite), Quality (frame sprite), QualityFX (sprite
    /// animation), Count (label) and Level (badge sprite). A part with nothing to show is hidden. A
    /// click runs onClick with UIItemSlot.current set to the slot.
    /// </summary>
    public class UIItemSlot : UIComponent
    {
        public static UIItemSlot current;

        public List<EventDelegate> onClick = new List<EventDelegate>();

        private UISprite mIcon;
        private UISprite mQuality;
        private UISpriteAnimation mQualityFX;
        private UILabel mCount;
        private UISprite mLevel;
        /// <summary>
        /// Level badges are named prefix + index; the prefix is the prefab badge's name up to and
        /// including its first underscore.
        /// </summary>
        private string mLevelPrefix = string.Empty;
        private object mCommonParam;
        private bool mShowContent = true;
        private string mControlPath;

        protected override void Awake()
        {
            base.Awake();
            mIcon = GetChild<UISprite>("Icon", false);
            mQuality = GetChild<UISprite>("Quality", false);
            mQualityFX = GetChild<UISpriteAnimation>("QualityFX", false);
            mCount = GetChild<UILabel>("Count", false);
            mLevel = GetChild<UISprite>("Level", false);
            if (mLevel != null && !string.IsNullOrEmpty(mLevel.spriteName))
            {
                mLevelPrefix = mLevel.spriteName.Substring(0, mLevel.spriteName.IndexOf('_') + 1);
            }
        }

        public void SetAtlas(UIAtlas atlas)
        {
            if (mIcon != null)
            {
                mIcon.atlas = atlas;
            }
        }

        public void SetIcon(string icon)
        {
            if (mIcon != null)
            {
                mIcon.spriteName = icon;
                mIcon.isVisible = mShowContent && !string.IsNullOrEmpty(icon);
            }
        }

        public void SetQuality(string quality)
        {
            if (mQuality != null)
            {
                mQuality.spriteName = quality;
                mQuality.isVisible = mShowContent && !string.IsNullOrEmpty(quality);
            }
        }

        /// <summary>
        /// The effect plays the frames named fx; an empty name hides it.
        /// </summary>
        public void SetQualityFX(string fx)
        {
            if (mQualityFX != null)
            {
                bool show = mShowContent && !string.IsNullOrEmpty(fx);
                mQualityFX.gameObject.SetActive(show);
                if (!string.IsNullOrEmpty(fx))
                {
                    mQualityFX.namePrefix = fx;
                }
            }
        }

        public void RestartQualityFX()
        {
            if (mQualityFX != null && mQualityFX.gameObject.activeSelf)
            {
                mQualityFX.ResetToBeginning();
                mQualityFX.Play();
            }
        }

        public void SetCount(string count)
        {
            if (mCount != null)
            {
                mCount.text = count ?? string.Empty;
                mCount.isVisible = mShowContent && !string.IsNullOrEmpty(count);
            }
        }

        /// <summary>
        /// Shows the badge for a level index above 0, e.g. index 3 with prefix "level_" shows "level_3".
        /// </summary>
        public void SetLevel(int index)
        {
            if (mLevel != null)
            {
                mLevel.isVisible = mShowContent && index > 0;
                if (index > 0)
                {
                    mLevel.spriteName = mLevelPrefix + index;
                }
            }
        }

        public void SetCommonParam(object param)
        {
            mCommonParam = param;
        }

        public object GetCommonParam()
        {
            return mCommonParam;
        }

        /// <summary>
        /// Shows or hides the item's parts (those that have something to show) while the slot itself stays.
        /// </summary>
        public bool showContent
        {
            get { return mShowContent; }
            set
            {
                mShowContent = value;
                if (mIcon != null) mIcon.isVisible = value && !string.IsNullOrEmpty(mIcon.spriteName);
                if (mQuality != null) mQuality.isVisible = value && !string.IsNullOrEmpty(mQuality.spriteName);
                if (mQualityFX != null) mQualityFX.gameObject.SetActive(value && !string.IsNullOrEmpty(mQualityFX.namePrefix));
                if (mCount != null) mCount.isVisible = value && !string.IsNullOrEmpty(mCount.text);
                if (mLevel != null) mLevel.isVisible = value && !string.IsNullOrEmpty(mLevel.spriteName);
            }
        }

        /// <summary>
        /// Empties the slot: no item, parameters or parts shown.
        /// </summary>
        public virtual void DeleteItem()
        {
            SetUserData(null);
            mCommonParam = null;
            SetIcon(null);
            SetQuality(null);
            if (mQualityFX != null)
            {
                mQualityFX.namePrefix = null;
            }
            SetQualityFX(null);
            SetCount(null);
            SetLevel(0);
            if (mLevel != null)
            {
                mLevel.spriteName = null;
            }
        }

        /// <summary>
        /// The names from the scene root down to the slot, joined by '/'.
        /// </summary>
        public string GetControlPath()
        {
            if (mControlPath == null)
            {
                StringBuilder sb = new StringBuilder(name);
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    sb.Insert(0, '/').Insert(0, t.name);
                }
                mControlPath = sb.ToString();
            }
            return mControlPath;
        }

        private void OnClick()
        {
            if (current != null)
            {
                return;
            }
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}
