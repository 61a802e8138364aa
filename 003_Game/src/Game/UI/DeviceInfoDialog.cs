namespace Game.UI
{
    /// <summary>
    /// Main UI corner showing the network ping and the server clock, as texts the logic formats.
    /// </summary>
    public class DeviceInfoDialog : Dialog
    {
        private UILabel _ping;
        private UILabel _time;

        protected override void Awake()
        {
            base.Awake();

            _ping = GetChild<UILabel>("Ping", true);
            _time = GetChild<UILabel>("Time", true);
        }

        public void SetPingValue(string text)
        {
            if (_ping != null)
            {
                _ping.text = text;
            }
        }

        public void SetTimeText(string text)
        {
            if (_time != null)
            {
                _time.text = text;
            }
        }
    }
}
