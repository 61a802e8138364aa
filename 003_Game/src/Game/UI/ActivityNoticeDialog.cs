/*
 * Shows the activity notice buttons in a list control. Its rows are ActivityNoticeItem copies of
 * the ActivityNoticeButton template, keyed by each notice's int ID. A toggle expands or collapses
 * the list, and each change is reported to ActivityNoticeLogic and SystemPredictLogic. Logic code
 * adds, updates and removes rows and sets per-row red points by notice ID. The toggle has its own
 * main red point, separate from the rows' red points, which starts hidden.
 */
using UnityEngine;
using Game.GameLogic;
using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// 活动公告面板
    /// </summary>
    public class ActivityNoticeDialog : Dialog
    {
        /// <summary>
        /// Links the row template to the list control so each added data object becomes an
        /// ActivityNoticeItem.
        /// </summary>
        private ListCtrlListener<ActivityNoticeItem, ActivityNoticeItemData> m_ActivityNoticeListener;
        private UIListCtrl m_ActivityNoticeList;
        private UIToggle m_ShowButton;
        private UISprite m_HotAtlas;
        private UISprite m_RedPoint;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ActivityNoticeDialog() : base()
        {
            
        }

        protected override void Awake()
        {
            base.Awake();
            // The list control sits on ButtonContainer, which is also the UIGrid set to inverse
            // order below.
            this.m_ActivityNoticeList = this.AddComponentToChild<UIListCtrl>("ButtonContainer");
            var activityNoticeButton = GetChildObject("ButtonContainer/ActivityNoticeButton");
            m_HotAtlas = this.GetChild<UISprite>("ButtonContainer/ActivityNoticeButton/Button");
            this.m_ActivityNoticeListener = new ListCtrlListener<ActivityNoticeItem, ActivityNoticeItemData>(activityNoticeButton, this.m_ActivityNoticeList.gameObject);
            this.m_ActivityNoticeList.SetListener(this.m_ActivityNoticeListener);
            this.m_ShowButton = this.GetChild<UIToggle>("ShowButton");
            this.m_RedPoint = this.GetChild<UISprite>("ShowButton/RedPoint");
            var grid = this.GetChild<UIGrid>("ButtonContainer");
            if (grid != null)
            {
                // Reverses the grid order so the rows line up from the right.
                grid.inverseOrder = true;    //设置右对齐
            }
            if (this.m_ShowButton != null)
            {
                EventDelegate.Add(this.m_ShowButton.onChange, OnClickShowButton);    //绑定展开或隐藏公告按钮
                // Reports the toggle's starting state once at startup, before any change event has
                // fired.
                SystemPredictLogic.Instance().OnActivityButtonShow(this.m_ShowButton.value);  //自动检测是否需要显示公告
            }
            this.SetMainRedPointVisible(false);    //隐藏主面板的红点提示
        }

        /// <summary>
        /// 公告展开按钮触发函数
        /// </summary>
        private void OnClickShowButton()
        {
            // UIToggle.current is the toggle raising onChange. When it is null, the handler does
            // nothing.
            var button = UIToggle.current;
            if (button == null)
            {
                return;
            }
            // The list's visibility always follows the toggle value; both logic classes then
            // receive that same value.
            if (button.value)
            {
                this.m_ActivityNoticeList.visible = true;
            }
            else
            {
                this.m_ActivityNoticeList.visible = false;
            }
            ActivityNoticeLogic.Instance().OnTriggerShowNotice(button.value);
            SystemPredictLogic.Instance().OnActivityButtonShow(button.value);   //检测是否需要联动提示
        }

        /// <summary>
        /// 显示活动公告
        /// </summary>
        /// <param name="bShow">是否显示</param>
        public void ShowActivityNotice(bool bShow)
        {
            if (m_ShowButton != null)
            {
                // Sets only the toggle. The list is shown or hidden in OnClickShowButton.
                m_ShowButton.value = bShow;
            }
        }

        /// <summary>
        /// 设置主面板红点可见性
        /// </summary>
        /// <param name="visible">可见性</param>
        public void SetMainRedPointVisible(bool visible)
        {
            if (this.m_RedPoint != null)
            {
                this.m_RedPoint.isVisible = visible;
            }
        }

        public void AddItem(ActivityNoticeItemData item)
        {
            if (this.m_ActivityNoticeList != null)
            {
                // The row key is the notice ID boxed as an int. Every lookup in this class boxes
                // an int ID the same way.
                this.m_ActivityNoticeList.AddItem(item, (object)item.noticeID);
            }
        }

        public void UpdateItem(ActivityNoticeItemData item)
        {
            if (this.m_ActivityNoticeList != null)
            {
                // Adds the row or updates it. Example: if notice 7 is not in the list, the index
                // is -1 and the row is added. Otherwise the existing row at that index gets the
                // new data.
                int index = this.m_ActivityNoticeList.GetItemIndexByUserData((object)item.noticeID);
                if (index == -1)
                {
                    this.m_ActivityNoticeList.AddItem(item, (object)item.noticeID,false);
                }
                else
                {
                    this.m_ActivityNoticeList.UpdateItemAt(index, item);
                }
            }
        }

        public void UpdateItemAt(int index, ActivityNoticeItemData item)
        {
            if (this.m_ActivityNoticeList != null)
            {
                this.m_ActivityNoticeList.UpdateItemAt(index, item);
            }
        }

        public void InsertItemAt(int index, ActivityNoticeItemData item)
        {
            if (this.m_ActivityNoticeList != null)
            {
                this.m_ActivityNoticeList.InsertItemAt(index, item);
            }
        }

        /// <summary>
        /// id must be the notice ID used as the row key when the row was added.
        /// </summary>
        public void RemoveItemBuyUserData(int id)
        {
            if (this.m_ActivityNoticeList != null)
            {
                this.m_ActivityNoticeList.RemoveItemByUserData((object)id);
            }
        }

        public void RemoveAllItem()
        {
            if (this.m_ActivityNoticeList != null)
            {
                this.m_ActivityNoticeList.RemoveAllItem();
            }
        }

        /// <summary>
        /// 外部触发更改红点的显示状态
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="visible">可见性</param>
        public void UpdateRedPoint(int id, bool visible)
        { 
            if(this.m_ActivityNoticeList != null)
            {
                // Does nothing when no row has this notice ID or when the row is not an
                // ActivityNoticeItem.
                int index = this.m_ActivityNoticeList.GetItemIndexByUserData((object) id);
                if (index != -1)
                {
                    ActivityNoticeItem activityNoticeItem = this.m_ActivityNoticeList.GetItem(index) as ActivityNoticeItem;
                    if (activityNoticeItem != null)
                    {
                        activityNoticeItem.SetRedPointVisible(visible);
                    }
                }
            }
        }

        public UIAtlas GetAtlas()
        {
            // Returns the atlas of the template button's sprite, or null when that sprite was not
            // found.
            if (m_HotAtlas != null)
            {
                return m_HotAtlas.atlas;
            }
            return null;
        }

		public UnityEngine.GameObject GetNoticeButtonObject(int _noticeId)
        {
            // Returns null when no row has this notice ID or the list has no item at that index;
            // otherwise returns the row's GameObject.
            int index = this.m_ActivityNoticeList.GetItemIndexByUserData((object) _noticeId);
            if(index == -1)
            {
                return null;
            }

            Engine.UI.UIListItem item = this.m_ActivityNoticeList.GetItem(index);
            if(item == null)
            {
                return null;
            }

            return item.gameObject;
        }
    }
}
