/*
 * Tab for level type 2 that IsShowGameLevel restricts to couple levels. Their level requirement is
 * checked against the couple social level, and the lock text shows ReqLevel as a plain number.
 */
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Faction;
using World.Social;

namespace Game.GameLogic
{
	public class GameLevel_Couple : GameLevelCore
	{
		public GameLevel_Couple()
		{
			SetType(2);
		}
		
		public override void OnClickedGameLevel(ushort level)
		{
			// Clicks open the couple dialog for mode 2 of the clicked level.
			GameLevelTemplate template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)_type, level, (ushort)2);
			if ( template == null )
			{
				return;
			}
			
			CoupleGameLevelLogic.Instance().OpenGameLevelDialog(template);
		}
		
		protected override bool CheckGameLevelGroup(GameLevelModeGroup group)
		{
			// The red point uses the template that GetFirstNotModeTemplate(1) returns. It needs
			// that template's conditions met and a positive remaining count for its map from
			// TeamGameLevelManager.
			GameLevelTemplate template = group.GetFirstNotModeTemplate(1);
			if ( template == null )
			{
				return false;
			}
			
			// 等级条件
			if ( !CheckRequireCondition(template) )
			{
				return false;
			}
			
			int remain = TeamGameLevelManager.Instance().GetRemainCount(template.MapID);
		
			return remain > 0;
		}
		
		public override bool IsOpen()
		{
			return true;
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
			
			if ( !first.IsCoupleGameLevel() )
			{
				return false;
			}
			
			return true;
		}
		
		// 副本开启等级
		protected override bool CheckLevelCondition(GameLevelTemplate template)
		{
			if ( CoupleManager.Instance().GetSocialLevel() < template.ReqLevel )
			{
				return false;
			}
			
			return true;
		}
		
		protected override string GetOpenCondition(GameLevelTemplate template)
		{
			return string.Format(GlobalStringData.COUPLE_GAMELEVEL_LEVEL, template.ReqLevel);
		}
	}
}
