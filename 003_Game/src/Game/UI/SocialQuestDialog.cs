using Engine.UI;
using UnityEngine;
using Data;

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
        /// True for the dialog of the brotherhood panel; the couple panel holds one too.
        /// </summary>
        public bool showBrotherhood
        {
            get { return transform.parent != null && transform.parent.name == "BrotherhoodPanel"; }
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
