/*
 * Monthly sign-in tab. The current month comes from server time and selects a sign gift group
 * whose entries, one per day, are drawn as items. The main player's month sign word marks signed
 * days with bit day - 1, and the last sign time tells whether today is already done. _signGiftBit
 * caches that word and is reread before each count or lookup. Make-up signing asks for
 * confirmation through ConsumeNoticeLogic, with a cost from CommercialLogic, before it sends the
 * request.
 */
using System;

using Data;

using Engine.Pool;

using Module;

using UnityEngine;

using World;
using AoI = World.AoI;

using Game.UI;

namespace Game.GameLogic
{
    public class SignGiftLogic : WelfareBaseCore
    {
        private SignGiftPage _signGiftPage;
        /// <summary>
        /// Cached copy of the month sign word; UpdateOneSignGift compares new values against it.
        /// </summary>
        private int _signGiftBit;

        public SignGiftLogic()
        {

        }

        public void SetWelfarePage(SignGiftPage signGiftPage)
        {
            _signGiftPage = signGiftPage;
        }

        public override void OnEnter()
        {
            UpdataAllGiftItem();
        }

        /// <summary>
        /// Rebuilds the whole month, and the page must be set because it is used here without a
        /// null check. If any day's data cannot be built, the method returns at once and leaves
        /// later days, the sign count, the make-up count and the button as they were.
        /// </summary>
        public void UpdataAllGiftItem()
        {
            SetTitle();
            _signGiftPage.RestartEquipQualityFX();
            _signGiftPage.RemoveAllSignGiftItem();

            // Returns -1 when the month has no sign group, and in that case the loop adds nothing.
            int maxGiftCount = GetCurMounthDays();
            for (int i = 0; i < maxGiftCount; ++i)
            {
                SignGiftItemData signItemData = SimplePool<SignGiftItemData>.FromPool();
                signItemData = PrepareGiftItemData((UInt32)(i + 1), signItemData);
                if (signItemData == null)
                {
                    return;
                }

                _signGiftPage.AddSignGiftItem(signItemData);
            }

            UpdateSignText();
            UpdateRetroactiveCount();
            UpdateSignButton();
        }

        public void UpdateOneSignGift(int newGainSignGiftBit)
        {
            if (_signGiftBit == newGainSignGiftBit)
            {
                return;
            }

            // The changed bits are computed once before the loop. Reading player data inside the
            // loop overwrites _signGiftBit but does not change which days are visited. For
            // example, cached 0b0011 and new 0b0111 differ only in bit 2, so only day 3 is
            // refreshed.
            int changedGiftBit = _signGiftBit ^ newGainSignGiftBit;
            for (int bitIndex = 0; bitIndex < 32; ++bitIndex)
            {
                if (BitHelper.CheckBit(changedGiftBit, 1 << bitIndex) != 0)
                {
                    SignGiftItemData signItemData = SimplePool<SignGiftItemData>.FromPool();
                    signItemData = PrepareGiftItemData((UInt32)(bitIndex + 1), signItemData);
                    if (signItemData == null)
                    {
                        return;
                    }

                    _signGiftPage.UpdateSignGiftItem(signItemData);
                    UpdateSignButton();
                    UpdateRetroactiveCount();
                    UpdateSignText();
                }
            }
        }

        private void UpdateSignGiftBit()
        {
            _signGiftBit = (int)AoI.MainPlayer.Instance().GetMonthSign();
        }

        private int GetCurMounthDays()
        {
            int curMonth = WorldSingleton<ServerTime>.Instance().GetDateTime().Month;
            SignGiftGroup signGroup = SignGiftData.Instance().GetSignGiftGroup((UInt32)curMonth);
            if (signGroup == null)
            {
                return -1;
            }

            return signGroup.GetGroupCount();
        }

