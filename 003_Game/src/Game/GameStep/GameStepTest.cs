/*
 * Registers only the internal test logic under the step name "GameStepTest".
 */
using System;
using UnityEngine;
using Game.UI;
using Object = UnityEngine.Object;
using Game.Logic;
using Engine;
using Game.GameLogic;

namespace Game.GameStep
{
    public class GameStepTest : GameStepBase
    {
        public GameStepTest()
		{
			m_strName = "GameStepTest";

			AddLogic(InternalTestLogic.Instance());        
		}
    }
	
}
