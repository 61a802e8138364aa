/*
 * Records which equipment slots each gem type fits, loaded from the gem equip CSV into a
 * dictionary behind one lazily created shared instance. LoadFile reads the file, LoadData fills
 * the table, GetGemEquipTemplate finds a gem type's row, and CanMount on that row answers for one
 * slot. Callers must check the row for null before calling CanMount.
 */
using System.Collections.Generic;
using TELNERIO.Common.ItemDef;
using TELNERIO.Common.ItemGemEquipDef;

namespace Data
{
    /// <summary>
    /// Which equipment slots each gem type may be mounted on, keyed by gem type (the gem's
    /// ItemSubclass).
    /// </summary>
    public class GemEquipData : DataSource
    {
        /// <summary>
        /// Created by the first Instance call and shared afterwards.
        /// </summary>
        static GemEquipData _instance = null;
        private Dictionary<ushort, GemEquipTemplate> _datasheet = new Dictionary<ushort, GemEquipTemplate>();

        public GemEquipData()
        {

        }

        public static GemEquipData Instance()
        {
            if (_instance == null)
            {
                _instance = new GemEquipData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_GemEquip.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, GemEquipTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing gem type logs an error and returns null.
        /// </summary>
        public GemEquipTemplate GetGemEquipTemplate(ushort gemType)
        {
            GemEquipTemplate template;
            // A miss leaves template null, which triggers the log below.
            _datasheet.TryGetValue(gemType, out template);
            if (template == null)
            {
                Module.Log.Error("GemEquipData.GetGemEquipTemplate can't find the template:" + gemType);
            }
            return template;
        }
    }

    public class GemEquipTemplate : ItemGemEquipTemplate
    {
        public ushort key
        {
            // Returns GemType, the value GetGemEquipTemplate looks rows up by.
            get { return GemType; }
        }

        /// <summary>
        /// equipPos is an EquipSlotType value; any other value can't be mounted.
        /// </summary>
        public bool CanMount(int equipPos)
        {
            // Each listed slot maps to its own bool column of the row, so a gem fits a slot only
            // when that column is true.
            switch (equipPos)
            {
                case EquipSlotType.SLOT_WEAPON: return Weapon;
                case EquipSlotType.SLOT_CLOTHES: return Clothes;
                case EquipSlotType.SLOT_CAP: return Cap;
                case EquipSlotType.SLOT_SHOES: return Shoes;
                case EquipSlotType.SLOT_CUFF: return Cuff;
                case EquipSlotType.SLOT_PANTS: return Pants;
                case EquipSlotType.SLOT_BELT: return Belt;
                case EquipSlotType.SLOT_HIDDENWEAPONS: return HiddenWeapons;
                case EquipSlotType.SLOT_NECKLACE: return Necklace;
                case EquipSlotType.SLOT_WAISTFALLING: return WaistFalling;
                case EquipSlotType.SLOT_PENDANT: return Pendant;
                case EquipSlotType.SLOT_DRESS: return Dress;
            }
            // Any equipPos not among the twelve cases lands here, for example a negative value.
            return false;
        }
    }
}
