/*
 * Login gift tab for gift type 9, built on SortGiftLogic. Both the right to a gift and whether it
 * was claimed come from the main player's login data word: bit index n marks condition n as
 * earned, and bit index 16 + n marks it as claimed. UpdateOneLoginGift compares two such words and
 * refreshes only the gifts whose claimed bit changed.
 */
using System;

using Module;

using UnityEngine;

using World;
using Data;

using Game.UI;
using AoI = World.AoI;

namespace Game.GameLogic
{
    public class LoginGiftLogic : SortGiftLogic
    {
        /// <summary>
        /// Offset from a condition's earned bit to its claimed bit in the login data.
        /// </summary>
        public const int HAS_GAIN_GIFT_START_INDEX = 16;

        private GiftBasePage _loginPage;

        public LoginGiftLogic()
            : base(9)
        {

        }

        public void SetWelfarePage(GiftBasePage loginPage)
        {
            SetGiftPage(loginPage);
            _loginPage = loginPage;
        }

        protected override string GetGiftTitle()
        {
            return GlobalStringData.WELFARE_LOGIN_GIFT_TITLE;
        }

        protected override string GetConditionText(GiftTemplate giftInst)
        {
            return string.Format(GlobalStringData.WELFARE_LOGIN, giftInst.GetCondition);
        }

        public override bool HasGainPrivilege(UInt32 condition)
        {
            return BitHelper.CheckBitIndex(AoI.MainPlayer.Instance().GetLoginData(), (int)condition) != 0;
        }

        public void UpdateOneLoginGift(UInt32 oldGainBit, UInt32 newGainBit)
        {
            UInt32 changedBit = oldGainBit ^ newGainBit;
            // The group is fetched only so the method can stop early when this gift type has no
            // data.
            GiftGroup group = GetGiftGroup(_giftType);
            if (group == null)
            {
                return;
            }

            // Walks bits 17 to 31, because bit 16 itself is skipped by the check below. Each
            // changed bit maps to condition bitIndex - 16, and conditions 1 to 7 are refreshed;
            // for example, a change in bit 18 refreshes condition 2, while bits 24 and up are
            // logged and skipped.
            for (int bitIndex = HAS_GAIN_GIFT_START_INDEX; bitIndex < 32; ++bitIndex)
            {
                if (bitIndex <= HAS_GAIN_GIFT_START_INDEX)
                {
                    continue;
                }

                if (BitHelper.CheckBit(changedBit, 1U << bitIndex) != 0)
                {
                    UInt32 condition = (UInt32)(bitIndex - HAS_GAIN_GIFT_START_INDEX);

                    if (condition > 7)
                    {
                        Log.Error("LoginGiftLogic.UpdateOneLoginGift index out of range:" + condition);
                        continue;
                    }

                    UpdateOneGiftByCondition(condition);
                }
            }
        }

        public override bool HasGainGift(UInt32 conditon)
        {
            return BitHelper.CheckBitIndex(AoI.MainPlayer.Instance().GetLoginData(), (int)conditon + HAS_GAIN_GIFT_START_INDEX) != 0;
        }

        protected override void DoRequestGetGift(UInt32 condition)
        {
            WelfareLogic.Instance().RequestLoginGift(condition);
        }

        public override bool IsShowRedPoint()
        {
            // Checks conditions 1 to 7 directly instead of iterating the gift group as the base
            // class does.
            for (uint condIndex = 1; condIndex <= 7; ++condIndex)
            {
                if (CanGainGift(condIndex))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
