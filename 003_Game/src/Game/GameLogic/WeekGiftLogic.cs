/*
 * Runs the seven-day sign-in gift: a dialog listing days 1 to 7 that shows which days are signed
 * and claimed, the selected day's rewards and a claim button. Sign and claim state come from the
 * login gift logic held by WelfareLogic, and claiming sends RequestLoginGift for the selected day.
 * The dialog is created lazily: the panel asset is loaded, then the dialog is built and hooked so
 * that each open reinitialises it and disposal clears the reference. After Init, a countdown in
 * Update opens the dialog once automatically when conditions allow. The file also holds an
 * auto-closing receive-reward dialog and a shared reward-icon helper.
 */
using System.Collections.Generic;

using Engine;
using Engine.Utility;

using Game.UI;

using TELNERIO.Proto;

using VFS;
using Module;
using Data;

namespace Game.GameLogic
{
    public class WeekGiftLogic:LogicBase
    {
        public const ushort WEEK_GIFT_DAYS = 7;
        private static WeekGiftLogic _instance = null;

        /// <summary>
        /// Minimum player level for the automatic open; it stays 0 until SetAutoOpenWeekGiftLevel
        /// is called.
        /// </summary>
        private int _weekGiftLevel;
        /// <summary>
        /// Zero-based selected day; the day number used for lookups is this value plus one.
        /// </summary>
        private int _selectIndex = 0;

        private WeekGiftDialog _dialog;
        private AutoCloseDialog _reciveDialog;

        /// <summary>
        /// Counted down by Update's dt; dropping below zero triggers one automatic open, and Init
        /// restarts it at 2.
        /// </summary>
        private float _autoOpenWeekGiftCountDown = 2f;

        public WeekGiftLogic()
        {
        }

        public static WeekGiftLogic Instance()
        {
            if(_instance == null)
            {
                _instance = new WeekGiftLogic ();
            }

            return _instance;
        }

        public void SetAutoOpenWeekGiftLevel(int level)
        {
            _weekGiftLevel = level;
        }

        public override void Init()
        {
            base.Init();
            _selectIndex = 0;
            _autoOpenWeekGiftCountDown = 2f;
        }

        public override void Update(float dt)
        {
            base.Update(dt); 
            // The countdown runs only while it is non-negative, so the auto open fires once per
            // Init. With a dt of 0.5 it reads 1.5, 1, 0.5 and 0, then -0.5 on the fifth frame,
            // which opens the dialog and ends the counting.
            if(_autoOpenWeekGiftCountDown >= 0)
            {
                _autoOpenWeekGiftCountDown-=dt;
                if(_autoOpenWeekGiftCountDown<0)
                {
                    AutoOpenWeekGiftDialog();
                }
            }
        }

        public void AutoOpenWeekGiftDialog()
        {
            // The auto open needs the system parameter enabled, at least one signed but unclaimed
            // day, and a player level at or above _weekGiftLevel.
            if(SystemParamLogic.Instance().IsAutoOpenSevenDay() == false)
            {
                return;
            }
            if(weekGiftHasReward() && World.AoI.MainPlayer.Instance().GetLevel() >=_weekGiftLevel)
            {
                OpenWeekGiftDialog();
            }
        }

        /// <summary>
        /// 是签到
        /// </summary>
        /// <returns><c>true</c>, if sign of week was ised, <c>false</c> otherwise.</returns>
        /// <param name="signDay">Sign day.</param>
        public bool IsSignOfWeek(int signDay)
        {
            LoginGiftLogic logic = WelfareLogic.Instance().GetLoginGiftLogic();
            if(logic == null)
            {
                return false;
            }
            // A day counts as signed when the login gift logic grants privilege for it; day
            // numbers are 1-based.
            return logic.HasGainPrivilege((uint)signDay);
        }

        public bool HasReciveReward(int day)
        {
            LoginGiftLogic logic = WelfareLogic.Instance().GetLoginGiftLogic();
            if(logic == null)
            {
                return false;
            }
            return logic.HasGainGift((uint)day);
        }

        /// <summary>
        /// 获取已签到天数
        /// </summary>
        /// <returns>The days of week.</returns>
        public int SignDaysOfWeek()
        {
            int count = 0;
            // Counts the signed days among days 1 to 7; e.g. days 1, 2 and 4 signed gives 3.
            for(int i = 0;i<WEEK_GIFT_DAYS;i++)
            {
                if(IsSignOfWeek(i+1))
                {
                    count += 1;
                }
            }
            return count ;
        }

        private int _HasReciveRewards()
        {
            int count = 0;
            for(int i = 0;i<WEEK_GIFT_DAYS;i++)
            {
                if(HasReciveReward(i+1))
                {
                    count += 1;
                }
            }
            return count ;
        }

        private bool weekGiftHasReward()
        {
            for(int i = 0;i<WEEK_GIFT_DAYS;i++)
            {
                if(IsSignOfWeek(i+1) && !HasReciveReward(i+1))
                {
                    return true;
                }
            }
            return false;
        }

