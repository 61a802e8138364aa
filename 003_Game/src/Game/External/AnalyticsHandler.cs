/*
 * The analytics session's life matches this handler's. The constructor creates an AnalyticsCommon,
 * initialises it and starts the session; Cleanup stops it, and nothing here starts it again. Every
 * call between those two forwards straight to the implementation. Items are filed under the
 * category "class_subclass", and paid actions are filed as purchases under the category "action".
 */
using Game.GameLogic;

namespace Game.External
{
    /// <summary>
    /// The game's analytics calls, turned into AnalyticsInterface events: ids and types become
    /// strings, tutorials are tasks keyed "type-id", and levels are keyed "level-difficulty-level".
    /// </summary>
    public class AnalyticsHandler
    {
        private AnalyticsInterface _impl;

        public AnalyticsHandler()
        {
            _impl = new AnalyticsCommon();
            // init runs before startSession, once per handler.
            _impl.init();
            _impl.startSession();
        }

        public void Cleanup()
        {
            _impl.stopSession();
        }

        public void onAccountLogin()
        {
            // Reads the account that LoginLogic holds, so this belongs after login has filled in
            // that account info.
            AccountInfo acc = LoginLogic.Instance().GetAccountInfo();
            _impl.onLogin(acc.user, acc.channel, acc.sid);
        }

        public void logEvent(string eventID, int value)
        {
            _impl.logEvent(eventID, value.ToString());
        }

        public void onPurchase(int itemID, int itemClass, int itemSubclass, long count, int cost, int costType)
        {
            // Example: class 3, subclass 7 gives the category "3_7". The long count is cast to
            // int, so counts above int.MaxValue wrap around.
            _impl.onPurchase(itemID.ToString(), itemClass + "_" + itemSubclass, (int)count, cost, costType.ToString());
        }

        public void onUse(int itemID, int itemClass, int itemSubclass, int count, int reason)
        {
            _impl.onUse(itemID.ToString(), itemClass + "_" + itemSubclass, count, reason.ToString());
        }

        public void onReward(int itemID, int itemClass, int itemSubclass, int count, int reason)
        {
            _impl.onReward(itemID.ToString(), itemClass + "_" + itemSubclass, count, reason.ToString());
        }

        /// <summary>A paid action (an SMoneyActionID) counts as one purchase of it at value in currencyType.</summary>
        public void onConsume(int actionID, int value, int currencyType)
        {
            _impl.onPurchase(actionID.ToString(), "action", 1, value, currencyType.ToString());
        }

        public void startTask(int questID, int questType)
        {
            _impl.startTask(questID.ToString(), questType.ToString());
        }

        public void finishTask(int questID)
        {
            _impl.finishTask(questID.ToString());
        }

        public void startTutorial(int id, int tutorialType)
        {
            // Example: tutorial 12 of type 2 starts the task "2-12" with type "2". finishTutorial
            // builds the same key, so the start and finish match.
            _impl.startTask(tutorialType + "-" + id, tutorialType.ToString());
        }

        public void finishTutorial(int id, int tutorialType)
        {
            _impl.finishTask(tutorialType + "-" + id);
        }

        public void startLevel(ushort levelID, ushort difficulty, ushort level)
        {
            _impl.startLevel(LevelKey(levelID, difficulty, level));
        }

        public void finishLevel(ushort levelID, ushort difficulty, ushort level)
        {
            _impl.finishLevel(LevelKey(levelID, difficulty, level));
        }

        /// <summary>reason: LevelFail (1 time out, 2 quit, 3 lost battle).</summary>
        public void failLevel(ushort levelID, ushort difficulty, ushort level, int reason)
        {
            _impl.failLevel(LevelKey(levelID, difficulty, level), reason.ToString());
        }

        private static string LevelKey(ushort levelID, ushort difficulty, ushort level)
        {
            // Example: levelID 101, difficulty 2, level 5 gives "101-2-5". startLevel, finishLevel
            // and failLevel share this key, so one level's events line up.
            return levelID + "-" + difficulty + "-" + level;
        }
    }
}
