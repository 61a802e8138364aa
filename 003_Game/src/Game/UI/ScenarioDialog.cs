/*
 * Presents dialogue lines with a typewriter effect and speaker names on both sides, and exposes
 * the avatar objects to callers. Awake routes three events to ScenarioLogic. The skip button skips
 * the scenario, and the typewriter's finish reports the line as done. A click on the background
 * either completes the line being typed or asks for the next one. SetScenarioText restarts the
 * typewriter for each new line, and Clear blanks the names and text.
 */
using Engine.Combat;
using Engine.UI;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI
{
    public class ScenarioDialog : Dialog
    {
        TypewriterEffect _typewriterEffect = null;              //剧情文本播放组件
        UILabel _scenarioText = null;                           //剧情文本
        UIButton _scenarioBackgroundButton = null;              //点击任意位置显示下一句台词
        UILabel _leftName = null;                               //左侧名称
        UILabel _rightName = null;                              //右侧名称
        GameObject _leftAvatar = null;                           //左侧角色
        GameObject _rightAvatar = null;                           //右侧角色
        UIButton _skipButton = null;

        protected override void Awake()
        {
            base.Awake();

            _typewriterEffect = GetChild<TypewriterEffect>("ScenarioText", true); 
            _scenarioText = GetChild<UILabel>("ScenarioText", true); 
            _scenarioBackgroundButton = GetChild<UIButton>("Background", true);
            _leftName = GetChild<UILabel>("LeftName", true);
            _rightName = GetChild<UILabel>("RightName", true);
            _leftAvatar = GetChildObject("LeftAvatar", true);
            _rightAvatar = GetChildObject("RightAvatar", true);
            _skipButton = GetChild<UIButton>("SkipButton", true);
            

            if (null != _skipButton)
            {
                EventDelegate.Add(_skipButton.onClick, OnClickSkipButton);            
            }

            if (null != _scenarioText)
            {
                EventDelegate.Add(_typewriterEffect.onFinished, OnScenarioTextEnd);
            }

            if (null != _scenarioBackgroundButton)
            {
                EventDelegate.Add(_scenarioBackgroundButton.onClick, OnClickScenarioBackground);
            }
        }

        /// <summary>
        /// Returns the LeftAvatar child found in Awake, or null if it was missing.
        /// </summary>
        public GameObject leftAvatar
        {
            get
            {
                return _leftAvatar;
            }
        }

        public GameObject rightAvatar
        {
            get
            {
                return _rightAvatar;
            }
        }

        private void OnClickSkipButton()
        {
            ScenarioLogic.Instance().SkipScenario();
        }

        /// <summary>
        /// Raised when the typewriter reaches the end of the current line.
        /// </summary>
        private void OnScenarioTextEnd()
        {
            ScenarioLogic.Instance().OnScenarioTextEnd();
        }

        /// <summary>
        /// 设置角色名称
        /// </summary>
        /// <param name="text">角色名称</param>
        public void SetLeftName(string text)
        {
            if (null != _leftName)
            {
                _leftName.text = text;
            }
        }

        public void SetRightName(string text)
        {
            if (null != _rightName)
            {
                _rightName.text = text;
            }
        }

        //启动下一个剧情
        private void OnClickScenarioBackground()
        {
            // A click while text is still typing only reveals the full line; a second click, once
            // typing is done, advances. This keeps a single click from both finishing and skipping
            // a line.
            bool isTyperwriting = false;

            //如果文本正在播放，则播放完整文本
            if (null != _typewriterEffect && _typewriterEffect.isActive)
            {
                isTyperwriting = true;
                _typewriterEffect.Finish();
            }

            //文本已经播放完全，则显示下一段台词
            if (!isTyperwriting)
            {
                ScenarioLogic.Instance().OnTriggerNextScenario();
            }
        }

        /// <summary>
        /// 设置剧情文本
        /// </summary>
        /// <param name="text"></param>
        public void SetScenarioText(string text)
        {
            if (null != _scenarioText)
            {
                _scenarioText.text = text;
                // The typewriter is reset after the text is set, so the new line types out from
                // its first character.
                _typewriterEffect.ResetToBeginning();
            }
        }

        public override void Clear()
        {
            base.Clear();

            // Clear reuses the setters, so the empty string also restarts the typewriter on an
            // empty label.
            SetLeftName(string.Empty);
            SetRightName(string.Empty);
            SetScenarioText(string.Empty);
        }
    }
}//namespace