        /// <summary>
        /// Fills a pooled item for one day of the current month; returns null if the day has no
        /// template or its reward item template is missing.
        /// </summary>
        private SignGiftItemData PrepareGiftItemData(UInt32 dayTime, SignGiftItemData data)
        {
            string icon = string.Empty;
            string quality = string.Empty;
            string qualityFX = string.Empty;
            string restNumStr = string.Empty;
            string timeDesc = string.Empty;
            UInt32 giftID = 0;

            SignGiftTemplate tempInst = GetSignGiftTemplate(dayTime);
            if (tempInst == null)
            {
                return null;
            }

            restNumStr = string.Format("{0}", tempInst.RewardValue);

            // Reward types 3 and 4 name an item directly by RewardID and get a quality effect.
            // Every other type is shown as a currency item whose ID comes from REWARD_ITEMID, with
            // no quality effect.
            switch (tempInst.RewardType)
            {
                case 3:
                case 4:
                    {
                        ItemTemplate itemInst = ItemTemplateData.Instance().GetItemTemplate(tempInst.RewardID, true);
                        if (itemInst == null)
                        {
                            return null;
                        }

                        icon = itemInst.Icon;
                        quality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemInst.Quality];
                        qualityFX = GlobalStringData.ITEM_QUALITY_FX[(int)itemInst.Quality];

                        giftID = tempInst.RewardID;
                    }
                    break;
                default:
                    UInt32 moneyItemid = GlobalValueData.REWARD_ITEMID[GetGiftTypeByRewardType(tempInst.RewardType)];
                    ItemTemplate money = ItemTemplateData.Instance().GetItemTemplate(moneyItemid, true);
                    if (money == null)
                    {
                        return null;
                    }

                    icon = money.Icon;
                    quality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)money.Quality];
                    giftID = moneyItemid;
                    break;
            }

            timeDesc = string.Format(GlobalStringData.WELFARE_SIGN_DAY, dayTime);

            data.giftID = giftID;
            data.hasTaken = HasSigninInDay((int)dayTime);
            data.icon = icon;
            data.quality = quality;
            data.qualityFX = qualityFX;
            data.time = timeDesc;
            // rewardID carries the day number, not the reward's ID.
            data.rewardID = dayTime;
            data.count = restNumStr;

            return data;
        }

        /// <summary>
        /// Maps reward type 1 to index 8 and type 2 to index 0 of REWARD_ITEMID; unknown types are
        /// logged and fall back to index 0.
        /// </summary>
        private int GetGiftTypeByRewardType(int rewardType)
        {
            int type = 0;
            switch (rewardType)
            {
                case 1:
                    type = 8;
                    break;
                case 2:
                    type = 0;
                    break;
                default:
                    Log.Error("SignGiftLogic.GetGiftTypeByRewardType can not find type:" + rewardType);
                    break;
            }

            return type;
        }

        /// <summary>
        /// Counts the set bits across all 32 bits; for example, 0b1011 gives 3.
        /// </summary>
        private int GetSignCount(int newGainSignGiftBit)
        {
            int count = 0;
            for (int bitIndex = 0; bitIndex < 32; ++bitIndex)
            {
                if (BitHelper.CheckBitIndex(newGainSignGiftBit, bitIndex) != 0)
                {
                    ++count;
                }
            }

            return count;
        }

        private void UpdateSignText()
        {
            UpdateSignGiftBit();
            int signCount = GetSignCount(_signGiftBit);

            string signCountText = string.Format(GlobalStringData.WELFARE_SIGN_COUNT, signCount);
            _signGiftPage.SetSignCount(signCountText);
        }

        /// <summary>
        /// Make-up signs left are today's day of the month, minus the days already signed, minus
        /// one more if today is not yet signed, since today can still be signed normally. For
        /// example, on day 10 with 6 days signed and today open, 10 - 6 - 1 = 3.
        /// </summary>
        private int GetRetroactiveCount()
        {
            ServerTime serverTime = WorldSingleton<ServerTime>.Instance();
            int todayDay = serverTime.GetDateTime().Day;

            UpdateSignGiftBit();
            int retroactiveCount = todayDay - GetSignCount(_signGiftBit);
            if (!HasSignin())
            {
                retroactiveCount--;
            }

            return retroactiveCount;
        }

        public void UpdateRetroactiveCount()
        {
            if (_signGiftPage != null)
            {
                int retroactiveCount = GetRetroactiveCount();
                string retroactiveCountStr = string.Format("{0}", retroactiveCount);
                _signGiftPage.SetRetroactiveCount(retroactiveCountStr);
            }
        }

        /// <summary>
        /// Day numbers are 1-based, so day 1 is bit 0.
        /// </summary>
        private bool HasSigninInDay(int dayIndex)
        {
            UpdateSignGiftBit();

            return BitHelper.CheckBitIndex(_signGiftBit, dayIndex - 1) != 0;
        }

        private void SetTitle()
        {
            ServerTime serverTime = WorldSingleton<ServerTime>.Instance();
            UInt32 curMonth = (UInt32)serverTime.GetDateTime().Month;
            string title = string.Format(GlobalStringData.WELFARE_SIGN_GIFT_TITLE, curMonth);
            _signGiftPage.SetTitle(title);
        }

        private SignGiftTemplate GetSignGiftTemplate(UInt32 dayTime)
        {
            int month = WorldSingleton<ServerTime>.Instance().GetDateTime().Month;
            SignGiftTemplate signInfo = SignGiftData.Instance().GetSignGiftTemplate((UInt32)month, dayTime);
            return signInfo;
        }

        /// <summary>
        /// Once today is signed, the button is disabled and shows the signed title; otherwise it is
        /// enabled and shows the sign title.
        /// </summary>
        public void UpdateSignButton()
        {
            if (HasSignin())
            {
                _signGiftPage.SetSignInButtonTitle(GlobalStringData.WELFARE_HAS_SIGN);
                _signGiftPage.SetSignInButton(false);
            }
            else
            {
                _signGiftPage.SetSignInButtonTitle(GlobalStringData.WELFARE_SIGN);
                _signGiftPage.SetSignInButton(true);
            }
        }

        /// <summary>
        /// Does nothing unless client pre-checks are enabled. Otherwise it refuses with message
        /// 6906 when no make-up signs remain, prices the next make-up sign (addCount + 1) for
        /// action 43, and shows a confirmation whose callback is OnRequstRetroactive.
        /// </summary>
        public void RequestRetroactive()
        {
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return;
            }

            if (GetRetroactiveCount() <= 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(6906, null, null, null);
                return;
            }

            SystemInfoArgs infoArgs = new SystemInfoArgs(1);
            int addCount = (int)AoI.MainPlayer.Instance().GetAddSignCount();
            int consumeValue = CommercialLogic.Instance().GetActionConsumeValue(43, addCount + 1);
            infoArgs.SetValue(0, consumeValue);

            bool hasEnough = CommercialLogic.Instance().CheckActionConsume(43, addCount + 1, false);
            ConsumeNoticeLogic.Instance().ShowConsumeNotice(
                    4, hasEnough, 6902, infoArgs, OnRequstRetroactive);
        }

        /// <summary>
        /// With pre-checks on, the cost is checked again with the third argument true, and the
        /// action is logged before the request; with pre-checks off, the request is sent directly.
        /// </summary>
        private void OnRequstRetroactive()
        {
            int addCount = (int)AoI.MainPlayer.Instance().GetAddSignCount();
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CommercialLogic.Instance().CheckActionConsume(43, addCount + 1, true))
                {
                    return;
                }

                CommercialLogic.Instance().LogActionEvent(65033, 43, addCount + 1);
            }

            WelfareLogic.Instance().RequestAddSingIn();
        }

        public bool HasSignin()
        {
            // Signed today means the last sign time falls within today by server time.
            UInt32 lastSignTime = AoI.MainPlayer.Instance().GetSignTime();
            return WorldSingleton<ServerTime>.Instance().IsInToday((int)lastSignTime);
        }

        /// <summary>
        /// The red point stays on until today's sign-in is done.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            return !HasSignin();
        }
    }
}
