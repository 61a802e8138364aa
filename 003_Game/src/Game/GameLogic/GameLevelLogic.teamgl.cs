/*
 * Tab for level type 2, the same type id the couple tab uses, but IsShowGameLevel keeps only team
 * levels. The red point uses the template that GetFirstNotModeTemplate(2) returns, and clicks look
 * up the team template by level.
 */
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Faction;

namespace Game.GameLogic
{
	public class GameLevel_Team : GameLevelCore
	{
		public GameLevel_Team()
		{
			SetType(2);
		}

		protected override bool CheckGameLevelGroup(GameLevelModeGroup group)
		{
			GameLevelTemplate template = group.GetFirstNotModeTemplate(2);
			if ( template == null )
			{
				return false;
			}
			
			// 等级条件
			if ( !CheckRequireCondition(template) )
			{
				return false;
			}
			
			// The remaining count is kept per map by TeamGameLevelManager.
			return TeamGameLevelManager.Instance().GetRemainCount(template.MapID) > 0;
		}
		
		public override void OnClickedGameLevel(ushort level)
		{
			GameLevelTemplate template = GameLevelTemplateData.Instance().GetTeamGameLevelTemplate(level);
			if ( template == null )
			{
				return;
			}
			
			TeamGameLevelLogic.Instance().OpenTeamGameLevelDialog(template);
		}
		
		protected override bool IsShowGameLevel(GameLevelModeGroup group)
		{
			if ( !base.IsShowGameLevel(group) )
			{
				return false;
			}
			
			GameLevelTemplate first = group.GetFirstTemplate();
			if ( first == null )
			{
				return false;
			}
			
			if ( !first.IsTeamGameLevel() )
			{
				return false;
			}
			
			return true;
		}
	}
}
