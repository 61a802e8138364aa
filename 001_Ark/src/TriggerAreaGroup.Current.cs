/*
 * Tracks the group's current trigger area: switching hides the new area's GameObject and shows the
 * previous one again.
 */
using UnityEngine;

namespace Ark
{
    public partial class TriggerAreaGroup
    {
        private TriggerArea _current;

        private void SwitchCurrent(TriggerArea area)
        {
            if (_current != null)
            {
                _current.gameObject.SetActive(true);
            }


            // A null area leaves _current unchanged, so the previous area is shown but still
            // recorded as current.
            if (area != null)
            { 
                area.gameObject.SetActive(false);
                _current = area;
            }
        }

    }
}
