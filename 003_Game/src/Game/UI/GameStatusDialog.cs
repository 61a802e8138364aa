/*
 * Dialog showing a single status text in its "Content" label; SetText does nothing if that label
 * was not found.
 */
using UnityEngine;
using Engine.UI;

namespace Game.UI
{

    public class GameStatusDialog : Dialog
    {
        #region FIELD
        UILabel label;
        #endregion

        protected override void Awake()
        {
            base.Awake();
            label = GetChild<UILabel>("Content", true);
        }

        public void SetText(string text)
        {
            if (label != null)
            {
                label.text = text;
            }
        }
    }
}