        private int _getCanGainRewadDay()
        {
            // Returns the zero-based index of the first unclaimed day; e.g. with days 1 and 2
            // claimed it returns 2, which is day 3.
            for(int i = 0; i < WEEK_GIFT_DAYS; ++i)
            {
                if(HasReciveReward(i+1) == false)
                {
                    return i;
                }
            }
            //无差别领取最后一天
            return WEEK_GIFT_DAYS - 1;
        }

        public static ItemGiftTemplate GetWeekItemGiftTemplate(int day)
        {
            // Week rewards live in gift group 9 and are matched by a condition equal to the day
            // number, then resolved to the template for the player's job; if either lookup misses,
            // the result is null.
            GiftGroup data = GiftTemplateData.Instance().GetGiftGroup(9);
            if(data == null)
            {
                return null;
            }
            GiftTemplate template = data.GetGiftTemplateByCondition((uint)day);
            if(template == null)
            {
                return null;
            }  
            ItemGiftTemplate itemTemplate = ItemGiftTemplateData.Instance().GetItemGiftTemplate(template.GiftID, World.AoI.MainPlayer.Instance().GetJob());
            return itemTemplate;
        }

        public void OnWeekSignDataChange()
        {
            // An open dialog is fully reinitialised, which also moves the selection to the first
            // unclaimed day.
            if(_IsOpenWeekGiftDialog())
            {
                _InitWeekDialog();
            }

            // Once every day is claimed, the activity notice button for this gift is refreshed.
            if(IsShowWeekGiftNotice() == false)
            {
                ActivityNoticeLogic.Instance().UpdateOneNoticeButton(10);
            }
        }

        public bool IsShowWeekGiftNotice()
        {
            for(int i = 0;i<WEEK_GIFT_DAYS;i++)
            {
                if(HasReciveReward(i+1) == false)
                {
                    return true;
                }
            }
            return false;
        }

        public void OpenWeekGiftDialog()
        {
            // Does nothing unless WelfareLogic reports the login feature open. Without a dialog,
            // the panel is loaded first and the open continues in the progress callback.
            if(WelfareLogic.Instance().IsOpenLogin() == false)
            {
                return;
            }

            if(_dialog == null)
            {     
                UIAssets.LoadUIPanel("WelfarePanel.dat", __OnLoadProcess);
                return;   
            }
            _TryOpenWeekGiftDialog();
        }
            
        private void __OnLoadProcess(float progress)
        {
            // Only a progress report of 1 or more goes on to create and show the dialog.
            if(progress >= 1f)
            {
                _TryOpenWeekGiftDialog();
            }
        }

        private void _TryOpenWeekGiftDialog()
        {
            // Creation and handler hookup happen once per dialog instance. openDialogHandle
            // reinitialises the content on every open, and disposeHandle nulls _dialog so the next
            // open reloads the panel. If creation fails, nothing is shown.
            if(_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<WeekGiftDialog>("WelfarePanel.dat", "WeekGiftDialog");
                if(_dialog == null)
                {
                    return;
                }
                AddDialog(_dialog);
                _dialog.openDialogHandle += _InitWeekDialog;
                _dialog.disposeHandle += _DisposeWeekGiftDialog;
            }
            _dialog.Show();
        }

        private void _DisposeWeekGiftDialog()
        {
            _dialog = null;
        }

        private void _UpdateDayCardItems()
        {
            // Rebuilds the day cards as seven pooled entries for days 1 to 7, with icon names
            // formed from the prefix, an underscore and the day, e.g. the prefix followed by _3.
            _dialog.RemoveAllDayCardItem();
            for(int i = 0; i < WEEK_GIFT_DAYS; ++i)
            {
                DayCardItemData item = Engine.Pool.SimplePool<DayCardItemData>.FromPool();
                item.day = (ushort)(i+1);
                item.dayCardIcon = string.Format("{0}_{1}", GlobalStringData.WEEK_GIFT_DAY_CARD_NAME_PREFIX, i+1);
                _dialog.AddDayCardItem(item);
            }
        }

        private bool _IsOpenWeekGiftDialog()
        {
            return _dialog!=null && _dialog.IsShow();
        }

        public void CloseWeekGiftDialog()
        {
            if(_dialog != null)
            {
                _dialog.Close();
            }
        }

        private int _GetCurSelectDay()
        {
            return _selectIndex + 1;
        }

        private void _InitWeekDialog()
        {
            // Day cards are built only on the dialog's first open; later opens keep them and
            // refresh the selection, sign text, button and rewards.
            if(_dialog.IsFirstOpen)
            {
                _UpdateDayCardItems();
            }

            _selectIndex = _getCanGainRewadDay();
            _dialog.SetSelectIndex(_selectIndex);

            _UpdateSignText();
            _SetWeekGiftDayButton();
            _UpdateRewardItem();
        }

