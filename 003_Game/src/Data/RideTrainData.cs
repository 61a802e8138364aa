using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Ride training limits keyed by packed (ID, PropertyType); ID is the ride's pet template ID and
    /// PropertyType the unit property trained.
    /// </summary>
    public class RideTrainData : DataSource
    {
        static RideTrainData _instance = null;
        private Dictionary<uint, RideTrainTemplate> _datasheet = new Dictionary<uint, RideTrainTemplate>();

        public static RideTrainData Instance()
        {
            if (_instance == null)
            {
                _instance = new RideTrainData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Ride_Train.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, RideTrainTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing entry logs an error and returns null.
        /// </summary>
        public RideTrainTemplate GetTrainTemplate(ushort petTemplateID, ushort propertyType)
        {
            RideTrainTemplate template;
            _datasheet.TryGetValue(RideTrainTemplate.MakeKey(petTemplateID, propertyType), out template);
            if (template == null)
            {
                Module.Log.Error("RideTrainData.GetTrainTemplate can't find the template:" + petTemplateID + "," + propertyType);
            }
            return template;
        }
    }

    public class RideTrainTemplate : TELNERIO.Common.PetDef.RideTrainTemplate
    {
        public uint key
        {
            get { return MakeKey(ID, PropertyType); }
        }

        public static uint MakeKey(ushort id, ushort propertyType)
        {
            return ((uint)id << 16) | propertyType;
        }
    }
}
