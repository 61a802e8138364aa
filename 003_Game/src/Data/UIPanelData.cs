/*
 * Loads UI panel settings keyed by panel name and returns them through GetPanelTemplate, which
 * logs an error and returns null for an unknown name.
 */
using System.Collections.Generic;
using System.Reflection;
using Engine.Utility;

namespace Data
{
    public class UIPanelData : DataSource
    {
        static UIPanelData _instance = null;
        Dictionary<string, UIPanelTemplate> _datasheet = new Dictionary<string, UIPanelTemplate>();

        public UIPanelData()
        {
        }

        public static UIPanelData Instance()
        {
            if (_instance == null)
            {
                _instance = new UIPanelData();
            }

            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/UI_Panel.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<string, UIPanelTemplate>(_datasheet);
        }

        /// <summary>
        /// panelName must not be null, since a Dictionary lookup throws on a null key.
        /// </summary>
        public UIPanelTemplate GetPanelTemplate(string panelName)
        {
            UIPanelTemplate template;
            _datasheet.TryGetValue(panelName, out template);
            if (template == null)
            {
                Module.Log.Error("UIPanelData.GetPanelTemplate can't find the panel:" + panelName);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class UIPanelTemplate
    {
        public string key
        {
            get { return Name; }
        }

        public string Name;
        public int Layer;
        public short AutoDestroy;
    }
}
