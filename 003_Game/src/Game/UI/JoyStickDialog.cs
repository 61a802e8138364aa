using UnityEngine;
using Game.Control;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// The on-screen joystick: pressing its area starts a move, dragging moves the stick within
    /// MainUILogic.JOYSTICK_MOVE_RADIUS and hands the offset to TouchController, releasing stops.
    /// </summary>
    public class JoyStickDialog : Dialog
    {
        private const string STICK = "JoyStick";
        private Transform m_stick;
        private Vector3 m_origin;
        private Vector3 m_offset;
        private bool m_moving;

        protected override void Awake()
        {
            base.Awake();
            GameObject stick = GetChildObject(STICK, true);
            if (stick != null)
            {
                m_stick = stick.transform;
                m_origin = m_stick.localPosition;
            }
        }

        void OnPress(bool pressed)
        {
            if (pressed)
            {
                m_moving = true;
                TouchController.Instance().OnJoyStickStartMove();
            }
            else if (m_moving)
            {
                ResetJoyStick();
                TouchController.Instance().OnJoyStickEndMove();
            }
        }

        void OnDrag(Vector2 delta)
        {
            if (!m_moving)
                return;
            m_offset += new Vector3(delta.x, delta.y, 0f);
            Vector3 pos = Vector3.ClampMagnitude(m_offset, MainUILogic.JOYSTICK_MOVE_RADIUS);
            if (m_stick != null)
                m_stick.localPosition = m_origin + pos;
            TouchController.Instance().OnJoyStickMoving(ref pos);
        }

        public void ResetJoyStick()
        {
            m_moving = false;
            m_offset = Vector3.zero;
            if (m_stick != null)
                m_stick.localPosition = m_origin;
        }

        public bool IsJoyMoving()
        {
            return m_moving;
        }

        /// <summary>
        /// The stick's path, as tutorial tips name the controls they point at.
        /// </summary>
        public string GetJoyStickName()
        {
            return GetDialogName() + "/" + STICK;
        }
    }
}
