/*
 * Singleton page logic that plugs the brotherhood loop into DailyQuestLogic's overrides. It points
 * the base at the social quest dialog's daily page, and supplies the brotherhood core index, rule
 * text and quest type. It also keeps only brotherhood loop quests.
 */
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Quest page logic for the brotherhood loop, shown on the social quest dialog's daily page;
    /// only open to players who have sworn brothers.
    /// </summary>
    public class BrotherhoodQuestLogic : DailyQuestLogic
    {
        private static BrotherhoodQuestLogic s_instance = null;

        public static new BrotherhoodQuestLogic Instance()
        {
            // Built on first call. The new modifier hides the base Instance, so only calls made
            // through this class reach this object.
            return s_instance ?? (s_instance = new BrotherhoodQuestLogic());
        }

        public void SetQuestDialog(SocialQuestDialog dialog)
        {
            // A null dialog passes a null page too, so daily is never read from null.
            SetQuestPage(dialog, dialog == null ? null : dialog.daily);
        }

        protected override int GetCoreIndex()
        {
            return LoopQuestLogic.QUEST_BROTHERHOOD;
        }

        protected override string GetRule()
        {
            return GlobalStringData.BROTHERHOOD_QUEST_RULE;
        }

        protected override void OnRedPointChange()
        {
        }

        public override bool PreCheckRedPoint()
        {
            return World.Social.BrotherhoodManager.Instance().HasSocial();
        }

        public override ushort GetQuestType()
        {
            return QuestTemplate.YY_DAYLY_BROTHERHOOD;
        }

        public override bool IsFitQuest(QuestTemplate questTemplate)
        {
            return questTemplate.IsBrotherhoodLoop();
        }
    }
}
