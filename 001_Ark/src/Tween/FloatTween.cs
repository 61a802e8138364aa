/*
 * Linearly interpolates from the start value stored by From to a per-call target, snapping to it
 * at fraction 1.
 */
using UnityEngine;

namespace Ark.Tween
{
	public class FloatTween
	{
		private float _from;

		public void From(float from)
		{
			_from = from;
		}

		public float DoTween(float fraction, float to)
		{
			if (fraction >= 1) {
				return to;
			}
			return Mathf.Lerp(_from, to, fraction);
		}
	}
}
