/*
 * Keeps one pooled DailyGoalInst per goal target type, keyed by target_type and filled from server
 * TargetData records. AddDailyGoalInst creates or updates an entry, and ResetDailyGoalInst zeroes
 * every count while keeping the entries. GetCompleteCount reads a count. The listener is optional
 * and is null-checked before each notification.
 */
using System.Collections.Generic;
using TELNERIO.Common;

namespace World
{
    /// <summary>
    /// 每日一目标数据池
    /// </summary>
    public class DailyGoalDataManager : WorldSingleton<DailyGoalDataManager>
    {
        private IDailyGoalDataListener m_listener;

        private Dictionary<ushort, DailyGoalInst> m_DailyGoalContainner = new Dictionary<ushort, DailyGoalInst>();

        public DailyGoalDataManager()
        {

        }

        public void SetListener(IDailyGoalDataListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// Returns the live dictionary, so any change a caller makes alters this manager's state.
        /// </summary>
        public Dictionary<ushort, DailyGoalInst> dailyGoalContainner
        {
            get { return m_DailyGoalContainner; }
        }

        /// <summary>
        /// An existing entry only has cur_count overwritten, while a new one comes from the pool
        /// and gets both fields. The listener is told in both cases, even when the count is
        /// unchanged.
        /// </summary>
        public void AddDailyGoalInst(DailyGoalDef.TargetData data)
        {
            DailyGoalInst inst;
            m_DailyGoalContainner.TryGetValue(data.target_type, out inst);
            if (inst != null)
            {
                inst.cur_count = data.cur_count;
            }
            else
            {
                inst = DailyGoalInst.FromPool();
                inst.cur_count = data.cur_count;
                inst.target_type = data.target_type;
                m_DailyGoalContainner.Add(data.target_type, inst);
            }
            if (m_listener != null)
                m_listener.OnCompletionCountChange(inst);
        }

        /// <summary>
        /// 重置每日一目标数据
        /// </summary>
        public void ResetDailyGoalInst()
        {
            // Keys are kept, so afterwards GetCompleteCount returns 0 for known types just as it
            // does for unknown ones.
            foreach (KeyValuePair<ushort, DailyGoalInst> item in m_DailyGoalContainner)
            {
                DailyGoalInst inst = item.Value;
                inst.cur_count = 0;
            }
            if (m_listener != null)
                m_listener.OnResetDailyGoalInst();
        }

        /// <summary>
        /// On a miss TryGetValue leaves inst null, which is reported as a count of 0.
        /// </summary>
        public int GetCompleteCount(ushort type)
        {
            DailyGoalInst inst;
            m_DailyGoalContainner.TryGetValue(type, out inst);
            if (inst == null)
                return 0;
            return inst.cur_count;
        }
    }
}
