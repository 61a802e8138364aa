/*
 * Keeps a count between 1 and a maximum and shows it in a child label. Button clicks go through
 * OnDecrease and OnIncrease, which step the count with SetCurCount and then pass the new value to
 * the matching handler. SetCurCount, SetMaxCount and SetToMaxCount change the count from code
 * without calling any handler. Every change ends in Show, so the label always follows both the
 * count and the show type.
 */
namespace Engine.UI
{
    using UnityEngine;

    /// <summary>
    /// Count spinner: DecreaseButton and IncreaseButton step the count between 1 and the maximum and
    /// report it through decreaseHandle / increaseHandle; the CountLabel child shows it.
    /// </summary>
    public class UISpinButton : UIComponent
    {
        public enum ShowType
        {
            Number = 0,             // "3"
            ShowTypeCurrent = 1,    // "3/10", the count of the maximum
        }

        public Callback<int> decreaseHandle;
        public Callback<int> increaseHandle;

        private UIButton mDecrease;
        private UIButton mIncrease;
        private UILabel mLabel;
        private int mCurCount = 1;
        private int mMaxCount = 1;
        private ShowType mShowType = ShowType.Number;

        protected override void Awake()
        {
            base.Awake();
            mDecrease = GetChild<UIButton>("DecreaseButton", false);
            mIncrease = GetChild<UIButton>("IncreaseButton", false);
            mLabel = GetChild<UILabel>("CountLabel", false);
            if (mDecrease != null)
            {
                EventDelegate.Add(mDecrease.onClick, OnDecrease);
            }
            if (mIncrease != null)
            {
                EventDelegate.Add(mIncrease.onClick, OnIncrease);
            }
            Show();
        }

        public void SetShowType(int type)
        {
            mShowType = (ShowType)type;
            Show();
        }

        public void SetShowType(ShowType type)
        {
            SetShowType((int)type);
        }

        public int GetCurCount()
        {
            return mCurCount;
        }

        /// <summary>
        /// Sets the count (kept between 1 and the maximum) without calling the handlers.
        /// </summary>
        public void SetCurCount(int count)
        {
            // The lower bound is 1, or 0 when the maximum is 0. With maximum 0 the count becomes
            // 0; with maximum 10 a count of 15 becomes 10 and -3 becomes 1.
            mCurCount = Mathf.Clamp(count, Mathf.Min(1, mMaxCount), mMaxCount);
            Show();
        }

        public void SetMaxCount(int count)
        {
            // A negative maximum is treated as 0.
            mMaxCount = Mathf.Max(count, 0);
            // Re-clamping the current count keeps it within a lowered maximum: count 8 with a new
            // maximum of 5 becomes 5.
            SetCurCount(mCurCount);
        }

        public void SetToMaxCount()
        {
            SetCurCount(mMaxCount);
        }

        private void OnDecrease()
        {
            // Returns early at the lower end, so no handler fires for a click that would change
            // nothing.
            if (mCurCount <= 1)
            {
                return;
            }
            SetCurCount(mCurCount - 1);
            if (decreaseHandle != null)
            {
                decreaseHandle(mCurCount);
            }
        }

        private void OnIncrease()
        {
            // Likewise returns early at the maximum; with a maximum of 0 both buttons do nothing.
            if (mCurCount >= mMaxCount)
            {
                return;
            }
            SetCurCount(mCurCount + 1);
            if (increaseHandle != null)
            {
                increaseHandle(mCurCount);
            }
        }

        private void Show()
        {
            if (mLabel != null)
            {
                mLabel.text = mShowType == ShowType.ShowTypeCurrent ? mCurCount + "/" + mMaxCount : mCurCount.ToString();
            }
        }
    }
}
