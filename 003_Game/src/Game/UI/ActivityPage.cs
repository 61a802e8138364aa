/*
 * Hosts the activity list. Awake turns SubPanel/ActivityList into a list control whose rows are
 * ActivityListItem copies of its ListItem template. Logic code adds, updates and clears rows
 * through the three public methods. Each row is keyed by its uint activityKey, which the row's
 * buttons read back as user data.
 */
using Engine.UI;
using Module;
using UnityEngine;

namespace Game.UI
{
    public class ActivityPage : UIPage
    {
        private ListCtrlListener<ActivityListItem, ActivityListItemData> m_ActivityList;
        private UIListCtrl m_ListCtrl;

        public ActivityPage()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            this.m_ListCtrl = this.AddComponentToChild<UIListCtrl>("SubPanel/ActivityList");
            var item = GetChildObject("SubPanel/ActivityList/ListItem");
            this.m_ActivityList = new ListCtrlListener<ActivityListItem, ActivityListItemData>(item, this.m_ListCtrl.gameObject);
            this.m_ListCtrl.SetListener(this.m_ActivityList);
            // Selection changes are only written to the log.
            EventDelegate.Add(m_ListCtrl.onChange, OnItemChanged);
        }

        private void OnItemChanged()
        {
            Log.Info("Change:" + m_ListCtrl.GetSelItem());
        }

        public void AddActivityItem(ActivityListItemData item)
        {
            if (this.m_ListCtrl != null)
            {
                // The key is boxed as uint. ActivityListItem and
                // ActivityListItemData.IsUserDataEqual both unbox it as uint, so the type must
                // stay uint.
                this.m_ListCtrl.AddItem(item, (object)item.activityKey, false);
            }
        }

        public void RemoveAllItem()
        {
            if (this.m_ListCtrl != null)
            {
                this.m_ListCtrl.RemoveAllItem();
            }
        }

        public void UpdateItemAt(int index, ActivityListItemData item)
        {
            if (this.m_ListCtrl != null)
            {
                this.m_ListCtrl.UpdateItemAt(index, item);
            }
        }
    }
}
