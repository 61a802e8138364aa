/*
 * Shows a score summary of three info labels and the player's score. A click on the background
 * widget is passed to ActivityGameLevelLogic, which decides what happens next. Clear blanks all
 * four labels.
 */
using UnityEngine;

using Engine.UI;

using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// Every setter is a guarded text assignment. A child that was not found makes its setter do
    /// nothing.
    /// </summary>
    public class ActivityScoreDialog : Dialog
    {
        private UILabel _textLeftInfo = null;
        private UILabel _textCenterInfo = null;
        private UILabel _textRightInfo = null;

        private UILabel _textMyScore = null;
        private UIButton _buttonBackground = null;

        protected override void Awake()
        {
            base.Awake();

            _textLeftInfo = GetChild<UILabel>("LeftInfo", true);
            _textCenterInfo = GetChild<UILabel>("CenterInfo", true);
            _textRightInfo = GetChild<UILabel>("RightInfo", true);

            _textMyScore = GetChild<UILabel>("MyScore", true);

            // The background button receives the click that leaves this screen. It is looked up
            // with the flag false, unlike the labels.
            _buttonBackground = GetChild<UIButton>("Background", false);
            if(_buttonBackground != null)
            {
                EventDelegate.Add(_buttonBackground.onClick, OnClickBackground);
            }
        }

        /// <summary>
        /// Only notifies the logic. The dialog does not close itself here.
        /// </summary>
        private void OnClickBackground()
        {
            ActivityGameLevelLogic.Instance().OnClickedScoreDialog();
        }

        public void SetLeftInfo(string info)
        {
            if(_textLeftInfo != null)
            {
                _textLeftInfo.text = info;
            }
        }

        public void SetCenterInfo(string info)
        {
            if(_textCenterInfo != null)
            {
                _textCenterInfo.text = info;
            }
        }

        public void SetRightInfo(string info)
        {
            if(_textRightInfo != null)
            {
                _textRightInfo.text = info;
            }
        }

        public void SetMyScore(string score)
        {
            if(_textMyScore != null)
            {
                _textMyScore.text = score;
            }
        }

        /// <summary>
        /// Blanks the three info labels and the score after the base reset.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            SetLeftInfo(string.Empty);
            SetCenterInfo(string.Empty);
            SetRightInfo(string.Empty);
            SetMyScore(string.Empty);
        }
    };
};
