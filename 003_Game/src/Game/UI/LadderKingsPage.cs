/*
 * Top-three ladder page. Awake caches the tip, own-rank and reward labels, hooks the billboard
 * button to LadderLogic, and collects up to three KingItem panels named "KingItem1" to
 * "KingItem3", all hidden at first. SetKingItem fills and shows one panel by index, ClearKing
 * blanks and hides them all, and GetAvatarContainer returns a panel's avatar object. KingItem
 * wraps one panel's rank, name and combat labels and its avatar container.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.UI
{
    public class LadderKingsPage : UIPage
    {
        private UILabel mTipsInfoLabel;
        private UILabel mRankingLabel;
        private UILabel mRewardLabel;

        private UIButton mBillboardButton;

        private List<KingItem> mKingArray;

        public LadderKingsPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mTipsInfoLabel = this.GetChild<UILabel>("TipsInfo", true);
            mRankingLabel = this.GetChild<UILabel>("MyRank", true);
            mRewardLabel = this.GetChild<UILabel>("Reward", true);
            mBillboardButton = this.GetChild<UIButton>("BillboardButton", true);

            // Missing panels are skipped, so the list can hold fewer than three and the indices
            // shift: if KingItem2 is absent, index 1 refers to KingItem3.
            mKingArray = new List<KingItem>(3);
            for(int i = 0; i < 3; ++i)
            {
                // i + 1 makes the child names one-based: when i is 0, the lookup is
                // "KingContainer/KingItem1".
                KingItem kingItem = this.AddComponentToChild<KingItem>(string.Format("KingContainer/KingItem{0}", i + 1), true);
                if(kingItem == null)
                {
                    continue;
                }

                // Each panel starts hidden and becomes visible only when SetKingItem fills it.
                kingItem.isVisible = false;

                mKingArray.Add(kingItem);
            }

            if(mBillboardButton != null)
            {
                EventDelegate.Add(mBillboardButton.onClick, OnBillboardButtonClicked);
            }
        }

        /// <summary>
        /// Returns null for a null list or for an index outside 0 to Count - 1, so the public
        /// callers can ignore bad indices instead of throwing.
        /// </summary>
        private KingItem GetKingItem(int index)
        {
            if(mKingArray == null)
            {
                return null;
            }

            if(index < 0 || index >= mKingArray.Count)
            {
                return null;
            }

            return mKingArray[index];
        }

        /// <summary>
        /// Null when the index is out of range, or when the panel's "AvatarContainer" child was not
        /// found.
        /// </summary>
        public GameObject GetAvatarContainer(int index)
        {
            KingItem kingItem = GetKingItem(index);
            if(kingItem == null)
            {
                return null;
            }

            return kingItem.GetAvatarContainer();
        }

        /// <summary>
        /// An out-of-range index is ignored silently; a valid panel is made visible before its
        /// labels are set.
        /// </summary>
        public void SetKingItem(int index, string rank, string name, string combatValue)
        {
            KingItem kingItem = GetKingItem(index);
            if(kingItem == null)
            {
                return;
            }

            kingItem.isVisible = true;
            kingItem.SetRank(rank);
            kingItem.SetName(name);
            kingItem.SetCombatValue(combatValue);
        }

        /// <summary>
        /// Hides every panel and empties its labels, so refilling the page with fewer entries
        /// leaves no old ranking showing.
        /// </summary>
        public void ClearKing()
        {
            foreach(KingItem kingItem in mKingArray)
            {
                if(kingItem == null)
                {
                    continue;
                }

                kingItem.isVisible = false;
                kingItem.SetRank(string.Empty);
                kingItem.SetName(string.Empty);
                kingItem.SetCombatValue(string.Empty);
            }
        }

        void OnBillboardButtonClicked()
        {
            GameLogic.LadderLogic.Instance().OnClickedBillboardButton();
        }

        public void SetTipInfo(string info)
        {
            if(mTipsInfoLabel != null)
            {
                mTipsInfoLabel.text = info;
            }
        }

        public void SetMyRank(string rank)
        {
            if(mRankingLabel != null)
            {
                mRankingLabel.text = rank;
            }
        }
        public void SetReward(string reward)
        {
            if(mRewardLabel != null)
            {
                mRewardLabel.text = reward;
            }
        }
    }

    /// <summary>
    /// One top-three panel: it finds its rank, name and combat labels and its avatar container
    /// object by child name in Awake. Each setter skips a label that was not found.
    /// </summary>
    public class KingItem : Engine.UI.UIComponent
    {
        private UILabel mRankingLabel;
        private UILabel mNameLabel;
        private UILabel mCombatValueLabel;

        private GameObject mAvatarContainer;

        public KingItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mRankingLabel = this.GetChild<UILabel>("Rank", true);
            mNameLabel = this.GetChild<UILabel>("RoleName", true);
            mCombatValueLabel = this.GetChild<UILabel>("RoleCombat", true);

            mAvatarContainer = this.GetChildObject("AvatarContainer", true);
        }

        public GameObject GetAvatarContainer()
        {
            return mAvatarContainer;
        }

        public void SetRank(string rank)
        {
            if(mRankingLabel != null)
            {
                mRankingLabel.text = rank;
            }
        }

        public void SetName(string name)
        {
            if(mNameLabel != null)
            {
                mNameLabel.text = name;
            }
        }

        public void SetCombatValue(string combatValue)
        {
            if(mCombatValueLabel != null)
            {
                mCombatValueLabel.text = combatValue;
            }
        }
    }
}
