/*
 * Pooled data for one activity row. Logic code fills it and ActivityListItem.Assign reads it.
 * Reset clears every field and returns the same instance so a call can be chained, and ToPool
 * hands the object back to SimplePool. The constructor creates four reward entries once;
 * SetRewardInfo and Reset change them in place, and this class never replaces them.
 * IsUserDataEqual matches a row by activityKey, the key ActivityPage uses as user data.
 */
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// 活动列表项数据
    /// </summary>
    public class ActivityListItemData : SimplePool<ActivityListItemData>, IListItemDataListener, IPool<ActivityListItemData>
    {
        /// <summary>
        /// One reward entry of a row: its icon, its count text and the template ID used for the
        /// detail view.
        /// </summary>
        public class ActivityRewardInfo
        {
            /// <summary>
            /// 奖励物品的图标
            /// </summary>
            public string rewardIcon;

            /// <summary>
            /// 奖励物品的数量
            /// </summary>            
            public string rewardCount;

            /// <summary>
            /// 模版ID,为真正查看详情使用
            /// </summary>
            public ushort itemTemplateID;

            public ActivityRewardInfo()
            {
            }

            /// <summary>
            /// 该活动列表奖励是否不存在
            /// </summary>
            /// <returns>是否存在</returns>
            public bool IsEmpty()
            {
                // Emptiness depends only on the icon. ActivityListItem hides the slot when this is
                // true, even if a count or ID is set.
                return string.IsNullOrEmpty(rewardIcon);
            }

            public void Reset()
            {
                // itemTemplateID is left unchanged here; the entry still counts as empty because
                // IsEmpty checks only the icon.
                this.rewardIcon = string.Empty;
                this.rewardCount = string.Empty;
            }
        }        

        #region Property
        /// <summary>
        /// 活动状态
        /// </summary>
        public enum ActivityStatus
        {
            /// <summary>
            /// 无效状态
            /// </summary>
            AS_INVLID,

            /// <summary>
            /// 参与状态
            /// </summary>
            AS_CANJOIN,

            /// <summary>
            /// 完成状态
            /// </summary>
            AS_COMPLETE,

            /// <summary>
            /// 休息状态
            /// </summary>
            AS_CLOSED
        }

        /// <summary>
        /// 子项的索引号
        /// </summary>
        public int indexItem;

        /// <summary>
        /// 模版ID
        /// </summary>
        public uint activityKey;

        /// <summary>
        /// 活动配置内的ID
        /// </summary>
        public int tagID;

        /// <summary>
        /// 活动图标
        /// </summary>
        public string activityIcon;

        /// <summary>
        /// 活动名称
        /// </summary>
        public string activityName;

        /// <summary>
        /// 活动描述
        /// </summary>
        public string activityDesc;

        /// <summary>
        /// 活动参与次数（剩余次数）
        /// </summary>
        public string activityCount;

        /// <summary>
        /// When true, ActivityListItem hides the remaining count, shows the finish mark and, for
        /// can-join rows, shows rejoin in place of join.
        /// </summary>
        public bool outActivityCount;

        /// <summary>
        /// 活动开始倒计时
        /// </summary>
        public int activityOpenCD;

        /// <summary>
        /// 活动开始的时间
        /// </summary>
        public int activityOpenTime;

        /// <summary>
        /// 是否显示红点提示
        /// </summary>
        public bool showRedPoint;
        
        /// <summary>
        /// 活动状态
        /// </summary>
        public ActivityStatus activityStatus;

        /// <summary>
        /// 活动参与奖励
        /// </summary>
        public ActivityRewardInfo[] rewardItem = new ActivityRewardInfo[MAX_REWARD_ITEM_COUNT];
        #endregion

        #region Function Interface

        #region Constructors
        public ActivityListItemData()
        {
            // Fills every array slot so that Reset, SetRewardInfo and ActivityListItem.Assign can
            // use an entry without a null check.
            for (int i = 0; i < MAX_REWARD_ITEM_COUNT; ++i)
                rewardItem[i] = new ActivityRewardInfo();
        }
        #endregion

        /// <summary>
        /// Sizes the reward array. ActivityListItem builds exactly four slots and loops up to this
        /// constant, so raising it also needs more slots in that row.
        /// </summary>
        public const int MAX_REWARD_ITEM_COUNT = 4;
        /// <summary>
        /// 设置奖励信息
        /// </summary>
        /// <param name="index">索引号</param>
        /// <param name="itemTemplateID">物品ID</param>
        /// <param name="icon">图标</param>
        /// <param name="count">数量</param>        
        public void SetRewardInfo(int index, ushort itemTemplateID, string icon, string count)
        {
            // An index of 4 or more is ignored silently, with no log.
            if (index >= ActivityListItemData.MAX_REWARD_ITEM_COUNT)
            {
                return;
            }
            var item = this.rewardItem[index];
            item.itemTemplateID = itemTemplateID;
            item.rewardIcon = icon;
            item.rewardCount = count;
        }

        /// <summary>
        /// 判断用户数据是否相等
        /// </summary>
        /// <param name="userData">用户数据</param>
        /// <returns>是否相等</returns>
        public bool IsUserDataEqual(object userData)
        {
            // Unboxes the user data as uint, matching the boxed activityKey that ActivityPage
            // passes when adding the row.
            return this.activityKey == (uint)userData;
        }

        /// <summary>
        /// 重置该列表项数据
        /// </summary>
        public ActivityListItemData Reset()
        {
            this.indexItem = -1;
            this.activityKey = 0;
            this.tagID = 0;
            this.activityIcon = string.Empty;
            this.activityName = string.Empty;
            this.activityDesc = string.Empty;
            this.activityCount = string.Empty;            
            this.outActivityCount = false;
            this.activityOpenCD = 0;
            this.activityOpenTime = 0;
            this.activityStatus = ActivityStatus.AS_INVLID;
            this.showRedPoint = false;
            // Clears the existing entries in place instead of allocating new ones.
            for (int i = 0; i < MAX_REWARD_ITEM_COUNT; ++i)
                this.rewardItem[i].Reset();
            return this;
        }

        public void ToPool()
        {
            // Returns this object to the pool.
            SimplePool<ActivityListItemData>.ToPool(this);
        }
        #endregion
    }
}
