/*
 * Exposes server-configurable feature switches and values from SystemParamData under readable
 * names. Most methods return IsSystemOpen for one id constant, while GetTotalGemHole and Init read
 * numeric values instead. Init copies two of those values into static limits used by item and mall
 * code. Those limits therefore reflect SystemParamData only as it stood when Init ran.
 */
using Data;
using World.Item;
using World;

namespace Game.GameLogic
{
   public class SystemParamLogic
    {
        /// <summary>
        /// Ids into SystemParamData; each names one switch or numeric value. The ids are not in
        /// numeric order, and two of them, 22 and 23, are listed last.
        /// </summary>
        public const ushort JOB_SKILL = 20;
        public const ushort JOB_QUEST = 1;
        public const ushort GEM_HOULE_COUNT = 2;
        public const ushort GEM_SAME_TEMPLATE = 3;
        public const ushort PET_EGG = 4;
        public const ushort VIP_GAMELEVEL = 5;
        public const ushort SUCCESS_RATE = 6;
        public const ushort ANCIENT_GAMELEVEl = 7;
        public const ushort MALL_ITEM_COUNT = 8;
        public const ushort AUTO_OPEN_SEVEN_DAY = 9;
        public const ushort HIDE_EXCHANGE = 10;
        public const ushort GUILD_SCALE_PAGE = 11;
        public const ushort HIDE_ROLE_IMPROVE = 12;
        public const ushort HIDE_VIP_GAIN = 13;
        public const ushort GAMELEVEL_MATERIAL = 14;
        public const ushort SHOW_JEWEL_NAME = 15;
        public const ushort SHOW_SPELL_COUSUM = 16;
        public const ushort SHOW_SPELL_CREATER = 17;
        public const ushort SHOW_SPELL_REWARD = 18;
        public const ushort PAY_REWARD_SHOW_RMB = 19;
        public const ushort CONSUME_REWARD_SHOW_RMB = 25;
        public const ushort PET_PROPERTY_FORMULA2 = 26;
        public const ushort COUPLE_SAME_SEX = 27;
        public const ushort SHOW_VIP_BUTTON = 28;
        public const ushort SHOW_MONTHCARD_IN_REVIEW = 29;
        public const ushort JOIN_FACTION_LIMIT = 32;
        public const ushort ORANGE_OPEN = 33;
        public const ushort ANTI_ADDICTION = 22;
        public const ushort REVIEW_ICON = 23;

        static SystemParamLogic s_SystemParamLogic;

        public SystemParamLogic()
        {
        }

        public static SystemParamLogic Instance()
        {
            if (null == s_SystemParamLogic)
            {
                s_SystemParamLogic = new SystemParamLogic();
            }

            return s_SystemParamLogic;
        }

        /// <summary>
        /// Overwrites static limits in ItemAdvanceProHelper and MallLogic. Nothing here re-reads
        /// them later, so a change in SystemParamData after this call is not picked up by those
        /// limits.
        /// </summary>
        public void Init()
        {
            if (SystemParamData.Instance().IsSystemOpen(GEM_HOULE_COUNT))
            {
                // The gem-hole limit is replaced only when its switch is open; otherwise
                // ItemAdvanceProHelper keeps its own value.
                int totalGemHole = GetTotalGemHole();
                ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT = totalGemHole;
            }
            
            int maxItemPerPage = SystemParamData.Instance().GetSystemParamValue(MALL_ITEM_COUNT);
            // A value of 0 is treated as unset, so MallLogic keeps its current page size.
            if (maxItemPerPage != 0)
            {
                MallLogic.MAX_ITEM_PER_PAGE = maxItemPerPage;
            }
        }

        // 是否显示审核图标
        public bool IsShowReviewIcon()
        {
            return SystemParamData.Instance().IsSystemOpen(REVIEW_ICON);
        }
        
        // 是否存在防沉迷
        public bool IsAntiAddictionOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(ANTI_ADDICTION);
        }
        
