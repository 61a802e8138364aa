/*
 * Daily goal record with a static list-based pool. FromPool pops the last pooled instance, or
 * builds and resets a new one. ToPool resets an instance and adds it unless it is already pooled.
 */
using System.Collections.Generic;
using TELNERIO.Common;

namespace World
{
    /// <summary>
    /// 每日一目标实例
    /// </summary>
    public class DailyGoalInst : DailyGoalDef.TargetData
    {
        public DailyGoalInst()
        {

        }

        #region DailyGoal对象池
        private static List<DailyGoalInst> _DailyGoalInstPool = new List<DailyGoalInst>();
        public static DailyGoalInst FromPool()
        {
            DailyGoalInst dailyGoal;
            if (_DailyGoalInstPool.Count > 0)
            {
                // Taking from the end keeps RemoveAt from shifting the rest of the list.
                dailyGoal = _DailyGoalInstPool[_DailyGoalInstPool.Count - 1];
                _DailyGoalInstPool.RemoveAt(_DailyGoalInstPool.Count - 1);
            }
            else
            {
                dailyGoal = new DailyGoalInst();
                dailyGoal.Reset();
            }
            return dailyGoal;
        }

        private static void ToPool(DailyGoalInst dailyGoal)
        {
            if (dailyGoal == null)
                return;
            dailyGoal.Reset();
            // IndexOf stops the same instance from being pooled twice, which would hand it to two
            // owners later.
            if (_DailyGoalInstPool.IndexOf(dailyGoal) != -1)
                return;
            _DailyGoalInstPool.Add(dailyGoal);
        }

        private DailyGoalInst Reset()
        {
            target_type = 0;
            cur_count = 0;
            return this;
        }
        #endregion
    }
}
