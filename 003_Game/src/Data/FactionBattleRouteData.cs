using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Markers drawn on the faction battle map for its route NPCs, keyed by NPC template ID.
    /// </summary>
    public class FactionBattleRouteData : DataSource
    {
        static FactionBattleRouteData _instance = null;
        private Dictionary<ushort, FactionBattleRoute> _datasheet = new Dictionary<ushort, FactionBattleRoute>();

        public static FactionBattleRouteData Instance()
        {
            if (_instance == null)
            {
                _instance = new FactionBattleRouteData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/FactionBattle_Route.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, FactionBattleRoute>(_datasheet);
        }

        /// <summary>
        /// A missing NPC logs an error and returns null.
        /// </summary>
        public FactionBattleRoute GetFactionBattleRoute(ushort npcTemplateID)
        {
            FactionBattleRoute template;
            _datasheet.TryGetValue(npcTemplateID, out template);
            if (template == null)
            {
                Module.Log.Error("FactionBattleRouteData.GetFactionBattleRoute can't find the template:" + npcTemplateID);
            }
            return template;
        }
    }

    public class FactionBattleRoute
    {
        public ushort key
        {
            get { return NpcTemplateID; }
        }

        public ushort NpcTemplateID;
        public string ResourceName;
        /// <summary>
        /// Offset of the marker from the NPC's map position.
        /// </summary>
        public float PosX;
        public float PosY;
        public float ScaleX;
        public float ScaleY;
        public float RotateAngle;
    }
}