        private void _UpdateSignText()
        {
            if(_IsOpenWeekGiftDialog() == false)
            {
                return;
            }
            int signDayCount = SignDaysOfWeek();
            // Progress is signed days over seven; e.g. 3 signed days give about 0.43.
            float percent = signDayCount / (float)WEEK_GIFT_DAYS;
            _dialog.SetSignDays(signDayCount);
            _dialog.SetSignProgress(percent);
        }

        private void _SetWeekGiftDayButton()
        {
            if(_IsOpenWeekGiftDialog() == false)
            {
                return;
            }
            // The button is active only for a signed, unclaimed selected day. Its label switches
            // to the completed text once the day is claimed, and it is tinted with the disable
            // colour whenever the button is inactive.
            bool hasGain = HasReciveReward(_GetCurSelectDay());
            bool buttonActive = IsSignOfWeek(_GetCurSelectDay()) && hasGain == false;
            string title = hasGain ? GlobalStringData.VIP_GAIN_GIFT_COMPLETE : GlobalStringData.VIP_GAIN_GIFT;
            if(buttonActive == false)
            {
                title = GlobalStringData.FormatColorText(title, GlobalStringData.COLOR_DISABLE);
            }

            _dialog.SetGainButtonLabel(title);
            _dialog.SetGainButtonState(buttonActive);
        }

        private void _UpdateRewardItem()
        {
            if(_IsOpenWeekGiftDialog() == false)
            {
                return;
            }
            // Old reward icons are cleared first, so a day with no template shows none.
            _dialog.ClearRewardItem();
            ItemGiftTemplate super = GetWeekItemGiftTemplate(_GetCurSelectDay());
            if(super == null)
            {
                return;
            }
            RefreshGiftRewardItem(super, _dialog);
        }

        public void OnClickGainButton()
        {
            int day = _GetCurSelectDay();
            // The local not-signed check applies only with client pre-check on; otherwise the
            // request is sent as is.
            if(DebugLogic.Instance().GetClientPreCheck() && IsSignOfWeek(day) == false)
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NOT_GAIN_GIFT);
                return;
            }
            WelfareLogic.Instance().RequestLoginGift((uint)day);
        }

        public void OnSelectIndexChange(int index)
        {
            // Out-of-range indices and reselecting the current day are ignored; a real change
            // refreshes only the button and the rewards.
            if(index < 0 || index >= WEEK_GIFT_DAYS)
            {
                return;
            }
            if(_selectIndex == index)
            {
                return;
            }
            _selectIndex = index;
            _SetWeekGiftDayButton();
            _UpdateRewardItem();
        }

        //===================
        // 标题栏领取奖励UI
        //===================

        public void OpenReciveRewardDialog()
        {
            if(_reciveDialog == null)
            {     
                UIAssets.LoadUIPanel("MainUITopPanel.dat", __OnReciveDialogLoadProcess);
                return;   
            }
            _TryOpenReciveDialog();
        }

        private void __OnReciveDialogLoadProcess(float progress)
        {
            if(progress >= 1f)
            {
                _TryOpenReciveDialog();
            }
        }

        private void _TryOpenReciveDialog()
        {
            // The receive dialog is created on first use and then reused on later opens.
            if(_reciveDialog == null)
            {
                _reciveDialog = UIAssets.CreateDialog<AutoCloseDialog>("MainUITopPanel.dat", "ReciveRewardDialog");
                AddDialog(_reciveDialog);
            }
            _reciveDialog.Show();
        }

        //=============
        // 道具刷新
        //=============
        public static void RefreshGiftRewardItem(ItemGiftTemplate template, IGiftRewardListener listener)
        {
            // Pushes each usable reward entry of a gift template to the listener; a null template,
            // listener or detail list does nothing.
            if(template == null || listener == null)
            {
                return;
            }
            List<ItemGiftDetail> detailList = template.GetGiftDetail();                
            if(detailList == null)
            {
                return;
            }

            uint itemTemplateID = 0;
            string iconName;
            string quality;
            string iconCount;
            string qualityFx;
            string itemName;
            uint cardStatus;
            UIAtlas atlas = null;

            for(int i = 0; i < detailList.Count; ++i)
            {
                ItemGiftDetail detail = detailList[i];
                // Entries that are null or have a zero type or value are skipped, as are entries
                // GiftLogic cannot resolve.
                if(detail == null || detail.giftType == 0 || detail.giftValue == 0)
                {
                    continue;
                }
                bool exist = GiftLogic.GetGiftItemDetail(detail.giftType, detail.giftID, detail.giftValue, 
                    out itemTemplateID, out atlas, out iconName, out iconCount, out itemName, out quality, out qualityFx, out cardStatus);
                if(exist == false)
                {
                    continue;
                }
                // The slot passed is the entry's position in the detail list, not a count of shown
                // items, so skipped entries leave gaps; e.g. if entry 1 is skipped, entries 0 and
                // 2 go to slots 0 and 2.
                listener.UpdateRewardItem(i, itemTemplateID, atlas, iconName, iconCount, quality, qualityFx);
            }
        }
    }
}
