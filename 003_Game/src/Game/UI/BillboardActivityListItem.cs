/*
 * One leaderboard row showing rank, role name and score, plus the reward icons inherited from
 * GiftIconListItem. Assign writes the labels and clears any icons left from the row's previous
 * data. It then asks GiftLogic to fill this row with the contents of the entry's dynamic gift,
 * passing the row itself as the listener.
 */
using Engine.UI;
using UnityEngine;

using Game.GameLogic;

namespace Game.UI
{
    public class BillboardActivityListItem : GiftIconListItem, IItemGiftIconListener, IListItemListener<BillboardActivityListItemData>
    {
        private UILabel m_rank = null;
        private UILabel m_roleName = null;
        private UILabel m_score = null;

        public BillboardActivityListItem() :
            base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            m_rank = GetChild<UILabel>("Rank", true);
            m_roleName = GetChild<UILabel>("RoleName", true);
            m_score = GetChild<UILabel>("Score", true);
        }

        public void Assign(BillboardActivityListItemData data)
        {
            if (null != m_rank)
            {
                m_rank.text = data.rank.ToString();
            }

            if (null != m_roleName)
            {
                m_roleName.text = data.roleName;
            }

            if (null != m_score)
            {
                m_score.text = data.score;
            }

            // 物品描述
            RemoveAllReward();

            // Rows are reused for different entries, so the old icons are removed before the new
            // gift's contents are requested.
            GiftLogic.GetDynamicGiftContent(data.dynamicGiftID, this);
        }
    }
}
