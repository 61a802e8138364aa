/*
 * Shows a level dialog whose enter button calls OnTriggerEnter on the single DailyGameLevelLogic
 * instance.
 */
namespace Game.UI
{
    public class DailyGameLevelDialog : GameLevelBaseDialog
    {
        public DailyGameLevelDialog()
        {

        }

        protected override void OnEnterButtonClicked()
        {
            GameLogic.DailyGameLevelLogic.Instance().OnTriggerEnter();
        }
    }
}
