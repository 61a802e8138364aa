using UnityEngine;

namespace Ark
{
    public class TriggerAreaGroup
    {
        private TriggerArea _current;

        public void OnTriggerEnter(TriggerArea area)
        {
            // Previous zone is re-enabled first, so re-entering the same zone still leaves it
            // disabled.
            if (_current != null)
            {
                _current.gameObject.SetActive(true);
            }


            if (area != null)
            { 
                area.gameObject.SetActive(false);
                _current = area;
            }
        }

        public void OnTriggerExit(TriggerArea area)
        {
        }
    }
}
