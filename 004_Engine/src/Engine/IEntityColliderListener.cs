/*
 * Declares a single callback that receives an entity drag delta as a Vector3.
 */
using UnityEngine;

namespace Engine
{
	public interface IEntityColliderListener
	{
		void OnEntityDrag(Vector3 deltaDrag);
	}
}
