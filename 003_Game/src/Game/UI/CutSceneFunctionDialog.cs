/*
 * Wires the Escape button found in Awake so that a click asks CutSceneLogic to interrupt the
 * running cut scene, passing true.
 */
using Game.GameLogic;
using UnityEngine;

namespace Game.UI 
{
	public class CutSceneFunctionDialog : Dialog 
	{
        UIButton _escapeButton = null;                          //剧情退出按钮

		protected override void Awake() 
		{
			base.Awake();

            _escapeButton = GetChild<UIButton>("Escape", true);

            if (null != _escapeButton)
            {
                EventDelegate.Add(_escapeButton.onClick, OnClickEscapeButton);
            }
		}

        private void OnClickEscapeButton()
        {
            CutSceneLogic.Instance().InterruptCutScene(true);
        }
	}
}
