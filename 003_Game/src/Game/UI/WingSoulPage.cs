/*
 * The soul page: the shared remake page plus a progress label and a progress bar. Both are set
 * through null-guarded setters and reset by Clear after the base page is cleared.
 */
using UnityEngine;
using Engine.UI;
using Engine.Render;
using Engine.Utility;
using Game.GameLogic;

namespace Game.UI
{
    public class WingSoulPage : WingRemakeBasePage
    {
        UILabel m_ProgressText;
        UIProgressBar m_ProgressBar;

        protected override void Awake()
        {
            base.Awake();

            m_ProgressText = GetChild<UILabel>("ProgressText", true);
            m_ProgressBar = GetChild<UIProgressBar>("ProgressBar", true);
        }

        public void SetProgressText(string text)
        {
            if (m_ProgressText != null)
            {
                m_ProgressText.text = text;
            }
        }

        /// <summary>
        /// UIProgressBar takes a fraction from 0 to 1, so 0.5 shows a half-full bar. Clear passes 0
        /// to show it empty.
        /// </summary>
        public void SetProgressValue(float value)
        {
            if (m_ProgressBar != null)
            {
                m_ProgressBar.value = value;
            }
        }

        public override void Clear()
        {
            base.Clear();

            SetProgressText(string.Empty);
            SetProgressValue(0.0f);
        }
    }
}
