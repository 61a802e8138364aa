using Game.GameLogic;

namespace Game.External
{
    /// <summary>Ids of the game events sent with EventHelper.DoEvent.</summary>
    public class EventID
    {
        public const int START_GAME = 205;
        public const int START_GAME_HEART_BEAT = 206;
        public const int CMD_SHOW_WINDOW = 401;
    }

    public class event_id : EventID { }

    /// <summary>
    /// Reports a game event to GameConfig.GAME_EVENT_URL with the account it concerns; the reply
    /// goes to callback when it is an ExtHelper.GetURLResult. With no event URL set the event is
    /// not sent and the callback gets null.
    /// </summary>
    public static class EventHelper
    {
        public static void DoEvent(int eventID, object param, object callback, int retry = 0, float timeout = 0f)
        {
            string url = null;
            if (!string.IsNullOrEmpty(GameConfig.GAME_EVENT_URL))
            {
                AccountInfo acc = LoginLogic.Instance().GetAccountInfo();
                url = GameConfig.GAME_EVENT_URL + (GameConfig.GAME_EVENT_URL.Contains("?") ? "&" : "?") + "event=" + eventID
                    + "&user=" + Escape(acc.user) + "&channel=" + Escape(acc.channel) + "&sid=" + Escape(acc.sid)
                    + "&platform=" + Escape(GameConfig.PLATFORM) + "&version=" + Escape(GameConfig.VERSION)
                    + (param == null ? string.Empty : "&param=" + Escape(param.ToString()));
            }
            ExtHelper.GetURL(url, false, callback as ExtHelper.GetURLResult, retry, timeout);
        }

        private static string Escape(string s)
        {
            return System.Uri.EscapeDataString(s ?? string.Empty);
        }
    }
}
