/*
 * Keeps a rolling history of ladder battle reports, capped at GlobalValueData.LADDER_REPORT_COUNT,
 * and tells a listener of each report added and each one dropped. Reports are pooled
 * LadderReportInst objects. Each carries a slot number from a running counter, so the listener can
 * still identify it after it moves in the list.
 */
using System.Collections.Generic;
using TELNERIO.Common;

// 征程战报
namespace World
{
    public class LadderReportManager : WorldSingleton<LadderReportManager>
    {
        /// <summary>
        /// Running counter for slot numbers. As a ushort it wraps to 0 after 65535 reports, and
        /// Clear restarts it at 0.
        /// </summary>
        ushort m_slotIdx;
        ILadderReportListener m_listener;
        List<LadderReportInst> m_reportInst = new List<LadderReportInst>();

        public LadderReportManager()
        {

        }

        public void Clear()
        {
            m_slotIdx = 0;
            foreach (var iter in m_reportInst)
            {
                LadderReportInst.ToPool(iter);
            }
            m_reportInst.Clear();
        }

        public void SetListener(ILadderReportListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// When the list is full, the oldest report at index 0 is removed, announced by its slot
        /// and reused for the new report instead of drawing from the pool. Example: with a cap of
        /// 20 and slots 0 to 19 held, a new report drops slot 0 and is added last as slot 20. The
        /// removal is announced before the addition.
        /// </summary>
        public void AddReport(TELNERIO.Common.LadderInst.LadderReport report)
        {
            if (report == null)
            {
                return;
            }

            LadderReportInst reportInst = null;
            if (m_reportInst.Count >= Data.GlobalValueData.LADDER_REPORT_COUNT)
            {
                reportInst = m_reportInst[0];
                m_reportInst.RemoveAt(0);
                if (m_listener != null)
                {
                    m_listener.OnRemoveLadderReportInst(reportInst.GetSlot());
                }
                reportInst.Reset();
            }

            if (null == reportInst)
            {
                reportInst = LadderReportInst.FromPool();
            }

            reportInst.Assign(m_slotIdx, report);
            m_reportInst.Add(reportInst);
            if (m_listener != null)
            {
                m_listener.OnAddLadderReportInst(reportInst);
            }

            m_slotIdx++;
        }

        /// <summary>
        /// Returns the time of the newest report, the last in the list, or 0 when there are none.
        /// </summary>
        public uint GetReportStartTime()
        {
            if (m_reportInst.Count > 0)
            {
                LadderReportInst inst = m_reportInst[m_reportInst.Count - 1];
                if (null != inst)
                {
                    return inst.GetChallengeTime();
                }
            }
            return 0;
        }

        public List<LadderReportInst> GetData()
        {
            return m_reportInst;
        }

        /// <summary>
        /// Finds a report by slot number, not list position, since positions shift when old reports
        /// are dropped.
        /// </summary>
        public LadderReportInst GetLadderReportInst(ushort idx, bool bLog = true)
        {
            foreach(var iter in m_reportInst)
            {
                if (null == iter)
                    continue;
                if (iter.GetSlot() == idx)
                {
                    return iter;
                }
            }
            if (bLog)
            {
                Module.Log.Error("LadderReportManager.GetLadderReportInst() no find inst" + idx);
            }
            return null;
        }
    }

    public class LadderReportInst : TELNERIO.Common.LadderInst.LadderReport
    {
        static List<LadderReportInst> s_reportInstPool = new 	List<LadderReportInst>();
        ushort mSlotIndex;

        public LadderReportInst()
        {
        }

        /// <summary>
        /// Copies the server report. When it carries no target name, the name of the guard NPC for
        /// rank array_idx + 1 is filled in.
        /// </summary>
        public void Assign(ushort index, TELNERIO.Common.LadderInst.LadderReport other)
        {
            mSlotIndex = index;
            is_challenge = other.is_challenge;
            array_idx = other.array_idx;
            target_name = other.target_name;
            new_array_idx = other.new_array_idx;
            time = other.time;

            if (string.IsNullOrEmpty(target_name))
            {
                Data.LadderTemplate temp = Data.LadderTemplateData.Instance().GetLadderTemplate((ushort)(array_idx + 1), true);
                if (null != temp)
                {
                    Data.NPCTemplate nameTemplate = Data.NPCTemplateData.Instance().GetNPCTemplate((ushort)temp.GuardNPC);
                    if (null != nameTemplate)
                    {
                        target_name = nameTemplate.Name;
                    }
                }
            }

        }

        public ushort GetSlot()
        {
            return mSlotIndex;
        }

        public bool IsChallenge()
        {
            return is_challenge;
        }

        public string GetTargetName()
        {
            return target_name;
        }

        public short GetNewRank() // 因为存储的是位置,访问数据的是排名,所以排名=位置+1,-1表示排名为0
        {
            return new_array_idx < 0 ? (short)0 : (short)(new_array_idx + 1);
        }

        public uint GetChallengeTime()
        {
            return time;
        }

        /// <summary>
        /// A challenge counts as a win when it ends with a ladder position (new_array_idx not -1).
        /// Any other report counts as a win only when new_array_idx is -1.
        /// </summary>
        public bool IsSuccess()
        {
            if (IsChallenge() && new_array_idx != -1)
            {
                return true;
            }
            else  if (!IsChallenge() && new_array_idx == -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// new_array_idx goes back to -1, the value GetNewRank and IsSuccess test for. array_idx is
        /// not reset here; the next Assign overwrites it.
        /// </summary>
        public LadderReportInst Reset()
        {
            mSlotIndex = 0;
            is_challenge = false;
            target_name = string.Empty;
            new_array_idx = -1;
            time = 0;
            return this;
        }

        public static LadderReportInst FromPool()
        {
            LadderReportInst inst;
            if (s_reportInstPool.Count > 0)
            {
                inst = s_reportInstPool[s_reportInstPool.Count - 1];
                s_reportInstPool.RemoveAt(s_reportInstPool.Count - 1);
            }
            else
            {
                inst = new LadderReportInst();
                inst.Reset();
            }
            return inst;
        }

        /// <summary>
        /// Same pool rules as LadderInst.ToPool: reset first, then added only if not already
        /// pooled.
        /// </summary>
        public static void ToPool(LadderReportInst inst)
        {
            if (null == inst)
            {
                return;
            }
            inst.Reset();

            if (s_reportInstPool.IndexOf(inst) != -1)
            {// 对象池中已存在，不重复添加
                return;
            }
            s_reportInstPool.Add(inst);
        }
    }
}
