/*
 * Holds the damage ranking list, with one row per rank index, built from the
 * ListPanel/ItemList/ListItem template. If that template is missing, the list is never created and
 * every public method does nothing.
 */
using UnityEngine;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class TargetDamageRankDialog : Dialog
    {
        private UIListCtrl m_ccDamageRankList;

        public TargetDamageRankDialog()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();


            GameObject item = GetChildObject("ListPanel/ItemList/ListItem", true);
            if (item != null)
            {
                m_ccDamageRankList = this.AddComponentToChild<UIListCtrl>("ListPanel/ItemList", true);

                ListCtrlListener<DamageRankListItem, DamageRankListItemData> listenner =
                    new ListCtrlListener<DamageRankListItem, DamageRankListItemData>(item, m_ccDamageRankList.gameObject);
                m_ccDamageRankList.SetListener(listenner);
            }
        }

        public void RemoveAllRank()
        {
            if (m_ccDamageRankList != null)
            {
                m_ccDamageRankList.RemoveAllItem();
            }
        }

        public void AddDamageRank(DamageRankListItemData data)
        {
            if (m_ccDamageRankList != null)
            {
                // rankIndex is the row key that RemoveRank and UpdateDamageRank search for.
                m_ccDamageRankList.AddItem(data, data.rankIndex, false);
            }
        }

        public void RemoveRank(int rankIndex)
        {
            if (m_ccDamageRankList != null)
            {
                // Removes by rank key, not by list position.
                m_ccDamageRankList.RemoveItemByUserData(rankIndex, false);
            }
        }

        public void UpdateDamageRank(DamageRankListItemData data)
        {
            if (m_ccDamageRankList != null)
            {
                // Upsert: an unknown rankIndex is added as a new row; otherwise the existing row
                // is refreshed. Callers can therefore push every rank without tracking which rows
                // already exist.
                int index = m_ccDamageRankList.GetItemIndexByUserData(data.rankIndex, false);
                if (index == -1)
                {
                    AddDamageRank(data);
                }
                else
                {
                    m_ccDamageRankList.UpdateItemAt(index, data);
                }
            }
        }
    }
}
