/*
 * Serves the role limit property table from one lazily created instance. LoadFile names the CSV,
 * LoadData passes the ushort-keyed dictionary to LoadDataSheet, and GetRoleLimitProperty looks
 * rows up by an int ID, logging an error and returning null on a miss. RoleLimitTemplate reads its
 * upper limit as an int and tells whether a used count still leaves room.
 */
using System.Collections.Generic;
using System.Reflection;
using TELNERIO.Common.RoleDef;

namespace Data
{
    /// <summary>
    /// Role limit properties keyed by LimitPropertyType.
    /// </summary>
    public class RoleLimitData : DataSource
    {
        static RoleLimitData _instance = null;
        private Dictionary<ushort, RoleLimitTemplate> _datasheet = new Dictionary<ushort, RoleLimitTemplate>();

        public static RoleLimitData Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleLimitData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Role_LimitProperty.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, RoleLimitTemplate>(_datasheet);
        }

        public RoleLimitTemplate GetRoleLimitProperty(int id)
        {
            RoleLimitTemplate template;
            // The int ID is narrowed to ushort by a cast, which wraps in the default unchecked
            // context, so 65537 looks up key 1.
            _datasheet.TryGetValue((ushort)id, out template);
            if (template == null)
            {
                Module.Log.Error("RoleLimitData.GetRoleLimitProperty can't find the template:" + id);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class RoleLimitTemplate : RoleLimitProperty
    {
        /// <summary>
        /// Dictionary key; must stay equal to LimitPropertyType.
        /// </summary>
        public ushort key
        {
            get { return LimitPropertyType; }
        }

        public int GetUpperLimitValue()
        {
            return (int)UpperLimitValue;
        }

        /// <summary>
        /// An upper limit of LIMIT_PROPERTY_NO_LIMIT_FLAG never runs out.
        /// </summary>
        public bool HasLeftCount(int usedCount)
        {
            // The flag test comes first, so an unlimited property answers true for any usedCount.
            // Otherwise the count must stay below the limit: a limit of 3 allows 0, 1 and 2 but
            // not 3.
            return UpperLimitValue == _.LIMIT_PROPERTY_NO_LIMIT_FLAG || usedCount < GetUpperLimitValue();
        }
    }
}
