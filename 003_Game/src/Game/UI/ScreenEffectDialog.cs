/*
 * Full-screen effect dialog that shows the child objects "Effect1", "Effect2" and so on over timed
 * windows read from UI parameters, then closes itself. SetEffectLevel restarts the timer and
 * limits playback to effects 0 through the level. Update turns each effect on and off as the timer
 * crosses its start and end times, and closes the dialog when the effect at the level index ends.
 */
using UnityEngine;
using Engine;
using Module;

namespace Game.UI
{
    public class ScreenEffectDialog : Dialog
    {
        private const ushort PARAM_TIME_RANGE = 0;
        private const ushort PARAM_EFFECT_COUNT = 1;
        private const ushort PARAM_TIME_RANGE_START = 2;

        private float m_fTimeRange;

        private int m_iEffectCount;
        private GameObject[] m_effects;
        private float[] m_fStartTimes;
        private float[] m_fEndTimes;

        private float m_fTimer;
        private int m_iEffectLevel;

        /// <summary>
        /// Parameters are laid out as 0 for the time range, 1 for the effect count, then a
        /// start/end pair per effect: with a count of 2, effect 0 reads parameters 2 and 3 and
        /// effect 1 reads 4 and 5.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_fTimeRange = GetFloatUIParam(PARAM_TIME_RANGE, true, 3f);
            m_iEffectCount = (int)GetFloatUIParam(PARAM_EFFECT_COUNT, true, 1f);

            if (m_iEffectCount > 0)
            {
                m_effects = new GameObject[m_iEffectCount];
                m_fStartTimes = new float[m_iEffectCount];
                m_fEndTimes = new float[m_iEffectCount];

                for (int i = 0; i < m_iEffectCount; i++)
                {
                    m_effects[i] = GetChildObject("Effect" + (i+1), true);
                    m_fStartTimes[i] = GetFloatUIParam(PARAM_TIME_RANGE_START + 2 * i, true, 1f);
                    m_fEndTimes[i] = GetFloatUIParam(PARAM_TIME_RANGE_START + 2 * i + 1, true, 1f);
                }
            }
            else
            {
                // With a count of zero or less the arrays stay null; Update's loop is bounded by
                // the count, and the ShowEffect(0) call from SetEffectLevel stops at the range
                // check.
                Log.Error("ScreenEffectDialog.Awake empty count");
            }
        }

        void ShowEffect(int index, bool bShow)
        {
            if (index >= m_iEffectCount)
            {
                Log.Error("ScreenEffectDialog.ShowEffect index out of range:" + index);
                return;
            }

            var go = m_effects[index];
            if (null == go)
            {
                return;
            }

            // Skipping when the object is already in the requested state avoids redundant
            // SetActive calls.
            if (go.activeSelf== bShow)
            {
                return;
            }
            go.SetActive(bShow);
        }
            

        public override void Show()
        {
            base.Show();
            m_fTimer = 0f;
        }

        public void SetEffectLevel(int level)
        {
            m_iEffectLevel = level;

            m_fTimer = 0;
            // Effect 0 is shown at once, without waiting for its start time.
            ShowEffect(0, true);
        }

        public void Update()
        {
            // A start or end fires only on the frame the timer crosses it (previous < t <=
            // current), so each fires once per run. Start is tested first, so on a frame that
            // crosses both, the effect is shown and then hidden in the same frame.
            float timer = m_fTimer;
            m_fTimer += Time.deltaTime;

            bool bEnd = false;
            for (int i = 0; i < m_iEffectCount && i <= m_iEffectLevel; i++)
            {
                if (timer < m_fStartTimes[i] && m_fTimer >= m_fStartTimes[i])
                {
                    ShowEffect(i, true);
                }
                if (timer < m_fEndTimes[i] && m_fTimer >= m_fEndTimes[i])
                {
                    ShowEffect(i, false);
                    // A level at or above the effect count never matches here, so in that case the
                    // dialog does not close itself.
                    if (i == m_iEffectLevel)
                    {
                        bEnd = true;
                    }
                }
            }

            if (bEnd)
            {
                Close();
            }
        }
    }
}
