using System.Collections.Generic;
using TELNERIO.Common.ItemGemEquipDef;

namespace Data
{
    /// <summary>
    /// Which equipment holes (1 to 4) each gem type may go into, keyed by gem type (the gem's
    /// ItemSubclass).
    /// </summary>
    public class GemHoleData : DataSource
    {
        static GemHoleData _instance = null;
        private Dictionary<ushort, GemHoleTemplate> _datasheet = new Dictionary<ushort, GemHoleTemplate>();

        public GemHoleData()
        {

        }

        public static GemHoleData Instance()
        {
            if (_instance == null)
            {
                _instance = new GemHoleData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_GemHole.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, GemHoleTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing gem type logs an error and returns null.
        /// </summary>
        public GemHoleTemplate GetGemHoleTemplate(ushort gemType)
        {
            GemHoleTemplate template;
            _datasheet.TryGetValue(gemType, out template);
            if (template == null)
            {
                Module.Log.Error("GemHoleData.GetGemHoleTemplate can't find the template:" + gemType);
            }
            return template;
        }

        /// <summary>
        /// A gem type with no hole rules may go into any hole, as callers treat it.
        /// </summary>
        public bool CanGemMount(ushort gemType, int hole)
        {
            GemHoleTemplate template = GetGemHoleTemplate(gemType);
            if (template == null)
            {
                return true;
            }
            switch (hole)
            {
                case 1: return template.Hole1;
                case 2: return template.Hole2;
                case 3: return template.Hole3;
                case 4: return template.Hole4;
            }
            return false;
        }
    }

    public class GemHoleTemplate : ItemGemHoleTemplate
    {
        public ushort key
        {
            get { return GemType; }
        }
    }
}
