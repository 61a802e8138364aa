using UnityEngine;
using System.Collections;

namespace Ark
{
	/// <summary>
	/// Sends notifications when the screen size changes, e.g. when the device is rotated (Android or iOS).
	/// </summary>
	public class ResizeDetection : MonoBehaviour 
	{
		/// <summary>
		/// Polls about three times a second rather than every frame, so a change can be reported up
		/// to a third of a second late.
		/// </summary>
		private const float _interval = 0.33333334f;
		private static ResizeDetection _instance = null;

		public delegate void OnResize();
		private event OnResize _listeners;

		private int _lastWidth;
		private int _lastHeight;
		private bool _running = true;

		public static ResizeDetection Instance() 
		{
			if (_instance == null && !Application.isPlaying)
			{
				_instance = FindObjectOfType(typeof(ResizeDetection)) as ResizeDetection;
			}

			return _instance;
		}

		void Awake() 
		{
			// The last instance to wake replaces any earlier one as the shared instance.
			_instance = this;
		}

		void Start() 
		{
			StartCoroutine(DetectResize());
		}

		void OnDestroy()
		{
			// Stops the polling loop at its next check after the current wait.
			_running = false;
		}

		public void AddListener(OnResize listener)
		{
			if (listener != null)
			{
				_listeners += listener;
			}
		}

		public void RemoveListener(OnResize listener)
		{
			if (listener != null)
			{
				_listeners -= listener;
			}
		}

		IEnumerator DetectResize()
		{
			// Set initial screen width and height
			_lastWidth = Screen.width;
			// Recording the starting size first means the first check does not fire for it.
			_lastHeight = Screen.height;

			while (_running)
			{
				// Detect if width or height has changed
				if (_lastWidth != Screen.width || _lastHeight != Screen.height)
				{
					// Update screen width and height
					_lastWidth = Screen.width;
					_lastHeight = Screen.height;

					// Send notification
					if (_listeners != null)
					{
						// Listeners get no arguments and must read Screen.width and Screen.height
						// themselves.
						_listeners.Invoke();
					}
				}

				yield return new WaitForSeconds(_interval);
			}
		}
	}
}
