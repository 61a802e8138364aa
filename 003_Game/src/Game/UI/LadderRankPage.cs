/*
 * Ladder ranking page. Awake attaches a UIListCtrl to the grid with a listener that builds
 * LadderRankPageItem rows from the "ListItem" template. It also caches the own-rank and reward
 * labels, the match and integral buttons and a digit countdown under the match button, and
 * collects up to three avatar containers. Clicks on match, on integral and on each row's challenge
 * button go to LadderLogic. Each row stores its rankID as user data, so a challenge click reports
 * which entry was chosen. LadderRankPageItemData is the pooled row record, keyed by rankID.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Game.UI
{
    public class LadderRankPage : UIPage
    {
        private Engine.UI.UIListCtrl mRankListCtrl;
        
        private UILabel mRankLabel;
        private UILabel mRewardLabel;
        private UILabel mMatchCountdownLabel;

        private UIButton mMatchButton;
        private UIButton mIntegralButton;

        private Engine.UI.UIDigitCountDown mCountdown;

        private List<GameObject> mAvatarContainerArray = null;

        public LadderRankPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mRankListCtrl = this.AddComponentToChild<Engine.UI.UIListCtrl>("SubPanel/Grid", true);
            GameObject itemObject = GetChildObject("SubPanel/Grid/ListItem", true);

            if (mRankListCtrl != null)
            {
                mRankListCtrl.SetListener(new Engine.UI.ListCtrlListener<LadderRankPageItem, LadderRankPageItemData>(itemObject, mRankListCtrl.gameObject));
            }

            mRankLabel = this.GetChild<UILabel>("MyRank", true);
            mRewardLabel = this.GetChild<UILabel>("Reward", true);
            // The match button's own text label is cached separately so SetCountDonwDisable can
            // switch between it and the countdown.
            mMatchCountdownLabel = this.GetChild<UILabel>("MatchButton/Label", true);

            mMatchButton = this.GetChild<UIButton>("MatchButton", true);
            mIntegralButton = this.GetChild<UIButton>("IntegralButton", true);
            
            // The countdown sits under the match button and takes turns with mMatchCountdownLabel
            // for visibility.
            mCountdown = this.AddComponentToChild<Engine.UI.UIDigitCountDown>("MatchButton/CountDown", true);

            // Missing "TargetPos" children are skipped, so the list may hold fewer than three and
            // later indices move down.
            mAvatarContainerArray = new List<GameObject>();
            for (int i = 0; i < 3; ++i )
            {
                GameObject avatarContainer = GetChildObject(string.Format("AvatarContainer/TargetPos{0}", i + 1), true);
                if(avatarContainer == null)
                {
                    continue;
                }
                
                mAvatarContainerArray.Add(avatarContainer);
            }

            if(mMatchButton != null)
            {
                EventDelegate.Add(mMatchButton.onClick, OnMatchButtonClicked);
            }

            if(mIntegralButton != null)
            {
                EventDelegate.Add(mIntegralButton.onClick, OnIntegralButtonClicked);
            }
        }

        /// <summary>
        /// Returns null for any index outside the collected containers; for example, index 2 gives
        /// null when only two TargetPos children exist.
        /// </summary>
        public GameObject GetAvatarContainer(int index)
        {
            if(mAvatarContainerArray == null)
            {
                return null;
            }

            if(index < 0 || index >= mAvatarContainerArray.Count)
            {
                return null;
            }

            return mAvatarContainerArray[index];
        }

        public void AddRankItem(LadderRankPageItemData itemData)
        {
            if(mRankListCtrl != null)
            {
                // rankID is the row key that LadderRankPageItemData.IsUserDataEqual later compares
                // against.
                mRankListCtrl.AddItem(itemData, itemData.rankID, false);
            }
        }

        public void UpdateRankItem(LadderRankPageItemData itemData)
        {
            if(mRankListCtrl != null)
            {
                int index = mRankListCtrl.GetItemIndexByUserData(itemData, true);

                mRankListCtrl.UpdateItemAt(index);
            }
        }

        /// <summary>
        /// Removal is by list position, not by rankID.
        /// </summary>
        public void RemoveRankItem(int index)
        {
            if(mRankListCtrl != null)
            {
                mRankListCtrl.RemoveItem(index);
            }
        }

        public void RemoveAllRankItem()
        {
            if(mRankListCtrl != null)
            {
                mRankListCtrl.RemoveAllItem();
            }
        }

        public void SetRoleRank(string rank)
        {
            if (mRankLabel != null)
            {
                mRankLabel.text = rank;
            }
        }

        public void SetRoleReward(string reward)
        {
            if(mRewardLabel != null)
            {
                mRewardLabel.text = reward;
            }
        }

        /// <summary>
        /// The flag is inverted: true disables the match button and false enables it again.
        /// </summary>
        public void SetButtonDisable(bool disable)
        {
            if(mMatchButton != null)
            {
                mMatchButton.isEnabled = !disable;
            }
        }

        /// <summary>
        /// True shows the countdown and hides the button label, and false does the reverse, so only
        /// one of the two is visible when both exist.
        /// </summary>
        public void SetCountDonwDisable(bool disable)
        {
            if(mCountdown != null)
            {
                mCountdown.isVisible = disable;
            }

            if(mMatchCountdownLabel != null)
            {
                mMatchCountdownLabel.isVisible = !disable;
            }
        }

        /// <summary>
        /// The remaining time goes straight to UIDigitCountDown, and its unit is decided there.
        /// </summary>
        public void SetCountDowm(int countdown)
        {
            if(mCountdown != null)
            {
                mCountdown.SetRemainTime(countdown);
            }
        }

        void OnMatchButtonClicked()
        {
            GameLogic.LadderLogic.Instance().OnClickedMatchButton();
        }

        void OnIntegralButtonClicked()
        {
            GameLogic.LadderLogic.Instance().OnClickedIntegralButton();
        }
    }

    /// <summary>
    /// One ranking row that shows rank, name and combat value and sends its challenge click, with
    /// the row's rankID, to LadderLogic.
    /// </summary>
    public class LadderRankPageItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<LadderRankPageItemData>
    {
        private UILabel mRankLabel;
        private UILabel mNameLabel;
        private UILabel mCombatValueLabel;

        private GameObject mAvatarContainer;
        
        private UIButton mChallengeButton;

        public LadderRankPageItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mRankLabel = this.GetChild<UILabel>("Rank", true);
            mNameLabel = this.GetChild<UILabel>("RoleName", true);
            mCombatValueLabel = this.GetChild<UILabel>("RoleCombat", true);

            mChallengeButton = this.GetChild<UIButton>("ChallengeButton", true);

            mAvatarContainer = GetChildObject("AvatarContainer/AvatarPos");

            if(mChallengeButton != null)
            {
                EventDelegate.Add(mChallengeButton.onClick, OnChallengeButtonClicked);
            }
        }

        /// <summary>
        /// rankID is saved as the row's user data for OnChallengeButtonClicked to read back; a row
        /// reused for another entry picks up the new rankID on its next Assign.
        /// </summary>
        public void Assign(LadderRankPageItemData itemData)
        {
            SetRank(itemData.rank);
            SetCombatValue(itemData.roleCombat);
            SetName(itemData.roleName);
            SetUserData(itemData.rankID);
        }

        void OnChallengeButtonClicked()
        {
            // The user data is unboxed as ushort, which matches the rankID type stored by Assign.
            GameLogic.LadderLogic.Instance().OnClickChallengeButton((ushort)GetUserData());
        }

        void SetRank(string rank)
        {
            if (mRankLabel != null)
            {
                mRankLabel.text = rank;
            }
        }

        void SetName(string name)
        {
             if (mNameLabel != null)
            {
                mNameLabel.text = name;
            }
        }

        void SetCombatValue(string combatValue)
        {
            if (mCombatValueLabel != null)
            {
                mCombatValueLabel.text = combatValue;
            }
        }
    }

    /// <summary>
    /// Pooled data for one ranking row, with rankID as the key for list lookups.
    /// </summary>
    public class LadderRankPageItemData : Engine.Pool.SimplePool<LadderRankPageItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<LadderRankPageItemData>
    {
        public ushort rankID;
        public string rank;
        public string roleName;
        public string roleCombat;

        public LadderRankPageItemData()
        {

        }

        /// <summary>
        /// Clears every field and returns this, so a pooled object can be reset and used in one
        /// expression.
        /// </summary>
        public LadderRankPageItemData Reset()
        {
            rankID = 0;
            rank = string.Empty;
            roleName = string.Empty;
            roleCombat = string.Empty;

            return this;
        }

        /// <summary>
        /// The tag must be a boxed ushort; a tag of any other type makes the cast throw instead of
        /// returning false.
        /// </summary>
        public bool IsUserDataEqual(object tag)
        {
            return rankID == (ushort)tag;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<LadderRankPageItemData>.ToPool(this);
        }
    }
}
