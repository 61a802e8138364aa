/*
 * Tab for level type 4 whose clicks open the VIP dialog for mode 1; it never shows a red point.
 */
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Faction;

namespace Game.GameLogic
{
	public class GameLevel_VIP: GameLevelCore
	{
		public GameLevel_VIP()
		{
			SetType(4);
		}
		
		public override void OnClickedGameLevel(ushort level)
		{
			GameLevelTemplate template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)_type, level, (ushort)1);
			if ( template == null )
			{
				return;
			}
			
			VIPGameLevelLogic.Instance().OpenVIPGameLevelDialog(template);
		}
		
		public override bool IsShowRedPoint()
		{
			return false;
		}
	}
}
