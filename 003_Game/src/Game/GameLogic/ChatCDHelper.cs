/*
 * Counts chat sends within time windows and imposes a cooldown once too many happen. Each
 * AddRemainTime records a timer, and when maxCount timers are live it starts a cooldown of cdTime,
 * during which further adds are ignored. Update counts down both the cooldown and the timers.
 */
using System.Collections.Generic;
using Data;

namespace Game.GameLogic
{
	internal class ChatCDHelper 
	{
        public int channelType;
        private float m_skillCDTime;
        /// <summary>
        /// Remaining time of each recent send; an entry is dropped once its time falls below zero.
        /// </summary>
        private List<float> m_cdTimeList = new List<float>();

        public ChatCDHelper()
        {
            
        }

        private void _SetSkillCDTime(float time)
        {
            m_skillCDTime = time;
        }

        public bool IsCD()
        {
            return m_skillCDTime > 0.0f;
        }

        public float GetCDTime()
        {
            return m_skillCDTime;
        }

        public void Clear()
        {
            m_skillCDTime = 0.0f;
            m_cdTimeList.Clear();
        }

        public void Update(float deltaTime)
        {
            if (m_skillCDTime > 0.0f)
            {
                m_skillCDTime -= deltaTime;

                // When the cooldown runs out, all timers are dropped so counting starts again from
                // zero.
                if (m_skillCDTime < 0.0f)
                {
                    m_cdTimeList.Clear();
                }
            }

            int countTime = m_cdTimeList.Count;
            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // visited.
            for (int index = countTime - 1; index >= 0; index --)
            {
                m_cdTimeList[index] -= deltaTime;

                if (m_cdTimeList[index] < 0.0f)
                {
                    m_cdTimeList.RemoveAt(index);
                }
            }
        }

        public void AddRemainTime(float remainTime, uint maxCount, float cdTime)
        {
            if (IsCD())
            {
                return;
            }
            
            m_cdTimeList.Add(remainTime);

            // For example, with maxCount 3, a third add while two earlier timers are still live
            // starts the cooldown.
            if (m_cdTimeList.Count >= maxCount)
            {

                // 达到次数上限，进入cd状态
                _SetSkillCDTime(cdTime);
            }
        }
    }
}
