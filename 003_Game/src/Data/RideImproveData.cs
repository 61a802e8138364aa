/*
 * Loads the mount improve table as a list, one row per pet template and level. Init then indexes
 * every row by a single 32-bit key, so GetRideImprove can find a row by pet template and level
 * without scanning. Init must run after LoadData has filled _datasheet; before that, every lookup
 * finds nothing.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Mount improve levels, one row per pet template (ID) and level.
    /// </summary>
    public class RideImproveData : DataSource
    {
        static RideImproveData _instance = null;
        private List<RideImproveTemplate> _datasheet = new List<RideImproveTemplate>();
        /// <summary>
        /// Keyed by the pet template ID in the high 16 bits and the level in the low 16 bits.
        /// </summary>
        private Dictionary<uint, RideImproveTemplate> _levelMap = new Dictionary<uint, RideImproveTemplate>();

        public static RideImproveData Instance()
        {
            if (_instance == null)
            {
                _instance = new RideImproveData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Ride_Improve.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<RideImproveTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Cleared first, so running Init again rebuilds the map instead of adding to it.
            _levelMap.Clear();
            foreach (RideImproveTemplate template in _datasheet)
            {
                // For ID 3 and level 5, the key is (3 << 16) | 5 = 196613. A later row with the
                // same ID and level replaces an earlier one.
                _levelMap[((uint)template.ID << 16) | template.Level] = template;
            }
        }

        /// <summary>
        /// A missing row returns null, logged only when isWarning is true.
        /// </summary>
        public RideImproveTemplate GetRideImprove(ushort petTemplateID, ushort level, bool isWarning = true)
        {
            RideImproveTemplate template;
            // Builds the key the same way Init does; both parts are ushort, so different pairs
            // always give different keys.
            _levelMap.TryGetValue(((uint)petTemplateID << 16) | level, out template);
            if (template == null && isWarning)
            {
                Module.Log.Error("RideImproveData.GetRideImprove can't find the template:" + petTemplateID + "," + level);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class RideImproveTemplate : TELNERIO.Common.PetDef.RideImproveTemplate
    {
    }
}
