/*
 * Full battlefield score dialog. On top of the shared score labels, it has a per-player score list
 * inside a Container widget and two buttons that ask BattleFieldLogic to show the blue or red
 * team. AddScore keys each row by role id, so a repeated report for one player updates that row
 * instead of adding another. ShowContainer toggles the whole list area.
 */
using Engine;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    public class BattleFieldScoreDialog : BattleFieldBaseScoreDialog
    {
        private ListCtrlListener<BattleFieldScoreListItem, BattleFieldScoreListItemData> m_listenScore;
        private UIListCtrl  m_scoreList;
        private UIWidget    container;

        private UIButton    btnShowBlueScore;
        private UIButton    btnShowRedScore;


        public BattleFieldScoreDialog():
            base()
        {

        }

        override protected void Awake()
        {
            base.Awake();
            m_scoreList = AddComponentToChild<UIListCtrl>("Container/ScoreList", true);
            GameObject li = GetChildObject("Container/ScoreList/ListItem", true);
            m_listenScore = new ListCtrlListener<BattleFieldScoreListItem, BattleFieldScoreListItemData>(li, m_scoreList.gameObject);
            m_scoreList.SetListener(m_listenScore);
            

            container = GetChild<UIWidget>("Container", true);
            btnShowBlueScore = GetChild<UIButton>("ShowBlueScore", true);
            btnShowRedScore = GetChild<UIButton>("ShowRedScore", true);

            if (btnShowBlueScore != null)
            {
                EventDelegate.Add(btnShowBlueScore.onClick, OnShowBlueScore);
            }
            if (btnShowRedScore != null)
            {
                EventDelegate.Add(btnShowRedScore.onClick, OnShowRedScore);
            }
        }

        private void OnShowRedScore()
        {
            Game.GameLogic.BattleFieldLogic.Instance().OnTriggerShowRedTeam();
        }

        private void OnShowBlueScore()
        {
            Game.GameLogic.BattleFieldLogic.Instance().OnTriggerShowBlueTeam();
        }

        public void ShowContainer(bool bShow)
        {
            if(container != null)
            {
                // Hides or shows the Container widget, which holds the score list.
                container.isVisible = bShow;
            }
        }

        public void RemoveAllScore()
        {
            if (m_scoreList != null)
            {
                m_scoreList.RemoveAllItem();
            }
        }

        public void AddScore(BattleFieldScoreListItemData info)
        {
            if (m_scoreList != null)
            {
                // roleID is a ulong, so the boxed key unboxes correctly in
                // BattleFieldScoreListItemData.IsUserDataEqual. Example: a second report for role
                // 1001 finds its row, say at index 2, and rewrites it through UpdateItemAt(2,
                // info).
                int index = m_scoreList.GetItemIndexByUserData(info.roleID, false);
                if (index == -1)
                {
                    m_scoreList.AddItem(info, info.roleID, false);
                }
                else
                {
                    m_scoreList.UpdateItemAt(index, info);
                }
            }   
        }
    }
}
