/*
 * VIP definitions: VIPPrivilegeType codes for kinds of privilege, VIPGiftType and
 * VIPGiftResultCode for VIP gifts, and two table-row records. VIPLevelTemplate ties a VIP Level to
 * a Recharge amount and level requirements; VIPPrivilegeTemplate ties a Level and a privilege type
 * to an ID, a value and display text. The privilege codes are not contiguous, so COUNT is an upper
 * bound rather than the number of defined codes. The gift result codes put success at 0, unlike
 * the other result tables here.
 */
using System; 

using TELNERIO.Common.Define;

namespace TELNERIO.Common.VIPDef
{
    /*****************************************************************************
    
        VIP特权类型定义

    *****************************************************************************/
    public class VIPPrivilegeType
    {
        /// <summary>
        /// Codes run from 1 to 66 with gaps at 48, 49 and 51 to 54, so a lookup table sized by
        /// COUNT has empty slots at those indices.
        /// </summary>
        public const int INVALID = 0;   // 无效
        public const int ADD_EXCHANGE_MONEY_COUNT = 1;  // 用金币兑换轮回的额外次数
        public const int ADD_DOUBLE_EXP_COUNT   = 2;    // 双倍经验的额外次数
        public const int ADD_ENTER_SECRET_LAND_COUNT = 3; // 进入秘境的额外次数
        public const int ADD_ENTER_CHALLENGE    = 4;    // 进入挑战的额外次数
        public const int ADD_EXCHANGE_PUBLIC_SPELL_EXP_COUNT = 5; // 轮回内功经验额外次数
        public const int ADD_EXCHANGE_EF_COUNT  = 6;    // 紫青果兑换灵魄的额外次数
        public const int ADD_EXCHANGE_PET_EXP_COUNT = 7;// 宠物经验兑换的额外次数
        public const int ADD_MG_FUND_DONATION_COUNT = 8; // 帮派资金捐献的额外次数
        public const int ADD_MG_TECH_DONATION_COUNT = 9; // 帮派科技捐献的额外次数
        public const int ADD_WTECH_DONATION_COUNT   = 10; // 世界科技捐献的额外次数
        public const int ADD_PLAYER_EXERCISE_COUNT  = 11; // 修炼体验的额外次数
        public const int ADD_CITY_INVEST_COUNT      = 12; // 城主投资的额外次数
        /// <summary>
        /// Daily grants (13 to 16, 27, 37) and one-off grants (25, 26, 36) use separate codes even
        /// for the same reward; items, for example, are granted daily under 13 and once under 25.
        /// </summary>
        public const int EVERYDAY_GET_ITEM = 13;  // 每日额外领取的道具
        public const int EVERYDAY_GET_EXP  = 14; // 每日额外领取的经验
        public const int EVERYDAY_GET_PUBLIC_SPELL_EXP = 15; // 每日额外领取的内功经验
        public const int EVERYDAY_GET_EF = 16; // 每日额外领取的紫青果
        public const int ADD_THEW_MAX = 17; // 增加体力最大值
        public const int OPEN_QUEST_TRANSFER = 18; // 开放快速奔袭
        public const int OPEN_PLAYER_FAST_EXERCISE = 19; // 开放快速修炼
        public const int OPEN_PLAYER_MULTI_EXERCISE = 20; // 开放加强修炼
        public const int OPEN_SECURICAR_REDUCE_DAMAGE = 21; // 开放护镖减少伤害
        public const int OPEN_SECURICAR_TRANSFER = 22; // 开放护镖传送
        public const int OPEN_CARRY_SHOP = 23; // 开放随身商店
        public const int ADD_AUX_BOT_TIRED_MAX = 24; // 增加辅助挂机的疲劳值最大值
        public const int GET_ITEM_ONCE = 25; // 一次性领取道具（限VIP等级限制）
        public const int GET_PET_ONCE = 26; // 一次性领取宠物（限VIP等级限制）
        public const int EVERYDAY_GET_PET_EXP = 27; // 每日额外领取的宠物经验
        public const int ADD_SECURICAR_BUY_COUNT = 28;   // 护镖购买次数
        public const int QUEST_TRANSFER_FREE = 29; // 押送传送免费
        public const int OPEN_TREASUREHUNT_SMONEY = 30; // 开放通过游戏币打开小宝箱的

