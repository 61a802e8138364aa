/*
 * Repeats an action on a fixed timer for as long as a listener lets it, and the repeat speed rises
 * over time. The caller must call Update every frame; AutoRepeat arms the timer and Stop disarms
 * it. The speed is a Lerp from a minimum to a maximum value over the time elapsed since the last
 * Stop.
 */
namespace World
{
	using UnityEngine;
	using Data;

	public interface IAutoRepeatListener<T>
	{
		/// <summary>
		/// Called every interval before each repeat; returning false stops the repeats until
		/// AutoRepeat starts them again.
		/// </summary>
		bool CheckContinue(T param);

		bool DoRepeat(T param, int speed);
	}

    public class AutoRepeatHelper<T>
	{
		private T _param;
		private bool _auto;
		private float _passTime;
		private IAutoRepeatListener<T> _listener;
		private float _autoTimeFrame = -1.0f;
		
		public void Update(float deltaTime)
		{
			if (_auto && _listener != null)
			{
				_passTime += deltaTime;
				// If CheckContinue returns false, the timer stays at or below 0 and this test
				// fails, so repeats halt until AutoRepeat is called again.
				if (_autoTimeFrame > 0.0f)
				{
					_autoTimeFrame -= deltaTime;
					if (_autoTimeFrame <= 0.0f)
					{
						if(_listener.CheckContinue(_param))
						{
						if (!_listener.DoRepeat(_param, CalSpeed()))
						{
							_auto = false;
							_listener = null;
						}
						_autoTimeFrame = GlobalValueData.AUTO_REMAKE_INTERVAL;
						}
					}
				}
			}
		}

		private int CalSpeed()
		{
			// Mathf.Lerp clamps t to 0..1; at half the speed-up time the result lies midway
			// between the minimum and maximum and is truncated to an int.
			float speed = Mathf.Lerp((float)GlobalValueData.AUTO_REMAKE_MIN_SPEED, (float)GlobalValueData.AUTO_REMAKE_MAX_SPEED, (_passTime / GlobalValueData.AUTO_REMAKE_SPEEDUP_TIME));
			return (int)speed;
		}

		/// <summary>
		/// 开始自动重做
		/// </summary>
		public void AutoRepeat(IAutoRepeatListener<T> listener, T param)
		{
			_listener = listener;
			_param = param;
			_auto = true;
			_autoTimeFrame = GlobalValueData.AUTO_REMAKE_INTERVAL;
		}
		/// <summary>
		/// 停止自动重做
		/// </summary>
		public void Stop()
		{
			_auto = false;
			_autoTimeFrame = -1.0f;
			_passTime = 0.0f;
		}
	}
}
