/*
 * Loads system config rows into a list and finds them either by ID with a linear scan or by
 * position.
 */
using System.Collections.Generic;

namespace Data 
{
	public class SystemConfigData : DataSource
	{
	    private static SystemConfigData _instance = null;
        private List<SystemConfigTemplate> _datasheet = new List<SystemConfigTemplate>();
		public SystemConfigData()
		{
		}
		
		public static SystemConfigData Instance()
		{
		    if (_instance == null)
		    {
		        _instance = new SystemConfigData();
		    }
		    return _instance;
		}

		override public void LoadFile()
		{
            base.LoadFile();

			LoadFileImpl("media/Data/Public_SystemConfigData.csv");
		}

		override public void LoadData()
		{            
            LoadDataSheet<SystemConfigTemplate>(_datasheet);
        }

        /// <summary>
        /// Returns the first row whose ID matches. When none does, it logs an error and returns
        /// null.
        /// </summary>
        public SystemConfigTemplate GetSystemConfig(int id)
        {
            foreach (SystemConfigTemplate config in _datasheet)
            {
                if (config.ID == id)
                    return config;
            }
            Module.Log.Error("SystemConfigData.GetSystemConfig can't find the template:" + id);
            return null;
        }

        /// <summary>
        /// Only the upper bound is checked. An index at or past Count returns null without logging,
        /// so callers must pass a non-negative index.
        /// </summary>
        public SystemConfigTemplate GetSystemConfigByIndex(int index) 
        {
            if (index >= _datasheet.Count)
                return null;
            return _datasheet[index];
        }
	}
}
