/*
 * Tab for level type 3 where only templates on map 6 take part. They show a red point when the
 * requirement check passes and the player has ancient time left, and clicking one opens the
 * ancient dialog with mode 1.
 */
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Faction;

namespace Game.GameLogic
{
	public class GameLevel_Ancient : GameLevelCore
	{
		public GameLevel_Ancient()
		{
			SetType(3);
		}
		
		protected override bool CheckGameLevelGroup(GameLevelModeGroup group)
		{
			GameLevelTemplate template = group.GetFirstTemplate();
			if ( template == null )
			{
				return false;
			}
			
			// 等级
			if ( !CheckRequireCondition(template) )
			{
				return false;
			}
			
			// 盗墓
			if ( template.MapID == 6 )
			{
				return MainPlayer.Instance().GetAncientRemainTime() > 0;
			}
			
			return false;
		}
		
		public override void OnClickedGameLevel(ushort level)
		{
			GameLevelTemplate template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)_type, level, (ushort)1);
			if ( template == null )
			{
				return;
			}
			
			// 盗墓
			if ( template.MapID == 6 )
			{
				ActivityGameLevelLogic.Instance().OpenAncientGameLevelDialog(template);
				return;
			}
		}
	}
}
