/*
 * Counts a number shown with per-digit sprites up to a target value. Awake collects child sprites
 * named Digit1, Digit2 and so on, stopping at the first missing one, and reads the duration and
 * the minimum speed from UI params. When SetDigit is asked to animate, it starts from 90% of the
 * target and enables the component. Update then advances a fractional value by speed times frame
 * time, redraws only when the integer part changes, and fires onComplete once the target is
 * reached.
 */
namespace Engine.UI
{
    using UnityEngine;
    using System.Collections.Generic;

    public class UIDigitAnimation : UIComponent
    {
        private float mDuration=3;
        private List<UISprite> mDigits;
        private int mTargetValue;
        private int mCurValue;
        private float mCurValue_Fraction;
        private float mSpeed=1;
        private float mMinSpeed=10;
        private GameTime mTime;
        public List<EventDelegate> onComplete = new List<EventDelegate>();
        private string mNumSpriteName="cnum_";
        protected override void Awake()
        {
            base.Awake();
            mTime = new GameTime();
            mDigits = new List<UISprite>();
            for (int i = 0; i < 10; i++)
            {
                UISprite d = GetChild<UISprite>("Digit" + (i + 1), false);
                if (d == null)
                {
                    break;
                }

                mDigits.Add(d);
            }
            // UI param 0 is the animation duration in seconds (default 3) and param 1 is the
            // minimum speed in units per second (default 10).
            mDuration = GetFloatUIParam(0, false, 3);
            mMinSpeed = GetFloatUIParam(1, false, 10);
        }
        //目标值
        public void SetDigit(bool animation, string numsprit, int value)
        {
            mNumSpriteName = numsprit;
            mTargetValue = value;
            if (animation)
            {
                mCurValue = computeCurValue(mTargetValue);
                mCurValue_Fraction = mCurValue;
                // The speed is the remaining distance over the duration. For a target of 1000 the
                // start is 900 and the speed is about 33.3 per second; for a target of 50 the
                // start is 45 and 5/3 ≈ 1.67 is raised to 10, so the count takes 0.5 s instead of
                // 3 s.
                mSpeed = (mTargetValue - mCurValue) / mDuration;
                if (mSpeed < mMinSpeed)//保证最小速度
                {
                    mSpeed = mMinSpeed;
                }
                this.enabled = true;
            }
            else
            {
                // Without animation the target is drawn at once and Update stays disabled.
                mCurValue = mTargetValue;
                this.enabled = false;
            }
            mTime.Update();
            showDigit(mCurValue);
        }
        private int computeCurValue(int targetValue)
        {
            // Truncates toward zero: 7 gives (int)6.3 = 6.
            return (int)(targetValue * 0.9f);
        }
        public void Update()
        {
            mTime.Update();
            float fraction = mSpeed * mTime.deltaTime;
            mCurValue_Fraction += fraction;
            if (mCurValue != (int)mCurValue_Fraction)
            {
                mCurValue = (int)mCurValue_Fraction;
                // An overshooting step is clamped to the exact target before it is drawn.
                if (mCurValue >= mTargetValue)
                {
                    this.enabled = false;
                    mCurValue = mTargetValue;
                    // sCurrentDigit names this component only while the onComplete handlers run.
                    sCurrentDigit = this;
                    if (EventDelegate.IsValid(this.onComplete))
                    {
                        EventDelegate.Execute(this.onComplete);
                    }
                    sCurrentDigit = null;
                }
                showDigit(mCurValue);
            }
        }
        private void showDigit(int value)
        {
            // Each character of the decimal text goes to one sprite named prefix plus digit, so
            // 305 with "cnum_" becomes cnum_3, cnum_0, cnum_5. Characters beyond the sprite count
            // are skipped, and sprites past the text length are hidden.
            string ss = value.ToString();
            int i=-1;
            for (i = 0; i < ss.Length; i++)
            {
                char c = ss[i];
                int num = c - '0';

                UISprite digit = getDigit(i);
                if (digit == null)
                {
                    continue;
                }
                digit.isVisible = true;
                digit.spriteName = mNumSpriteName + num;
            }
            for (int j = i; j < mDigits.Count; j++)
            {
                mDigits[j].isVisible = false;
            }
        }
        UISprite getDigit(int index)
        {
            if (index >= mDigits.Count)
            {
                return null;
            }
            UISprite d = mDigits[index];
            return d;
        }

        static UIDigitAnimation sCurrentDigit;
    }
}
