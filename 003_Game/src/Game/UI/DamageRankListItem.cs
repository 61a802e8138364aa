/*
 * Fills one row of a damage ranking list from a pooled DamageRankListItemData. Awake looks up the
 * row's child widgets once, and Assign copies the data's rank, role name, score and two flags onto
 * them. Each widget is checked for null, so a row prefab may leave out any of them.
 */
using UnityEngine;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class DamageRankListItem : UIListItem, IListItemListener<DamageRankListItemData>
    {
        private UISprite m_ccRankSprite;
        private UILabel m_ccRankText;
        private UILabel m_ccRoleName;
        private UILabel m_ccScore;
        private UISprite m_ccTeam;
        private UISprite m_ccBelong;

        public DamageRankListItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // Both lookups use the child named Rank, so the rank string becomes a sprite name or
            // label text, depending on which widget that child carries.
            m_ccRankSprite = this.GetChild<UISprite>("Rank", false);
            m_ccRankText = this.GetChild<UILabel>("Rank", false);
            m_ccTeam = this.GetChild<UISprite>("Team", false);
            m_ccBelong = this.GetChild<UISprite>("Belong", false);
            m_ccRoleName = this.GetChild<UILabel>("RoleName", true);
            m_ccScore = this.GetChild<UILabel>("Score", false);


        }

        public void Assign(DamageRankListItemData data)
        {
            if (m_ccRankSprite != null)
            {
                m_ccRankSprite.spriteName = data.rank;
            }
            if (m_ccRankText != null)
            {
                m_ccRankText.text = data.rank;
            }

            if (m_ccTeam != null)
            {
                m_ccTeam.isVisible = data.isTeam;
            }

            if (m_ccBelong != null)
            {
                m_ccBelong.isVisible = data.isBelong;
            }
            if (m_ccRoleName != null)
            {
                m_ccRoleName.text = data.roleName;
            }
            if (m_ccScore != null)
            {
                m_ccScore.text = data.score;
            }

        }
    }
}
