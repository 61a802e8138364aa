/*
 * Plays queued messages as text that scrolls across a background strip. AddGallop puts a
 * GallopInfo into a priority queue and tries to start one; nextGallop starts only after the
 * mLastText countdown has gone below zero, peeks at the head and decrements its count, then
 * dequeues and pools it at zero. nextGallopMessageText takes a pooled label and tweens it from the
 * strip's right edge to its left. Update runs down both timers: mLastText expiring starts the next
 * message, and the background is hidden only when both timers have run out. A finished tween
 * returns its label to the pool.
 */
namespace Engine.UI
{
    using UnityEngine;
    using Utils;
    using System.Collections.Generic;
    using Engine;

    public class UIGallop : UIComponent
    {
        private Engine.Pool.GameObjectPool<GallopLabel> mLabelPool;
        private PriorityQueue<GallopInfo> mInfoQueue;
        private List<GallopLabel> mLabelList;
        /// <summary>
        /// Starts at 0, not below it, so a message added before the first Update waits until Update
        /// takes this under zero.
        /// </summary>
        private float mLastText = 0;//秒
        /// <summary>
        /// Time left until the latest label finishes crossing the strip; with mLastText it decides
        /// when the background hides.
        /// </summary>
        private float mMoveTime = 0;

        private float mMoveSpeed = 500;
        private float mInterval = 1;

        private UISprite mBackground;
        private UILabel mTextLable;
        private GameTime mTime;

        /// <summary>
        /// A single shared scratch vector reused for the tween's start and end positions.
        /// </summary>
        private static Vector3 mAfter = Vector3.zero;

        protected override void Awake()
        {
            base.Awake();
            mTime = new GameTime();
            GallopInfo ss = new GallopInfo();
            // The GallopInfo instance is passed in to act as the queue's comparer.
            mInfoQueue = new PriorityQueue<GallopInfo>(ss);
            mBackground = GetChild<UISprite>("Background", true);
            mTextLable = GetChild<UILabel>("Label", true);
            GameObject go = GetChildObject("Label", true);
            mLabelPool = new Engine.Pool.GameObjectPool<GallopLabel>(go, gameObject );

            // UI param 0 is the scroll speed in units per second and param 1 is the pause after a
            // message has fully entered.
            mMoveSpeed = GetFloatUIParam(0, true);
            mInterval = GetFloatUIParam(1, true);

            mLabelList = new List<GallopLabel>();
        }
        public void AddGallop(GallopInfo so)
        {
            mInfoQueue.Enqueue(so);

            nextGallop();
        }

        private void nextGallop()
        {
            // 正在跑播放
            if (mLastText >= 0)
            {
                return;
            }
            if (mInfoQueue.IsEmpty())
            {
                return;
            }
            GallopInfo info = mInfoQueue.Peek();
            if (info == null)
            {
                return;
            }
            // count is the number of plays left, so a message with count 3 stays queued for three
            // plays; a count of 0 or less still plays once, because the check comes after the
            // decrement.
            info.count--;
            string text = info.text;
            if (info.count <= 0)
            {
                mInfoQueue.Dequeue();
                GallopInfo.ToPool(info);
            }
            // 显示背景图
            showBackGround();

            // 播下一条
            nextGallopMessageText(text);
        }

        private void nextGallopMessageText(string message )
        {
            GallopLabel label = mLabelPool.FromPool();
            int textWidth = label.SetText(message);
            
            // Example: background width 800, text width 200 and speed 500 give a start at x = 500
            // and an end at -500, a 1000-unit trip of 2 s. mLastText is 200/500 + 1 = 1.4 s, so
            // the next message starts while this one is still moving, and several labels can be on
            // screen.
            label.targetX = (mBackground.width + textWidth) / 2;
            label.orginY = mTextLable.y;
            mAfter.Set(label.targetX, mTextLable.y, this.transform.localPosition.z);

            float time = (mBackground.width + textWidth) / mMoveSpeed;
            mMoveTime = time;
            mLastText = (textWidth / mMoveSpeed) + mInterval;//播间隔

            TweenPosition tweenPosition = label.gameObject.GetComponent<TweenPosition>();
            // The tween and its finish handler are added only the first time a pooled label is
            // used, so a reused label is not registered twice.
            if (tweenPosition == null)
            {
                tweenPosition = TweenPosition.Begin(label.gameObject, time, mAfter);
                EventDelegate.Add(tweenPosition.onFinished, onMessageEnd);
            }
            tweenPosition.duration = time;
            tweenPosition.from = mAfter;

            // from already holds a copy because Vector3 is a struct, so changing mAfter for the
            // end point leaves the start untouched.
            mAfter.x = -(mBackground.width + textWidth) / 2;
            tweenPosition.to = mAfter;

            tweenPosition.ResetToBeginning();
            tweenPosition.enabled = true;
            tweenPosition.PlayForward();

            mLabelList.Add(label);
        }


