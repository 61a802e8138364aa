/*
 * Tab for level type 5. Clicks open the material dialog for mode 1, and a red point needs the tab
 * opened by system parameter, an unlocked first template and remaining uses.
 */
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Faction;

namespace Game.GameLogic
{
	public class GameLevel_Material : GameLevelCore
	{
		public GameLevel_Material()
		{
			SetType(5);
		}
		
		public override void OnClickedGameLevel(ushort level)
		{
			GameLevelTemplate template = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)_type, level, (ushort)1);
			if ( template == null )
			{
				return;
			}
			
			MaterialGameLevelLogic.Instance().OpenGameLevelDialog(template);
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
		
		public override bool IsOpen()
		{
			return SystemParamLogic.Instance().IsGameLevelMaterialOpen();
		}
	}
}
