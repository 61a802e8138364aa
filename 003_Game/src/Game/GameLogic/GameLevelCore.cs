/*
 * Base for one tab of the level list. _type picks a GameLevelTypeGroup from GameLevelTemplateData,
 * and OnEnter rebuilds the page from that group's mode groups, filtered by IsShowGameLevel and
 * built by UpdateOneGameLevel. Subclasses set the type in their constructor and may override the
 * red-point test CheckGameLevelGroup, the level test, the visibility filter, the open state and
 * the click handler. SetPage must be called before OnEnter, or OnEnter does nothing. The base
 * red-point test returns false, so a subclass that keeps it never shows a red point and scrolls to
 * item 0 unless a tutorial index is pending.
 */
using System.Collections.Generic;
using Data;
using Engine.Pool;
using Game.UI;
using World;
using World.Social;
using World.AoI;
using World.Faction;

namespace Game.GameLogic
{
	public class GameLevelCore
	{
		/// <summary>
		/// Cap on reward lines per list item, taken from the four star slots.
		/// </summary>
		public const ushort SHOW_REWARD_COUNT = 2;
		
		/// <summary>
		/// Level type id, set by each subclass constructor through SetType.
		/// </summary>
		protected int _type;
		
		// 副本界面
		protected GameLevelBasePage _basePage;
		
		public GameLevelCore()
		{

		}
		
		public void SetType(int type)
		{
			_type = type;
		}
		
		// 设置page
		public void SetPage(GameLevelBasePage page)
		{
			_basePage = page;
		}
		
		public virtual void OnEnter()
		{
			if ( _basePage == null )
			{
				return;
			}
			
			_basePage.RemoveAllGameLevelItem();
			
			// Items are added in the dictionary's enumeration order, the same order ScrollToItem
			// counts in.
			GameLevelTypeGroup group = GameLevelTemplateData.Instance().GetGameLevelTypeGroup((ushort)_type);
			if ( group == null )
			{
				return;
			}
			
			Dictionary<ushort, GameLevelModeGroup>.Enumerator pos = group._dicGameLevel.GetEnumerator();
			while (pos.MoveNext())
			{
				GameLevelModeGroup gameLevel = pos.Current.Value;
				if ( gameLevel == null )
				{
					continue;
				}

				if( !IsShowGameLevel(gameLevel) )
				{
					continue;
				}
				
				UpdateOneGameLevel(gameLevel, true);
			}
			
			ScrollToItem();
		
			GameLevelLogic.Instance().SetArrowVisible(true);
		}
		
		protected virtual bool IsShowGameLevel(GameLevelModeGroup group)
		{
			return true;
		}
		
		public virtual void OnLeave()
		{
		}
		
		// 更新副本条目
		public void UpdateOneGameLevel(GameLevelModeGroup group, bool bAdd = false)
		{
			if ( group == null )
			{
				return;
			}
			
			GameLevelTemplate template = group.GetFirstTemplate();	// 难度不同，名称、图片、等级、条件都一致
			if ( template == null )
			{
				return;
			}
			
			// Item data is taken from a pool and filled fresh each time. The page gets it as a new
			// item when bAdd is set, otherwise as an update of an existing item.
			GameLevelItemData itemData = SimplePool<GameLevelItemData>.FromPool();
			itemData.gameLevelID = template.GameLevelID;
			itemData.gameLevelName = template.GameLevelName;
			itemData.gameLevelIcon = template.Picture;
			itemData.open = CheckRequireCondition(template);
			// Tip text is filled only for locked items.
			itemData.tipsInfo = itemData.open ? string.Empty : GetOpenCondition(template);
			itemData.showRedPoint = CheckGameLevelGroup(group);

			// 最高奖励
			ushort[] starCount = template.GetRewardStar();
			
			// 从高到低
			for( int j = 0, count = 0; j < 4 && count < SHOW_REWARD_COUNT; ++j )
			{
				// Keeps the first SHOW_REWARD_COUNT non-zero slots of the four, e.g. stars
				// {0,3,0,1} fill entry 0 from slot 1 and entry 1 from slot 3.
				if( starCount[j] == 0 )
				{
					continue;
				}
				
				itemData.rewardTypeText[count] = GlobalStringData.GAMELEVEL_REWARD_NAME[j];
				itemData.rewardStar[count] = starCount[j];
					
				count++;
			}
			
			GameLevelLogic.Instance().AddUsingTexture(template.Picture);
			
			if( bAdd )
			{
				_basePage.AddGameLevelItem(itemData);
			}
			else
			{
				_basePage.UpdateGameLevelItem(itemData);
			}
		}
		
