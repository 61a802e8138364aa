/*
 * Keeps two pooled ranking lists, a main one and a real-time one, plus the local player's rank and
 * score, and reports changes to optional listeners. Entries come from SimplePool<DamageRankInst>
 * and go back to it on every removal, so a reference held after a removal may later point at a
 * reused row. SetDamageRank and SetRealTimeRank update by index and can grow a list by only one
 * entry per call, while the RemoveAfterCount methods trim the tail. Rank and score changes go to
 * both listeners; list changes go only to the listener that matches the list.
 */
using System.Collections.Generic;
using Engine.Pool;

namespace World
{

    public class DamageRankManager : WorldBaseManager
    {

        /// <summary>
        /// Receives main-list events as well as rank and score changes; while it is null, changes
        /// are stored without any notification.
        /// </summary>
        private IDamageRankListener m_listener;
        /// <summary>
        /// Receives real-time list events as well as rank and score changes.
        /// </summary>
        private IRealTimeDamageRankListener m_realTimeListener;

        private List<DamageRankInst> m_rankList = new List<DamageRankInst>();
        /// <summary>
        /// Starts at 0, so an early SetMyScore(0) is treated as no change and fires nothing.
        /// </summary>
        private int m_myScore;

        private List<DamageRankInst> m_realTimeRankList = new List<DamageRankInst>();
        /// <summary>
        /// Starts at -1, so any real rank from 0 upward counts as a change on the first SetMyRank.
        /// </summary>
        private int m_myRank = -1;

        //------------------------------------------------------------------------

        public DamageRankManager()
        {

        }
        //------------------------------------------------------------------------

        public List<DamageRankInst> RankList
        {
            // Hands out the manager's own list rather than a copy; its entries return to the pool
            // whenever the manager removes them.
            get
            {
                return m_rankList;
            }
        }

        //------------------------------------------------------------------------

        public List<DamageRankInst> RealTimeRankList
        {
            get
            {
                return m_realTimeRankList;
            }
        }

        //------------------------------------------------------------------------

        public void SetListener(IDamageRankListener listener)
        {

            m_listener = listener;
        }

        //--------------------------------------------------------------------
        public void SetRealTimeListener(IRealTimeDamageRankListener listener)
        {
            m_realTimeListener = listener;
        }
        //------------------------------------------------------------------------

        public virtual void Clear()
        {
            // Empties only the main list; the real-time list, rank and score keep their values.
            RemoveAllRank();
        }

        //------------------------------------------------------------------------

        public void SetMyRank(int rank)
        {
            // The equality check means the listeners hear only actual changes.
            if (m_myRank == rank)
            {
                return;
            }

            m_myRank = rank;

            if (m_listener != null)
            {
                m_listener.OnMyRankChange(rank);
            }
            if (m_realTimeListener != null)
            {
                m_realTimeListener.OnMyRankChange(rank);
            }
        }

        //------------------------------------------------------------------------

        public int GetMyRank()
        {
            return m_myRank;
        }

        //------------------------------------------------------------------------

        public void SetMyScore(int score)
        {
            if (m_myScore == score)
            {
                return;
            }

            m_myScore = score;

            if (m_listener != null)
            {
                m_listener.OnMyScoreChange(score);
            }
            if (m_realTimeListener != null)
            {
                m_realTimeListener.OnMyScoreChange(score);
            }
        }

        //------------------------------------------------------------------------

        public int GetMyScore()
        {
            return m_myScore;
        }


        //------------------------------------------------------------------------

        public void RemoveAllRank()
        {
            // Every entry goes back to the pool before the list is emptied. The listener is told
            // once after the whole clear, not once per entry.
            foreach (DamageRankInst it in m_rankList)
            {
                SimplePool<DamageRankInst>.ToPool(it);
            }

            m_rankList.Clear();

            if (m_listener != null)
            {
                m_listener.OnRemoveAllRank();
            }

        }
        //------------------------------------------------------------
        public void RemoveAllRealTimeRank()
        {
            foreach (DamageRankInst it in m_realTimeRankList)
            {
                SimplePool<DamageRankInst>.ToPool(it);
            }

            m_realTimeRankList.Clear();

            if (m_realTimeListener != null)
            {
                m_realTimeListener.OnRemoveAllRealTimeRank();
            }
        }
        //------------------------------------------------------------------------

