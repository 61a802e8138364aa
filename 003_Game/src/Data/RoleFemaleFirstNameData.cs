/*
 * Loads the table of female given names into a list, in table order, and hands that list out
 * unchanged through GetData. The list stays empty until LoadData runs.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Given names for random female role names, in table order.
    /// </summary>
    public class RoleFemaleFirstNameData : DataSource
    {
        static RoleFemaleFirstNameData _instance = null;
        private List<RoleFirstNameTemplate> _datasheet = new List<RoleFirstNameTemplate>();

        public static RoleFemaleFirstNameData Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleFemaleFirstNameData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Role_FemaleFirstName.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<RoleFirstNameTemplate>(_datasheet);
        }

        public List<RoleFirstNameTemplate> GetData()
        {
            // Returns the stored list itself, so a caller that changes it changes the data every
            // later caller sees.
            return _datasheet;
        }
    }
}
