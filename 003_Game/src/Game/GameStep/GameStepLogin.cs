/*
 * Game step for login, running the login and tooltip logic with the camera controller disabled,
 * and closing map loading once it reports full progress.
 */
using Module;
using Game.GameStep;
using Game.UI;
using Game.Control;
using Engine;
using World;
using Engine.Utility;
using TELNERIO.Proto;
using Game.GameLogic;

namespace Game.GameStep
{
    public class GameStepLogin : GameStepBase
    {
        public GameStepLogin()
        {
            mOwnStepName = "GameStepLogin";
            AddLogic(LoginLogic.Instance());
            AddLogic(ToolTipLogic.Instance());
        }

        public override void OnEnter()
        {
            // The camera is disabled before the base step enters its logic.
            CameraController.Instance().SetEnable(false);
            base.OnEnter();
        }

        public override void Update(float elapseTime)
        {
            base.Update(elapseTime);
            if (WorldSingleton<MapManager>.Instance().IsLoading())
            {
                int process = WorldSingleton<MapManager>.Instance().GetProgress();
                // Progress is on a 0 to 100 scale; at 100 or more the load is closed with
                // EndLoading.
                if (process >= 100)
                {
                    WorldSingleton<MapManager>.Instance().EndLoading();
                }
            }
        }
    }
}