        public void AddDamageRank(string roleName, bool isTeam)
        {
            // Always appends at the end, with rankIndex equal to the old count, and always fires
            // the Add event without comparing values. commonParam is not set here.
            DamageRankInst newInst = SimplePool<DamageRankInst>.FromPool();
            newInst.rankIndex = m_rankList.Count;
            newInst.isTeam = isTeam;
            newInst.roleName = roleName;
            m_rankList.Add(newInst);
            if (m_listener != null)
            {
                m_listener.OnDamageRankAdd(newInst);
            }
        }
        //------------------------------------------------------------------------

        public DamageRankInst GetDamageRankInst(int rankIndex)
        {
            // An index at or past the end returns null instead of throwing.
            if (rankIndex >= m_rankList.Count)
            {
                return null;
            }

            return m_rankList[rankIndex];
        }

        //------------------------------------------------------------------------

        public void SetDamageRank(int rankIndex, string roleName, bool isTeam, int commonParam = 0)
        {
            DamageRankInst inst = null;
            // An index may equal Count, which appends, but may not go beyond it. For example, with
            // 3 entries, index 3 adds a fourth entry, while index 4 logs an error and changes
            // nothing.
            if (rankIndex > m_rankList.Count)
            {
                Module.Log.Error("DamageRankManager.SetDamageRank fatal error, index out of range");
                return;
            }

            bool isAdd = false;
            if (rankIndex == m_rankList.Count)
            {
                inst = SimplePool<DamageRankInst>.FromPool();
                inst.rankIndex = m_rankList.Count;
                m_rankList.Add(inst);
                isAdd = true;
            }
            else
            {
                inst = m_rankList[rankIndex];
            }

            // When the stored values already match, the method returns before Assign, so no event
            // fires.
            if (inst.IsEqual(roleName, isTeam, commonParam))
            {
                return;
            }

            inst.Assign(roleName, isTeam, commonParam);

            // isAdd picks the event: Add for an entry just appended, Change for an existing one.
            if (m_listener != null)
            {
                if (isAdd)
                {
                    m_listener.OnDamageRankAdd(inst);
                }
                else
                {
                    m_listener.OnDamageRankChange(inst);
                }
            }

        }

        //------------------------------------------------------------------------

        public void SetRealTimeRank(int rankIndex, string roleName, bool isTeam, int commonParam = 0)
        {
            // Same steps as SetDamageRank, but on the real-time list and its listener.
            DamageRankInst inst = null;
            if (rankIndex > m_realTimeRankList.Count)
            {
                Module.Log.Error("DamageRankManager.SetRealTimeRank fatal error, index out of range");
                return;
            }

            bool isAdd = false;
            if (rankIndex == m_realTimeRankList.Count)
            {
                inst = SimplePool<DamageRankInst>.FromPool();
                inst.rankIndex = m_realTimeRankList.Count;
                m_realTimeRankList.Add(inst);
                isAdd = true;
            }
            else
            {
                inst = m_realTimeRankList[rankIndex];
            }

            if (inst.IsEqual(roleName, isTeam, commonParam))
            {
                return;
            }

            inst.Assign(roleName, isTeam, commonParam);

            if (m_realTimeListener != null)
            {
                if (isAdd)
                {
                    m_realTimeListener.OnRealTimeRankAdd(inst);
                }
                else
                {
                    m_realTimeListener.OnRealTimeRankChange(inst);
                }
            }
        }

        //------------------------------------------------------------------------

        public void RemoveAfterCount(int count)
        {
            // Walks down from the last index so that RemoveAt never shifts an entry that has not
            // yet been visited, and each removal reports its index from highest to lowest. For
            // example, with 5 entries and count 3, index 4 is removed, then index 3. A count of 0
            // empties the list, and a count at or above Count removes nothing.
            for (int i = m_rankList.Count - 1; i >= count; i--)
            {
                DamageRankInst inst = m_rankList[i];
                SimplePool<DamageRankInst>.ToPool(inst);
                m_rankList.RemoveAt(i);
                if (m_listener != null)
                {
                    m_listener.OnDamageRankRemove(i);
                }
            }
        }
        //------------------------------------------------------------
        public void RemoveRealTimeAfterCount(int count)
        {
            // Same tail trim as RemoveAfterCount, applied to the real-time list and reported to
            // the real-time listener.
            for (int i = m_realTimeRankList.Count - 1; i >= count; i--)
            {
                DamageRankInst inst = m_realTimeRankList[i];
                SimplePool<DamageRankInst>.ToPool(inst);
                m_realTimeRankList.RemoveAt(i);
                if (m_realTimeListener != null)
                {
                    m_realTimeListener.OnRealTimeRankRemove(i);
                }
            }
        }
    }
}
