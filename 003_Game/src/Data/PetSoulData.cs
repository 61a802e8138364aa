/*
 * Loads the pet soul table into a dictionary whose key packs the pet template ID into the high 16
 * bits and the soul type into the low 16. Each row's key property and GetSoulTemplate build that
 * key with the same MakeKey, so stored rows and lookups always agree.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Pet soul rows keyed by packed (PetTemplateID, SoulType); each names the combat row of that soul.
    /// </summary>
    public class PetSoulData : DataSource
    {
        static PetSoulData _instance = null;
        private Dictionary<uint, PetSoulTemplate> _datasheet = new Dictionary<uint, PetSoulTemplate>();

        public static PetSoulData Instance()
        {
            if (_instance == null)
            {
                _instance = new PetSoulData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Pet_Soul.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, PetSoulTemplate>(_datasheet);
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public PetSoulTemplate GetSoulTemplate(ushort petTemplateID, ushort soulType, bool isLog = true)
        {
            PetSoulTemplate template;
            // For example, pet 3 with soul type 2 packs to (3 << 16) | 2 = 196610.
            _datasheet.TryGetValue(PetSoulTemplate.MakeKey(petTemplateID, soulType), out template);
            // Passing isLog as false lets a caller check for a soul that may not exist without
            // writing an error.
            if (template == null && isLog)
            {
                Module.Log.Error("PetSoulData.GetSoulTemplate can't find the template:" + petTemplateID + "," + soulType);
            }
            return template;
        }
    }

    public class PetSoulTemplate : TELNERIO.Common.PetDef.PetSoulTemplate
    {
        public uint key
        {
            get { return MakeKey(PetTemplateID, SoulType); }
        }

        public static uint MakeKey(ushort petTemplateID, ushort soulType)
        {
            // Casting to uint before the shift keeps the result unsigned for IDs above 32767. Each
            // half holds a full ushort, so two different pairs never share a key.
            return ((uint)petTemplateID << 16) | soulType;
        }
    }
}
