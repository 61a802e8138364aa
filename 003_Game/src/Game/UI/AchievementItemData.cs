/*
 * Pooled data behind one achievement row, holding its text fields, progress value, status flags
 * and exactly MAX_REWARD_ITEM_COUNT reward entries. The reward entries are created once in the
 * constructor and reset in place, so the array is never left with null elements by this code.
 * IsUserDataEqual lets the list control match a row against a boxed ushort achievementID.
 */
using UnityEngine;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    //通用数据
    public class AchievementItemData : SimplePool<AchievementItemData>, IListItemDataListener, IPool<AchievementItemData>
    {
        /// <summary>
        /// One reward slot's display data; it is also poolable, but here it lives inside its
        /// parent's fixed array.
        /// </summary>
        public class RewardItemInfo : SimplePool<RewardItemInfo>, IPool<RewardItemInfo>
        {
            public string icon;
            public string count;
            public string quality;
            public string qualityFX;
            public uint itemTemplateID;
            public uint param;
            public UIAtlas atlas;

            public RewardItemInfo()
			{
            }

            public bool IsEmpty()
            {
                // A slot counts as empty only when its icon name is null or empty.
                return string.IsNullOrEmpty(icon);
            }

            /// <summary>
            /// Hides the base Reset; besides clearing the values, it sets the atlas back to the
            /// item atlas from UIAssets.
            /// </summary>
            public new RewardItemInfo Reset()
            {
                itemTemplateID = 0;
                count = string.Empty;
                icon = string.Empty;
                quality = string.Empty;
                qualityFX = string.Empty;
                param = 0;
                atlas = UIAssets.GetItemAtlas();
                return this;
            }

            public new void ToPool()
			{
                SimplePool<RewardItemInfo>.ToPool(this);
            }
        }

        public const uint MAX_REWARD_ITEM_COUNT = 2;                    //最大奖励列表个数
        public ushort achievementID;
        public string achievementName;
        public string condition;

		public float expBar;

        public string count;                                            //NxM
        public bool isShowButton;                                       //是否能领取
        public bool isShowStatue;                                       //是否显示状态
        public string achievementStatue;                                //状态icon

        /// <summary>
        /// The array length equals MAX_REWARD_ITEM_COUNT, so the loops below and in AchievementItem
        /// can index it directly.
        /// </summary>
        public RewardItemInfo[] allRewardItemInfo = new RewardItemInfo[MAX_REWARD_ITEM_COUNT];

        public AchievementItemData()
        {
            for (int i = 0; i < MAX_REWARD_ITEM_COUNT; i++)
            {
                allRewardItemInfo[i] = new RewardItemInfo();
            }
        }

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed ushort; unboxing any other type, such as a boxed int,
            // throws InvalidCastException.
            return achievementID == (ushort)userData;
        }

        public void SetReward(int index, string icon, string count, string quality, string qualityFX, uint p)
        {
            // Example: with the maximum at 2, index 2 or higher returns without change, so only
            // slots 0 and 1 can be set.
            if (index >= MAX_REWARD_ITEM_COUNT)
            {
                return;
            }

            RewardItemInfo rewardItemInfo = allRewardItemInfo[index];
            rewardItemInfo.count = count;
            rewardItemInfo.icon = icon;
            rewardItemInfo.quality = quality;
            rewardItemInfo.qualityFX = qualityFX;
            // The last argument becomes the item template id; the slot's param field is not
            // changed here and keeps the value it had, which is 0 after Reset.
            rewardItemInfo.itemTemplateID = p;
        }

        public AchievementItemData Reset()
        {
			expBar = 0.0f;
            achievementID = 0;
            achievementName = string.Empty;
            condition = string.Empty;
            count = string.Empty;
            achievementStatue = string.Empty;
            isShowButton = false;
            isShowStatue = false;

            for (int j = 0; j < MAX_REWARD_ITEM_COUNT; j++)
            {
                // Each reward entry is reset in place rather than replaced, so the array keeps the
                // same instances.
                allRewardItemInfo[j].Reset();
            }

            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<AchievementItemData>.ToPool(this);
        }
    }
}
