using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// 活动公告子项数据
    /// </summary>
    public class ActivityNoticeItemData : SimplePool<ActivityNoticeItemData>, IListItemDataListener, IPool<ActivityNoticeItemData>
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public int noticeID;

        /// <summary>
        /// 正常的图标
        /// </summary>
        public string normalIcon;

        /// <summary>
        /// 悬浮时的图标
        /// </summary>
        public string hoverIcon;

        /// <summary>
        /// 是否显示红点
        /// </summary>
        public bool showRedPoint;

        /// <summary>
        /// 是否显示特效
        /// </summary>
        public bool showFX;

        #region Function Interface
        /// <summary>
        /// 重置数据
        /// </summary>
        public ActivityNoticeItemData Reset()
        {
            // Icons are not cleared here, so a reused instance keeps its old icon names until
            // reassigned.
            noticeID = 0;
            showRedPoint = false;
            showFX = false;
            return this;
        }

        /// <summary>
        /// 判断用户数据是否相等
        /// </summary>
        /// <param name="userData">用户数据</param>
        /// <returns>是否相等</returns>
        public bool IsUserDataEqual(object userData)
        {
            // Throws if userData is not a boxed int, for example a uint key.
            return this.noticeID == (int)userData;
        }

        public void ToPool()
        {
            SimplePool<ActivityNoticeItemData>.ToPool(this);
        }
        #endregion
    }
}
