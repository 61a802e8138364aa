/*
 * Loads world tech templates into a dictionary keyed by ushort ID and returns one by ID, logging
 * an error and returning null when it is missing. WorldTechTemplate adds only a key property,
 * which exposes WorldTechID, on top of the base WTechTemplate.
 */
using System.Collections.Generic;
using System.Reflection;
using Engine.Assets;
using Engine.Utility;
using Engine.Database;

using TELNERIO.Common.WorldTechDef;

namespace Data
{
    public class WorldTechData : DataSource
    {
        static WorldTechData _instance = null;

        Dictionary<ushort, WorldTechTemplate> _datasheet = new Dictionary<ushort, WorldTechTemplate>();

        public WorldTechData() 
        {
        }
			
        public static WorldTechData Instance()
        {			
	        if (_instance == null)		
	        {			
		        _instance = new WorldTechData();		
	        }	
	
	        return _instance;	
        }

        override public void LoadFile()
        {
            base.LoadFile();

        	LoadFileImpl("media/Data/WorldTech_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, WorldTechTemplate>(_datasheet);
        }

        public WorldTechTemplate GetWorldTechTemplate(ushort id)
        {
            WorldTechTemplate curData = null;
            // On a miss, TryGetValue leaves curData null, which the check below logs.
            _datasheet.TryGetValue(id, out curData);
			if (curData == null)
			{
                Module.Log.Error("WorldTechData.GetWorldTechTemplate can not find template " + id);
			}

            return curData;
        }
    }

    [Obfuscation(Exclude = true)]
    public class WorldTechTemplate : WTechTemplate
    {
        public WorldTechTemplate()
        {	
        }
        public ushort key
        {
            get { return WorldTechID; }
        }
    }
}
