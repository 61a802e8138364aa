/*
 * Loads the billboard table from its CSV. Each row is keyed by one 32-bit value that packs its
 * period type into the upper 16 bits and its billboard type into the lower 16. Callers can fetch
 * one billboard by the pair of types, or take the whole keyed dictionary.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// The billboards keyed by period type and billboard type.
    /// </summary>
    public class BillboardTemplateData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static BillboardTemplateData _instance = null;
        private Dictionary<uint, BillboardTemplate> _datasheet = new Dictionary<uint, BillboardTemplate>();

        public static BillboardTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new BillboardTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Billboard_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, BillboardTemplate>(_datasheet);
        }

        /// <summary>
        /// Every billboard, keyed by BillboardTemplate.CalTypeKey.
        /// </summary>
        public Dictionary<uint, BillboardTemplate> GetBillboardTemplateGroupOfType()
        {
            // Returns the live dictionary itself, so a change made by a caller shows up in later
            // lookups.
            return _datasheet;
        }

        /// <summary>
        /// A missing billboard logs an error and returns null.
        /// </summary>
        public BillboardTemplate GetBillboardTemplateByType(int billboardType, int periodType)
        {
            BillboardTemplate template;
            // The arguments arrive as billboard type then period type, while CalTypeKey takes
            // period first. Each int is cast to ushort, which keeps only its low 16 bits, so 65537
            // becomes 1.
            _datasheet.TryGetValue(BillboardTemplate.CalTypeKey((ushort)periodType, (ushort)billboardType), out template);
            if (template == null)
            {
                Module.Log.Error("BillboardTemplateData.GetBillboardTemplateByType can't find the template:" + billboardType + "," + periodType);
            }
            return template;
        }
    }

    public class BillboardTemplate : TELNERIO.Common.BillboardDef.BillboardTemplate
    {
        /// <summary>
        /// The tooltip shown for the billboard.
        /// </summary>
        public int TipsID;

        public uint key
        {
            // Builds the same packed key that GetBillboardTemplateByType looks up.
            get { return CalTypeKey(PeriodType, Type); }
        }

        public static uint CalTypeKey(ushort periodType, ushort billboardType)
        {
            // Period type 2 with billboard type 5 gives (2 << 16) | 5 = 131077. Because each part
            // fits in 16 bits, no two pairs share a key.
            return ((uint)periodType << 16) | billboardType;
        }
    }
}
