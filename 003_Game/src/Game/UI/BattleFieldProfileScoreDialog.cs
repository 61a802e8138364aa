/*
 * Profile variant of the battlefield score dialog; it adds nothing to its base.
 */
namespace Game.UI
{
    public class BattleFieldProfileScoreDialog : BattleFieldBaseScoreDialog
    {
        public BattleFieldProfileScoreDialog():
			base()
		{
		}
    }
}
