/*
 * Awake adds a UITweenProgressBar to the ExpBar child and finds the ExpText label. The two setters
 * forward values to these widgets and do nothing for one that is null.
 */
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// The main player's experience bar and its "exp/max" text; RoleExpHelper drives both.
    /// </summary>
    public class RoleExpBarDialog : Dialog
    {
        UITweenProgressBar m_expBar;
        UILabel m_expText;

        protected override void Awake()
        {
            base.Awake();
            m_expBar = AddComponentToChild<UITweenProgressBar>("ExpBar");
            m_expText = GetChild<UILabel>("ExpText");
        }

        public void SetExpBar(float value, bool tween)
        {
            // The tween flag is passed through, so the caller chooses between an animated fill and
            // an immediate jump.
            if (m_expBar != null)
                m_expBar.SetValue(value, tween);
        }

        public void SetExpText(string text)
        {
            if (m_expText != null)
                m_expText.text = text;
        }
    }
}
