namespace Engine.UI
{
    using System.Collections.Generic;
    using Engine.Pool;
    using UnityEngine;

    /// <summary>
    /// System notice lines: each text gets a copy of the Label child under the newest line, older lines
    /// move up, and a line goes after the seconds of the first UIParam (5 by default). At most the
    /// second UIParam's lines (3 by default) are shown.
    /// </summary>
    public class UISystemNotice : UIComponent
    {
        private GameObjectPool<NoticeLabel> mLabelPool;
        private List<NoticeLabel> mLines = new List<NoticeLabel>();
        private float mShowTime = 5f;
        private int mMaxLines = 3;

        protected override void Awake()
        {
            base.Awake();
            GameObject template = GetChildObject("Label", true);
            if (template != null)
            {
                template.SetActive(false);
            }
            mLabelPool = new GameObjectPool<NoticeLabel>(template, gameObject);
            mShowTime = GetFloatUIParam(0, false, 5f);
            mMaxLines = (int)GetFloatUIParam(1, false, 3f);
        }

        public void AppendText(string text)
        {
            while (mLines.Count >= mMaxLines && mLines.Count > 0)
            {
                RemoveLine(mLines[0]);
            }
            NoticeLabel line = mLabelPool.FromPool();
            line.Show(text, mShowTime);
            mLines.Add(line);
            Layout();
        }

        public void RemoveAllItem()
        {
            foreach (NoticeLabel line in mLines.ToArray())
            {
                RemoveLine(line);
            }
        }

        private void Update()
        {
            foreach (NoticeLabel line in mLines.ToArray())
            {
                if (line.remainTime <= 0f)
                {
                    RemoveLine(line);
                    Layout();
                }
            }
        }

        private void RemoveLine(NoticeLabel line)
        {
            mLines.Remove(line);
            mLabelPool.ToPool(line);
        }

        /// <summary>
        /// The newest line at the origin, each older one a line height above it.
        /// </summary>
        private void Layout()
        {
            float y = 0f;
            for (int i = mLines.Count - 1; i >= 0; i--)
            {
                mLines[i].transform.localPosition = new Vector3(0f, y, 0f);
                y += mLines[i].height;
            }
        }
    }

    /// <summary>
    /// Pooled notice label: shows a text for a while, counting the time down.
    /// </summary>
    internal class NoticeLabel : UIComponent, IPool
    {
        private UILabel mLabel;

        public float remainTime;

        protected override void Awake()
        {
            base.Awake();
            mLabel = GetComponentWithWarning<UILabel>(true);
        }

        public float height
        {
            get { return mLabel != null ? mLabel.height : 0f; }
        }

        public void Show(string text, float time)
        {
            isVisible = true;
            remainTime = time;
            if (mLabel != null)
            {
                mLabel.text = text;
            }
        }

        private void Update()
        {
            remainTime -= Time.deltaTime;
        }

        public IPool Reset()
        {
            isVisible = false;
            return this;
        }
    }
}
