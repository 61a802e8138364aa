/*
 * Shows a chant bar for a skill being cast. The bar is hidden when it reports that it finished
 * playing, when the dialog's own timer runs out, or when Interrupt is called, whichever comes
 * first. SetChantInfo starts both the bar and the timer. Update then subtracts the GameTime delta
 * from the remaining time each frame.
 */
using UnityEngine;
using Engine;
using Engine.UI;

namespace Game.UI
{
    class SkillChantDialog : Dialog
    {
        private UIChantBar m_ccChantBar = null;
        /// <summary>
        /// Remaining chant seconds. Only values above zero are counted down, so 0 or -1 means no
        /// timer is running.
        /// </summary>
        private float m_lastTime = 0;

        private GameTime m_gametime = null;
        
        public SkillChantDialog() : base() {}

        /// <summary>
        /// 控件初始化
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            m_gametime = new GameTime();

            m_ccChantBar = this.AddComponentToChild<UIChantBar>("ChantBar", true);
            m_ccChantBar.playEnd = OnChantBarPlayEnd;
        }

        private void Update()
        {
            if (m_gametime != null)
            {
                m_gametime.Update();
            }

            if (m_lastTime > 0)
            {
                // For example, keepTime 1.5 with deltas of 0.5 reaches 0 on the third Update,
                // which hides the bar.
                m_lastTime -= m_gametime.deltaTime;

                if (m_lastTime <= 0)
                {
                    HideChantBar();
                }
            }
        }

        /// <summary>
        /// 吟唱条播放完毕回调
        /// </summary>
        /// <param name="bar"></param>
        private void OnChantBarPlayEnd(UIChantBar bar)
        {
            HideChantBar();
        }

        /// <summary>
        /// 隐藏吟唱条
        /// </summary>
        private void HideChantBar()
        {
            if (m_ccChantBar != null)
            {
                m_ccChantBar.HideChantBar();
            }
        }

        /// <summary>
        /// 设置吟唱条信息
        /// </summary>
        /// <param name="icon">图标名字</param>
        /// <param name="type">技能类型</param>
        /// <param name="rate">吟唱倍速</param>
        /// <param name="keepTime">吟唱时间</param>
        public void SetChantInfo(string icon, int type, float rate, float keepTime)
        {
            m_gametime.ResetTime();

            m_lastTime = keepTime;
            if (m_ccChantBar != null)
            {
                m_ccChantBar.SetChantInfo(icon, type, rate, keepTime);
            }
        }

        /// <summary>
        /// 打断
        /// </summary>
        /// <param name="name"></param>
        public void Interrupt(string name)
        {
            // A negative value stops Update from counting until the next SetChantInfo.
            m_lastTime = -1;
            HideChantBar();
        }
    }
}
