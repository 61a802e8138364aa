/*
 * Shows exam rankings in two list panels plus a label for the player's own rank. Awake wires each
 * panel's list to a listener that builds ExamRankListItem rows from the panel's template child.
 * Rows are then added with ExamRankListItemData, whose rankIndex acts as the row key. The data
 * objects are pooled, and Reset clears them for reuse.
 */
using UnityEngine;
using Engine.UI;
using Engine;
using System.Collections.Generic;

namespace Game.UI
{
    public class ExamRankPage : UIPage
    {
        /// <summary>
        /// Holds only the panels whose list and template were both found, so it may have fewer than
        /// two entries; AddRankItem indexes it by position.
        /// </summary>
        List<UIListCtrl> rank_list_ctrl;
        private UILabel my_rank_lbl;

        public ExamRankPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            rank_list_ctrl = new List<UIListCtrl>();

            // Panels are named RankListPanel1 and RankListPanel2, so i+1 maps i=0 to the first
            // panel.
            for (int i = 0; i < 2; i++)
            {
                string panelName = "RankListPanel" + (i + 1);
                UIListCtrl listCtrl = AddComponentToChild<UIListCtrl>(panelName + "/List");
                if (listCtrl == null)
                {
                    continue;
                }

                GameObject listItemObj = GetChildObject(panelName + "/List/ListItem");
                if (listItemObj == null)
                {
                    continue;
                }
                // The listener gets the template row object and the list's own GameObject, which
                // it needs to create rows of ExamRankListItem for this list.
                listCtrl.SetListener(new ListCtrlListener<ExamRankListItem, ExamRankListItemData>(listItemObj, listCtrl.gameObject));

                rank_list_ctrl.Add(listCtrl);
            }

            my_rank_lbl = GetChild<UILabel>("MyRank");
        }

        public void SetMyRank(string rank)
        {
            if (my_rank_lbl != null)
                my_rank_lbl.text = rank;
        }

        /// <summary>
        /// Empties every rank panel; the player's own rank label is left unchanged.
        /// </summary>
        public void RemoveAllRank()
        {
            if (rank_list_ctrl != null)
            {
                foreach (var item in rank_list_ctrl)
                {
                    item.RemoveAllItem();
                }
            }
        }

        /// <summary>
        /// list_index picks the panel by position, and out-of-range values are ignored; rankIndex
        /// is stored as the row's key.
        /// </summary>
        public void AddRankItem(int list_index, ExamRankListItemData itemData)
        {
            UIListCtrl list = GetRankListCtrl(list_index);
            if (list == null)
                return;

            list.AddItem(itemData, itemData.rankIndex);
        }

        UIListCtrl GetRankListCtrl(int index)
        {
            if (index < 0 || index >= rank_list_ctrl.Count)
                return null;

            return rank_list_ctrl[index];
        }

    }

    public class ExamRankListItem : UIListItem, IListItemListener<ExamRankListItemData>
    {
        private UILabel rank_lbl;
        private UILabel role_lbl;
        private UILabel right_count_lbl;

        protected override void Awake()
        {
            base.Awake();

            rank_lbl = GetChild<UILabel>("RankName");
            role_lbl = GetChild<UILabel>("RoleName");
            right_count_lbl = GetChild<UILabel>("RightCount");
        }

        /// <summary>
        /// Copies the three display strings straight into the labels, skipping any label that was
        /// not found.
        /// </summary>
        public void Assign(ExamRankListItemData itemData)
        {
            if (rank_lbl != null)
                rank_lbl.text = itemData.rank;

            if (role_lbl != null)
                role_lbl.text = itemData.roleName;

            if (right_count_lbl != null)
                right_count_lbl.text = itemData.rightCount;
        }
    }

    public class ExamRankListItemData : Engine.Pool.SimplePool<ExamRankListItemData>, IListItemDataListener
    {
        public ushort rankIndex;
        public string rank;
        public string roleName;
        public string rightCount;

        /// <summary>
        /// Clears every field to zero or empty and returns the same instance so it can be chained.
        /// </summary>
        public ExamRankListItemData Reset()
        {
            rankIndex = 0;
            rank = System.String.Empty;
            roleName = System.String.Empty;
            rightCount = System.String.Empty;

            return this;
        }

        public bool IsUserDataEqual(object rhs)
        {
            // Convert.ToUInt16 accepts any numeric key, so a boxed int 3 matches rankIndex 3; a
            // null rhs converts to 0, and values outside 0 to 65535 throw OverflowException.
            return rankIndex == System.Convert.ToUInt16(rhs);
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
