/*
 * Defines the exam activity as the ScienceTest activity type, the EXAM world activity type and
 * activity-interface entry 13. It overrides two base hooks: the attack phase passes false to the
 * base countdown display, and opening the enter dialog opens the exam dialog instead.
 */
using Data;
using World;

namespace Game.GameLogic
{
    public class ActivityGameLevelExam : ActivityGameLevelCore
    {
        public ActivityGameLevelExam(int i_id)
            : base(i_id)
        {
        }

        #region 虚函数实现

        public override ushort GetActivityType()
        {
            return (ushort)ACTIVITY_TYPE.ScienceTest;
        }

        public override ushort GetWorldActivityType()
        {
            return (ushort)TELNERIO.Common.WorldActivityDef.WorldActivityType.EXAM;
        }

        public override ushort GetUIActivityInfoID()
        {
            return 13;   // 活动界面的活动ID
        }

        #endregion
        #region 虚函数实现

        protected override void OnActivityPhaseToAttack()
        {
            base.ShowActivityCountDown(false);
        }

        /// <summary>
        /// The exam is taken in its own dialog rather than entered through the activity entrance.
        /// </summary>
        protected override void DoOpenActivityEnterDialog()
        {
            ExamLogic.Instance().OpenExamDialog();
        }

        #endregion
    }
}
