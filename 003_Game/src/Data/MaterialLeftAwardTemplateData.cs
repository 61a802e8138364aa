/*
 * Loads MaterialLeftAwardTemplate rows from a CSV into a dictionary keyed by a ushort id, and Init
 * then turns each row's semicolon-separated LootInfo into a list of item ids. Lookups go through
 * one lazily created shared instance. Init reads _data, so it finds nothing to parse until
 * LoadData has filled it.
 */
using System.Collections.Generic;
using Module;
using TELNERIO.Common.GameLevelDef;

namespace Data
{
    public class MaterialLeftAwardTemplateData : DataSource
    {
        private static MaterialLeftAwardTemplateData _instance;
        private Dictionary<ushort, MaterialLeftAwardTemplate> _data = new Dictionary<ushort, MaterialLeftAwardTemplate>();


        public MaterialLeftAwardTemplateData()
            : base()
        {
        }

        /// <summary>
        /// Creates the instance on the first call; every later call returns that same object.
        /// </summary>
        public static MaterialLeftAwardTemplateData Instance()
        {
            if (_instance == null)
                _instance = new MaterialLeftAwardTemplateData();
            return _instance;
        }
        public override void LoadFile()
        {
            base.LoadFile();
            LoadFileImpl("media/Data/MaterialLeftAwardTemplate.csv");
        }

        public override void LoadData()
        {
            base.LoadData();
            LoadDataSheet<ushort, MaterialLeftAwardTemplate>(_data);
        }

        public override void Init()
        {
            base.Init();
            foreach (KeyValuePair<ushort, MaterialLeftAwardTemplate> kv in this._data)
            {
                MaterialLeftAwardTemplate data = kv.Value;
                if (data == null)
                {
                    continue;
                }
                // For example, LootInfo "3;x;7" adds 3 and 7. Text that is not a number, a value
                // above 65535, and the empty piece left by a trailing ';' are all skipped.
                string[] loots = data.LootInfo.Split(';');
                for (int i = 0; i < loots.Length; i++)
                {
                    ushort itemId = 0;
                    if (ushort.TryParse(loots[i], out itemId))
                    {
                        // Appends to the existing list rather than replacing it.
                        data.loots.Add(itemId);
                    }
                }
            }
        }
        /// <summary>
        /// Returns null for an unknown id. The error is logged only when isWarning is true.
        /// </summary>
        public MaterialLeftAwardTemplate GetTemplate(ushort templateID, bool isWarning = true)
        {
            MaterialLeftAwardTemplate temp = null;
            if (!_data.TryGetValue(templateID, out temp))
            {
                if (isWarning)
                {
                    Log.Error("MaterialLeftAwardTemplateData.GetTemplate Can't Get Template By " + templateID);
                }
            }
            return temp;
        }


    }
}

namespace TELNERIO.Common.GameLevelDef
{
    public partial class MaterialLeftAwardTemplate
    {
        public ushort key { get { return MaterialID; } }

        /// <summary>
        /// Item ids parsed from LootInfo by MaterialLeftAwardTemplateData.Init.
        /// </summary>
        public System.Collections.Generic.List<ushort> loots = new System.Collections.Generic.List<ushort>();
    }
}
