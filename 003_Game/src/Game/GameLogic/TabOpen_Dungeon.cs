/*
 * Forwards a tab's open or locked state by tag id to GameLevelLogic's EnableTab.
 */
namespace Game.GameLogic
{
	public class TabOpen_Dungeon : TabOpenCoreBase
	{
		public TabOpen_Dungeon()
		{
		}

		public override void DoExecute(int tagID, bool canOpen)
		{
			GameLevelLogic.Instance().EnableTab(tagID, canOpen);
		}
	}
}
