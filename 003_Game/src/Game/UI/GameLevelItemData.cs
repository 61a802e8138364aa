/*
 * Pooled data for one game-level list row: level id, name, icon, tips text, open and red-point
 * flags, and two parallel reward arrays. Reset blanks every field and returns the same instance
 * for chaining. ToPool hands the object back to its pool.
 */
using UnityEngine;
using Engine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
	public class GameLevelItemData : SimplePool<GameLevelItemData>, IListItemDataListener
	{
		private const int REWARD_TYPE_COUNT = 2;

		public ushort gameLevelID = 0;
		public string gameLevelName;
		public string gameLevelIcon;
		public string tipsInfo;
		public bool open = false;
		public bool showRedPoint = false;
		public ushort[] rewardStar = new ushort[REWARD_TYPE_COUNT];
		public string[] rewardTypeText = new string[REWARD_TYPE_COUNT];
		
		public GameLevelItemData()
		{
		}

		public GameLevelItemData Reset()
		{
			gameLevelID = 0;
			gameLevelName = string.Empty;
			gameLevelIcon = string.Empty;
			tipsInfo = string.Empty;
			open = false;
			showRedPoint = false;

			for (int i = 0; i < REWARD_TYPE_COUNT; i++)
			{
				rewardStar[i] = 0;
				rewardTypeText[i] = string.Empty;
			}

			return this;
		}

		public bool IsUserDataEqual(object data)
		{
			// The list passes the row's key as a boxed object. It must be a boxed ushort, because
			// unboxing any other type throws InvalidCastException.
			return gameLevelID == (ushort)data;
		}

		public void ToPool()
		{
			SimplePool<GameLevelItemData>.ToPool(this);
		}
	}
}
