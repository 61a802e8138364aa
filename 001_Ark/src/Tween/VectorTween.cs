using UnityEngine;

namespace Ark.Tween
{
	/// <summary>
	/// Linearly interpolates a position from the start stored by From toward a per-call target,
	/// snapping to it at fraction 1.
	/// </summary>
	public class VectorTween
	{
		private Vector3 _from;

		public void From(Vector3 from)
		{
			_from = from;
		}

		public Vector3 DoTween(float fraction, Vector3 to)
		{
			if (fraction >= 1) {
				return to;
			}
			return Vector3.Lerp(_from, to, fraction);
		}
	}
}
