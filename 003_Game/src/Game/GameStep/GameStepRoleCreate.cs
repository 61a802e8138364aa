/*
 * Runs the role selection and creation step: it registers the two role logics, turns the camera
 * controller off on entry, and ends a map load once it reaches 100 percent, with no server
 * notification.
 */
using Engine;
using World;
using Game.Control;
using Game.GameLogic;

namespace Game.GameStep
{
	public class GameStepRoleCreate : GameStepBase
	{
		public GameStepRoleCreate()
		{
			m_strName = "GameStepRoleCreate";

			AddLogic(RoleSelectLogic.Instance());
			AddLogic(RoleCreateLogic.Instance());
		}
		
		public override void OnEnter()
		{
			CameraController.Instance().SetEnable(false);

			base.OnEnter();
		}
		
		public override void Update(float fDeltaTime)
		{
			base.Update(fDeltaTime);
			
			if (WorldSingleton<MapManager>.Instance().IsLoading())
			{
				int iProgress = WorldSingleton<MapManager>.Instance().GetProgress();
				
				if (iProgress >= 100)
				{
					WorldSingleton<MapManager>.Instance().EndLoading();
				}
			}
		}
	}
}
