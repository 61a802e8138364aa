/*
 * Declares a single trigger callback that receives the EntityComponentProperty involved.
 */
using Engine.Pool;
using UnityEngine;

namespace Engine
{
	public interface IEntityTriggerListener
	{
		void OnTrigger(EntityComponentProperty comp);
	}
}
