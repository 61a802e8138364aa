/*
 * Trade constants: per-trade caps in class _ and the TradeType codes for what is traded, item or
 * pet, with 0 as invalid and MAX as one past the last type.
 */
using TELNERIO.Common; 
using TELNERIO.Common.Define; 

namespace TELNERIO.Common.TradeDef
{
    using PKit;

	/*****************************************************************************
    
        通用宏定义

    *****************************************************************************/
	public class _
    {
        public const ushort TRADE_CONTAINER_MAX_COUNT = 6; // 交易物品上限
        /// <summary>
        /// As a minimum, 10 means that an entry of 9 falls below it and 10 meets it.
        /// </summary>
        public const ushort TRADE_MINEST_SMONEY = 10;            // 交易的金子最小输入
    }


	/*****************************************************************************
    
        交易类型选项

    *****************************************************************************/
	public class TradeType
    {
        public const int INVALID    = 0;  // 无效
        public const int ITEM       = 1;  // 物品
        public const int PET        = 2;  // 宠物
        public const int MAX        = 3;  // 上限
    }
}
