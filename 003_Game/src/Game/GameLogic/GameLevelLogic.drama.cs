/*
 * Tab for level type 1 whose groups hold one template per difficulty; a group shows a red point
 * when any difficulty is unlocked and has uses left.
 */
using System.Collections.Generic;
using Data;
using Game.UI;
using World;
using World.AoI;
using World.Faction;

namespace Game.GameLogic
{
	public class GameLevel_Drama : GameLevelCore
	{
		public GameLevel_Drama()
		{
			SetType(1);
		}

		protected override bool CheckGameLevelGroup(GameLevelModeGroup group)
		{
			List<GameLevelTemplate> list = group._ListGameLevel;
			foreach (GameLevelTemplate template in list)
			{
				if ( template == null )
				{
					continue;
				}
				
				// 等级条件
				if ( !CheckRequireCondition(template) )
				{
					continue;
				}
				
				// 剩余进入次数
				if ( GameLevelLogic.Instance().GetDramaRemainCount(template) > 0 )
				{
					return true;
				}
			}
			
			return false;
		}
		
		public override void OnClickedGameLevel(ushort level)
		{
			GameLevelModeGroup templates = GameLevelTemplateData.Instance().GetDramaGameLevelModes(level);
			
			if ( templates == null )
			{
				return;
			}
			
			// 找到第一个可以开始的副本
			int difficulty = 0;
			List<GameLevelTemplate> list = templates._ListGameLevel;
			if ( list != null )
			{
				for ( int i = 0; i < list.Count; ++i )
				{
					GameLevelTemplate template = list[i];
					if ( template == null )
					{
						continue;
					}
					
					int remainCount = GameLevelLogic.Instance().GetDramaRemainCount(template);
					if ( remainCount > 0 )
					{
						difficulty = i;
						break;
					}
				}
			}
			
			DramaGameLevelLogic.Instance().OpenDramaGameLevelDialog(templates, difficulty);
		}
	}
}
