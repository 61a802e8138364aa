using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Given names for random male role names, in table order.
    /// </summary>
    public class RoleMaleFirstNameData : DataSource
    {
        static RoleMaleFirstNameData _instance = null;
        private List<RoleFirstNameTemplate> _datasheet = new List<RoleFirstNameTemplate>();

        public static RoleMaleFirstNameData Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleMaleFirstNameData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Role_MaleFirstName.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<RoleFirstNameTemplate>(_datasheet);
        }

        public List<RoleFirstNameTemplate> GetData()
        {
            return _datasheet;
        }
    }

    /// <summary>
    /// A given name row, shared by the male and female tables.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class RoleFirstNameTemplate
    {
        public string Firstname;
    }
}
