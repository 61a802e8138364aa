// Stand-in for the SDK's analytics and ad-tracking layers: each keeps, in order, what it is told
// (name and data) and sends nothing.
using System.Collections.Generic;

namespace game
{
    public class GameAnalytics
    {
        private static GameAnalytics _instance;
        public static GameAnalytics getInstance() { return _instance ?? (_instance = new GameAnalytics()); }

        public bool sessionStarted;
        public long sessionContinueMillis;
        public bool captureUncaughtException;
        public readonly List<KeyValuePair<string, object>> records = new List<KeyValuePair<string, object>>();

        public void startSession() { sessionStarted = true; }
        public void stopSession() { sessionStarted = false; }
        public void setSessionContinueMillis(long millis) { sessionContinueMillis = millis; }
        public void setCaptureUncaughtException(bool enable) { captureUncaughtException = enable; }
        public void logError(string errorId, string message) { records.Add(new KeyValuePair<string, object>(errorId, message)); }
        public void logEvent(string eventId, Dictionary<string, string> paramMap) { records.Add(new KeyValuePair<string, object>(eventId, paramMap)); }
        public void callFuncWithParam(string functionName, GameParam param) { records.Add(new KeyValuePair<string, object>(functionName, param == null ? null : param.value)); }
    }

    public class GameAdTracking
    {
        private static GameAdTracking _instance;
        public static GameAdTracking getInstance() { return _instance ?? (_instance = new GameAdTracking()); }

        public readonly List<KeyValuePair<string, object>> records = new List<KeyValuePair<string, object>>();

        public void onRegister(string user) { records.Add(new KeyValuePair<string, object>("onRegister", user)); }
        public void onLogin(Dictionary<string, string> info) { records.Add(new KeyValuePair<string, object>("onLogin", info)); }
        public void onPay(Dictionary<string, string> info) { records.Add(new KeyValuePair<string, object>("onPay", info)); }
        public void trackEvent(string eventId, Dictionary<string, string> info) { records.Add(new KeyValuePair<string, object>(eventId, info)); }
    }
}
