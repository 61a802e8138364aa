/*
 * Base page for web activity tabs, holding three shared labels: title, info and time. Subclasses
 * call base.Awake to find them and fill them through the setters. Clear empties them.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class WebActivityBasePage : UIPage
    {
        UILabel mActivityTitle;
        UILabel mActivityInfo;
        UILabel mActivityTime;

        public WebActivityBasePage()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mActivityTitle = GetChild<UILabel>("AcitivityTitle");
            mActivityInfo = GetChild<UILabel>("AcitivityInfo");
            mActivityTime = GetChild<UILabel>("AcitivityTime");
        }

        public void SetActivityTitle(string title)
        {
            if (mActivityTitle != null)
            {
                mActivityTitle.text = title;
            }
        }

        public void SetActivityInfo(string info)
        {
            if (mActivityInfo != null)
            {
                mActivityInfo.text = info;
            }
        }

        public void SetActivityTime(string time)
        {
            if (mActivityTime != null)
            {
                mActivityTime.text = time;
            }
        }

        public override void Clear()
        {
            // base.Clear runs first, then the three labels are blanked. WebActivityInfoPage calls
            // this before removing its gift rows.
            base.Clear();

            SetActivityTitle(string.Empty);
            SetActivityInfo(string.Empty);
            SetActivityTime(string.Empty);
        }
    }
}
