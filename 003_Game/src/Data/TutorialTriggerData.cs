/*
 * Loads tutorial trigger rows into a list in a single instance, created on the first Instance
 * call, and in Init indexes them by ID for GetTriggerTemplate. triggerTemplates exposes the live
 * list in table order, while the lookup reads only the ID map. Lookups therefore succeed only
 * after Init has run following LoadData, and a missing ID logs an error and returns null.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Tutorial triggers in table order, also indexed by ID: a condition that fires an action.
    /// </summary>
    public class TutorialTriggerData : DataSource
    {
        static TutorialTriggerData _instance = null;
        private List<TutorialTriggerTemplate> _datasheet = new List<TutorialTriggerTemplate>();
        private Dictionary<int, TutorialTriggerTemplate> _idMap = new Dictionary<int, TutorialTriggerTemplate>();

        public List<TutorialTriggerTemplate> triggerTemplates
        {
            get { return _datasheet; }
        }

        public static TutorialTriggerData Instance()
        {
            if (_instance == null)
            {
                _instance = new TutorialTriggerData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Tutorial_Trigger.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<TutorialTriggerTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Cleared first so a repeated Init drops rows that are no longer in the list.
            _idMap.Clear();
            foreach (TutorialTriggerTemplate template in _datasheet)
            {
                // Rows sharing an ID overwrite each other here, so a lookup returns the last such
                // row while triggerTemplates still lists all of them.
                _idMap[template.ID] = template;
            }
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public TutorialTriggerTemplate GetTriggerTemplate(int id)
        {
            TutorialTriggerTemplate template;
            // A miss leaves template null.
            _idMap.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("TutorialTriggerData.GetTriggerTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class TutorialTriggerTemplate
    {
        public int ID;
        public int Condition;
        public int ConditionParam1;
        /// <summary>
        /// The dialog name of the dialog shown and closed conditions.
        /// </summary>
        public string ConditionParam2;
        public int Action;
        public int ActionParam1;
    }
}
