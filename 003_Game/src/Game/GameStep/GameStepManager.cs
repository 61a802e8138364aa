/*
 * Unity component that owns the game's steps: Awake sets the instance and clock, and Start
 * registers the login, role creation and play steps. Each Update first applies any pending step
 * switch, then feeds elapsed time into world and step updates in fixed chunks.
 */
using System;
using System.Collections.Generic;
using Module;
using Engine;
using Game.GameLogic;
using World;
using Engine.Utility;

namespace Game.GameStep
{
    public class GameStepManager : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Normal tick size, 0.033 seconds.
        /// </summary>
        private const float FRAME_INTERVAL = 0.033f; // 30fps

        /// <summary>
        /// A backlog of this many seconds or more is sent in a single update.
        /// </summary>
        private const float ADD_INTERVAL = 1;

        /// <summary>
        /// A backlog of this many seconds or more, but under ADD_INTERVAL, is drained in chunks of
        /// this size.
        /// </summary>
        private const float DIV_INTERVAL = 0.2f;

        private static GameStepManager mInstance;

        private GameStep mCurrentStep;

        private GameStep mNextStep;

        private GameStepBase mStep;

		Dictionary<GameStep, GameStepBase> mStepDict;

        private float mDTime = 0.0f;

        private GameTime mGameTime;


        public GameStepManager()
        {
        }

        /// <summary>
        /// Returns null until Awake has run.
        /// </summary>
        public static GameStepManager Instance()
        {
            return mInstance;
        }

        void Awake()
        {
			mInstance = this;
			mGameTime = new GameTime();
		}

        void Start()
        {
			mStepDict = new Dictionary<GameStep, GameStepBase>();
			InitStep(GameStep.GAMESTEP_LOGIN, new GameStepLogin());
			InitStep(GameStep.GAMESTEP_ROLECREATE, new GameStepRoleCreate());
			InitStep(GameStep.GAMESTEP_PLAY, new GameStepPlay());

			Engine.UI.UIManager.Instance().onScreenSizeChange += this.OnScreenSizeChange;
		}

		void InitStep(GameStep step, GameStepBase stepInst)
		{
			mStepDict[step] = stepInst;
		}

		#region API

		public GameStep GetCurrentStep()
        {
            return this.mCurrentStep;
        }

        /// <summary>
        /// 是否角色将要进入游戏
        /// </summary>
        public bool IsGamePlayStep()
        {
            return mCurrentStep == GameStep.GAMESTEP_PLAY;
        }

        public bool IsLoginStep()
        {
            return mCurrentStep == GameStep.GAMESTEP_LOGIN;
        }
        #endregion

        void OnScreenSizeChange()
        {
            if (mStep != null)
            {
                mStep.OnScreenSizeChange();
            }
        }

        void Update()
        {
			SwitchStep();

			mGameTime.Update();

			float elapsedTime = mGameTime.deltaTime;

			mDTime += elapsedTime;
			// Example: a 1.5 s backlog gives one update of 1.5; 0.5 s gives two updates of 0.2 and
			// keeps 0.1; 0.07 s gives two updates of 0.033 and keeps about 0.004.
			if (mDTime >= ADD_INTERVAL)
			{
				DoUpdate(mDTime);
				mDTime = 0.0f;
			}
			else if (mDTime >= DIV_INTERVAL)
			{
				while (mDTime >= DIV_INTERVAL)
				{
					mDTime -= DIV_INTERVAL;
					DoUpdate(DIV_INTERVAL);
				}
			}
			else
			{
				while (mDTime >= FRAME_INTERVAL)
				{
					mDTime -= FRAME_INTERVAL;
					DoUpdate(FRAME_INTERVAL);
				}
			}
		}

        void DoUpdate(float dt)
        {
			WorldManager.Instance().Update(dt);

			if (mStep != null)
            {
				mStep.Update(dt);
            }
        }

        /// <summary>
        /// Without bSwitchImmediate the switch waits for the next Update, which calls SwitchStep
        /// first.
        /// </summary>
        public void SetNextStep(GameStep step, bool bSwitchImmediate = false)
        {
            mNextStep = step;
            if (bSwitchImmediate)
            {
                SwitchStep();
            }
		}

		void SwitchStep()
		{
			// Both fields start at the enum's default value, so no step is entered until
			// SetNextStep names a different one.
			if (mCurrentStep == mNextStep)
			{
				return;
			}

            ConfirmDialogManager.Instance().Clear();
            GameTime.RefreshAllTime();
            if (mStep != null)
			{
				Log.Info(mStep.mOwnStepName + " OnLeave");
				// Errors from OnLeave and OnEnter are logged, not rethrown, so the switch always
				// completes and mCurrentStep still changes.
				try
				{
					mStep.OnLeave();
				}
				catch (Exception e)
				{
					Log.Error("GameStepManager.SwitchStep() " + e.Message + "\n" + e.StackTrace);
				}
                ConfirmDialogManager.Instance().CloseGameStatusDialog();
            }

			mCurrentStep = mNextStep;
			// The dictionary indexer throws KeyNotFoundException for a step that Start did not
			// register.
			mStep = mStepDict[mCurrentStep];

			if (mStep != null)
			{
				Log.Info(mStep.mOwnStepName + " OnEnter");

				try
				{
					mStep.OnEnter();
				}
				catch (Exception e)
				{
					Log.Error("GameStepManager.SwitchStep() " + e.Message + "\n" + e.StackTrace);
				}
			}
		}
	}
}
