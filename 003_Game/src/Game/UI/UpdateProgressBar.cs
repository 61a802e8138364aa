/*
 * Drives a progress bar and its text label: Awake adds a tween bar to this object and looks up the
 * child named "Label", which SetProgress and SetText then use, so both need Awake to have run
 * first.
 */
using Engine.UI;
using UnityEngine;


namespace Game.UI
{
    internal class UpdateProgressBar : UIComponent
    {
        private UITweenProgressBar progressBar;
        private UILabel label;


        public UpdateProgressBar()
        {
        }

        protected override void Awake()
        {
            // The bar is added at runtime, so it exists only after Awake.
            progressBar = base.gameObject.AddComponent<UITweenProgressBar>();
            label = GetChild<UILabel>("Label", true);
        }


        public void SetProgress(float value, bool animate = true)
        {
            // Clamps to 0..1 before forwarding, so 1.5 becomes 1 and -0.2 becomes 0.
            if (value < 0f)
            {
                value = 0f;
            }
            else if (value > 1f)
            {
                value = 1f;
            }
            progressBar.SetValue(value, animate);
        }

        public void SetText(string text)
        {
            // A null text clears the label instead of being passed on.
            if (text == null)
            {
                text = string.Empty;
            }
            label.text = text;
        }

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }
}
