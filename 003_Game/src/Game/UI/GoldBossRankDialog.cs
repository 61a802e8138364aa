/*
 * Dialog listing damage rankings with the local player's rank and score. Awake creates the list
 * control only when the template row exists; without it every list method does nothing. Rows use
 * DamageRankListItem and are keyed by rankIndex. UpdateDamageRank updates the row with that key,
 * or logs an error and adds the row when none exists, so an update is never dropped.
 */
using System.Collections.Generic;

using UnityEngine;

using Engine.Pool;
using Engine.UI;
using Module;
using Game.GameLogic;

namespace Game.UI
{
    public class GoldBossRankDialog : Dialog
    {
        private UIListCtrl m_rankList = null;
        private UILabel m_myRankLabel = null;
        private UILabel m_myScoreLabel = null;

        public GoldBossRankDialog():base()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            GameObject rankItem = GetChildObject("RankPanel/List/ListItem", true);
            // The list control is attached only inside this check, so m_rankList stays null when
            // the template row is missing.
            if (null != rankItem)
            {
                m_rankList = AddComponentToChild<UIListCtrl>("RankPanel/List", true);
                ListCtrlListener<DamageRankListItem, DamageRankListItemData> listener =
                    new ListCtrlListener<DamageRankListItem, DamageRankListItemData>(rankItem, m_rankList.gameObject);
                m_rankList.SetListener(listener);
            }

            m_myRankLabel = GetChild<UILabel>("MyRank", true);
            m_myScoreLabel = GetChild<UILabel>("MyScore", true);
        }

        public void SetMyScore(string szScore)
        {
            if (null != m_myScoreLabel)
            {
                m_myScoreLabel.text = szScore;
            }
        }

        public void SetMyRank(string szRank)
        {
            if (null != m_myRankLabel)
            {
                m_myRankLabel.text = szRank;
            }
        }

        public void RemoveAllRank()
        {
            if (null != m_rankList)
            {
                m_rankList.RemoveAllItem();
            }
        }

        public void AddRank(DamageRankListItemData data)
        {
            if (null != m_rankList)
            {
                // The rankIndex becomes the row's key; RemoveRank and UpdateDamageRank find rows
                // by it.
                m_rankList.AddItem(data, data.rankIndex);
            }
        }

        /// <summary>
        /// Removes the row whose user data matches the rank index used as its key in AddRank.
        /// </summary>
        public void RemoveRank(int rankIndex)
        {
            if (null != m_rankList)
            {
                m_rankList.RemoveItemByUserData(rankIndex);
            }
        }

        public void UpdateDamageRank(DamageRankListItemData data)
        {
            if (null != m_rankList)
            {
                int index = m_rankList.GetItemIndexByUserData(data.rankIndex);
                // A missing row is logged and then added; an update for rankIndex 5 before any
                // AddRank with 5 creates that row.
                if (index == -1)
                {
                    Module.Log.Error("GoldBossRankDialog.UpdateDamageRank fatal error");
                    AddRank(data);
                    return;
                }

                m_rankList.UpdateItemAt(index, data);
            }
        }
    }
}
