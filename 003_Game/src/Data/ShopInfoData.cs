/*
 * Loads the shop info sheet into a dictionary keyed by ShopID and serves lookups through one
 * lazily created instance. LoadFile reads the CSV through the DataSource base, and LoadData then
 * fills the dictionary, so LoadFile must run first. GetShopInfoTemplate logs a missing ID and
 * returns null.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Shop titles, descriptions and main currencies keyed by ShopID.
    /// </summary>
    public class ShopInfoData : DataSource
    {
        static ShopInfoData _instance = null;
        private Dictionary<ushort, ShopInfoTemplate> _datasheet = new Dictionary<ushort, ShopInfoTemplate>();

        public static ShopInfoData Instance()
        {
            if (_instance == null)
            {
                _instance = new ShopInfoData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            // The base class's load runs before this sheet's own file is read.
            base.LoadFile();

            LoadFileImpl("media/Data/Shop_Info.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, ShopInfoTemplate>(_datasheet);
        }

        public ShopInfoTemplate GetShopInfoTemplate(ushort shopID)
        {
            ShopInfoTemplate template;
            // On a miss, TryGetValue sets template to null, so the check below catches both a
            // missing ID and a row stored as null.
            _datasheet.TryGetValue(shopID, out template);
            if (template == null)
            {
                Module.Log.Error("ShopInfoData.GetShopInfoTemplate can't find the template:" + shopID);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class ShopInfoTemplate
    {
        /// <summary>
        /// Dictionary key; must stay equal to ShopID.
        /// </summary>
        public ushort key
        {
            get { return ShopID; }
        }

        public ushort ShopID;
        public string ShopName;
        public string ShopSummary;
        /// <summary>
        /// A shop consume type (TELNERIO.Common.ShopDef.ConsumeType).
        /// </summary>
        public int MainConsumeType;
    }
}
