/*
 * Forwards a tab's open or locked state by tag id to ItemRemakeLogic's EnableTab.
 */
namespace Game.GameLogic
{
	public class TabOpen_Strengthen : TabOpenCoreBase
	{
		public TabOpen_Strengthen()
		{
		}

		public override void DoExecute(int tagID, bool canOpen)
		{
			ItemRemakeLogic.Instance().EnableTab(tagID, canOpen);
		}
	}
}
