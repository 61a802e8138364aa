/*
 * Single callback for a trigger's time end, given its TriggerPropertyTemplate.
 */
using Data;

namespace World
{
	public interface ITriggerListener
	{
        void OnTriggerTimeEnd(TriggerPropertyTemplate template);
	}
}
