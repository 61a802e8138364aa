/*
 * Turns touch gestures and on-screen joystick input into player movement, target selection and
 * camera zoom. RegisterTouch builds each TouchKit recognizer once, then resets it and adds it
 * again on every call, while Clear and UnRegisterAllTouch remove them all. The flags
 * m_bMouseMoving, m_bPinchGesture and m_bLongPressGesture are shared between the handlers and
 * Update, which keeps sending a move toward m_lastMousePosition every half second while a long
 * press or pan is held and no pinch is active. The joystick dialog drives OnJoyStickStartMove,
 * then OnJoyStickMoving, then OnJoyStickEndMove, and OnJoyStickMoving turns the stick offset into
 * a camera-relative yaw.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using static MathLib;
using Game.GameLogic;
using Game.UI;
using World.AoI;
using VFS;
using Engine.Utility;
using Data;

namespace Game.Control
{
    public class TouchController : MonoBehaviour
    {
        /// <summary>
        /// Seconds between the repeated move requests that Update sends while a long press is held.
        /// </summary>
        private const float JoyStickMoveTime = 0.5f;
        /// <summary>
        /// Marks m_lastFowardYaw as holding no yaw yet, so the next stick move never equals it and
        /// always sends MoveByDir.
        /// </summary>
        private const float ERROR_VALUE = -999f;
        /// <summary>
        /// Set in Awake, so Instance returns null until the component has woken.
        /// </summary>
        static TouchController s_inst;

        //1.TouchKit
        TKSwipeRecognizer m_swipeRecognizer;
        TKPinchRecognizer m_pinchRecognizer;
        TKAnyTouchRecognizer m_touchRecognizer;
        TKPanRecognizer m_panRecognizer;
        TKLongPressRecognizer m_longpressRecognizer;

        /// <summary>
        /// Last pan or stick offset in screen-style x/y, read by OnPanJoyStick.
        /// </summary>
        Vector2 m_panDelta;

        /// <summary>
        /// True while a long press or a single-finger pan should keep the player walking toward the
        /// finger; Update reads it.
        /// </summary>
        bool m_bLongPressGesture;
        bool m_bPinchGesture;
        /// <summary>
        /// True while the joystick is held; it blocks pinch zoom and stops a pan from counting as a
        /// long press.
        /// </summary>
        bool m_bMouseMoving;

        JoyStickDialog m_joyDialog;

        /// <summary>
        /// Counts down by frame time in Update and is refilled with JoyStickMoveTime whenever it
        /// drops below zero.
        /// </summary>
        float m_fltCheckTimer;
        float m_fltPathFindTimer;

        /// <summary>
        /// Starts off-screen at (-1, -1) and is overwritten by the first touch, pan or long press.
        /// </summary>
        Vector2 m_lastMousePosition = new Vector2(-1, -1);

        /// <summary>
        /// When false, long press, pan and ground taps no longer move the player, but unit
        /// selection still works.
        /// </summary>
        bool enableClickGround = true;

        /// <summary>
        /// Last yaw sent to MoveByDir, kept so OnLeaveForbidMove can resend it and repeated equal
        /// yaws are skipped.
        /// </summary>
        float m_lastFowardYaw = ERROR_VALUE;

        /// <summary>
        /// Scratch vector shared by TempMoveToPosition, OnPanJoyStick and HandleTouchBegan; each
        /// overwrites all three components before use.
        /// </summary>
        static Vector3 m_moveToDirect;

        public TouchController()
        {
        }

        public static TouchController Instance()
        {
            return s_inst;
        }

        void Awake()
        {
            s_inst = this;
        }

        // Use this for initialization
        void Start()
        {
        }
        /************************************************************************/
        /* ******************************Game Control Respond *******************/
        /************************************************************************/
        public void Clear()
        {
            // Closing the dialog before clearing the flags means a later OpenJoyStickDialog reuses
            // or reloads it.
            if (m_joyDialog != null)
                m_joyDialog.Close();
            m_bMouseMoving = false;
            m_bPinchGesture = false;
            m_bLongPressGesture = false;
            UnRegisterAllTouch();
        }

        public void RegisterTouch()
        {
            // Creating each recognizer only when null keeps the handlers from being subscribed
            // twice across repeated RegisterTouch calls.
            if (m_swipeRecognizer == null)
            {
                m_swipeRecognizer = new TKSwipeRecognizer();
                m_swipeRecognizer.gestureRecognizedEvent += onSwipeEvent;
            }
            // reset followed by addGestureRecognizer runs on every call, so a recognizer removed
            // by UnRegisterAllTouch comes back with its old handlers.
            m_swipeRecognizer.reset();
            TouchKit.addGestureRecognizer(m_swipeRecognizer);

            if (m_touchRecognizer == null)
            {
                // The any-touch recognizer watches a fixed 1280 by 1024 rect and reports both
                // touch start and touch end.
                m_touchRecognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, 1280, 1024));
                m_touchRecognizer.zIndex = 2;
                m_touchRecognizer.onEnteredEvent += HandleTouchBegan;
                m_touchRecognizer.onExitedEvent += HandleTouchEnd;
            }
            m_touchRecognizer.reset();
            TouchKit.addGestureRecognizer(m_touchRecognizer);

            ///relative to joystick
            if (m_panRecognizer == null)
            {
                m_panRecognizer = new TKPanRecognizer(0);
                // On iPhone a pan needs two fingers, so a one-finger drag there does not reach
                // HandlePan.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                    m_panRecognizer.minimumNumberOfTouches = 2;
                m_panRecognizer.zIndex = 3;
                m_panRecognizer.gestureRecognizedEvent += HandlePan;
                m_panRecognizer.gestureCompleteEvent += HandlePanComplete;
            }
            m_panRecognizer.reset();
            TouchKit.addGestureRecognizer(m_panRecognizer);

            ///long press
            if (m_longpressRecognizer == null)
            {
                m_longpressRecognizer = new TKLongPressRecognizer();
                m_longpressRecognizer.gestureRecognizedEvent += HandleLongPress;
                m_longpressRecognizer.gestureCompleteEvent += HandleLongPressComplete;
                m_longpressRecognizer.zIndex = 3;
            }
            m_longpressRecognizer.reset();
            TouchKit.addGestureRecognizer(m_longpressRecognizer);

            ///pinch registe
            if (m_pinchRecognizer == null)
            {
                m_pinchRecognizer = new TKPinchRecognizer();
                m_pinchRecognizer.gestureRecognizedEvent += HandlePinch;
                m_pinchRecognizer.gestureCompleteEvent += HandlePinchComplete;
                m_pinchRecognizer.zIndex = 10;
            }
            m_pinchRecognizer.reset();
            TouchKit.addGestureRecognizer(m_pinchRecognizer);

            // Registration also starts every gesture flag at false, dropping any move or zoom
            // state left from before.
            m_bMouseMoving = false;
            m_bPinchGesture = false;
            m_bLongPressGesture = false;
        }

        void RemoveAllTouch()
        {
            TouchKit.removeAllGestureRecognizers();
        }

        /// <summary>
        /// Sends the touch location, packed as (x, y, 0), to MainPlayerController, first stopping
        /// any running path and pausing the auto-bot so the manual move wins.
        /// </summary>
        void TempMoveToPosition(Vector2 worldPosition)
        {
            m_moveToDirect.Set(worldPosition.x, worldPosition.y, 0);
            PathController.Instance().StopPathFinding();
            MainPlayerController.Instance().MoveToPosition(m_moveToDirect);
            AuxBotLogic.Instance().Pause();
        }

        void onSwipeButtonBegin(TKButtonRecognizer recognizer)
        {
            m_bMouseMoving = true;
            m_lastMousePosition = recognizer.touchLocation();
        }

        void onSwipeButtonEvent(TKButtonRecognizer recognizer)
        {
        }

        void onSwipeButtonEnd(TKButtonRecognizer recognizer)
        {
            m_bMouseMoving = false;
            MainPlayerController.Instance().StopMainPlayer();

            if (m_joyDialog)
                m_joyDialog.ResetJoyStick();
        }

        /// <summary>
        /// A long press off the UI walks toward the finger and sets the flag that lets Update
        /// repeat the move every half second until HandleLongPressComplete or HandleTouchEnd clears
        /// it.
        /// </summary>
        void HandleLongPress(TKLongPressRecognizer gr)
        {
            if (UIManager.Instance().IsMouseOnUI())
                return;
            if (!enableClickGround)
                return;
            m_bLongPressGesture = true;
            m_lastMousePosition = gr.touchLocation();
            TempMoveToPosition(m_lastMousePosition);
        }

        void HandleLongPressComplete(TKLongPressRecognizer gr)
        {
            m_bLongPressGesture = false;
        }

        void HandlePan(TKPanRecognizer r)
        {
            if (UIManager.Instance().IsMouseOnUI())
                return;
            if (!enableClickGround)
                return;
            // Without the joystick, a pan acts like a long press, so Update keeps following the
            // finger after the pan stops reporting.
            if (!m_bMouseMoving)
                m_bLongPressGesture = true;

            Vector2 currentMouse = r.touchLocation();
            // Delta comes from the previous stored position, e.g. last (100, 200) and current
            // (110, 195) give (10, -5); HandlePanComplete and the touch handlers also move that
            // stored point.
            m_panDelta = currentMouse - m_lastMousePosition;
            m_lastMousePosition.Set(currentMouse.x, currentMouse.y);

            // A pan that is part of a pinch moves nothing, so zooming does not also walk the
            // player.
            if (!m_bMouseMoving && !m_bPinchGesture)
                TempMoveToPosition(m_lastMousePosition);
        }

        /// <summary>
        /// Maps the offset (x, y) to the ground direction (x, 0, y), takes its yaw, adds the camera
        /// yaw and normalizes, so stick-up means forward relative to the view.
        /// </summary>
        void OnPanJoyStick()
        {
            m_moveToDirect.Set(m_panDelta.x, 0, m_panDelta.y);
            float targetYaw = MathLib.GetYawFromDirection3D(m_moveToDirect);
            targetYaw += CameraController.Instance().GetCameraYaw();
            MathLib.NormalizeYaw(ref targetYaw);

            // A yaw equal to the last one sent is dropped, so holding the stick still does not
            // resend the same move every frame.
            if (Mathf.Abs(m_lastFowardYaw - targetYaw) < float.Epsilon)
                return;

            m_lastFowardYaw = targetYaw;
            // Clearing an active path lets stick steering replace it instead of fighting it.
            if (PathController.Instance().IsPathFinding())
            {
                PathController.Instance().Clear();
            }

            MainPlayerController.Instance().MoveByDir(targetYaw);
        }

        /// <summary>
        /// Sends the stored yaw again if the stick is still held, so movement resumes without the
        /// stick having to move.
        /// </summary>
        public void OnLeaveForbidMove()
        {
            if (m_joyDialog && m_joyDialog.IsJoyMoving())
                MainPlayerController.Instance().MoveByDir(m_lastFowardYaw);
        }

        public void OnJoyStickStartMove()
        {
            m_bMouseMoving = true;
        }

        public void OnJoyStickMoving(ref Vector3 pos)
        {
            m_panDelta.Set(pos.x, pos.y);
            OnPanJoyStick();
        }

        public void OnJoyStickEndMove()
        {
            m_bMouseMoving = false;
            MainPlayerController.Instance().StopMainPlayer();
            // Resetting to the sentinel makes the next stick drag send its first yaw even if it
            // matches the previous one.
            m_lastFowardYaw = ERROR_VALUE;

            OnFinishJoyStickTutorial();
        }

        /// <summary>
        /// Completes the joystick tutorial, looked up by the dialog's joystick name, only when that
        /// tutorial is currently shown.
        /// </summary>
        void OnFinishJoyStickTutorial()
        {
            if (m_joyDialog != null)
            {
                string joyStickName = m_joyDialog.GetJoyStickName();
                if (TutorialLogic.Instance().IsShowTutorialAbountControl(m_joyDialog.GetJoyStickName()))
                    TutorialLogic.Instance().CompleteTutorialByPath(joyStickName);
            }
        }

        void HandlePanComplete(TKPanRecognizer r)
        {
            m_lastMousePosition = r.touchLocation();
        }

        /// <summary>
        /// Raycasts up to 50 units from the touch point; a tagged AoI unit may be selected, a tap
        /// on the main player is ignored, and a miss or any other object counts as ground and moves
        /// the player there.
        /// </summary>
        private void HandleTouchBegan(TKAnyTouchRecognizer touchRecognizer)
        {
            if (UIManager.Instance().IsMouseOnUI())
                return;

            bool hitAoIUnit = false;
            bool hitMainPlayer = false;

            Vector2 screenPosition = touchRecognizer.touchLocation();

            RaycastHit raycastHit;
            Camera camera = Camera.main;

            m_moveToDirect.Set(screenPosition.x, screenPosition.y, 0);

            Ray ray = camera.ScreenPointToRay(m_moveToDirect);

            if (Physics.Raycast(ray, out raycastHit, 50.0f))
            {
                GameObject go = raycastHit.transform.gameObject;
                if (go != null)
                {
                    if (go.CompareTag("AoIUnit"))
                    {
                        hitAoIUnit = true;
                        Unit aoiUnit = go.GetComponent<Unit>();

                        // A unit counts as selectable when it is an NPC whose template has
                        // IsNPCSelect, or a costar; only NPCs also get a click request.
                        bool selectPredefine = false;
                        if (aoiUnit.IsNPC())
                        {
                            NPC npc = aoiUnit as NPC;
                            NPCTemplate tpl = npc.GetNPCTemplate();
                            if (null != tpl && tpl.IsNPCSelect)
                                selectPredefine = true;
                        }

                        if (aoiUnit.IsCostar())
                            selectPredefine = true;

                        if (selectPredefine)
                            AoILogic.Instance().SetTarget(aoiUnit.GetAoIID());

                        if (aoiUnit.IsNPC() && (selectPredefine))
                            MainPlayerController.Instance().RequestClickAoIObject(AoILogic.Instance().GetTarget(), false, false);
                    }

                    if (go.CompareTag("MainPlayer"))
                    {
                        hitMainPlayer = true;
                    }
                }
            }

            // Ground movement happens only when no unit or main player was hit and ground clicks
            // are enabled.
            if (!hitAoIUnit && !hitMainPlayer && enableClickGround)
            {
                m_lastMousePosition = touchRecognizer.touchLocation();
                TempMoveToPosition(m_lastMousePosition);
            }
        }

        public void SetGroundClickEnable(bool enable)
        {
            enableClickGround = enable;
        }

        /// <summary>
        /// Ending any touch stops long-press following, then gives each listed logic a chance to
        /// react to the click.
        /// </summary>
        void HandleTouchEnd(TKAnyTouchRecognizer touchRecognizer)
        {
            m_bLongPressGesture = false;

            LoginLogic.Instance().OnAnyTouch();

            RightMenuLogic.Instance().CheckClick();

            PvPLogic.Instance().CheckClick();

            AuctionLogic.Instance().CheckClick();

            ChatLogic.Instance().CheckClick();

            MapLogic.Instance().CheckClick();

            TargetDamageRankLogic.Instance().CheckClick();

            SystemButtonLogic.Instance().CheckClick();
        }

        void HandlePinch(TKPinchRecognizer r)
        {
            //disable micro zoom operation
            if (r.deltaScale == 0)
                return;
            if (UIManager.Instance().IsMouseOnUI() || m_bMouseMoving)
                return;

            m_bPinchGesture = true;

            // Any positive deltaScale zooms in one step and any negative one zooms out; the size
            // of the change is not used.
            if (r.deltaScale >= 0)
                CameraController.Instance().ZoomIn();
            else
                CameraController.Instance().ZoomOut();
        }

        void HandlePinchComplete(TKPinchRecognizer r)
        {
            m_bPinchGesture = false;
        }

        void onSwipeEvent(TKSwipeRecognizer recognizer)
        {
        }

        public void UnRegisterAllTouch()
        {
            TouchKit.removeAllGestureRecognizers();
        }


        // Update is called once per frame
        void Update()
        {
            // The first frame after the timer drops below zero fires once and refills it to 0.5,
            // e.g. at 60 fps a held long press sends a move about every 30 frames.
            m_fltCheckTimer -= Time.deltaTime;
            m_fltPathFindTimer -= Time.deltaTime;
            if (m_fltCheckTimer < 0.0f)
            {
                m_fltCheckTimer = JoyStickMoveTime;
                if (m_bLongPressGesture && !m_bPinchGesture)
                    TempMoveToPosition(m_lastMousePosition);
            }

            // While the joystick is held the auto-bot is paused again every frame.
            if (m_bMouseMoving)
            {
                AuxBotLogic.Instance().Pause();
            }
        }

        /// <summary>
        /// The first call loads the panel asset and creates the dialog in LoadJoyStickPanel; later
        /// calls just show the existing one.
        /// </summary>
        public void OpenJoyStickDialog()
        {
            if (m_joyDialog == null)
                UIAssets.LoadUIPanel("JoyStickPanel.dat", LoadJoyStickPanel);
            else
                m_joyDialog.Show();
        }

        /// <summary>
        /// Acts only when loading reports progress of 1 or more, and stops quietly if the dialog
        /// cannot be created.
        /// </summary>
        void LoadJoyStickPanel(float progress)
        {
            if (progress >= 1.0f)
            {
                if (m_joyDialog == null)
                {
                    m_joyDialog = UIAssets.CreateDialog<JoyStickDialog>("JoyStickPanel.dat", "JoyStickDialog");
                    if (m_joyDialog == null)
                        return;
                    // Nulling the field when the dialog is disposed makes the next
                    // OpenJoyStickDialog load it again instead of using a dead object.
                    m_joyDialog.disposeHandle += delegate() { m_joyDialog = null; };
                }
                m_joyDialog.Show();
            }
        }

        public void OnLeaveScene()
        {
            ResetJoyStick();
        }

        public void ResetJoyStick()
        {
            if (m_joyDialog != null)
            {
                m_joyDialog.ResetJoyStick();
                UIManager.Instance().ResetDrag(m_joyDialog.gameObject);
            }

            // The player is stopped only if the joystick was moving, so a reset while idle does
            // not interrupt other movement.
            bool bMoving = m_bMouseMoving;
            m_bMouseMoving = false;
            m_bLongPressGesture = false;
            if (bMoving)
                MainPlayerController.Instance().StopMainPlayer();

            OnFinishJoyStickTutorial();
        }
    }
}
