/*
 * Page that shows one leaderboard activity: its name, time, rules and countdown, a ranked list of
 * players, and the local player's own rank, score, activity name and gift rewards. Awake sets the
 * reward asset path before the GiftIconPage base runs. It then finds the labels, attaches a
 * UIDigitCountDown and a UIListCtrl, and gives the list a BillboardActivityListItem template. Rank
 * rows are keyed by their rank, so AddRank and UpdateRank must be given the same rank for the same
 * row. Every setter skips its work when its child was not found.
 */
using System;
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class BillboardActivityPage : GiftIconPage
    {
        private UILabel m_time = null;
        private UILabel m_rule = null;
        private UIDigitCountDown m_countDown = null;
        private UILabel m_activityName = null;
        private UIListCtrl m_rankList = null;
        private UILabel m_myRank = null;
        private UILabel m_myScore = null;
        private UILabel m_myActivityName = null;

        public BillboardActivityPage()
            : base()
        {
        }

        protected override void Awake()
        {
            // Assigned before base.Awake, so any use of assetName during the base class's Awake
            // already gets this path.
            assetName = "MyInfo/RewardItem";
            base.Awake();

            m_time = GetChild<UILabel>("ActivityTime", true);
            m_rule = GetChild<UILabel>("Rule", true);
            m_countDown = AddComponentToChild<UIDigitCountDown>("CountDown", true);

            m_activityName = GetChild<UILabel>("ActivityName", true);

            m_rankList = AddComponentToChild<UIListCtrl>("BillboardPanel/Grid", true);
            if (null != m_rankList)
            {
                GameObject rankItem = GetChildObject("BillboardPanel/Grid/ListItem", true);
                if (null != rankItem)
                {
                    // Only set when the template row exists; without it the list control has no
                    // listener to build rows.
                    m_rankList.SetListener(new ListCtrlListener<BillboardActivityListItem, BillboardActivityListItemData>(rankItem, m_rankList.gameObject));
                }
            }

            m_myRank = GetChild<UILabel>("MyInfo/Rank", true);
            m_myScore = GetChild<UILabel>("MyInfo/Score", true);
            m_myActivityName = GetChild<UILabel>("MyInfo/ActivityName", true);
        }

        /// <summary>
        /// Passes the remaining time straight to the countdown component, which handles display and
        /// ticking.
        /// </summary>
        public void SetCountDown(int iTime)
        {
            if (null != m_countDown)
            {
                m_countDown.SetRemainTime(iTime);
            }
        }

        public void SetActivityTime(string szTime)
        {
            if (null != m_time)
            {
                m_time.text = szTime;
            }
        }

        public void SetRule(string szText)
        {
            if (null != m_rule)
            {
                m_rule.text = szText;
            }
        }

        public void SetActivityName(string szName)
        {
            if (null != m_activityName)
            {
                m_activityName.text = szName;
            }
        }

        public void SetMyActivityName(string szName)
        {
            if (null != m_myActivityName)
            {
                m_myActivityName.text = szName;
            }
        }

        public void RemoveAllRank()
        {
            if (null != m_rankList)
            {
                m_rankList.RemoveAllItem();
            }
        }

        /// <summary>
        /// Keys the row by its rank, the value UpdateRank later looks up.
        /// </summary>
        public void AddRank(BillboardActivityListItemData rankItemData)
        {
            if (null != m_rankList)
            {
                m_rankList.AddItem(rankItemData, rankItemData.rank);
            }
        }

        /// <summary>
        /// Updates only an existing row with the same rank; an unknown rank is dropped, while the
        /// gold boss rank views add a row in that case.
        /// </summary>
        public void UpdateRank(BillboardActivityListItemData rankItemData)
        {
            if (null != m_rankList)
            {
                int index = m_rankList.GetItemIndexByUserData(rankItemData.rank);
                if (index >= 0)
                {
                    m_rankList.UpdateItemAt(index, rankItemData);
                }
            }
        }

        public void SetMyRank(string szRank)
        {
            if (null != m_myRank)
            {
                m_myRank.text = szRank;
            }
        }

        public void SetMyScore(string szScore)
        {
            if (null != m_myScore)
            {
                m_myScore.text = szScore;
            }
        }

        /// <summary>
        /// Clears the page's reward icons before requesting the new gift's contents with this page
        /// as the listener, so switching gifts does not keep icons from the previous one.
        /// </summary>
        public void SetMyDynamicGift(UInt32 iDynamicGiftID)
        {
            // 物品描述
            RemoveAllReward();

            GiftLogic.GetDynamicGiftContent(iDynamicGiftID, this);
        }
    }
}