		// 获得开启条件
		protected virtual string GetOpenCondition(GameLevelTemplate template)
		{
			// Uses the level requirement text when ReqLevel is above zero; otherwise names the
			// first required quest.
			return template.ReqLevel > 0 ? string.Format(GlobalStringData.GAMELEVEL_OPEN_LEVEL, TextParser.GetLevelText(template.ReqLevel)) : GetGameLevelTipInfo(template.GetFirstReqQuestID());
		}
		
		// 滚动到副本
		protected virtual void ScrollToItem()
		{
			if ( _basePage == null )
			{
				return;
			}
			
			GameLevelTypeGroup group = GameLevelTemplateData.Instance().GetGameLevelTypeGroup((ushort)_type);
			if ( group == null )
			{
				return;
			}
			
			// The target is the position of the first non-null group passing CheckGameLevelGroup,
			// or 0 if none passes. A pending tutorial index overrides it and is cleared, so it is
			// used once.
			int index = 0;
			int find = -1;
			{
				Dictionary<ushort, GameLevelModeGroup>.Enumerator pos = group._dicGameLevel.GetEnumerator();
				while (pos.MoveNext())
				{
					GameLevelModeGroup gameLevel = pos.Current.Value;
					if ( gameLevel == null )
					{
						continue;
					}
					find++;
					if ( CheckGameLevelGroup(gameLevel) )
					{
						index = find;
						break;
					}
				}
			}

			if ( TutorialLogic.Instance().HasPendingScrollIndex() )
			{
				index = TutorialLogic.Instance().GetPendingScrollIndex();
				TutorialLogic.Instance().ClearPendingScrollIndex();
			}
			_basePage.ScrollToItem(index);
		}
		
		// 是否开启
		protected bool CheckRequireCondition(GameLevelTemplate template)
		{
			// The level test is virtual so a subclass can compare another level; the quest test
			// always goes through GameLevelLogic.
			if ( !CheckLevelCondition(template) )
			{
				return false;
			}
			
			if ( !GameLevelLogic.Instance().IsFinishReqQuest(template) )
			{
				return false;
			}

			return true;
		}
		
		// 副本开启等级-虚
		protected virtual bool CheckLevelCondition(GameLevelTemplate template)
		{
			if ( MainPlayer.Instance().GetLevel() < template.ReqLevel )
			{
				return false;
			}
			
			return true;
		}

		protected string GetGameLevelTipInfo( ushort questID )
		{
			QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(questID);
			// A missing quest template gives an empty name in the tip.
			string questName = (template == null) ? string.Empty : template.QuestName;
			
			return string.Format(GlobalStringData.OPEN_OF_FINISH_QUEST, questName);
		}
		
		// 检查副本组是否有可打的副本
		protected virtual bool CheckGameLevelGroup(GameLevelModeGroup group)
		{
			return false;
		}
		
		// 是否显示红点
		public virtual bool IsShowRedPoint()
		{
			// A closed tab never shows a red point; otherwise the result is true as soon as one
			// group passes CheckGameLevelGroup.
			if ( !IsOpen() )
			{
				return false;
			}
			
			// 判断类型
			GameLevelTypeGroup group = GameLevelTemplateData.Instance().GetGameLevelTypeGroup((ushort)_type);
			if ( group == null )
			{
				return false;
			}
			
			Dictionary<ushort, GameLevelModeGroup>.Enumerator pos = group._dicGameLevel.GetEnumerator();
			while (pos.MoveNext())
			{
				GameLevelModeGroup gameLevel = pos.Current.Value;
				if ( gameLevel == null )
				{
					continue;
				}
				
				if ( CheckGameLevelGroup(gameLevel) )
				{
					return true;
				}
			}
			
			return false;
		}

		public virtual bool IsOpen()
		{
			return true;
		}
		
		// 副本点击回调
		public virtual void OnClickedGameLevel(ushort level)
		{
		}
	}
}
