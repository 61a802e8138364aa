/*
 * Moves one scene camera toward the pose and lens settings of a CameraData target over a set time,
 * then keeps it following or aiming at a look-at transform. SetCamera picks the transform to move.
 * Begin captures the target's pose and starts every tween from the camera's current values. Update
 * is driven by a caller's clock: it first applies follow or aim, then advances the tween fraction.
 * SetCamera must come before Begin, because Begin reads both the camera and the anchor, and Reset
 * clears the target so Update does nothing until the next Begin.
 */
using UnityEngine;
using Ark.Tween;

namespace Ark
{
public class CameraController
{
    private Camera _camera = null;
    /// <summary>
    /// Transform that transitions move: the camera's parent when it has one, else the camera
    /// itself, which leaves the camera's own local transform free for other offsets.
    /// </summary>
    private Transform _anchor = null;
    private Transform _lookAt = null;
    /// <summary>
    /// Pose values captured at Begin; later edits to the target's transform are not picked up,
    /// except that follow and aim rewrite _position and _rotation on every update.
    /// </summary>
    private CameraData _current = null;
    private Vector3 _position;
    private Quaternion _rotation;
    private Vector3 _viewDir;
    private Vector3 _followOffset;

    private float _beginTime = 0;
    private float _tweenTime = 0;
    private bool _tweenComplete = false;
    private FloatTween _fovTween = new FloatTween();
    private FloatTween _nearTween = new FloatTween();
    private FloatTween _farTween = new FloatTween();
    private QuaternionTween _rotationTween = new QuaternionTween();
    private VectorTween _linearTween = new VectorTween();
    private CurveTween _curveTween = new CurveTween();

    public void SetCamera(Camera camera)
    {
        _camera = camera;

        _anchor = _camera.transform;
        if (_anchor.parent != null)
            _anchor = _anchor.parent;
    }

    public void SetLookAt(Transform lookat)
    {
        _lookAt = lookat;
    }

    public void Begin(CameraData c, float beginTime, float tweenTime)
    {
        _current = c;

        _position = c.transform.position;
        _rotation = c.transform.rotation;
        _viewDir  = c.transform.forward;
        _followOffset = c.GetFollowOffset();

        _beginTime = beginTime;
        // A negative tweenTime falls back to the target's transitTime; zero or less after that
        // means an instant cut.
        _tweenTime = tweenTime < 0 ? c.transitTime : tweenTime;
        _tweenComplete = false;

        // Each tween starts from what the camera shows now, so switching targets midway through
        // another transition continues from the current pose.
        _fovTween.From(_camera.fieldOfView);
        _nearTween.From(_camera.nearClipPlane);
        _farTween.From(_camera.farClipPlane);
        _rotationTween.From(_anchor.rotation);
        _linearTween.From(_anchor.position);
        _curveTween.From(_anchor.position, _anchor.forward);

        if (_tweenTime <= 0.0f)
        {
            // With no tween time GetFraction returns 1, so this single call moves the camera to
            // the target at once.
            Update(beginTime);
        }
    }

    public void Reset()
    {
        _current = null;
        _beginTime = 0;
        _tweenTime = 0;
        _tweenComplete = false;
    }

    public void Update(float now)
    {
        if (_current == null)
            return;

        UpdateFollowLookAt(now);
        UpdateTween(now);
    }

    private void UpdateFollowLookAt(float now)
    {
        // Needs both the target's own lookAt and the transform given to SetLookAt; the follow
        // offset comes from the former but is applied to the latter.
        if (_current == null || _current.lookAt == null || _lookAt == null)
            return;

        // Following keeps the captured offset from the look-at point; otherwise the camera stays
        // where it is and turns to face it.
        if (_current.followTarget)
            _position = _lookAt.position + _followOffset;
        else
            _rotation.SetLookRotation(_lookAt.position - _position);
    }

    private void UpdateTween(float now)
    {
        if (_current == null)
            return;

        // The target's Camera component supplies the field of view and clip planes to reach.
        Camera camera = _current.GetCamera();
        if (camera == null)
            return;

        float fraction = GetFraction(now);

        if (_tweenComplete == false) // still tweening
        {
            _camera.fieldOfView = _fovTween.DoTween(fraction, camera.fieldOfView);
            _camera.nearClipPlane = _nearTween.DoTween(fraction, camera.nearClipPlane);
            _camera.farClipPlane = _farTween.DoTween(fraction, camera.farClipPlane);
        }

        // update rotation, if it's not complete, or not following
        if (_tweenComplete == false ||
            (_current.lookAt != null && _current.followTarget == false))
        {
            // After completion, rotation keeps updating only when aiming at a look-at without
            // following.
            _anchor.rotation = _rotationTween.DoTween(fraction, _rotation);
        }

        // update position, if it's not complete, or it's following
        if (_tweenComplete == false || _current.followTarget == true)
        {
            // The curved path applies only while tweening; once complete, following moves position
            // through the linear tween at the final fraction.
            if (_tweenComplete == false && _current.transitCurve)
                _anchor.position = _curveTween.DoTween(fraction, _position, _viewDir);
            else
                _anchor.position = _linearTween.DoTween(fraction, _position);
        }

        // Once marked complete, later updates leave the lens values alone and touch only rotation
        // or position as the follow mode needs.
        if (fraction >= 1.0f)
        {
            if (Application.isEditor) // in editor, tween always incomplete while not playing
                _tweenComplete = Application.isPlaying;
            else
                _tweenComplete = true;
        }
    }

    /// <summary>
    /// Example: beginTime 10 and tweenTime 2 give 0 before 10, 0.5 at 11 and 1 from 12 onward.
    /// </summary>
    private float GetFraction(float now)
    {
        if (_tweenTime <= 0)
            return 1;

        return Mathf.Clamp01((now - _beginTime) / _tweenTime);
    }
}
} // namespace Ark
