/*
 * Pools copies of a hidden template label and floats each played text up from a random point
 * inside the widget on this object. PlayText takes a label from the pool, starts its show timer
 * and a position tween, and records it as playing. Update returns each label whose remaining time
 * has run out, and RemoveAll returns every playing label at once.
 */
namespace Engine.UI
{
    using System.Collections.Generic;
    using Engine.Pool;
    using UnityEngine;

    /// <summary>
    /// Floating texts: each text gets a copy of the Label child at a random point of this widget's area,
    /// rises by the second UIParam (50 by default) over the first UIParam's seconds (1.5 by default) and
    /// then goes.
    /// </summary>
    public class UIRandomAreaAnimation : UIComponent
    {
        private GameObjectPool<NoticeLabel> mLabelPool;
        private List<NoticeLabel> mPlaying = new List<NoticeLabel>();
        private UIWidget mArea;
        private float mTime = 1.5f;
        private float mRise = 50f;

        protected override void Awake()
        {
            base.Awake();
            GameObject template = GetChildObject("Label", true);
            if (template != null)
            {
                // The template is hidden so that only the pooled copies appear.
                template.SetActive(false);
            }
            mLabelPool = new GameObjectPool<NoticeLabel>(template, gameObject);
            mArea = GetComponent<UIWidget>();
            mTime = GetFloatUIParam(0, false, 1.5f);
            mRise = GetFloatUIParam(1, false, 50f);
        }

        public void PlayText(string text)
        {
            NoticeLabel label = mLabelPool.FromPool();
            label.Show(text, mTime);
            Vector3 start = Vector3.zero;
            if (mArea != null)
            {
                // Offsets span half the widget's width and height either way, so a 200 by 100
                // widget gives x from -100 to 100 and y from -50 to 50.
                start.x = Random.Range(-mArea.width * 0.5f, mArea.width * 0.5f);
                start.y = Random.Range(-mArea.height * 0.5f, mArea.height * 0.5f);
            }
            label.transform.localPosition = start;
            TweenPosition tween = TweenPosition.Begin(label.gameObject, mTime, start + new Vector3(0f, mRise, 0f));
            tween.from = start;
            mPlaying.Add(label);
        }

        public void RemoveAll()
        {
            foreach (NoticeLabel label in mPlaying)
            {
                mLabelPool.ToPool(label);
            }
            mPlaying.Clear();
        }

        private void Update()
        {
            // Looping over a copy lets expired labels be removed from mPlaying inside the loop.
            foreach (NoticeLabel label in mPlaying.ToArray())
            {
                if (label.remainTime <= 0f)
                {
                    mPlaying.Remove(label);
                    mLabelPool.ToPool(label);
                }
            }
        }
    }
}
