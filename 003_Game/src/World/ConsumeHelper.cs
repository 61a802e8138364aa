/*
 * Static helpers for consume types. They map a type to a UIMoneyCtrl icon type, test the main
 * player's holdings through ConsumeTemplate, and format a cost for display.
 */
using TELNERIO.Common.PublicConsumeDef;
using Engine.UI;
using Data;

namespace World
{
    /// <summary>
    /// 公共消耗（PublicConsumeDef.ConsumeType）的显示与检查
    /// </summary>
    public static class ConsumeHelper
    {
        /// <summary>
        /// 消耗类型对应的货币图标类型（UIMoneyCtrl.TYPE_*）；不是货币时为TYPE_INVALID并返回false
        /// </summary>
        public static bool GetPublicConsumeMoneyType(ushort consumeType, out int moneyType)
        {
            // Only these four types map to a money icon; every other type falls through, gets
            // TYPE_INVALID and returns false, so moneyType is always assigned.
            switch (consumeType)
            {
                case ConsumeType.MONEY: moneyType = UIMoneyCtrl.TYPE_MONEY; return true;
                case ConsumeType.SMONEY: moneyType = UIMoneyCtrl.TYPE_SMONEY; return true;
                case ConsumeType.BIND_SMONEY: moneyType = UIMoneyCtrl.TYPE_BIND_SMONEY; return true;
                case ConsumeType.MG_FUND: moneyType = UIMoneyCtrl.TYPE_FUND; return true;
            }
            moneyType = UIMoneyCtrl.TYPE_INVALID;
            return false;
        }

        /// <summary>
        /// 主角拥有的该类消耗是否不少于count
        /// </summary>
        public static bool IsConsumeEnough(ushort consumeType, int count)
        {
            // Any nonzero result from ConsumeTemplate.CantConsume counts as not enough; the second
            // argument is always passed as 0.
            return ConsumeTemplate.CantConsume(consumeType, 0, count) == 0;
        }

        /// <summary>
        /// 消耗文本：金钱、百金按各自格式，其它只显示数量
        /// </summary>
        public static string FormatConsumeText(int consumeType, int count)
        {
            // MONEY goes through TextParser.FormatMoney before formatting and SMONEY inserts the
            // raw count; any other type, such as a count of 30, gives just "30".
            switch (consumeType)
            {
                case ConsumeType.MONEY:
                    return string.Format(GlobalStringData.PUBLIC_ACTION_CONSUME_MONEY_FORMAT, TextParser.FormatMoney(count));
                case ConsumeType.SMONEY:
                    return string.Format(GlobalStringData.PUBLIC_ACTION_CONSUME_SMONEY_FORMAT, count);
            }
            return count.ToString();
        }
    }
}
