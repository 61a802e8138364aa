/*
 * Row view and pooled record for one player's battlefield score. Rank, name and score arrive as
 * ready-made strings. Assign copies them into their labels and skips any label not found. The list
 * matches the record by roleID, and the record goes back to the pool through ToPool.
 */
using Engine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    internal class BattleFieldScoreListItem : UIListItem, IListItemListener<BattleFieldScoreListItemData>
    {
        private UILabel labRank;
        private UILabel labRoleName;
        private UILabel labRoleScore;

        public BattleFieldScoreListItem():base()
        {
            
        }

        override protected void Awake()
        {
            base.Awake();
            labRank = GetChild<UILabel>("Rank", true);
            labRoleName = GetChild<UILabel>("RoleName", true);
            labRoleScore = GetChild<UILabel>("RoleScore", true);
        }

        public void Assign(BattleFieldScoreListItemData data)
        {
            if(labRank != null)
            {
                labRank.text = data.rank;
            }
            if(labRoleName != null)
            {
                labRoleName.text = data.roleName;
            }
            if(labRoleScore != null)
            {
                labRoleScore.text = data.roleScore;
            }
        }
    }

    public class BattleFieldScoreListItemData : SimplePool<BattleFieldScoreListItemData>, IListItemDataListener, IPool<BattleFieldScoreListItemData>
    {
        /// <summary>
        /// List key. IsUserDataEqual unboxes the key as ulong, so it must be boxed from a ulong,
        /// not from an int or long.
        /// </summary>
        public ulong roleID;
        public string rank;
        public string roleName;
        public string roleScore;

        public bool IsUserDataEqual(object inUserData)
        {
            return roleID == (ulong)inUserData;
        }
        public BattleFieldScoreListItemData Reset()
        {
            roleID = 0ul;
            rank = string.Empty;
            roleName = string.Empty;
            roleScore = string.Empty;
            return this;
        }
        public void ToPool()
        {
            BattleFieldScoreListItemData.ToPool(this);
        }
    }

}
