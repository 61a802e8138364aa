using UnityEngine;

namespace Game.External
{
    /// <summary>
    /// Facade over the external SDK: Init puts the handlers on one persistent object, and the
    /// accessors hand them out (they init on first use).
    /// </summary>
    public static class ExtSDK
    {
        private static GameObject _root;
        private static UserHandler _user;
        private static AdTrackHandler _adTrack;
        private static YAPHandler _yap;
        private static AnalyticsHandler _analytics;

        public static void Init()
        {
            if (_root != null)
                return;

            _root = new GameObject("ExtSDK");
            Object.DontDestroyOnLoad(_root);
            _user = _root.AddComponent<UserHandler>();
            _adTrack = _root.AddComponent<AdTrackHandler>();
            _yap = _root.AddComponent<YAPHandler>();
            _analytics = new AnalyticsHandler();
        }

        public static UserHandler User() { Init(); return _user; }

        public static AdTrackHandler AdTrack() { Init(); return _adTrack; }

        public static YAPHandler YAP() { Init(); return _yap; }

        public static AnalyticsHandler Analytics() { Init(); return _analytics; }

        public static string GetChannelID()
        {
            return game.Game.getInstance().getChannelId();
        }

        /// <summary>Only Android and iOS players go through the SDK.</summary>
        public static bool IsMobilePlatform()
        {
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }

        /// <summary>Called on quit: ends the analytics session and the payment state.</summary>
        public static void Cleanup()
        {
            if (_root == null)
                return;

            _analytics.Cleanup();
            _yap.Cleanup();
        }
    }
}
