/*
 * Sends player enter and exit events from trigger areas to one TriggerAreaGroup per group string.
 * A single instance, created on first use, owns the dictionary, and FindGroup adds an empty group
 * the first time a key is seen.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Ark
{
    public class TriggerAreaManager
    {
        private static TriggerAreaManager _instance;

        Dictionary<string, TriggerAreaGroup> _data = new Dictionary<string, TriggerAreaGroup>();

        public TriggerAreaManager() { 
        
        
        }

        public static TriggerAreaManager Instance()
        {
            if (_instance == null)
            {
                _instance = new TriggerAreaManager();
            }

            return _instance;
        }

        public void OnTriggerEnter(TriggerArea area)
        {
            // A null area is dropped here, before its group field is read.
            if (area == null)
            { return; 
            }
            TriggerAreaGroup findgroup = FindGroup(area.group);
            findgroup.OnTriggerEnter(area);
        }

        public void OnTriggerExit(TriggerArea area)
        {
            if (area == null)
            {
                return;
            }

            TriggerAreaGroup findgroup = FindGroup(area.group);
            findgroup.OnTriggerExit(area);
        }


        private TriggerAreaGroup FindGroup(string group)
        {
            TriggerAreaGroup findGroun;
            // A null group string makes TryGetValue throw ArgumentNullException.
            if (!_data.TryGetValue(group, out findGroun))
            {
                findGroun = new TriggerAreaGroup();

                // Storing the new group means later events with the same key reach the same
                // object.
                _data[group] = findGroun;
            }

            return findGroun;

        }

      

    }
}