        private void onMessageEnd()
        {
            // The finishing label is found through UITweener.current, which identifies the tween
            // that raised onFinished.
            TweenPosition tween = UITweener.current as TweenPosition;
            if (tween == null)
            {
                return;
            }
            GameObject onwer = tween.gameObject;
            tween.enabled = false;
            GallopLabel label = onwer.GetComponent<GallopLabel>();
            mLabelList.Remove(label);

            mLabelPool.ToPool(label);
        }
        protected void Update()
        {
            bool dirty = false;
            mTime.Update();
            if (mLastText >= 0)
            {
                mLastText -= mTime.deltaTime;
                if (mLastText < 0)
                {
                    dirty = true;
                    nextGallop();
                }
            }
            if (mMoveTime >= 0)
            {
                mMoveTime -= mTime.deltaTime;
                if (mMoveTime < 0)
                {
                    dirty = true;
                }
            }
            if (dirty)
            {
                resetBackGround();
            }

        }

        private void resetBackGround()
        {
            // Either timer can expire first, so this check lets the background hide only when both
            // have run out.
            if (mLastText < 0 && mMoveTime < 0)
            {
                hideBackGround();
            }
        }

        private void showBackGround()
        {
            if (mBackground != null)
            {
                mBackground.isActive = true;
            }
        }

        private void hideBackGround()
        {
            if (mBackground != null)
            {
                mBackground.isActive = false;
            }
        }

        public void RemoveAllItem()
        {
            foreach( GallopLabel label in mLabelList )
            {
                mLabelPool.ToPool(label);
            }
            mLabelList.Clear();

            // Queued infos are returned to the pool through the callback instead of being dropped.
            mInfoQueue.Clear(onInfoItemRemove);
            hideBackGround();
        }

        private void onInfoItemRemove( GallopInfo info )
        {
            GallopInfo.ToPool(info);
        }
    }

    /// <summary>
    /// Holds one queued message: its priority, the remaining play count and the text.
    /// </summary>
    public class GallopInfo : IComparer<GallopInfo>
    {
        public int priority;
        public int count;
        public string text;

        public int Compare( GallopInfo i1, GallopInfo i2 )
        {
            // Reversed order makes higher priority sort first: i1 = 5 and i2 = 2 give -3, so i1
            // comes before i2.
            return i2.priority - i1.priority;
        }

        #region static

        private static List<GallopInfo> sPool = new List<GallopInfo>();
        public static GallopInfo FromPool()
        {
            GallopInfo ss;
            if (sPool.Count > 0)
            {
                ss = sPool[sPool.Count - 1];
                sPool.RemoveAt(sPool.Count - 1);
            }
            else
            {
                ss = new GallopInfo();
                // Only new objects need Reset here, because ToPool resets an info before storing
                // it.
                ss.Reset();
            }
            return ss;
        }

        public static void ToPool(GallopInfo info)
        {
            if (info == null)
            {
                return;
            }
            info.Reset();
            // Guards against pooling one instance twice; Reset has already run, so a repeated call
            // still clears its fields.
            if (sPool.IndexOf(info) != -1)
            {
                return;
            }
            sPool.Add(info);
        }
        public GallopInfo Reset()
        {
            priority = 0;
            count = 0;
            text = string.Empty;
            return this;
        }
        #endregion
    }
    /// <summary>
    /// A pooled scrolling label that reports the width of its text.
    /// </summary>
    class GallopLabel : UIComponent, Engine.Pool.IPool
    {
        private UILabel mLabel;
        public float targetX;
        public float orginY;

        protected override void Awake()
        {
            base.Awake();
            mLabel = GetComponentWithWarning<UILabel>(true);
        }
        public int SetText(string s)
        {
            if (mLabel == null)
            {
                return 0;
            }
            mLabel.text = s;
            // The width after setting the text is the text width used for travel distance and
            // timing; it is 0 without a UILabel.
            return mLabel.width;
        }
        #region Pool
        public Engine.Pool.IPool Reset()
        {
            // Hidden when pooled; the next FromPool user sets the text and position again.
            this.isVisible = false;
            return this;
        }
        #endregion
    }
}
