/*
 * Forwards a tab's open or locked state by tag id to SpellLogic's EnableTab.
 */
namespace Game.GameLogic
{
	public class TabOpen_MartialArt : TabOpenCoreBase
	{
		public TabOpen_MartialArt()
		{
		}

		public override void DoExecute(int tagID, bool canOpen)
		{
			SpellLogic.Instance().EnableTab(tagID, canOpen);
		}
	}
}
