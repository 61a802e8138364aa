/*
 * Extends the base score dialog with a list of per-player scores keyed by role ID. Awake attaches
 * a UIListCtrl to the list child. When the template item exists, it gives the list a listener that
 * builds BattleFieldScoreListItem rows from BattleFieldScoreListItemData. Its expand handler
 * passes false where the base passes true, and Clear empties the list after clearing the labels.
 */
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class ActivityDetailScoreDialog : ActivityBaseScoreDialog
    {
        private UIListCtrl m_controlScoreList = null;

        public ActivityDetailScoreDialog()
            : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this.m_controlScoreList = this.AddComponentToChild<UIListCtrl>("Container/ScoreList", true);
            UnityEngine.GameObject obj = this.GetChildObject("Container/ScoreList/ListItem", true);
            // Both the list control and its template row are needed; if either is missing, no
            // listener is set.
            if (null != this.m_controlScoreList &&
				null != obj)
            {
                this.m_controlScoreList.SetListener(new ListCtrlListener<BattleFieldScoreListItem, 
					BattleFieldScoreListItemData>(obj, this.m_controlScoreList.gameObject));
            }
        }

        protected override void OnExpandButtonClicked()
        {
            ActivityGameLevelLogic.Instance().OnClickExpandButton(false);
        }

        /// <summary>
        /// Adds or updates by role ID: a role already in the list has its row updated in place, so
        /// repeated reports for one role don't create a second row.
        /// </summary>
        public void AddScore(BattleFieldScoreListItemData data)
        {
            if (null != this.m_controlScoreList)
            {
                int id = this.m_controlScoreList.GetItemIndexByUserData(data.roleID, false);
                if (-1 == id)
                {
                    this.m_controlScoreList.AddItem(data, data.roleID);
                }
                else
                {
                    this.m_controlScoreList.UpdateItemAt(id, data);
                }
            }
        }

        public void RemoveAllScore()
        {
            if (null != this.m_controlScoreList)
            {
                m_controlScoreList.RemoveAllItem();
            }
        }

        public override void Clear()
        {
            base.Clear();

            RemoveAllScore();
        }
    }
}
