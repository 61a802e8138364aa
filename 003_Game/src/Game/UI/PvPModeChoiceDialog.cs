/*
 * Offers up to six PvP mode buttons, PvPMode1 to PvPMode6, and stores those that exist in order.
 * All of them share one click handler, which sends the clicked button's list position to
 * PvPLogic.OnTriggerPvPMode. Missing buttons are skipped, so positions close up: if PvPMode2 is
 * absent, clicking PvPMode3 reports 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class PvPModeChoiceDialog : Dialog
    {
        private List<UIButton> m_modes = null;

        protected override void Awake()
        {
            base.Awake();

            m_modes = new List<UIButton>();
            {
                UIButton mode;
                for (int i = 0; i < 6; i++)
                {
                    mode = GetChild<UIButton>("PvPMode" + (i + 1), false);
                    if (mode == null)
                    {
                        continue;
                    }
                    m_modes.Add(mode);
                    EventDelegate.Add(mode.onClick, this.OnChoiceMode);
                }
            }
        }

        private void OnChoiceMode()
        {
            UIButton currButton = UIButton.current;
            if (currButton == null)
            {
                return;
            }
            int modeIndex = m_modes.IndexOf(currButton);
            if (modeIndex == -1)
            {
                return;
            }
            PvPLogic.Instance().OnTriggerPvPMode(modeIndex);
        }
    }
}