        public const int PLAYER_OFFLINE_EXERCISE_MULTI = 31; // 离线经验双倍最大天数变为10天

        public const int AUCTION_EXT_NUM = 32;  // 场上最大交易扩展格
        public const int BUY_VIM_COUNT  = 33;  // 购买精力的扩展次数
        public const int BUY_VIGOUR_COUNT = 34;  // 购买活力的扩展次数
        public const int ADD_QUEST_TRANSFER_REMAIN_COUNT = 35; // 快速押送请求剩余次数
        // 无需任何提示
        public const int GET_GIFT_ONCE = 36;              // 领取有时效的VIP礼包
        public const int EVERYDAY_GET_GIFT = 37;            // 每日领取的VIP礼包

        public const int CARRY_REPOSITORY = 38;            // 打开随身仓库功能

        public const int BUY_SECRETLAND_COUNT = 39;
        public const int BUY_CHALLENGE_COUNT = 40;

        public const int MULTI_ENTER_INST_MAP   = 41;      // 创建家族战失败后还能重新创建
        public const int BUY_LADDER_BATTLE_COUNT = 42;     //购买天梯战次数
        public const int BUY_EXCHANGE_1_COUNT = 43;			// 购买原始合果次数
        public const int BUY_EXCHANGE_2_COUNT = 44;			// 购买原始灵气次数
        public const int BUY_EXCHANGE_3_COUNT = 45;			// 购买复苏碎片次数

        // 辅助系统开关， 策划调整讨论结果：未VIP4级前，通用-斯卡蒂镜像
        public const int AUTO_HUNTFATE          = 46;         // 觅缘开关
        public const int AUTO_HUNTFATE_COMPOSE  = 47;         // 觅缘-装备合成/宝石合成

        public const int BUY_SELF_CREATE_SKILL_RESEARCH_COUNT = 50; // 购买自创武技研究次数

        /// <summary>
        /// The five material purchases take 55 to 59, in the same order as CDType.ENTER_MATERIAL_1
        /// to ENTER_MATERIAL_5 (20 to 24), so material n is 54 + n here and 19 + n there; the
        /// experience instance, n = 2, is 56 and 21.
        /// </summary>
        public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_1 = 55;         // 购买金币材料副本
        public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_2 = 56;         // 购买经验材料副本
        public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_3 = 57;         // 购买内功材料副本
        public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_4 = 58;         // 购买铸魂材料副本
        public const int MATERIAL_GAMELEVEL_BUY_ENTER_COUNT_5 = 59;         // 购买恋武天下副本

        public const int DOUBLE_EXP_OFFLINE     = 60;         // 离线双倍修炼

        public const int AUTO_GEM_COMPOSE   = 61;   // 觅缘+自动宝石合成
        public const int AUTO_EQUIP_IMPROVE   = 62;   // 觅缘+自动装备升阶
        public const int AUTO_RAISE_WING_STONE  = 63; // 觅缘+自动培养翅膀宝石
        public const int AUTO_EQUIP_STRENGTHEN  = 64; // 觅缘+自动装备洗炼
        public const int AUTO_SKILL_UNDERSTAND  = 65; // 觅缘+自动领悟

        public const int VIP_BUFF = 66; // VIP BUFF

        /// <summary>
        /// COUNT is one past the highest code, 66; because of the gaps, only 61 codes are defined,
        /// counting INVALID.
        /// </summary>
        public const int COUNT = 67; // 最大类型
    }

