/*
 * Keeps the showcase entries of the game content CSV, each a picture and a window number, in a
 * dictionary keyed by ID behind one lazily created shared instance. LoadFile reads the file,
 * LoadData fills the dictionary and GetGameContent answers lookups.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The game content showcase entries keyed by ID.
    /// </summary>
    public class GameContentData : DataSource
    {
        static GameContentData _instance = null;
        /// <summary>
        /// Public, so other code can enumerate or change the entries directly without going through
        /// the logging lookup.
        /// </summary>
        public Dictionary<ushort, GameContentTemplate> _dict = new Dictionary<ushort, GameContentTemplate>();

        public GameContentData()
        {

        }

        public static GameContentData Instance()
        {
            if (_instance == null)
            {
                _instance = new GameContentData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_GameContent.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, GameContentTemplate>(_dict);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public GameContentTemplate GetGameContent(ushort id)
        {
            GameContentTemplate template;
            // A miss leaves template null, which the check below turns into a logged error.
            _dict.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("GameContentData.GetGameContent can't find the template:" + id);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class GameContentTemplate
    {
        public ushort key
        {
            get { return ID; }
        }

        public ushort ID;
        public string Picture;
        public ushort Window;
    }
}
