/*
 * Drives the main camera each LateUpdate through the mode held in mControlType. In follow mode the
 * camera trails a target at an offset scaled by a pinch value. The other modes interpolate toward
 * a stored pose, snap to a stored position, slide sideways, or hold still aimed at a stored point.
 * Public calls only set fields and switch the mode, and the per-frame methods read those fields. A
 * finished interpolation calls onLerpComplete, which normally picks the next mode. Nothing moves
 * until Update has found Camera.main, and the FOV is written only when marked dirty.
 */
using UnityEngine;
using Ark;
using Data;
using Game.GameLogic;
using World;
using Engine;
using CameraShakeController = World.CameraShakeController;

namespace Game.Control
{
    /// <summary>
    /// Instance() returns whichever instance ran Awake last.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        /// <summary>
        /// Upper end of the pinch scale used by EnableZoom and TweenPinchToFight; ZoomIn and
        /// ZoomOut clamp to 0..1, so 1 gives the Max offsets.
        /// </summary>
        private const float PinchScaleRange = 1.0f;
        private const float PinchScaleTime = 0.0f;
        private const string PinchTweenName = "pinch";
        /// <summary>
        /// Vertical FOV restored by ResetCameraToPlayer.
        /// </summary>
        private const float DefaultCameraFOV = 30.0f;
        /// <summary>
        /// World units per second the look point moves toward the target on the XZ plane in
        /// UpdatePlayer; at 60 fps one step is 0.5.
        /// </summary>
        private const float CameraFollowSpeed = 30.0f;
        /// <summary>
        /// Offset bounds in world units; on each axis the camera sits Min + (Max - Min) *
        /// mPinchScale from the look point, so pinch 0 uses Min and 1 uses Max. ApplyCameraTemplate
        /// replaces these defaults.
        /// </summary>
        private float mXOffsetMax = 10.0f;
        private float mXOffsetMin = 5.0f;
        private float mYOffsetMax = 10.0f;
        private float mYOffsetMin = 10.0f;
        private float mZOffsetMax = 10.0f;
        private float mZOffsetMin = 5.0f;
        /// <summary>
        /// Height added to the look point, interpolated the other way, Min at pinch 1 and Max at
        /// pinch 0; with the defaults, pinch 0.5 gives 0.8 + 1.2 * 0.5 = 1.4.
        /// </summary>
        private float mCenterOffsetMax =2.0f;
        private float mCenterOffsetMin =0.8f;
        private float mCenterOffset = 1.0f;
        /// <summary>
        /// Zoom factor that scales the offsets; changed by ZoomIn/ZoomOut, by the pinch tween, or
        /// set straight to CAMERA_WALK_DISTANCE.
        /// </summary>
        private float mPinchScale = 1.0f;
        /// <summary>
        /// Pinch value the cached mCameraOffset was built from; setting it to -1 makes it differ
        /// from a 0..1 pinch, so UpdatePlayer rebuilds the offset on the next frame.
        /// </summary>
        private float mLastPinchScale = -1.0f;
        private UnityEngine.Vector3 mCameraOffset = Vector3.one;
        /// <summary>
        /// Transform followed in player mode; UpdatePlayer does nothing while it is null, and
        /// LerpCameraToPlayer needs it set.
        /// </summary>
        private Transform mTarget = null;

        private CameraConfigTemplate mCameraTemplate = null;

