/*
 * One notice button in ActivityNoticeDialog's list. Assign copies an ActivityNoticeItemData onto
 * the row: the notice ID as user data and GameObject name, the button sprites, the effect and the
 * red point. A click reports that ID to ActivityNoticeLogic.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// 活动公告子项
    /// </summary>
    internal class ActivityNoticeItem : UIListItem, IListItemListener<ActivityNoticeItemData>
    {
        private UISprite m_RedPoint;
        private UISprite m_Button;

        private GameObject m_LightFx;

        #region Function Interface



        public void Assign(ActivityNoticeItemData data)
        {
            this.userData = data.noticeID;
            // Names the object after the notice; for example, notice 7 becomes "ListItem7".
            base.name = string.Format("ListItem{0}", data.noticeID);
            if (this._button != null)
            {
                this._button.hoverSprite = data.hoverIcon;
                this._button.pressedSprite = data.hoverIcon;
                this._button.normalSprite = data.normalIcon;
            }
            // An empty normal icon also clears the sprite, so no image from earlier data stays on
            // the row.
            if (this.m_Button != null && string.IsNullOrEmpty(data.normalIcon))
            {
                m_Button.spriteName = string.Empty;
            }
            if (null != m_LightFx)
            {
                m_LightFx.SetActive(data.showFX);
            }
            this.SetRedPointVisible(data.showRedPoint);
        }



        #endregion


        #region Base Function Interface



        protected override void Awake()
        {
            base.Awake();
            this.m_RedPoint = this.GetChild<UISprite>("RedPoint");
            this.m_Button = this.GetChild<UISprite>("Button");
            m_LightFx = GetChildObject("LightFX");
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // Unboxes the int notice ID that Assign stored in userData.
            ActivityNoticeLogic.Instance().OnTriggerActivityNotice((int)userData);
        }




        #endregion

        /// <summary>
        /// 设置红点显示
        /// </summary>
        /// <param name="visible">可见性</param>
        public void SetRedPointVisible(bool visible)
        {
            if (this.m_RedPoint != null)
            {
                this.m_RedPoint.isVisible = visible;
            }
        }


    }
}
