using System.Collections.Generic;
using TELNERIO.Common.PetDef;

namespace Data
{
    /// <summary>
    /// How pets and rides are shown, keyed by pet template ID and star level (Level), with each
    /// pet's star levels grouped in ascending order.
    /// </summary>
    public class PetDisplayData : DataSource
    {
        static PetDisplayData _instance = null;
        private Dictionary<uint, PetDisplay> _datasheet = new Dictionary<uint, PetDisplay>();
        private Dictionary<ushort, List<PetDisplay>> _groups = new Dictionary<ushort, List<PetDisplay>>();

        public PetDisplayData()
        {

        }

        public static PetDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new PetDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Pet_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, PetDisplay>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _groups.Clear();
            foreach (var pair in _datasheet)
            {
                PetDisplay display = pair.Value;
                List<PetDisplay> group;
                if (!_groups.TryGetValue(display.PetTemplateID, out group))
                {
                    group = new List<PetDisplay>();
                    _groups.Add(display.PetTemplateID, group);
                }
                group.Add(display);
            }
            foreach (var pair in _groups)
            {
                pair.Value.Sort((a, b) => a.Level.CompareTo(b.Level));
            }
        }

        /// <summary>
        /// A miss logs an error and returns null.
        /// </summary>
        public PetDisplay GetPetDisplay(ushort petTemplateID, int level = 0)
        {
            PetDisplay display;
            _datasheet.TryGetValue(PetDisplay.MakeKey(petTemplateID, (ushort)level), out display);
            if (display == null)
            {
                Module.Log.Error("PetDisplayData.GetPetDisplay can't find the template:" + petTemplateID + " level:" + level);
            }
            return display;
        }

        /// <summary>
        /// All star levels of a pet; a missing pet logs an error and returns null.
        /// </summary>
        public List<PetDisplay> GetPetGroup(ushort petTemplateID)
        {
            List<PetDisplay> group;
            _groups.TryGetValue(petTemplateID, out group);
            if (group == null)
            {
                Module.Log.Error("PetDisplayData.GetPetGroup can't find the template:" + petTemplateID);
            }
            return group;
        }
    }

    public class PetDisplay : PetDisplayInfo
    {
        /// <summary>
        /// The star level the display belongs to.
        /// </summary>
        public ushort Level;
        public string PetCharacter;
        /// <summary>
        /// The HUD height over the pet or the ride; 0 keeps the default.
        /// </summary>
        public float TopInfoHeight;

        public uint key
        {
            get { return MakeKey(PetTemplateID, Level); }
        }

        public static uint MakeKey(ushort petTemplateID, ushort level)
        {
            return ((uint)petTemplateID << 16) | level;
        }
    }
}
