/*
 * Mall purchase-limit callbacks; limit instances are added, changed and moved between steps, while
 * removal, count change and daily or period resets identify items by template ID.
 */
using UnityEngine;

namespace World
{
    public interface IMallBuyLimitListener
    {
        void OnBuyLimitChange(MallBuyLimitInst limitInst);

        void OnBuyLimitRemove(ushort itemTemplateID);

        void OnBuyLimitAdd(MallBuyLimitInst limitInst);

        /// <summary>
        /// Step changes pass both the old and the new LimitStep along with the instance.
        /// </summary>
        void OnBuyLimitStepChange(MallBuyLimitInst limitInst, MallBuyLimitInst.LimitStep oldStep, MallBuyLimitInst.LimitStep newStep);

        void OnBuyCountChange(ushort itemTemplateID);

        void OnBuyCountDailyReset(ushort itemTemplateID);

        void OnBuyCountPeriodReset(ushort itemTemplateID);
    }
}
