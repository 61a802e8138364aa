/*
 * Ladder combat report list. The page attaches a UIListCtrl to its grid and gives it a listener
 * that builds LadderCombatReportPageItem rows from the "ListItem" template child. Rows are added,
 * redrawn and removed through that control, with each entry keyed by its combatInfoID.
 * LadderCombatReportPageItemData is a pooled record: Reset clears it for reuse, IsUserDataEqual
 * lets the list match a row by its ushort ID, and ToPool returns it to the SimplePool.
 */
using UnityEngine;


namespace Game.UI
{
    public class LadderCombatReportPage : UIPage
    {
        private Engine.UI.UIListCtrl mCombatReportListCtrl;

        public LadderCombatReportPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            mCombatReportListCtrl = this.AddComponentToChild<Engine.UI.UIListCtrl>("SubPanel/Grid", true);
            GameObject itemObject = GetChildObject("SubPanel/Grid/ListItem", true);

            if(mCombatReportListCtrl != null)
            {
                // If the grid was not found, no listener is set and each public method below does
                // nothing.
                mCombatReportListCtrl.SetListener(new Engine.UI.ListCtrlListener<LadderCombatReportPageItem, LadderCombatReportPageItemData>(itemObject, mCombatReportListCtrl.gameObject));
            }
        }

        public void AddCombatReportItem(LadderCombatReportPageItemData itemData)
        {
            if(mCombatReportListCtrl != null)
            {
                // combatInfoID is passed as the row key, which IsUserDataEqual later compares
                // against.
                mCombatReportListCtrl.AddItem(itemData, itemData.combatInfoID, false);
            }
        }

        public void UpdateCombatReport(LadderCombatReportPageItemData itemData)
        {
            if(mCombatReportListCtrl != null)
            {
                // The row index is looked up from the data's combatInfoID before redrawing; the index
                // returned for data not in the list is decided by the list control.
                int index = mCombatReportListCtrl.GetItemIndexByUserData(itemData.combatInfoID, true);

                mCombatReportListCtrl.UpdateItemAt(index);
            }
        }

        /// <summary>
        /// Removal is by position in the list, not by combatInfoID.
        /// </summary>
        public void RemoveCombatReportItem(int index)
        {
            if (mCombatReportListCtrl != null)
            {
                mCombatReportListCtrl.RemoveItem(index);
            }
        }

        public void RemoveAllCombatReportItem()
        {
            if (mCombatReportListCtrl != null)
            {
                mCombatReportListCtrl.RemoveAllItem();
            }
        }
    }

    public class LadderCombatReportPageItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<LadderCombatReportPageItemData>
    {
        private UILabel mCombatInfoLabel;

        public LadderCombatReportPageItem()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            // The report text is shown in the child named "Rank".
            mCombatInfoLabel = this.GetChild<UILabel>("Rank", true);
        }

        public void Assign(LadderCombatReportPageItemData itemData)
        {
            SetCombatInfo(itemData.combatInfo);
        }

        void SetCombatInfo(string combatInfo)
        {
            mCombatInfoLabel.text = combatInfo;
        }
    }

    public class LadderCombatReportPageItemData : Engine.Pool.SimplePool<LadderCombatReportPageItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<LadderCombatReportPageItemData>
    {
        public string combatInfo;
        public ushort combatInfoID;

        public LadderCombatReportPageItemData()
        {

        }

        public LadderCombatReportPageItemData Reset()
        {
            // Reset returns this, so a freshly taken pool object can be cleared and used in one
            // expression.
            combatInfo = string.Empty;
            combatInfoID = 0;

            return this;
        }

        public bool IsUserDataEqual(object tag)
        {
            // The tag must be a boxed ushort; an int or any other type makes the cast throw
            // instead of returning false.
            return combatInfoID == (ushort)tag;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<LadderCombatReportPageItemData>.ToPool(this);
        }
    }
}
