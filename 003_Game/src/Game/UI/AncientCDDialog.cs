/*
 * Shows a countdown digit display whose remaining seconds are set through SetCountDown.
 */
using Engine.UI;

namespace Game.UI
{
    public class AncientCDDialog : Dialog
    {
        private UIDigitCountDown _downCountDown = null;

        protected override void Awake()
        {
            base.Awake();

            _downCountDown = AddComponentToChild<UIDigitCountDown>("CountDown", true);
        }

        /// <summary>
        /// Passes the seconds on unchanged. If the CountDown child was not found, nothing happens.
        /// </summary>
        public void SetCountDown(int secs)
        {
            if(_downCountDown != null)
            {
                _downCountDown.SetRemainTime(secs);
            }
        }
    };
};
