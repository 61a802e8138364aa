/*
 * Reads the keyboard, mouse wheel and joystick each frame and turns them into calls on other
 * singletons: camera zoom, skill use, a bot toggle, a face trigger and player movement. While the
 * UI reports text input, the game keys and movement are ignored, but the wheel is still read.
 * Movement becomes a yaw relative to CameraController's yaw and is sent only when it changes. The
 * invalid yaw stands for stop, so releasing the stick or focusing the UI halts the player once.
 */
using UnityEngine;
using Game.GameLogic;
using Data;
using Ark;
using Engine;
using World;

namespace Game.Control
{
    public class InputController : MonoBehaviour
    {
        /// <summary>
        /// Marks the absence of movement input and is compared exactly, so it is only ever
        /// assigned, never computed.
        /// </summary>
        private const float InvalidYaw = -1e+10f;
        /// <summary>
        /// Compared with the squared length, so stick input shorter than about 0.2 counts as none.
        /// </summary>
        private const float InputDirThreshold = 0.040000003f;

        void Start()
        {
        }

        /// <summary>
        /// Starts invalid, so no stop is sent on the first idle frame.
        /// </summary>
        private float mLastInputYaw = InvalidYaw;
        /// <summary>
        /// Last held state of the attack key, so SetAutoNormalAttack is called only on press and
        /// release, not every frame.
        /// </summary>
        private bool mSwordSkillCasting = false;
        void Update()
        {
            if (transform == null)
                return;

            // Scrolling up zooms in by one 0.1 step per frame with nonzero wheel input.
            float tScrollWheel = Input.GetAxis("Mouse ScrollWheel");
            if (tScrollWheel != 0)
            {
                CameraController tCameraController = CameraController.Instance();
                if (tCameraController != null)
                {
                    if (tScrollWheel > 0.0f)
                    {
                        tCameraController.ZoomIn();
                    }
                    else
                    {
                        tCameraController.ZoomOut();
                    }
                }
            }

            bool tIsCheating = false;

            bool tIsUIInputing = Engine.UI.UIManager.Instance().IsInputing();
            
            bool tBlockingInput = tIsCheating || tIsUIInputing;

            // Holding J or joystick button 0 keeps auto attack on; when the UI takes input, this
            // counts as a release.
            bool tRapidNormalAttack = !tBlockingInput && (Input.GetKey(KeyCode.J) || Input.GetKey(KeyCode.Joystick1Button0));
            if (mSwordSkillCasting!=tRapidNormalAttack)
            {
                mSwordSkillCasting = tRapidNormalAttack;
                SkillLogic.Instance().SetAutoNormalAttack(mSwordSkillCasting);
            }

            if (!tBlockingInput)
            {
                // Skill slots fire on key-down only, once per press.
                if (Input.GetKeyDown(KeyCode.H) || Input.GetKeyDown(KeyCode.Joystick1Button2))
                {
                    MainUILogic.Instance().UseActiveSkill(0);
                }
            }
            if (!tBlockingInput)
            {
                if (Input.GetKeyDown(KeyCode.U) || Input.GetKeyDown(KeyCode.Joystick1Button3))
                {
                    MainUILogic.Instance().UseActiveSkill(1);
                }
            }
            if (!tBlockingInput)
            {
                if (Input.GetKeyDown(KeyCode.I) || Input.GetKeyDown(KeyCode.Joystick1Button1))
                {
                    MainUILogic.Instance().UseActiveSkill(2);
                }
            }

            if (!tBlockingInput)
            {
                if (Input.GetKeyDown(KeyCode.O) || Input.GetKeyDown(KeyCode.Joystick1Button7))
                {
                    MainUILogic.Instance().UseSpecialSkill();
                }
            }

            if (!tBlockingInput)
            {
                if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Joystick1Button5))
                {
                    AuxBotLogic.Instance().ToggleAuxBot();
                }
            }      

            if (!tBlockingInput)
            {
                if (Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.Joystick1Button4))
                {
                    RoleDataLogic.Instance().OnTriggerRoleFace();
                }
            }

            // DoMove still runs while input is blocked, so a player who was moving is stopped.
            DoMove(tIsCheating, tIsUIInputing);
            DoSkill(tIsCheating, tIsUIInputing);
            DoEasySkill(tIsCheating, tIsUIInputing);


            if (Input.GetKeyDown(KeyCode.Pause) && !Engine.UI.UIManager.Instance().IsInputing())
            {
                WorldSingleton<MapManager>.Instance().DisableBGM();
            }
        }

        /// <summary>
        /// Axis input becomes a yaw, which is offset by the camera yaw, normalized and rounded so
        /// nearby directions compare equal and send no new command. Any change in yaw also cancels
        /// path finding.
        /// </summary>
        private void DoMove(bool isCheating, bool isUIInputing)
        {
            float tNewYaw = InvalidYaw;
            bool tBlockingInput = (isCheating || isUIInputing);
            if (!tBlockingInput)
            {
                float tInputX = Input.GetAxis("Horizontal");
                float tInputY = Input.GetAxis("Vertical");
                tInputDir.Set(tInputX, 0, tInputY);

                if (tInputDir.sqrMagnitude > InputDirThreshold)
                {
                    tNewYaw = MathLib.GetYawFromDirection3D(tInputDir);

                    tNewYaw += CameraController.Instance().GetCameraYaw();
                    tNewYaw = MathLib.NormalizeYaw(tNewYaw);
                    tNewYaw = MathLib.RoundYaw(tNewYaw);
                }
            }

            if (mLastInputYaw != tNewYaw)
            {
                mLastInputYaw = tNewYaw;
                PathController.Instance().StopPathFinding();
                if (tNewYaw == InvalidYaw)
                {
                    MainPlayerController.Instance().StopMainPlayer();
                }
                else
                {
                    MainPlayerController.Instance().MoveByDir(tNewYaw);
                }
            }
        }

        private void DoSkill(bool isCheating, bool isUIInputing)
        {
        }

        private void DoEasySkill(bool isCheating, bool isUIInputing)
        {
        }

        /// <summary>
        /// Static scratch vector reused by DoMove each frame.
        /// </summary>
        private static Vector3 tInputDir = new Vector3();
    }

}
