/*
 * Shared base for gift tabs that list a gift group ordered by claim state. Subclasses supply the
 * gift type, the title, the condition text and the claim right. The base decides claimed state
 * through GiftDataManager unless a subclass overrides it, builds item data for the page, and
 * routes claim button presses to a request. Full rebuilds go through PrepareGiftData, which
 * refills a pooled helper list sorted so unclaimed gifts come first, while
 * UpdateOneGiftByCondition refreshes a single item in place.
 */
using System;
using System.Collections.Generic;

using Data;

using Engine.Pool;

using UnityEngine;

using World;
using Game.UI;

namespace Game.GameLogic
{
    public abstract class SortGiftLogic : WelfareBaseCore
    {
        protected UInt16 _giftType;
        protected GiftBasePage _giftPage;

        protected abstract string GetGiftTitle();

        protected abstract string GetConditionText(GiftTemplate giftInst);

        public abstract bool HasGainPrivilege(UInt32 condition);

        /// <summary>
        /// Helpers in this list come from SimplePool and are returned to it on every rebuild.
        /// </summary>
        protected List<GiftTemplateSortHelper> _sortHelper = new List<GiftTemplateSortHelper>();

        public SortGiftLogic(UInt16 giftType)
        {
            _giftType = giftType;
        }

        public void SetGiftPage(GiftBasePage doubleGainPage)
        {
            _giftPage = doubleGainPage;
        }

        /// <summary>
        /// The tab is current only when the page exists, is shown, and WelfareLogic reports this
        /// object as its active logic.
        /// </summary>
        public override bool IsCurLogic()
        {
            return _giftPage != null
                && _giftPage.IsShow()
                && WelfareLogic.Instance().IsCurLogic(this);
        }

        protected void RemoveAllSortHelper()
        {
            foreach (GiftTemplateSortHelper sortHelper in _sortHelper)
            {
                SimplePool<GiftTemplateSortHelper>.ToPool(sortHelper);
            }
            _sortHelper.Clear();
        }

        /// <summary>
        /// Priority is the gift's index, plus 1000 if the gift is already claimed, so after sorting
        /// the unclaimed gifts come first and each part keeps group order. For example, indexes 0
        /// (claimed), 1 and 2 give 1000, 1 and 2, and sort as 1, 2, 0. Building stops at the first
        /// missing template.
        /// </summary>
        protected void PrepareGiftData()
        {
            RemoveAllSortHelper();
            GiftGroup giftGroup = GetGiftGroup(_giftType);
            for (int index = 0; index < giftGroup._GiftCount; ++index)
            {
                GiftTemplate giftInst = giftGroup.GetGiftTemplateByIndex(index);
                if (giftInst == null)
                {
                    return;
                }

                GiftTemplateSortHelper sortHelper = SimplePool<GiftTemplateSortHelper>.FromPool();
                sortHelper.giftTemplate = giftInst;
                bool hasGained = HasGainGift(giftInst.GetCondition);
                sortHelper.priority = hasGained ? (1000 + index) : index;
                _sortHelper.Add(sortHelper);
            }

            _sortHelper.Sort();
        }

        /// <summary>
        /// Content is rebuilt before the title. The title update runs even when the tab is not
        /// current, and it needs the page set.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
            UpdateAllGiftContent();
            UpdateTitle();
        }

        protected virtual void UpdateTitle()
        {
            _giftPage.SetWelfareTypeTitle(GetGiftTitle());
        }

        public virtual void UpdateAllGiftContent()
        {
            if (!IsCurLogic())
            {
                return;
            }

            if (_giftPage == null)
            {
                return;
            }

            PrepareGiftData();

            // Items are removed and added again in sorted order, which reorders the list on the
            // page.
            _giftPage.RemoveAllGiftItem();
            foreach (GiftTemplateSortHelper sortHelper in _sortHelper)
            {
                UpdateOneGift(sortHelper.giftTemplate, true);
            }
        }

        /// <summary>
        /// addItem chooses between appending a new row and updating an existing one; the button
        /// title shows whether the gift is still unclaimed.
        /// </summary>
        public virtual void UpdateOneGift(GiftTemplate giftInst, bool addItem)
        {
            ItemGiftTemplate giftTemplate = GetGiftTemplate(giftInst.GiftID);
            if (giftTemplate == null)
            {
                return;
            }

            GiftBaseItemData dailyItemData = GetItemGiftData(giftTemplate, giftInst.GetCondition);
            dailyItemData.info = GetConditionText(giftInst);

            dailyItemData.canGainReward = CanGainGift(giftInst.GetCondition);
            bool hasGained = HasGainGift(giftInst.GetCondition);
            dailyItemData.gainButtonTitle = GetGainButtonTitle(!hasGained);

            if (addItem)
            {
                _giftPage.AddGiftItem(dailyItemData);
            }
            else
            {
                _giftPage.UpdateGiftItem(dailyItemData);
            }
        }

        public virtual void UpdateOneGiftByCondition(UInt32 condition)
        {
            GiftGroup giftGroup = GetGiftGroup();
            if (giftGroup == null)
            {
                return;
            }

            GiftTemplate giftInst = giftGroup.GetGiftTemplateByCondition(condition);
            if (giftInst == null)
            {
                return;
            }

            UpdateOneGift(giftInst, false);
        }

        protected GiftGroup GetGiftGroup()
        {
            return GetGiftGroup(_giftType);
        }

        /// <summary>
        /// A gift is claimable when it is earned and not yet claimed.
        /// </summary>
        protected virtual bool CanGainGift(UInt32 condition)
        {
            return HasGainPrivilege(condition) && !HasGainGift(condition);
        }

        public virtual bool HasGainGift(UInt32 conditon)
        {
            return WorldSingleton<GiftDataManager>.Instance().HasGainGift(_giftType, conditon);
        }

        /// <summary>
        /// True if any gift in the group can be claimed now.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            GiftGroup giftGroup = GetGiftGroup();
            foreach (GiftTemplate giftInst in giftGroup._GiftInstList)
            {
                if (CanGainGift(giftInst.GetCondition))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The claim is checked again here, so a press on a gift that cannot be claimed shows
        /// message 6901 and sends nothing.
        /// </summary>
        public override void OnGainGiftButton(UInt32 giftRewardCondition)
        {
            base.OnGainGiftButton(giftRewardCondition);
            if (!CanGainGift(giftRewardCondition))
            {
                SystemInfoManager.Instance().ShowSystemInfo(6901, null, null, null);
                return;
            }

            DoRequestGetGift(giftRewardCondition);
        }

        /// <summary>
        /// The default request uses the gift type and the condition; LoginGiftLogic sends its own
        /// request instead.
        /// </summary>
        protected virtual void DoRequestGetGift(UInt32 rewardType)
        {
            WelfareLogic.Instance().RequestTakeGift(_giftType, rewardType);
        }
    }
}
