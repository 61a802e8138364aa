/*
 * Console dialog that appends lines to a text list and lets a slider set the transparency of the
 * dialog's widget. Awake wires the slider's change event, and each change reads the current slider
 * value and clamps it so the layer alpha never drops below 0.2.
 */
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class ConsoleDialog : Dialog
    {
        private UITextList m_logText;
        private UISlider m_slideBar;

        /// <summary>
        /// Transparency of the console layer: the alpha of the dialog's widget.
        /// </summary>
        private float m_fLayerAlpha
        {
            set
            {
                UIWidget widget = GetComponent<UIWidget>();
                if (widget != null)
                {
                    widget.color.a = value;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            m_logText = GetChild<UITextList>("Log", true);
            m_slideBar = GetChild<UISlider>("SlideBar", true);
            EventDelegate.Add(m_slideBar.onChange, OnScrollBarChange);
        }

        void Update()
        {

        }

        void OnScrollBarChange()
        {
            float value = UIProgressBar.current.value;
            // The 0.2 floor keeps the console from vanishing: a slider at 0.05 yields alpha 0.2,
            // while 0.7 stays 0.7.
            value = Mathf.Max(value, 0.2f);
            m_fLayerAlpha = value;
        }

        public void AddText(string str)
        {
            if (m_logText)
            {
                m_logText.Add(str);
            }
        }
    }
}
