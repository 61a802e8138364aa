/*
 * Moves a point along a quadratic Bezier curve from a start stored by From to a target that may
 * change on each call, deriving the control point from both end directions every time.
 */
using UnityEngine;

namespace Ark.Tween
{
	/// <summary>
	/// 一条二次贝塞尔曲线。
	/// </summary>
	public class CurveTween
	{
		private Vector3 _center;
		private Vector3 _from;
		private Vector3 _fromDir;

		public void From(Vector3 from, Vector3 fromDir)
		{
			_from = from;
			_fromDir = fromDir;
		}

		public Vector3 DoTween(float fraction, Vector3 to, Vector3 toDir)
		{
			if (fraction >= 1)
			{
				return to;
			}
			if (_from == to)
			{
				return to;
			}

			CalcMirrorCenter(ref to, ref toDir);

			var _1minuportion = 1 - fraction;
			return _1minuportion * _1minuportion * _from + 2 * _1minuportion * fraction * _center + fraction * fraction * to;
		}

		private void CalcMirrorCenter(ref Vector3 to, ref Vector3 toDir)
		{
			// 中点
			Vector3 mid = (_from + to) / 2;

			float distX = _from.x - to.x;
			float distZ = _from.z - to.z;

			// Cross product of the two directions in the XZ plane; zero means parallel rays, so
			// the midpoint becomes the control point.
			float det = _fromDir.z * toDir.x - _fromDir.x * toDir.z;
			if (det == 0)
			{
				_center = mid;
				return;
			}
			// src
			float distMulSrc = Mathf.Abs((toDir.z * distX - toDir.x * distZ) / det);
			Vector3 a = _from + _fromDir * distMulSrc;
			// dst
			float distMulDst = Mathf.Abs((distX * _fromDir.z - distZ * _fromDir.x) / det);
			Vector3 b = to + toDir * distMulDst;

			// The control point starts from a's x, b's z and the averaged heights, then moves
			// toward the chord midpoint by the average ray length.
			Vector3 c = new Vector3(a.x, (a.y + b.y)/2, b.z);
			_center = c + (mid - c).normalized * ((distMulSrc + distMulDst) / 2);
		}
	}
}
