// Stand-in for the SDK's analytics and ad-tracking layers: each keeps, in order, what it is told
// (name and data), prints it on the console as it is told, and sends nothing.
using System;
using System.Collections.Generic;
using System.Linq;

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

        public void startSession() { sessionStarted = true; Print("analytics", "startSession", null); }
        public void stopSession() { sessionStarted = false; Print("analytics", "stopSession", null); }
        /// <summary>
        /// Only stored here, and the session calls never read it. In the SDK, this is how long the
        /// app may stay in the background before a new session starts.
        /// </summary>
        public void setSessionContinueMillis(long millis) { sessionContinueMillis = millis; }
        /// <summary>
        /// Only the flag is kept. Unlike the SDK, where this makes the analytics plugin catch
        /// uncaught exceptions, nothing here catches or reports them.
        /// </summary>
        public void setCaptureUncaughtException(bool enable) { captureUncaughtException = enable; }
        public void logError(string errorId, string message) { Record("logError " + errorId, errorId, message); }
        public void logEvent(string eventId, Dictionary<string, string> paramMap) { Record("logEvent " + eventId, eventId, paramMap); }
        public void callFuncWithParam(string functionName, GameParam param) { Record(functionName, functionName, param == null ? null : param.value); }

        private void Record(string call, string name, object data)
        {
            records.Add(new KeyValuePair<string, object>(name, data));
            Print("analytics", call, data);
        }

        /// <summary>One line a call: "[AnySDK] analytics logEvent 3 {Data=0}".</summary>
        internal static void Print(string layer, string call, object data)
        {
            var map = data as Dictionary<string, string>;
            string text = map != null ? "{" + string.Join(", ", map.Select(kv => kv.Key + "=" + kv.Value)) + "}" : data == null ? "" : data.ToString();
            Console.WriteLine("[AnySDK] " + layer + " " + call + (text.Length > 0 ? " " + text : ""));
        }
    }

    public class GameAdTracking
    {
        private static GameAdTracking _instance;
        public static GameAdTracking getInstance() { return _instance ?? (_instance = new GameAdTracking()); }

        public readonly List<KeyValuePair<string, object>> records = new List<KeyValuePair<string, object>>();

        public void onRegister(string user) { Record("onRegister", user); }
        public void onLogin(Dictionary<string, string> info) { Record("onLogin", info); }
        public void onPay(Dictionary<string, string> info) { Record("onPay", info); }
        public void trackEvent(string eventId, Dictionary<string, string> info) { Record(eventId, info); }

        private void Record(string name, object data)
        {
            records.Add(new KeyValuePair<string, object>(name, data));
            GameAnalytics.Print("ad tracking", name, data);
        }
    }
}
