/*
 * Forwards a tab's open or locked state by tag id to WingRemakeLogic's EnableTab.
 */
namespace Game.GameLogic
{
	public class TabOpen_Wing : TabOpenCoreBase
	{
		public TabOpen_Wing()
		{
		}

		public override void DoExecute(int tagID, bool canOpen)
		{
			WingRemakeLogic.Instance().EnableTab(tagID, canOpen);
		}
	}
}
