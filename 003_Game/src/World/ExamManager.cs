/*
 * Holds client-side state for the exam activity: the current question, the answers given, the
 * correct answers, the experience and money rewards, the in-exam flag, the player's rank and a
 * pooled rank list. Most setters return early when the value is unchanged, so the single listener
 * hears only real changes. SetLastExamTime and AddRankInst never notify anyone. Clear resets the
 * question data and returns rank entries to the pool, but leaves m_isExamming and m_myRank as they
 * were. IsExamTime asks WorldActivityManager whether the exam activity is open, and HasRemainCount
 * compares the answer count with GlobalValueData.EXAM_MAX_COUNT.
 */
using Engine.Pool;
using System.Collections.Generic;
using Data;

namespace World
{
    public class ExamManager : WorldSingleton<ExamManager>
    {
        private IExamListener m_listener;

        /// <summary>
        /// A value of 0 means there is no current question; HasExamData depends on this.
        /// </summary>
        private ushort m_questionID;
        private ushort m_answerCount;
        private bool   m_isExamming;
        /// <summary>
        /// Only stored and read back; no listener event is tied to it.
        /// </summary>
        private uint   m_lastExamTime;
        private uint m_expReward;
        private uint m_moneyReward;
        private ushort m_rightCount;

        private List<ExamRankInst> m_examRankList = new List<ExamRankInst>();
        /// <summary>
        /// Starts at 0, and neither Clear nor ClearExamData resets it.
        /// </summary>
        private ushort m_myRank;

        //------------------------------------------------------------------------

        public ExamManager()
        {

        }
        //------------------------------------------------------------------------

        public void Clear()
        {
            ClearExamData();
            RemoveAllRank();
        }

        //------------------------------------------------------------------------

        public void ClearExamData()
        {
            // m_isExamming and m_myRank are not touched here. The fields are assigned directly, so
            // the listener gets no change events for this reset.
            m_questionID = 0;
            m_rightCount = 0;
            m_answerCount = 0;
            m_lastExamTime = 0;
            m_expReward = 0;
            m_moneyReward = 0;

        }

        //------------------------------------------------------------------------

		public void SetListener (IExamListener listener)
        {
            m_listener = listener;
        }

        //------------------------------------------------------------------------

        public bool HasExamData()
        {
            // Treats question ID 0 as "no exam data", so a real question must have a nonzero ID.
            return m_questionID != 0;
        }
        //------------------------------------------------------------------------

        public bool IsExamTime()
        {
            // Checks the world activity named by GAME_ACTIVITY_PARAM_EXAM, with 0 as the second
            // argument to IsOpenWorldActivity.
            return WorldSingleton<WorldActivityManager>.Instance ().IsOpenWorldActivity ((ushort)(GlobalValue.GameActivityParamE.GAME_ACTIVITY_PARAM_EXAM), 0);
        }
        //------------------------------------------------------------------------

        public bool HasRemainCount()
        {
            // Strict less-than. For example, with a maximum of 5, counts 0 through 4 return true
            // and 5 returns false.
            return m_answerCount < GlobalValueData.EXAM_MAX_COUNT;
        }
        //------------------------------------------------------------------------

        public void SetQuestionID( ushort questionID )
        {
            if (m_questionID == questionID)
            {
                return;
            }

            // The old value is kept so the listener receives both the new and the previous
            // question IDs.
            ushort oldVal = m_questionID;

            m_questionID = questionID;

            if (m_listener != null)
            {
                m_listener.OnQuestionIDChange(questionID, oldVal);
            }

        }

        //------------------------------------------------------------------------

        public ushort GetQuestionID()
        {
            return m_questionID;
        }

        //------------------------------------------------------------------------

        public void SetAnswerCount(ushort count)
        {
            if (m_answerCount == count)
            {
                return;
            }

            m_answerCount = count;

            if (m_listener != null)
            {
                m_listener.OnAnswerCountChange(count);
            }
        }

        //------------------------------------------------------------------------

        public ushort GetAnswerCount()
        {
            return m_answerCount;
        }

        //------------------------------------------------------------------------

        public void SetIsExamming(bool active)
        {
            if(m_isExamming == active)
            {
                return;
            }
            m_isExamming = active;
            if (m_listener != null)
            {
                m_listener.OnExamStatusChange(active);
            }
        }

        //------------------------------------------------------------------------

        public bool IsExamming()
        {
            return m_isExamming;
        }
        //------------------------------------------------------------------------

        public void SetLastExamTime(uint time)
        {
            // Stores the value without an equality check or any listener call.
            m_lastExamTime = time;
        }
        //------------------------------------------------------------------------

        public uint GetLastExamTime()
        {
            return m_lastExamTime;
        }
        //------------------------------------------------------------------------

        public void SetRewardExp(uint value)
        {
            if (m_expReward == value)
            {
                return;
            }

            m_expReward = value;

            if (m_listener != null)
            {
                m_listener.OnRewardExpChange(value);
            }
        }

        //------------------------------------------------------------------------

        public uint GetRewardExp()
        {
            return m_expReward;
        }

        //------------------------------------------------------------------------

        public void SetRewardMoney(uint value)
        {
            if (m_moneyReward == value)
            {
                return;
            }

            m_moneyReward = value;

            if (m_listener != null)
            {
                m_listener.OnRewardMoneyChange(value);
            }
        }

        //------------------------------------------------------------------------

        public uint GetRewardMoney()
        {
            return m_moneyReward;
        }
        //------------------------------------------------------------------------

        public void SetRightCount(ushort count)
        {
            if (m_rightCount == count)
            {
                return;
            }

            m_rightCount = count;

            if (m_listener != null)
            {
                m_listener.OnRightCountChange(count);
            }
        }

        //------------------------------------------------------------------------

        public ushort GetRightCount()
        {
            return m_rightCount;
        }

        //------------------------------------------------------------------------

        public List<ExamRankInst> ExamRankList
        {
            get { return m_examRankList; }
        }
        //------------------------------------------------------------------------

        public void SetMyRank(ushort rank)
        {
            if (m_myRank == rank)
            {
                return;
            }

            m_myRank = rank;
            if (m_listener != null)
            {
                m_listener.OnMyRankChange(rank);
            }
        }
        //------------------------------------------------------------------------

        public ushort GetMyRank()
        {
            return m_myRank;
        }
        //------------------------------------------------------------------------

        public void AddRankInst(string name, ushort count)
        {
            // rankID follows insertion order, so the first entry added is 0, the next is 1, and so
            // on. No listener is notified, and the list is not checked for duplicate names.
            ExamRankInst newInst = SimplePool<ExamRankInst>.FromPool();
            newInst.rankID = m_examRankList.Count;
            newInst.roleName = name;
            newInst.rightCount = count;
            m_examRankList.Add(newInst);
        }
        //------------------------------------------------------------------------

        public void RemoveAllRank()
        {
            // Each entry returns to the pool before the list is emptied, so no pooled object is
            // left referenced by the list.
            foreach (ExamRankInst it in m_examRankList)
            {
                SimplePool<ExamRankInst>.ToPool(it);
            }

            m_examRankList.Clear();

        }
        //------------------------------------------------------------------------




    }
}
