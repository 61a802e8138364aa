/*
 * Names the splash step and adds no logic of its own.
 */
using Engine;

namespace Game.GameStep
{
	public class GameStepSplash : GameStepBase
	{
		public GameStepSplash()
		{
			m_strName = "GameStepSplash";
		}
	}
}
