/*
 * Pooled data for one gift row: condition and button texts, two state flags, and a fixed array of
 * four reward entries. WebActivityInfoItem copies the entries into its slots by position. Rows are
 * matched by conditionIndex.
 */
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class WebActivityInfoItemData : SimplePool<WebActivityInfoItemData>, IListItemDataListener
    {
        /// <summary>
        /// Sets both the reward array length and the number of RewardItem slots WebActivityInfoItem
        /// creates, so the two stay in step.
        /// </summary>
        public const int MAX_REWARD_ITEM_COUNT = 4;
        public int conditionIndex;
        public string condition;
        public string progress;
        public string buttonTitle;
        public string payButtonText;
        public string canGainGiftCount;
        public bool hasGainMaxReward;
        //是否可以领取这个礼包
        public bool canGainGift;
        public RewardItemInfo[] allRewardItemInfo = new RewardItemInfo[MAX_REWARD_ITEM_COUNT];

        public WebActivityInfoItemData()
            : base()
        {
            for (int i = 0; i < MAX_REWARD_ITEM_COUNT; i++)
            {
                // Filled at construction, so every entry is non-null for the life of the object.
                // Reset and SetReward change entries in place rather than replacing them.
                allRewardItemInfo[i] = new RewardItemInfo();
            }
        }

        public class RewardItemInfo
        {
            public string icon;
            public string count;
            public string quality;
            public string qualityFX;
            public uint itemTemplateID;
            public UIAtlas atlas;

            public RewardItemInfo()
            {
            }

            public bool IsEmpty()
            {
                // True for a null or empty icon, so both a fresh entry and one after Reset count
                // as empty.
                return string.IsNullOrEmpty(icon);
            }

            public RewardItemInfo Reset()
            {
                itemTemplateID = 0;
                count = string.Empty;
                icon = string.Empty;
                quality = string.Empty;
                qualityFX = string.Empty;
                atlas = null;
                return this;
            }
        }

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed int, as WebActivityInfoPage keys rows by conditionIndex.
            // Any other boxed type throws InvalidCastException.
            return conditionIndex == (int)userData;
        }

        public void SetReward(int index, string icon, string count, string quality, string qualityFX, uint itemTemplateID)
        {
            // An out-of-range index such as -1 or 4 is ignored without any message. The entry's
            // atlas is not touched by this method.
            if (index < 0 || index >= MAX_REWARD_ITEM_COUNT)
            {
                return;
            }

            RewardItemInfo item = allRewardItemInfo[index];
            item.count = count;
            item.icon = icon;
            item.quality = quality;
            item.qualityFX = qualityFX;
            item.itemTemplateID = itemTemplateID;
        }

        public WebActivityInfoItemData Reset()
        {
            condition = string.Empty;
            progress = string.Empty;
            buttonTitle = string.Empty;
            hasGainMaxReward = false;
            canGainGift = false;
            conditionIndex = 0;
            payButtonText = string.Empty;

            // Entries are reset in place, so the pooled object keeps its four RewardItemInfo
            // instances.
            if (allRewardItemInfo != null)
            {
                for (int i = 0; i < MAX_REWARD_ITEM_COUNT; i++)
                {
                    allRewardItemInfo[i].Reset();
                }
            }
            return this;
        }

        public new void ToPool()
        {
            SimplePool<WebActivityInfoItemData>.ToPool(this);
        }
    }
}