        /// <summary>
        /// Stores the template without copying its values; the offsets and yaw change only through
        /// the id overload, which calls ApplyCameraTemplate.
        /// </summary>
        public void SetCameraTemplate(CameraConfigTemplate template)
        {
            mCameraTemplate = template;
        }
        /// <summary>
        /// An unknown id leaves the current template, offsets and yaw untouched.
        /// </summary>
        public void SetCameraTemplate(int templateId)
        {
            CameraConfigTemplate tTemplate = CameraConfigData.Instance().GetCameraConfig(templateId);
            if (tTemplate == null)
            {
                return;
            }
            mCameraTemplate = tTemplate;
            ApplyCameraTemplate();
        }
        /// <summary>
        /// Copies the template's bounds over the defaults and resets mLastPinchScale so the next
        /// follow frame rebuilds the offset from the new bounds.
        /// </summary>
        private void ApplyCameraTemplate()
        {
            if (mCameraTemplate == null)
            { return; }
            mXOffsetMax = mCameraTemplate.XOffsetMax;
            mXOffsetMin = mCameraTemplate.XOffsetMin;
            mYOffsetMax = mCameraTemplate.YOffsetMax;
            mYOffsetMin = mCameraTemplate.YOffsetMin;
            mZOffsetMax = mCameraTemplate.ZOffsetMax;
            mZOffsetMin = mCameraTemplate.ZOffsetMin;
            mCenterOffsetMax = mCameraTemplate.CenterOffsetMax;
            mCenterOffsetMin = mCameraTemplate.CenterOffsetMin;
            mLastPinchScale = -1.0f;
            // The camera yaw used for movement input is taken from the direction camera-to-player
            // in the XZ plane, i.e. the negated (XOffsetMax, ZOffsetMax) offset.
            Vector3 tDirection = new Vector3(mXOffsetMax, 0, mZOffsetMax);
            tDirection *= -1;
            mCameraYaw = MathLib.GetYawFromDirection3D(tDirection);
        }

        /// <summary>
        /// Chooses the per-frame step in ProcessCamera; CCT_ANIMATION has no case there, so in that
        /// mode the camera moves only with the parent set in OnLerpToAnimationComplete.
        /// </summary>
        private enum CameraControlType
        {
            CCT_PLAYER = 0,
            CCT_ANIMATION = 1,
            CCT_LERP = 2,
            CCT_JUMP = 3,
            CCT_ROTATE = 4,
            CCT_STOP = 5,
        };
        private CameraControlType mControlType = CameraControlType.CCT_PLAYER;
        /// <summary>
        /// Called from UpdateLerp on each frame where both position and rotation have arrived while
        /// the mode stays CCT_LERP, so a handler that leaves the mode unchanged is called again on
        /// later frames.
        /// </summary>
        public Callback onLerpComplete = null;

        /// <summary>
        /// Set in ApplyCameraTemplate and read by InputController to turn stick input into a world
        /// yaw; it stays 0 until a template is applied by id.
        /// </summary>
        private float mCameraYaw = 0.0f;

        private static CameraController mInstance = null;
        private Transform mCamera = null;

        public static CameraController Instance()
        {
            return mInstance;
        }

