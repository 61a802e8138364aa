using Engine.UI;
using UnityEngine;
using Game.Data;

namespace Game.UI
{
    /// <summary>
    /// Dialog that holds the daily quest page and exposes it to callers.
    /// </summary>
    public class SocialQuestDialog : Dialog
    {
        private QuestDailyPage _dailyQuestPage = null;

        protected override void Awake()
        {
            base.Awake();

            _dailyQuestPage = AddComponentToChild<QuestDailyPage>("QuestPage");
        }

        /// <summary>
        /// Null until Awake has run.
        /// </summary>
        public QuestDailyPage daily
        {
            get { return _dailyQuestPage; }
        }
    }
}
