using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// How each NPC is shown: model, animations, effects and scale, keyed by NPCTemplateID.
    /// </summary>
    public class NPCDisplayData : DataSource
    {
        static NPCDisplayData _instance = null;
        private Dictionary<ushort, NPCDisplay> _datasheet = new Dictionary<ushort, NPCDisplay>();

        public NPCDisplayData()
        {

        }

        public static NPCDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new NPCDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/NPC_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, NPCDisplay>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public NPCDisplay GetNPCDisplay(ushort npcTemplateID)
        {
            NPCDisplay display;
            _datasheet.TryGetValue(npcTemplateID, out display);
            if (display == null)
            {
                Module.Log.Error("NPCDisplayData.GetNPCDisplay can't find the template:" + npcTemplateID);
            }
            return display;
        }
    }

    [Obfuscation(Exclude = true)]
    public class NPCDisplay
    {
        public ushort key
        {
            get { return NPCTemplateID; }
        }

        public ushort NPCTemplateID;
        public string ResourceName;
        /// <summary>
        /// The height of the head blood bar.
        /// </summary>
        public float NPCHeadBlood;
        public ushort StandbyACT;
        public string BornFX;
        /// <summary>
        /// Not 0 when the model shakes on hit.
        /// </summary>
        public ushort IsHitShake;
        /// <summary>
        /// The animation and scale used when the NPC is shown in a dialog; a scale of 0 shows no
        /// model.
        /// </summary>
        public ushort UI_ACT;
        public float UI_Scale;
    }
}