        /// <summary>
        /// Ensures a CameraManager exists on the same object, because SetEnable toggles one.
        /// </summary>
        private void Awake()
        {
            mInstance = this;

            if (gameObject.GetComponent<CameraManager>() == null)
            {
                gameObject.AddComponent<CameraManager>();
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        //Only CameraController control camera, CameraManager useless.
        public void SetEnable(bool enable)
        {
            enabled = enable; 
            CameraManager.Instance().enabled = !enable;
            if (enable)
            {
                // Re-enabling snaps the look point onto the target on the next follow frame, so it
                // does not ease in from a stale spot.
                ForceUpdateCamera();
            }
        }

        /// <summary>
        /// Freezes movement; UpdateStop keeps aiming at mLookAt, which still holds the last point
        /// set, with shake added.
        /// </summary>
        public void StopCamera()
        {
            mControlType = CameraControlType.CCT_STOP;
        }

        private float mCameraFOV = 30.0f;
        private bool mFOVIsVertical = true;
        /// <summary>
        /// Starts dirty, so the first LateUpdate writes 30 to Camera.main.
        /// </summary>
        private bool mFOVDirty = true;
        /// <summary>
        /// A fov of 0 keeps the previous angle but still sets the vertical/horizontal flag and
        /// marks it dirty. UpdateFOV applies the result at the end of the next ProcessCamera.
        /// </summary>
        public void SetCameraFOV(float fov, bool isVertical = true)
        {
            if (fov != 0)
            {
                mCameraFOV = fov;
            }
            mFOVIsVertical = isVertical;
            mFOVDirty = true;
        }

        private bool mForceUpdate = true;
        /// <summary>
        /// Acts like ForceUpdateCamera: the look point snaps on the next follow frame, and with
        /// auto camera control the zoom jumps to the walk distance without a tween.
        /// </summary>
        public void OnLeaveScene()
        {
            mForceUpdate = true;
            if (SystemConfigLogic.Instance().IsAutoCameraControl())
            {
                mPinchScale = GlobalValueData.CAMERA_WALK_DISTANCE;
            }
        }
        /// <summary>
        /// Resets the zoom by direct assignment, so a running pinch tween can overwrite it on its
        /// next update.
        /// </summary>
        public void ForceUpdateCamera()
        {
            mForceUpdate = true;
            if (SystemConfigLogic.Instance().IsAutoCameraControl())
            {
                mPinchScale = GlobalValueData.CAMERA_WALK_DISTANCE;
            }
        }

        private bool mZoomEnabled = true;
        /// <summary>
        /// Acts only on a change. Enabling tweens out to pinch 1 and disabling tweens to the walk
        /// distance. While disabled, ZoomIn and ZoomOut are ignored, but tweens still change the
        /// pinch.
        /// </summary>
        public void EnableZoom(bool enable)
        {
            if (mZoomEnabled == enable)
            {
                return;
            }
            mZoomEnabled = enable;
            if (mZoomEnabled)
            {
                TweenPinchToValue(PinchScaleRange);
            }
            else
            {
                TweenPinchToValue(GlobalValueData.CAMERA_WALK_DISTANCE);
            }
        }
        /// <summary>
        /// Steps 0.1 toward the Min offsets and clamps, e.g. 0.05 becomes 0; UpdatePlayer notices
        /// the change through mLastPinchScale.
        /// </summary>
        public void ZoomIn()
        {
            if (!mZoomEnabled)
            {
                return;
            }

            mPinchScale -= 0.1f;
            mPinchScale = Mathf.Clamp01(mPinchScale);
        }
        /// <summary>
        /// Steps 0.1 toward the Max offsets, clamped to 1, e.g. 0.95 becomes 1.
        /// </summary>
        public void ZoomOut()
        {
            if (!mZoomEnabled)
            {
                return;
            }

            mPinchScale += 0.1f;
            mPinchScale = Mathf.Clamp01(mPinchScale);
        }
        /// <summary>
        /// Each of the three presets runs only with auto camera control on: talk tweens to 0, fight
        /// to PinchScaleRange, walk to CAMERA_WALK_DISTANCE.
        /// </summary>
        public void TweenPinchToTalk()
        {
            if (!SystemConfigLogic.Instance().IsAutoCameraControl())
            {
                return;
            }

            TweenPinchToValue(0);
        }
        public void TweenPinchToFight()
        {
            if (!SystemConfigLogic.Instance().IsAutoCameraControl())
            {
                return;
            }

            TweenPinchToValue(PinchScaleRange);
        }
        public void TweenPinchToWalk()
        {
            if (!SystemConfigLogic.Instance().IsAutoCameraControl())
            {
                return;
            }

            TweenPinchToValue(GlobalValueData.CAMERA_WALK_DISTANCE);
        }
        /// <summary>
        /// The duration scales with distance, so the pinch moves at a constant rate; with a pinch
        /// speed of 2, going from 1 to 0 takes 0.5 s. A running tween with the same name is stopped
        /// first so two never drive mPinchScale together. A target already reached returns before
        /// that stop.
        /// </summary>
        public void TweenPinchToValue(float value)
        {
            float tDelta = Mathf.Abs(value - mPinchScale);
            if (tDelta <= float.Epsilon)
            {
                return;
            }

            float tTime = tDelta / GlobalValueData.CAMERA_PINCH_SPEED;

            iTween.StopByName(gameObject, PinchTweenName);
            iTween.ValueTo(gameObject, iTween.Hash(
                "name", PinchTweenName,
                "from", mPinchScale,
                "to", value,
                "onupdate", "OnPinchScaleTween",
                "time", tTime,
                "easetype", iTween.EaseType.easeOutSine
                ));
        }
        /// <summary>
        /// Named in the tween's onupdate entry, so renaming it breaks the tween; values that are
        /// not floats are ignored.
        /// </summary>
        public void OnPinchScaleTween(System.Object value)
        {
            if (value.GetType() == typeof(float))
            {
                float val = (float)value;
                mPinchScale = val;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Camera.main is looked up lazily, and ProcessCamera returns early until it has been
            // found.
            if (mCamera == null)
            {
                mCamera = Camera.main.transform;
            }
        }

        /// <summary>
        /// Running in LateUpdate lets the camera read the target's position after this frame's
        /// Update movement.
        /// </summary>
        void LateUpdate()
        {
            ProcessCamera();
        }
        /// <summary>
        /// UpdateFOV runs after the mode step in every mode, including CCT_ANIMATION, which has no
        /// case.
        /// </summary>
        private void ProcessCamera()
        {
            if (!mCamera)
            {
                return;
            }
            switch (mControlType)
            {
                case CameraControlType.CCT_PLAYER:
                    UpdatePlayer();
                    break;
                case CameraControlType.CCT_LERP:
                    UpdateLerp();
                    break;
                case CameraControlType.CCT_JUMP:
                    UpdateJump();
                    break;
                case CameraControlType.CCT_ROTATE:
                    UpdateRotate();
                    break;
                case CameraControlType.CCT_STOP:
                    UpdateStop();
                    break;
            }
            UpdateFOV();
        }

        /// <summary>
        /// Slides the camera along its own right axis at mRotateSpeed units per second while
        /// UpdateStop re-aims it at mLookAt, so it swings around that point.
        /// </summary>
        private void UpdateRotate()
        {
            if (mCamera != null)
            {
                mCamera.Translate(Vector3.right * Time.deltaTime * mRotateSpeed);
                UpdateStop();
            }
        }

        public void PreUnloadScene()
        {
            ResetCameraToPlayer();
        }
        /// <summary>
        /// Unparents the camera from any animation object, restores the default vertical FOV and
        /// returns to follow mode. Unless mForceUpdate is set, the look point eases from wherever
        /// it was.
        /// </summary>
        public void ResetCameraToPlayer()
        {
            if (mCamera != null)
            {
                mCamera.transform.parent = null;
            }

            SetCameraFOV(DefaultCameraFOV, true);
            mControlType = CameraControlType.CCT_PLAYER;
            mLastPinchScale = -1.0f;
        }
        private GameObject mAnimationGO = null;
        /// <summary>
        /// On arrival, the camera is parented to the animated object with zero local offset and
        /// rotation so the replayed animation carries it. Switching to CCT_ANIMATION keeps
        /// UpdateLerp from calling this again.
        /// </summary>
        private void OnLerpToAnimationComplete()
        {
            if (mAnimationGO == null)
            {
                return;
            }
            SimpleAnimator tSimpleAnimator = mAnimationGO.GetComponent<SimpleAnimator>();
            if (tSimpleAnimator == null)
            {
                Module.Log.Error("CameraController.OnLerpToAnimationComplete no animation");
                return;
            }
            mControlType = CameraControlType.CCT_ANIMATION;

            mCamera.transform.parent = mAnimationGO.transform;
            mCamera.transform.localRotation = Quaternion.identity;
            mCamera.transform.localPosition = Vector3.zero;

            tSimpleAnimator.Replay();
        }
        /// <summary>
        /// Rewinds the object's SimpleAnimator, adding one if absent, then lerps to the object's
        /// current pose; playback starts only once the camera arrives.
        /// </summary>
        public void AnimationCamera(GameObject animationGO)
        {
            if(animationGO == null)
            {
                return;
            }

            mAnimationGO = animationGO;

            SimpleAnimator tSimpleAnimator = animationGO.GetComponent<SimpleAnimator>();
            if (tSimpleAnimator == null)
            {
                tSimpleAnimator = animationGO.AddComponent<SimpleAnimator>();
            }
            tSimpleAnimator.Rewind();

            LerpToGameObject(animationGO, OnLerpToAnimationComplete);
        }

        private float mRotateSpeed = 1.0f;
        /// <summary>
        /// Point the camera aims at in stop, jump and rotate modes; in follow mode it is the
        /// smoothed target position.
        /// </summary>
        private Vector3 mLookAt = new Vector3(0, 0, 0);
        /// <summary>
        /// Leaves the camera where it is and sets the point to face while sliding; a negative speed
        /// slides left.
        /// </summary>
        public void RotateCamera(ref Vector3 target, float speed)
        {
            mControlType = CameraControlType.CCT_ROTATE;
            mRotateSpeed = speed;
            mLookAt.Set(target.x, target.y, target.z);
        }

        /// <summary>
        /// UpdateJump then places the camera at targetPos every frame without interpolating, aimed
        /// at targetLookat.
        /// </summary>
        public void JumpCamera(ref Vector3 targetLookat, ref Vector3 targetPos, float targetFov)
        {
            mControlType = CameraControlType.CCT_JUMP;
            mToVector.Set(targetPos.x, targetPos.y, targetPos.z);
            mLookAt.Set(targetLookat.x, targetLookat.y, targetLookat.z);
            SetCameraFOV(targetFov, true);
        }

        private void UpdateJump()
        {
            if (mCamera != null)
            {
                mCamera.transform.position = mToVector;
                UpdateStop();
            }
        }

        /// <summary>
        /// Copies mLookAt into the shared TargetPos so shake is added without changing mLookAt
        /// itself.
        /// </summary>
        private void UpdateStop()
        {
            TargetPos.Set(
                this.mLookAt.x,
                this.mLookAt.y,
                this.mLookAt.z);

            WorldSingleton<CameraShakeController>.Instance().CalculateShakeOffset(ref TargetPos);

            mCamera.transform.LookAt(TargetPos);
        }

        private Vector3 mToVector = Vector3.zero;
        private Vector3 mFromVector = Vector3.zero;
        /// <summary>
        /// Progress runs from 0, set by PrepareLerp. Vector3.Lerp and Quaternion.Slerp clamp past
        /// 1, so the camera lands exactly on the end values and the arrival checks in UpdateLerp
        /// can succeed.
        /// </summary>
        private float mLerpPositionProgress = 1.0f;
        private Quaternion mFromRotate = Quaternion.identity;
        private Quaternion mEndRotate = Quaternion.identity;
        private float mLerpRotateProgress = 1.0f;

        /// <summary>
        /// Targets the object's pose at the moment of the call; later movement of the object is not
        /// followed. The rate is whatever mMovementSpeedMagnitude last held, 30 by default, so a
        /// lerp lasts about 1/30 s. PrepareLerp needs the camera found by Update.
        /// </summary>
        public void LerpToGameObject(GameObject target, Callback callback = null)
        {
            if(target == null)
            {
                return;
            }
            if(target.transform == null)
            {
                return;
            }
            onLerpComplete = callback;
            mControlType = CameraControlType.CCT_LERP;
            PrepareLerp();
            Vector3 tPosition = target.transform.position;
            Quaternion tRotation = target.transform.rotation;
            mFromVector.Set(mCamera.position.x, mCamera.position.y, mCamera.position.z);
            mToVector.Set(tPosition.x, tPosition.y, tPosition.z);
            mEndRotate.Set(tRotation.x, tRotation.y, tRotation.z, tRotation.w);
        }
        /// <summary>
        /// Progress gained per second by both the position and the rotation lerp, so a lerp lasts
        /// 1/value seconds.
        /// </summary>
        private float mMovementSpeedMagnitude = 30.0f;
        /// <summary>
        /// speed acts as a duration: 2 gives a rate of 0.5 per second, a 2 s lerp, and 0 gives 1 s.
        /// The camera ends at targetPos facing beginPos. On arrival it switches to stop mode, which
        /// keeps aiming at beginPos through mLookAt.
        /// </summary>
        public void LerpToPosition(ref Vector3 beginPos, ref Vector3 targetPos, float targetFOV, float speed)
        {
            if (mCamera == null)
            {
                return;
            }

            onLerpComplete = null;

            Vector3 tDeltaDistance = targetPos - mCamera.transform.position;
            float tDistance = tDeltaDistance.magnitude;

            if (Mathf.Abs(speed) < float.Epsilon)
            {
                mMovementSpeedMagnitude = 1.0f;
            }
            else
            {
                mMovementSpeedMagnitude = 1.0f / speed;
            }

            PrepareLerp();

            mLookAt.Set(beginPos.x, beginPos.y, beginPos.z);

            mControlType = CameraControlType.CCT_LERP;

            Quaternion tCameraRotation = QuaternionFromVector(ref beginPos, ref targetPos);

            mToVector.Set(targetPos.x, targetPos.y, targetPos.z);
            mEndRotate.Set(tCameraRotation.x, tCameraRotation.y, tCameraRotation.z, tCameraRotation.w);

            onLerpComplete = OnLerpCameraComplete;
            this.SetCameraFOV(targetFOV, true);
        }

        private void OnLerpCameraComplete()
        {
            mControlType = CameraControlType.CCT_STOP;
        }

        /// <summary>
        /// Takes the camera's current pose as the lerp start and zeroes both progress values; each
        /// lerp setter calls it before writing the end values.
        /// </summary>
        private void PrepareLerp()
        {
            Transform tCamera = this.mCamera.transform;
            Vector3 tPosition = tCamera.position;
            Quaternion tRotation = tCamera.rotation;
            mFromVector.Set(tPosition.x, tPosition.y, tPosition.z);
            mFromRotate.Set(tRotation.x, tRotation.y, tRotation.z, tRotation.w);

            mLerpPositionProgress = 0.0f;
            mLerpRotateProgress = 0.0f;
        }

        /// <summary>
        /// Returns the rotation whose forward axis points from targetPos toward beginPos.
        /// </summary>
        public static Quaternion QuaternionFromVector(ref Vector3 beginPos, ref Vector3 targetPos)
        {
            Vector3 tDeltaPos = beginPos - targetPos;
            return Quaternion.LookRotation(tDeltaPos);
        }

        /// <summary>
        /// Scratch vectors shared by all instances; each method here sets them before reading, so
        /// no value carries between calls.
        /// </summary>
        static Vector3 TargetPos = Vector3.zero;
        static Vector3 TargetLookPos = Vector3.zero;
        /// <summary>
        /// Builds the pose UpdatePlayer would use for the current pinch, with the look point on the
        /// target, and lerps there; on arrival follow mode resumes. With the default bounds and
        /// pinch 0.5, the offset is (7.5, 10, 7.5) and the camera aims 1.4 above the target.
        /// </summary>
        public void LerpCameraToPlayer()
        {
            float x = (mXOffsetMin + (mXOffsetMax - mXOffsetMin) * mPinchScale);
            float y = (mYOffsetMin + (mYOffsetMax - mYOffsetMin) * mPinchScale);
            float z = (mZOffsetMin + (mZOffsetMax - mZOffsetMin) * mPinchScale);
            mCenterOffset = mCenterOffsetMin + (mCenterOffsetMax - mCenterOffsetMin) * (1 - mPinchScale);

            mCameraOffset.Set(x, y, z);

            mLookAt.Set(mTarget.position.x, mTarget.position.y, mTarget.position.z);
            TargetPos.Set(mLookAt.x + mCameraOffset.x, mLookAt.y + mCameraOffset.y, mLookAt.z + mCameraOffset.z);
            TargetLookPos.Set(mLookAt.x, mLookAt.y + mCenterOffset, mLookAt.z);

            PrepareLerp();
            mControlType = CameraControlType.CCT_LERP;
            mToVector.Set(TargetPos.x, TargetPos.y, TargetPos.z);
            Vector3 v = TargetLookPos - TargetPos;
            mEndRotate = Quaternion.LookRotation(v);

            onLerpComplete = OnLerpCameraToPlayerComplete;
        }
        private void OnLerpCameraToPlayerComplete()
        {
            mControlType = CameraControlType.CCT_PLAYER;
            mLastPinchScale = -1.0f;
        }

        /// <summary>
        /// Position and rotation advance separately at the same rate from their start snapshot.
        /// Each part stops moving once it is within float.Epsilon of its end. At 60 fps with a rate
        /// of 0.5, progress reaches 1 after 120 frames.
        /// </summary>
        private void UpdateLerp()
        {
            if (mCamera == null)
            {
                return;
            }

            bool tFinished = true;
            Vector3 tPosition = mCamera.position;
            Quaternion tRotation = mCamera.rotation;

            float tDelta = Vector3.Distance(tPosition, mToVector);
            if (tDelta > float.Epsilon)
            {
                tFinished = false;
                mLerpPositionProgress += Time.deltaTime * mMovementSpeedMagnitude;
                tPosition = Vector3.Lerp(mFromVector, mToVector, mLerpPositionProgress);
                mCamera.position = tPosition;
            }

            tDelta = Quaternion.Angle(tRotation, mEndRotate);
            if (Mathf.Abs(tDelta) > float.Epsilon)
            {
                tFinished = false;
                mLerpRotateProgress += Time.deltaTime * mMovementSpeedMagnitude;
                tRotation = Quaternion.Slerp(mFromRotate, mEndRotate, mLerpRotateProgress);
                mCamera.rotation = tRotation;
            }

            // Completion is reported only on a frame where neither part moved, so the callback
            // comes one frame after the camera arrives.
            if (tFinished && onLerpComplete != null)
            {
                onLerpComplete();
            }
        }

        /// <summary>
        /// Rebuilds the offset only when the pinch changes. The look point then moves toward the
        /// target, or jumps there on a forced update. The camera sits at the look point plus the
        /// offset and aims mCenterOffset above the look point, with shake added.
        /// </summary>
        private void UpdatePlayer()
        {
            if (!mTarget)
            {
                return;
            }

            if (mLastPinchScale != mPinchScale)
            {
                mLastPinchScale = mPinchScale;
                float x = (mXOffsetMin + (mXOffsetMax - mXOffsetMin) * mPinchScale);
                float y = (mYOffsetMin + (mYOffsetMax - mYOffsetMin) * mPinchScale);
                float z = (mZOffsetMin + (mZOffsetMax - mZOffsetMin) * mPinchScale);
                mCenterOffset = mCenterOffsetMin + (mCenterOffsetMax - mCenterOffsetMin) * (1 - mPinchScale);
                mCameraOffset.Set(x, y, z);
            }

            Vector3 tTargetPosition = mTarget.position;
            if (mForceUpdate)
            {
                mForceUpdate = false;
                mLookAt.Set(tTargetPosition.x, tTargetPosition.y, tTargetPosition.z);
            }
            else
            {
                // Distance is measured in 3D before y is cleared. At 60 fps a target 3 units away
                // moves the look point 0.5 across XZ, while its height snaps to the target at
                // once; within 0.5 it lands exactly.
                TargetLookPos.Set(tTargetPosition.x - mLookAt.x, tTargetPosition.y - mLookAt.y, tTargetPosition.z - mLookAt.z);
                float tDistance = TargetLookPos.magnitude;
                TargetLookPos.y = 0.0f;
                TargetLookPos.Normalize();
                float tStep = Time.deltaTime * CameraFollowSpeed;
                if (tDistance > tStep)
                {
                    mLookAt.x += TargetLookPos.x * tStep;
                    mLookAt.z += TargetLookPos.z * tStep;
                    mLookAt.y = tTargetPosition.y;
                }
                else
                {
                    mLookAt.Set(tTargetPosition.x, tTargetPosition.y, tTargetPosition.z);
                }
            }

            // Shake is added only to the aim point, not to the camera's position.
            TargetPos.Set(mLookAt.x + mCameraOffset.x, mLookAt.y + mCameraOffset.y, mLookAt.z + mCameraOffset.z);
            mCamera.position = TargetPos;

            TargetPos.Set(mLookAt.x, mLookAt.y + mCenterOffset, mLookAt.z);
            WorldSingleton<CameraShakeController>.Instance().CalculateShakeOffset(ref TargetPos);
            mCamera.LookAt(TargetPos);
        }

        /// <summary>
        /// Writes to Camera.main only when dirty, so a FOV set on the camera elsewhere stays until
        /// SetCameraFOV is called again.
        /// </summary>
        private void UpdateFOV()
        {
            if (!mFOVDirty)
            {
                return;
            }

            mFOVDirty = false;
            if (mFOVIsVertical)
            {
                Camera.main.fieldOfView = mCameraFOV;
            }
            else
            {
                // A horizontal FOV is turned into the vertical one the camera expects through the
                // tangents, e.g. 60 on 1920x1080 gives about 36.
                Camera.main.fieldOfView = 2.0f * Mathf.Atan(Mathf.Tan(mCameraFOV * 0.5f * Mathf.Deg2Rad) * Screen.height / Screen.width) * Mathf.Rad2Deg;
            }
        }


        /// <summary>
        /// Does not force an update, so the look point eases from its old spot toward the new
        /// target unless ForceUpdateCamera is called.
        /// </summary>
        public void SetTarget(Transform target)
        {
            mTarget = target;
        }


        public float GetCameraYaw()
        {
            return mCameraYaw;
        }

    }// class CameraController

}
