/*
 * Tracks the one level in progress for analytics reporting. StartLevel records it and reports the
 * start, and each ending path reports a finish or failure and then clears the record through
 * ResetLevel. A current level ID of -1 means no level is in progress, and every ending call does
 * nothing in that state.
 */
using Game.External;

namespace Game.GameLogic
{
	public class StatisticsLevelData
	{
		private ushort mLevelID;
		private ushort mDifficulty;
		private bool mIsLevel;
		private int mCurLevelID = -1;

		public StatisticsLevelData()
		{
		}

		public void EnterScene()
		{
			// Caches whether a level was running at scene entry; IsLevel returns this cached
			// value, not the live state.
			mIsLevel = mCurLevelID >= 0;
		}

		public bool IsLevel()
		{
			return mIsLevel;
		}

		public void StartLevel(ushort levelID, ushort difficulty, ushort level = 0)
		{
			mCurLevelID = levelID;
			// mLevelID holds the difficulty argument and mDifficulty the level argument, and both
			// are passed on in that order to every analytics call for this level.
			mLevelID = difficulty;
			mDifficulty = level;

			ExtSDK.Analytics().startLevel(levelID, mLevelID, mDifficulty);
		}

		//bForce 强制开始后结束战斗
		public void PassLevel(ushort levelID, bool bForce = false)
		{
			// With bForce the current level is finished whatever levelID is passed; otherwise only
			// a matching ID finishes it.
			if(mCurLevelID >= 0)
			{
				if(bForce)
				{
					ExtSDK.Analytics().finishLevel((ushort)mCurLevelID, mLevelID, mDifficulty);
					ResetLevel();
				}
				else if(mCurLevelID == levelID)
				{
					ExtSDK.Analytics().finishLevel(levelID, mLevelID, mDifficulty);
					ResetLevel();
				}
			}
		}

		public void ActiveExitLevel()
		{
			if(mCurLevelID >= 0)
			{
				ExtSDK.Analytics().failLevel((ushort)mCurLevelID, mLevelID, mDifficulty, 2);
				ResetLevel();
			}
		}

		public void TimeOutLevel()
		{
			if(mCurLevelID >= 0)
			{
				ExtSDK.Analytics().failLevel((ushort)mCurLevelID, mLevelID, mDifficulty, 1);
				ResetLevel();
			}
		}

		public void BattleFail(ushort levelID)
		{
			// A ushort levelID can never equal -1, so this also does nothing when no level is
			// running.
			if(mCurLevelID == levelID)
			{
				ExtSDK.Analytics().failLevel((ushort)mCurLevelID, mLevelID, mDifficulty, 3);
				ResetLevel();
			}
		}

		public void ResetLevel()
		{
			mCurLevelID = -1;
			mLevelID = 0;
			mDifficulty = 0;
		}
	}
}
