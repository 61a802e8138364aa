using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// Popup of the main player's combat value after it changes: an up or down arrow and the value
    /// in sprite digits, counting up to it when the value rose. It closes itself like the other
    /// effect popups.
    /// </summary>
    public class CombatValueDialog : AutoCloseDialog
    {
        private UIDigitAnimation _digit;
        private UISprite _arrow;

        protected override void Awake()
        {
            base.Awake();

            _digit = AddComponentToChild<UIDigitAnimation>("CombatValue", true);
            _arrow = GetChild<UISprite>("Arrow", true);
        }

        /// <summary>
        /// Stops a count still running from the previous change.
        /// </summary>
        public void Reset()
        {
            if (_digit != null)
            {
                _digit.enabled = false;
            }
        }

        public void SetCombatValueArrow(string sprite)
        {
            if (_arrow != null)
            {
                _arrow.spriteName = sprite;
            }
        }

        public void SetCombatValue(bool animation, string digitSprite, int value)
        {
            if (_digit != null)
            {
                _digit.SetDigit(animation, digitSprite, value);
            }
        }
    }
}
