/*
 * Shows the time left in a scene with a digit countdown, and offers a leave button that asks
 * AoILogic to leave the current scene. Callers drive the countdown through SetCountDown and
 * SetCountDownVisible. Both do nothing if the RemainTime child could not be set up.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;


namespace Game.UI
{
    public class SceneTimeDialog : Dialog
    {        
        private UIButton m_btnLeaveScene = null;
        private UIDigitCountDown m_digitCountDown = null;

        public SceneTimeDialog() : base() { }

        protected override void Awake()
        {
            base.Awake();

            //LeaveScene
            m_btnLeaveScene = this.GetChild<UIButton>("LeaveButton", true);

            //RemainTime
            m_digitCountDown = this.AddComponentToChild<UIDigitCountDown>("RemainTime", true);


            if (m_btnLeaveScene != null)
            {
                // Registered once in Awake, so each click calls OnTriggerLeaveCurScene directly,
                // with no confirmation step in this dialog.
                EventDelegate.Add(m_btnLeaveScene.onClick, BtnOnClickEvent);
            }
        }

        private void BtnOnClickEvent()
        {
            AoILogic.Instance().OnTriggerLeaveCurScene();
        }

        /// <summary>
        /// set remain time count
        /// </summary>
        /// <param name="number"></param>
        public void SetCountDown(int number)
        {
            //m_digitCountDown
            if (m_digitCountDown != null)
            {
                m_digitCountDown.SetRemainTime(number);
            }
        }

        public void SetCountDownVisible(bool isVisisble)
        {
            //m_digitCountDown
            if (m_digitCountDown != null)
            {
                m_digitCountDown.isVisible = isVisisble;
            }
        }
    }
}