    /*****************************************************************************
    
        VIP礼包类型定义

    *****************************************************************************/
    public class VIPGiftType
    {
        /// <summary>
        /// MAX is one past EVERYDAY_GIFT, so the valid gift types are 1 and 2.
        /// </summary>
        public const int INVALID = 0;   // 无效
        public const int ONCE_GIFT = 1;  // 有时效的一次性礼包
        public const int EVERYDAY_GIFT = 2; // 每日领取的礼包
        public const int MAX = 3; // 上限
    }

    /*****************************************************************************
    
        VIP礼包操作结果

    *****************************************************************************/
    public class VIPGiftResultCode
    {
        /// <summary>
        /// Here 0 means success and there is no invalid code, unlike TeamResultCode and
        /// WingResultType, where 0 is invalid and 1 is success; a check for zero means success only
        /// in this table.
        /// </summary>
        public const int SUCCESS = 0;           // 成功
        public const int FAIL_PET_CARRY_FULL = 1;   // 宠物随身空间不足
        public const int FAIL_BAG_FULL = 2;   // 背包空间不足
        public const int FAIL_ITEM_OVER_FLOW = 3;   // 道具过多
        public const int FAIL_HAS_TAKEN = 4;        // 已经领取
        public const int FAIL_VIP_LIMIT = 5;        // VIP等级不足
    }

    /// <summary>
    /// 　　Local Table Name	: dbo.tb_vip_level
    ///ID	int
    ///LVL	smallint	【必填】【用于初始化】
    ///Recharge	int	【必填】【用于初始化】
    ///Level	smallint	
    ///RequiredLevel	smallint
    ///RequiredVIPLevel	smallint
    ///Desc	nvarchar(255)
    ///Creater	nvarchar(255)
    ///Modifyer	nvarchar(255)
    ///Modify_date	smalldatetime
    ///Create_date	   smalldatetime
    /// </summary>
    public class VIPLevelTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 4034438613U;
        /// <summary>
        /// Of the table columns listed above, this record carries only Level, Recharge,
        /// RequiredLevel and RequiredVIPLevel; Level is a ushort and Recharge an int.
        /// </summary>
        public ushort Level;
        public int Recharge;
        public ushort RequiredLevel;
        public ushort RequiredVIPLevel;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "Level", (byte)13, "Recharge", (byte)12, "RequiredLevel", (byte)12, "RequiredVIPLevel", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class VIPLevelTemplate 

    /// <summary>
    ///ID	int
    ///Level	smallint	【必填】【用于初始化】
    ///PrivilegeType	smallint	【必填】【用于初始化】
    ///PrivilegeText	nvarchar(255)
    ///PrivilegeID	int
    ///VIP	smallint
    ///Creater	nvarchar(255)
    ///Modifyer	nvarchar(255)
    ///Modify_date	smalldatetime
    ///Create_date	   smalldatetime
    /// </summary>
    public class VIPPrivilegeTemplate : PKit.Struct
    {
        public const uint __VHASH__ = 2001124389U;
        public ushort Level;
        /// <summary>
        /// PrivilegeType is a ushort, wide enough for every VIPPrivilegeType code below COUNT, 67;
        /// PrivilegeID and PrivilegeValue are separate ints, so a row can carry two independent
        /// numbers alongside its text.
        /// </summary>
        public ushort PrivilegeType;
        public int PrivilegeID;
        public int PrivilegeValue;
        public string PrivilegeText;
        /*--- __METAEND__ ---*/
        public static readonly System.Object[] __META__ = new System.Object[] {(byte)12, "Level", (byte)12, "PrivilegeType", (byte)13, "PrivilegeID", (byte)13, "PrivilegeValue", (byte)31, "PrivilegeText", };
        public override uint versionHash() { return __VHASH__; }
        public override System.Object[] metaData() { return __META__; } 
    } // partial class VIPPrivilegeTemplate 
}
