using UnityEngine;

namespace Ark.Tween
{
	/// <summary>
	/// Interpolates a rotation from the start stored by From toward a per-call target, returning
	/// the target exactly once fraction reaches 1.
	/// </summary>
	public class QuaternionTween
	{
		private Quaternion _from;

		public void From(Quaternion from)
		{
			_from = from;
		}

		public Quaternion DoTween(float fraction, Quaternion to)
		{
			if (fraction >= 1) {
				return to;
			}
			return Quaternion.Lerp(_from, to, fraction);
		}
	}
}
