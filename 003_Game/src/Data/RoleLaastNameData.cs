/*
 * Keeps the family-name rows of one CSV table in a single instance, created on the first Instance
 * call. LoadFile runs the base step and then names the table file, LoadData passes the list to
 * LoadDataSheet, and GetData hands out that same list.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Family names for random role names, in table order.
    /// </summary>
    public class RoleLaastNameData : DataSource
    {
        static RoleLaastNameData _instance = null;
        private List<RoleLastNameTemplate> _datasheet = new List<RoleLastNameTemplate>();

        public static RoleLaastNameData Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleLaastNameData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Role_LastName.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<RoleLastNameTemplate>(_datasheet);
        }

        public List<RoleLastNameTemplate> GetData()
        {
            // Returns the stored list itself, not a copy, so a caller that edits it changes what
            // every later caller sees.
            return _datasheet;
        }
    }

    [Obfuscation(Exclude = true)]
    public class RoleLastNameTemplate
    {
        public string Lastname;
    }
}
