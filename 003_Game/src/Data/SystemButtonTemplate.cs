/*
 * Holds one system button row. On the first GetQuestIDList call it turns the semicolon-separated
 * ActiveQuestID text into a list of quest IDs and caches that list for later calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    [Obfuscation(Exclude =true)]
    public class SystemButtonTemplate
    {
        public ushort ID;
        public string Name;
        public string Resource;
        public string Icon;
        public ushort ActiveLevel;
        public string ActiveQuestID;
        public ushort GroupID;
        public bool hasGroup;

        private bool _isSplit;

        private List<ushort> _questIDList;


        /// <summary>
        /// Returns the stored list itself, so a caller's edits to it persist.
        /// </summary>
        public List<ushort> GetQuestIDList()
        {
            if (!_isSplit)
            {
                SplitActiveQuestID();
            }
            return _questIDList;
        }

        private void SplitActiveQuestID()
        {
            if (_isSplit)
                return;
            // Set before parsing, so a failed parse is not retried on later calls.
            _isSplit = true;
            _questIDList = new List<ushort>();
            string[] _strQuestIDList = ActiveQuestID.Split(new char[] { ';' });
            if (_strQuestIDList == null)
                return;
            // A single try wraps the whole loop: a token that fails to parse is logged and ends
            // parsing, keeping the IDs already added.
            try
            {
                ushort _questID;
                foreach (string questStr in _strQuestIDList)
                {
                    // Empty tokens, such as one after a trailing ';', are skipped, and so are zero
                    // IDs: "12;0;34;" yields [12, 34].
                    if (string.IsNullOrEmpty(questStr))
                        continue;
                    _questID = ushort.Parse(questStr);
                    if (_questID == 0)
                        continue;
                    _questIDList.Add(_questID);
                    _isSplit = true;
                }
            }
            catch(Exception e)
            {
                Module.Log.Error(" SystemButtonTemplate.SplitActiveQuestID :" + e.Message);
            }
        }
    }
}
