/*
 * Contract for objects told when an activity template's status changes and when the day rolls
 * over.
 */
using Utils.CVS;
#pragma warning disable
using ActivityFLAG = TELNERIO.Common.ActivityDef.FLAGS;

namespace Data
{
    /// <summary>
    /// 活动标志位接口
    /// </summary>
    public interface IActivityTemplateListener
    {
        void OnStatusChange(ActivityTemplate activityTemplate);
        void OnDayChange();
    }
}
