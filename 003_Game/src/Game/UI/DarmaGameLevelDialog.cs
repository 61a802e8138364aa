/*
 * Runs a level dialog with three difficulty toggles, a sweep button and labels for the sweep
 * requirement, the player's record and the remaining count. Awake keeps only the toggles it finds
 * among Level1 to Level3, so the mode index sent to DramaGameLevelLogic is a toggle's position in
 * _levelToggleList. Toggle, sweep and enter clicks go straight to that logic singleton. The logic
 * then updates the dialog through SetLevel, SetSweepButtonDisable and the label setters.
 */
using Engine.UI;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI
{
    public class DarmaGameLevelDialog : GameLevelBaseDialog
    {
        UILabel _sweepReqLabel = null;
        UILabel _recordLabel = null;
        UILabel _remainCountLabel = null;
        UIButton _autoSweepButton = null;

        /// <summary>
        /// Filled in Awake with the toggles that exist; if Level2 were absent, Level3 would sit at
        /// index 1 and report mode 1.
        /// </summary>
        List<UIToggle> _levelToggleList = null;
        public DarmaGameLevelDialog()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            _sweepReqLabel = GetChild<UILabel>("SweepRequire");
            _recordLabel = GetChild<UILabel>("MyRecord");
            _remainCountLabel = GetChild<UILabel>("RemainCount");
            _autoSweepButton = GetChild<UIButton>("SweepButton");
            _levelToggleList = new List<UIToggle>();
            for(int i = 0; i < 3; i++)
            {
                UIToggle toggle = GetChild<UIToggle>("Level" + (i + 1));
                if(toggle == null)
                {
                    continue;
                }
                // Every toggle shares one handler, which tells them apart by their position in the
                // list.
                EventDelegate.Add(toggle.onChange, OnModeChangeClicked);
                _levelToggleList.Add(toggle);
            }

            if(_autoSweepButton != null)
            {
                EventDelegate.Add(_autoSweepButton.onClick, OnClickedSweep);
            }
        }

        void OnModeChangeClicked()
        {
            // UIToggle.current is the toggle whose change is being dispatched; outside a dispatch
            // it can be null.
            UIToggle toggle = UIToggle.current;
            if(toggle == null)
            {
                return;
            }
            // A toggle being switched off also raises onChange; only the toggle turning on reports
            // a mode.
            if(!toggle.value)
            {
                return;
            }
            // -1 means the toggle is not one registered in Awake.
            int idx = _levelToggleList.IndexOf(toggle);
            if(idx == -1)
            {
                return;
            }
            GameLogic.DramaGameLevelLogic.Instance().OnModeChange(idx);
        }

        void OnClickedSweep()
        {
            GameLogic.DramaGameLevelLogic.Instance().SweepDramaGameLevel();
        }

        protected override void OnEnterButtonClicked()
        {
            GameLogic.DramaGameLevelLogic.Instance().EnterDramaGameLevel();
        }

        public void SetSweepButtonDisable(bool disable)
        {
            if(_autoSweepButton != null)
            {
                // isEnabled is the inverse of the flag, so passing true greys the button out.
                _autoSweepButton.isEnabled = !disable;
            }
        }

        public void SetLevel(int level)
        {
            // Out-of-range input falls back to the first toggle: with three toggles, SetLevel(3)
            // or SetLevel(-1) both select index 0.
            if(level < 0 || level >= _levelToggleList.Count)
            {
                level = 0;
            }
            for(int i = 0; i < _levelToggleList.Count; i++)
            {
                UIToggle toggle = _levelToggleList[i];
                if(toggle == null)
                {
                    continue;
                }
                // Exactly one toggle ends selected and all others are cleared.
                toggle.value = i == level;
            }
        }

        public void SetSweepRequire(string val)
        {
            if(_sweepReqLabel != null)
            {
                _sweepReqLabel.text = val;
            }
        }

        public void SetMyRecord(string val)
        {
            if(_recordLabel != null)
            {
                _recordLabel.text = val;
            }
        }

        public override void Clear()
        {
            // The base reset runs first, then the three text fields are blanked.
            base.Clear();
            SetSweepRequire(string.Empty);
            SetMyRecord(string.Empty);
            SetRemainCount(string.Empty);
        }
    }
}