        //是否开启职业功能
        public bool IsJobSkillOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(JOB_SKILL);
        }

        //是否有成功率
        public bool HasSuccessRate()
        {
            return SystemParamData.Instance().IsSystemOpen(SUCCESS_RATE);
        }

        //是否开启宠物蛋
        public bool IsPetEggOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(PET_EGG);
        }

        /// <summary>
        /// True when switch JOB_QUEST, id 1, is open.
        /// </summary>
        public bool IsJobQuestOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(JOB_QUEST);
        }

        //是否开启宝石可以相嵌的模版编号是不是相同
        public bool IsGemSameTemplate()
        {
            return SystemParamData.Instance().IsSystemOpen(GEM_SAME_TEMPLATE);
        }

        //是否开启vip限制玩家等级
        public bool IsVIPGameLevelOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(VIP_GAMELEVEL);
        }

        //是否开启上古迷宫玩家等级
        public bool IsAncientGameLevelOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(ANCIENT_GAMELEVEl);
        }

        // 获取装备宝石孔数
        public int GetTotalGemHole()
        {
            // Adds the configured value to a base of 3; a value of 2 gives 5 holes. The
            // GEM_HOULE_COUNT switch is not checked here, only in Init.
            return 3 + SystemParamData.Instance().GetSystemParamValue(GEM_HOULE_COUNT);
        }

        // 是否自动开启七日登录
        public bool IsAutoOpenSevenDay()
        {
            return SystemParamData.Instance().IsSystemOpen(AUTO_OPEN_SEVEN_DAY);
        }

        // 是否显示兑换入口
        public bool IsHideExchange()
        {
            // Returns the raw state of switch HIDE_EXCHANGE, id 10.
            return SystemParamData.Instance().IsSystemOpen(HIDE_EXCHANGE);
        }

        // 公会规模分页是否开启系统开启
        public bool IsGuildScalePageOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(GUILD_SCALE_PAGE);
        }

        // 角色属性计算公式二是否隐藏系统开启
        public bool IsHideRoleImprove()
        {
            return SystemParamData.Instance().IsSystemOpen(HIDE_ROLE_IMPROVE);
        }

        // 是否显示VIP特权系统开启
        public bool IsShowVIPGain()
        {
            // Returns the raw state of switch HIDE_VIP_GAIN, id 13.
            return SystemParamData.Instance().IsSystemOpen(HIDE_VIP_GAIN);
        }

        // 中间材料是否开启系统开启
        public bool IsGameLevelMaterialOpen()
        {
            return SystemParamData.Instance().IsSystemOpen(GAMELEVEL_MATERIAL);
        }

        // 宝石名称是否开启系统开启
        public bool IsShowJewelName()
        {
            return SystemParamData.Instance().IsSystemOpen(SHOW_JEWEL_NAME);
        }

        // 消耗元素界面是否开启系统开启
        public bool IsShowConuseEF()
        {
            return SystemParamData.Instance().IsSystemOpen(SHOW_SPELL_COUSUM);
        }

        // 是否显示符文制作者，使用者
        public bool IsShowSpellCreater()
        {
            return SystemParamData.Instance().IsSystemOpen(SHOW_SPELL_CREATER);
        }

        // 是否显示符文打造奖励物品
        public bool IsShowSpellReward()
        {
            return SystemParamData.Instance().IsSystemOpen(SHOW_SPELL_REWARD);
        }

        /// <summary>
        /// True when switch PAY_REWARD_SHOW_RMB, id 19, is open.
        /// </summary>
        public bool IsPayRewardShowRMB()
        {
            return SystemParamData.Instance().IsSystemOpen(PAY_REWARD_SHOW_RMB);
        }

        /// <summary>
        /// True when switch CONSUME_REWARD_SHOW_RMB, id 25, is open.
        /// </summary>
        public bool IsConsumeRewardShowRMB()
        {
            return SystemParamData.Instance().IsSystemOpen(CONSUME_REWARD_SHOW_RMB);
        }

        // 宠物和宠物蛋计算公式是不是使用宠物计算公式2
        public bool IsPetPropertyFormula2()
        {
            return SystemParamData.Instance().IsSystemOpen(PET_PROPERTY_FORMULA2);
        }

        // 角色求婚，禁止异性相同
        public bool IsForbiddenCoupleSameSex()
        {
            return SystemParamData.Instance().IsSystemOpen(COUPLE_SAME_SEX);
        }

        // VIP商店是否显示VIP按钮
        public bool IsShowVIPButton()
        {
            return SystemParamData.Instance().IsSystemOpen(SHOW_VIP_BUTTON);
        }

        // 审核环境下是否显示 月卡
        public bool IsShowMonthCard()
        {
            return SystemParamData.Instance().IsSystemOpen(SHOW_MONTHCARD_IN_REVIEW);
        }

        /// <summary>
        /// Reads switch JOIN_FACTION_LIMIT, id 32.
        /// </summary>
        public bool IsForbidJoinWeakFaction()
        {
            return SystemParamData.Instance().IsSystemOpen(JOIN_FACTION_LIMIT);
        }

        public bool IsItemPropertyFormula2()
        {
            // Unlike the other checks, this one has no id constant and calls a dedicated
            // SystemParamData method.
            return SystemParamData.Instance().IsItemCombatFormula2();
        }

        public bool IsOrangeRemakeOpen()
        {
            // Reads switch ORANGE_OPEN, id 33.
            return SystemParamData.Instance().IsSystemOpen(ORANGE_OPEN);
        }
    }
}
