/*
 * Cut-scene action that sends its message to the director's event listener when it fires. Prepare
 * finds the Director on this object or a parent; with none found, or with an empty message, firing
 * does nothing.
 */
using UnityEngine;

namespace Ark.CutScene
{
public class EventAction : Action
{
    public string message;

    protected Director _director;

	public override void Prepare()
    {
        base.Prepare();

	    _director = GetComponent<Director>();
        if (_director == null)
            _director = gameObject.GetComponentInParent<Director>();
	}

    public override void Perform()
    {
        if (string.IsNullOrEmpty(message))
            return;

        if (_director != null)
            _director.RaiseEvent(message);
    }
}
} // namespace Ark.CutScene
