/*
 * Shows a countdown of whole seconds in the label on this object. SetRemainTime stores the
 * seconds, draws them and enables the component. Update collects frame time and takes one second
 * off for each whole second collected, redrawing through TimeParser with mShowType and wrapping
 * the result in mTextFormat. At zero the component disables itself and shows mEndText if one is
 * set. SetText and Stop halt counting and write the label directly.
 */
namespace Engine.UI
{
    using UnityEngine;
    using Engine;

    public class UIDigitCountDown : UIComponent
    {
        private int mShowType = 0;

        private UILabel mLabel;
        private int mRemainTime;
        private int mLastShowTime;
        private float mDelta_Fraction;
        private float mTimeStamp;

        private string mTextFormat = "{0}";

        private string mEndText;

        private GameTime mDeltaTime;

        protected override void Awake()
        {
            base.Awake();
            mDeltaTime = new GameTime();

            mLabel = this.GetComponentWithWarning<UILabel>(true);
            // UI param 0 selects the display style handed to TimeParser, default 0.
            mShowType = (int)GetFloatUIParam(0, false, 0);
        }

        public void SetShowType(int type )
        {
            mShowType = type;
        }
        public void SetRemainTime(int remainSec)
        {
            mRemainTime = remainSec;
            // Dropping the leftover fraction makes the first decrement come one full second after
            // this call.
            mDelta_Fraction = 0;
            mTimeStamp = UnityEngine.Time.time;

            showRemainTime();

            this.enabled = true;
            mDeltaTime.Update();
        }

        public bool IsEnd()
        {
            return mRemainTime <= 0;
        }

        public void Stop()
        {
            SetText(string.Empty);
            this.enabled = false;
        }

        public void SetText( string s )
        {
            this.enabled = false;
            if( mLabel != null )
            {
                mLabel.text = s;
            }
        }
        private void Update()
        {
            mDeltaTime.Update();
            mDelta_Fraction += mDeltaTime.deltaTime;
            //当机状态下，Update速 度不按真实时间率 
            mTimeStamp = UnityEngine.Time.time;

            // The loop catches up after a long frame: a 2.5 s delta removes two seconds and keeps
            // 0.5 for the next frame.
            while (mDelta_Fraction >= 1)
            {
                mRemainTime--;
                if (mRemainTime <= 0)
                {
                    mRemainTime = 0;
                }
                mDelta_Fraction--;
                // mLastShowTime skips redraws when the clamped value stays at 0 over several
                // passes.
                if (mRemainTime != mLastShowTime)
                {
                    showRemainTime();
                }
            }
            if (mRemainTime <= 0)
            {
                this.enabled = false;

                // The end text replaces the time only when it is non-empty; otherwise the last
                // drawn time text stays.
                if (!string.IsNullOrEmpty(mEndText) && mLabel != null )
                {
                    mLabel.text = mEndText;
                }
            }
        }

        public void SetEndText(string text)
        {
            mEndText = text;
        }
        
        private void showRemainTime()
        {
            if (mLabel != null)
            {
                mLastShowTime = mRemainTime;
                mLabel.text = string.Format(mTextFormat, TimeParser.Instance().GetRemainTimeText(mShowType, mRemainTime, true));
            }
        }

        public void SetTextFormat(string format)
        {
            mTextFormat = format;
            // Redraws immediately so the new format shows without waiting for the next tick.
            showRemainTime();
        }
    }
}
