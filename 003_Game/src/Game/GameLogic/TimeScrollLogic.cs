/*
 * Shows the seven login-day gifts as tabs and keeps the dialog's tab red points, progress bar and
 * selected day in step with WeekGiftLogic. OnOpenDialog picks the starting tab, UpdateAllItem
 * redraws every tab and then the selected day, and OnTriggerButtonBar switches only the selected
 * day. Tabs are 0-based while WeekGiftLogic days are 1-based, so every lookup adds 1 to the tab
 * index. Claiming goes through WelfareLogic.RequestLoginGift, and the redraw follows when
 * UpdateAllItem is called again.
 */
using System.Collections.Generic;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// The seven-day login gift in the time scroll style, used instead of the welfare page while
    /// TIME_SCROLL_IS_OPEN is set: one tab per day with a red point while that day's gift can be
    /// gained, the day's picture and rewards, and a button that asks for the gift. Login days
    /// and gained gifts come from the welfare login gift data, as for WeekGiftLogic.
    /// </summary>
    public class TimeScrollLogic : LogicBase
    {
        private static TimeScrollLogic s_instance = null;
        public static TimeScrollLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new TimeScrollLogic();
            }
            return s_instance;
        }

        private TimeScrollDialog _dialog = null;
        /// <summary>
        /// The 0-based tab, one less than its WeekGiftLogic day.
        /// </summary>
        private int _selectIndex = 0;

        public bool IsOpenTimeScroll()
        {
            return GlobalValueData.TIME_SCROLL_IS_OPEN != 0;
        }

        public void OpenTimeScrollDialog()
        {
            if (_dialog == null)
            {
                UIAssets.LoadUIPanel(UIAssets.TIME_SCROLL, OnLoadProgress);
                return;
            }
            _dialog.Show();
        }

        void OnLoadProgress(float progress)
        {
            if (progress < 1f)
            {
                return;
            }
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<TimeScrollDialog>(UIAssets.TIME_SCROLL, "TimeScrollDialog");
                if (_dialog == null)
                {
                    return;
                }
                AddDialog(_dialog);
                _dialog.openDialogHandle += OnOpenDialog;
                _dialog.disposeHandle += OnDisposeDialog;
            }
            _dialog.Show();
        }

        void OnDisposeDialog()
        {
            _dialog = null;
        }

        // Opens on the first day whose gift is not gained yet.
        void OnOpenDialog()
        {
            // If every gift is gained, the last tab is shown; with days 1 and 2 gained, the loop
            // stops at index 2, which is day 3.
            _selectIndex = WeekGiftLogic.WEEK_GIFT_DAYS - 1;
            for (int i = 0; i < WeekGiftLogic.WEEK_GIFT_DAYS; ++i)
            {
                if (!WeekGiftLogic.Instance().HasReciveReward(i + 1))
                {
                    _selectIndex = i;
                    break;
                }
            }
            _dialog.SetCurSelPage(_selectIndex);
            UpdateAllItem();
        }

        bool CanGainGift(int day)
        {
            // A day can be gained only once it has been logged in and while its gift is not yet
            // gained.
            return WeekGiftLogic.Instance().IsSignOfWeek(day) && !WeekGiftLogic.Instance().HasReciveReward(day);
        }

        public bool GetRefreshRedPoint()
        {
            for (int i = 0; i < WeekGiftLogic.WEEK_GIFT_DAYS; ++i)
            {
                if (CanGainGift(i + 1))
                {
                    return true;
                }
            }
            return false;
        }

        // Called when the login days or the gained gifts change.
        public void UpdateAllItem()
        {
            // The notice button is refreshed before the shown check, so it updates even while the
            // dialog is closed.
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(10);
            if (_dialog == null || !_dialog.IsShow())
            {
                return;
            }
            for (int i = 0; i < WeekGiftLogic.WEEK_GIFT_DAYS; ++i)
            {
                _dialog.SetRedPoint(i, CanGainGift(i + 1));
            }
            // Float division: 3 login days of 7 gives about 0.43, where integer division would
            // give 0.
            _dialog.SetTimeScroll(WeekGiftLogic.Instance().SignDaysOfWeek() / (float)WeekGiftLogic.WEEK_GIFT_DAYS);
            UpdateSelectDay();
        }

        public void OnTriggerButtonBar(int tabIndex)
        {
            // Tabs outside the day range are ignored and keep the current day.
            if (tabIndex < 0 || tabIndex >= WeekGiftLogic.WEEK_GIFT_DAYS)
            {
                return;
            }
            _selectIndex = tabIndex;
            UpdateSelectDay();
        }

        public void OnTriggerGainGiftButton()
        {
            int day = _selectIndex + 1;
            // The client check runs only when DebugLogic enables it; otherwise every press is
            // sent.
            if (DebugLogic.Instance().GetClientPreCheck() && !CanGainGift(day))
            {
                return;
            }
            WelfareLogic.Instance().RequestLoginGift((uint)day);
        }

        void UpdateSelectDay()
        {
            if (_dialog == null || !_dialog.IsShow())
            {
                return;
            }
            int day = _selectIndex + 1;
            // Pictures are indexed by the 0-based tab, not the day.
            _dialog.SetStoryPicture(GlobalStringData.TIME_SCROLL_PICTURE[_selectIndex]);
            bool hasGain = WeekGiftLogic.Instance().HasReciveReward(day);
            // The button state follows CanGainGift, and its text shows whether the gift is already
            // gained.
            _dialog.SetGainGiftButton(CanGainGift(day));
            _dialog.SetGainGiftButtonText(hasGain ? GlobalStringData.VIP_GAIN_GIFT_COMPLETE : GlobalStringData.VIP_GAIN_GIFT);

            // Rewards are cleared before the template check, so a day without gift data shows an
            // empty list.
            _dialog.RemoveAllItem();
            ItemGiftTemplate giftTemplate = WeekGiftLogic.GetWeekItemGiftTemplate(day);
            List<ItemGiftDetail> detailList = giftTemplate == null ? null : giftTemplate.GetGiftDetail();
            if (detailList == null)
            {
                return;
            }
            foreach (ItemGiftDetail detail in detailList)
            {
                // Entries with no type or a zero value, and those GiftLogic cannot describe, are
                // skipped.
                if (detail == null || detail.giftType == 0 || detail.giftValue == 0)
                {
                    continue;
                }
                uint itemID, utilityID;
                UIAtlas atlas;
                string icon, name, quality, count, qualityFX;
                if (!GiftLogic.GetGiftItemDetail(detail.giftType, detail.giftID, detail.giftValue,
                    out itemID, out atlas, out icon, out count, out name, out quality, out qualityFX, out utilityID))
                {
                    continue;
                }
                // Row data comes from a pool rather than new allocations.
                TimeScrollItemData itemData = Engine.Pool.SimplePool<TimeScrollItemData>.FromPool();
                itemData.giftID = itemID;
                itemData.atlas = atlas;
                itemData.icon = icon;
                itemData.count = count;
                itemData.quality = quality;
                itemData.qualityFX = qualityFX;
                _dialog.AddRewardItem(itemData);
            }
        }
    }
}
