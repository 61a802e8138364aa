/*
 * Forwards a tab's open or locked state by tag id to ActivityLogic's EnableTab.
 */
namespace Game.GameLogic
{
	public class TabOpen_Activity : TabOpenCoreBase
	{
		public TabOpen_Activity()
		{
		}

		public override void DoExecute(int tagID, bool canOpen)
		{
			ActivityLogic.Instance().EnableTab(tagID, canOpen);
		}
	}
}
