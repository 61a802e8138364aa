/*
 * Page version of the damage ranking: a DamageRankListItem list keyed by rankIndex, the local
 * player's rank and score, and a button that asks GoldBossLogic to open the full ranking dialog.
 * As in the dialog, the list control exists only when the template row is found, and every list
 * method checks for its absence. UpdateDamageRank updates the row with the same rankIndex, or logs
 * an error and adds the row when no such row exists.
 */
using System.Collections.Generic;

using Engine.Pool;
using Engine.UI;

using UnityEngine;
using Utils;

using Module;
using Game.GameLogic;

namespace Game.UI
{
    public class GoldBossRankPage : UIPage
    {
        private UIListCtrl m_rankList = null;
        private UILabel m_myRank = null;
        private UILabel m_myScore = null;
        private UIButton m_openRankButton = null;

        public GoldBossRankPage():base()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            GameObject rankItem = GetChildObject("RankPanel/List/ListItem", true);
            if (null != rankItem)
            {
                // Attached only when the template row exists, so every list method below checks
                // m_rankList for null.
                m_rankList = AddComponentToChild<UIListCtrl>("RankPanel/List", true);
                ListCtrlListener<DamageRankListItem, DamageRankListItemData> listener =
                    new ListCtrlListener<DamageRankListItem, DamageRankListItemData>(rankItem, m_rankList.gameObject);
                m_rankList.SetListener(listener);
            }

            m_myRank = GetChild<UILabel>("MyRank", true);
            m_myScore = GetChild<UILabel>("MyScore", false);

            m_openRankButton = GetChild<UIButton>("OpenRank", true);
            if (null != m_openRankButton)
            {
                EventDelegate.Add(m_openRankButton.onClick, OnOpenRankButtonClicked);
            }
        }

        /// <summary>
        /// Opening the dialog is left to GoldBossLogic; this page only forwards the click.
        /// </summary>
        private void OnOpenRankButtonClicked()
        {
            GoldBossLogic.Instance().OpenGoldBossRankDialog();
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

        public void RemoveAllRank()
        {
            if (null != m_rankList)
            {
                m_rankList.RemoveAllItem();
            }
        }

        /// <summary>
        /// The rankIndex is the row's key, which RemoveRank and UpdateDamageRank use to find it.
        /// </summary>
        public void AddRank(DamageRankListItemData data)
        {
            if (null != m_rankList)
            {
                m_rankList.AddItem(data, data.rankIndex);
            }
        }

        /// <summary>
        /// Removes the row whose user data matches this rank index; an index with no row leaves the
        /// list as it was, as far as this code goes.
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
                // An update for a rank with no row falls back to AddRank after logging, so the row
                // is created rather than lost.
                if (index == -1)
                {
                    Module.Log.Error("GoldBossRankPage.UpdateDamageRank fatal error");
                    AddRank(data);
                    return;
                }

                m_rankList.UpdateItemAt(index, data);
            }
        }
    }
}
