/*
 * Tab for level type 7. Clicks open the daily dialog for mode 1, and a group shows a red point
 * when its first template is unlocked and GameLevelDetailCore reports uses remaining.
 */
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Faction;

namespace Game.GameLogic
{
	public class GameLevel_Daily : GameLevelCore
	{
		public GameLevel_Daily()
		{
			SetType(7);
		}

		public override void OnClickedGameLevel(ushort level)
		{
			GameLevelTemplate template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)_type, level, (ushort)1);
			if ( template == null )
			{
				return;
			}
			
			DailyGameLevelLogic.Instance().OpenGameLevelDialog(template);
		}

		protected override bool CheckGameLevelGroup(GameLevelModeGroup group)
		{
			GameLevelTemplate template = group.GetFirstTemplate();
			if ( template == null )
			{
				return false;
			}
			
			// 等级条件
			if ( !CheckRequireCondition(template) )
			{
				return false;
			}
			
			int remain = GameLevelDetailCore.GetRemainCount(template);
		
			return remain > 0;
		}
	}
}
