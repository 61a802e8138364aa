/*
 * Central switchboard for camera viewpoints and shakes. Init gathers every CameraData in the scene
 * by object name, disables their Camera components and points both controllers at Camera.main. The
 * camera's parent, if any, carries transitions while its own local transform carries shake. Each
 * frame Update feeds Time.time to the transition controller and then the shake controller, and
 * UpdateManual lets a caller drive both with its own clock. UseCamera and Shake start work that
 * those updates then advance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Ark
{
public class CameraManager : MonoBehaviour
{
    /// <summary>
    /// Negative sentinel: any negative begin time is replaced by Time.time, and a negative tween
    /// time makes the controller use the target's transitTime.
    /// </summary>
    public const float INVALID_TIME = -1e10f;

    static private CameraManager _instance = null;

    private CameraData _current = null;
    private Dictionary<string, CameraData> _cameras = new Dictionary<string, CameraData>();
    private CameraController _controller = new CameraController();
    private CameraShakeController _shaker = new CameraShakeController();

    static public CameraManager Instance()
    {
        // This component has no edit-mode attribute, so Awake does not run outside play; the
        // instance is then found in the scene and initialised on first request.
        if (_instance == null && Application.isPlaying == false)
        {
            _instance = GameObject.FindObjectOfType<CameraManager>();
            if (_instance != null)
                _instance.Init();
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Clearing first drops the camera table and running shakes, so calling Init again rebuilds
        // everything from scratch.
        Clear();

        CameraData[] cameras = GameObject.FindObjectsOfType<CameraData>();
        if (cameras != null)
        {
            foreach (CameraData c in cameras)
            {
                Camera cam = c.GetComponent<Camera>();
                if (cam != null)
                    cam.enabled = false;

                // Keyed by GameObject name; if two share a name, the one found later replaces the
                // earlier.
                _cameras[c.name] = c;
            }
        }

        // Both controllers act on Camera.main as it is at Init time.
        _controller.SetCamera(Camera.main);
        _shaker.SetCamera(Camera.main);
    }

    public void Clear()
    {
        _current = null;
        _controller.Reset();
        _shaker.Reset();

        _cameras.Clear();
    }

    void Update()
    {
        UpdateManual(Time.time);
    }

    public void UpdateManual(float now)
    {
        _controller.Update(now);
        _shaker.Update(now);
    }

    public void UseCamera(CameraData c, Transform lookAt = null, float beginTime = INVALID_TIME, float tweenTime = INVALID_TIME)
    {
        if (c == null || c.GetCamera() == null)
        {
            Debug.LogWarning("CameraManager.UseCamera(): invalid camera object");
            return;
        }

        if (beginTime < 0)
            beginTime = Time.time;

        _current = c;
        // The look-at is set before Begin and may be null, in which case no follow or aiming
        // happens.
        _controller.SetLookAt(lookAt);
        _controller.Begin(c, beginTime, tweenTime);
    }

    public void UseCamera(string name, Transform lookAt = null, float beginTime = INVALID_TIME, float tweenTime = INVALID_TIME)
    {
        CameraData c = null;
        // Unknown names log a warning and leave the current camera unchanged.
        _cameras.TryGetValue(name, out c);
        if (c == null)
        {
            Debug.LogWarning("CameraManager.UseCamera(" + name + "): camera not found");
            return;
        }

        UseCamera(c, lookAt, beginTime, tweenTime);
    }

    public void Shake(CameraShakeParam d, float beginTime = INVALID_TIME)
    {
        if (d == null)
        {
            Debug.LogWarning("CameraManager.Shake(): invalid shake data");
            return;
        }

        if (beginTime < 0)
            beginTime = Time.time;

        _shaker.Begin(d, beginTime);
    }

    public void Shake(CameraShaker s, float beginTime = INVALID_TIME)
    {
        if (s == null || s.shakeData == null)
        {
            Debug.LogWarning("CameraManager.Shake(): invalid shake data");
            return;
        }

        Shake(s.shakeData, beginTime);
    }

    public void ResetShakes()
    {
        _shaker.Reset();
    }
}
} // namespace Ark
