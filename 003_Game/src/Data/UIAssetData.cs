/*
 * Loads rows of asset name and dependency. In Init it collects each asset's dependencies into one
 * list, then appends the asset's own path under "media/UI/" as the last entry. For rows (Bag, a)
 * and (Bag, b), GetDepData("Bag") returns [a, b, media/UI/Bag].
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    [Obfuscation(Exclude = true)]
    public class UIAssetDependency
    {
        public string AssetName;
        public string Dependency;
    }

    public class UIAssetData : DataSource
    {
        static UIAssetData _instance = null;

        List<UIAssetDependency> _datasheet = new List<UIAssetDependency>();
        /// <summary>
        /// Asset name to its dependencies, followed by its own path; filled by Init.
        /// </summary>
        Dictionary<string, List<string>> _dict = new Dictionary<string, List<string>>();

        public static UIAssetData Instance()
        {
            if (_instance == null)
            {
                _instance = new UIAssetData();
            }

            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/UIAssets.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<UIAssetDependency>(_datasheet);
        }

        override public void Init()
        {
            base.Init();
            foreach (UIAssetDependency depen in _datasheet)
            {
                List<string> dependency;
                _dict.TryGetValue(depen.AssetName, out dependency);
                if (dependency == null)
                {
                    dependency = new List<string>();
                    _dict.Add(depen.AssetName, dependency);
                }
                dependency.Add(depen.Dependency);
            }

            // Runs after grouping is complete, so the asset path comes after all its dependencies.
            // A second Init call would append the rows and the path again.
            foreach (var pair in _dict)
            {
                pair.Value.Add("media/UI/" + pair.Key);
            }
        }

        /// <summary>
        /// Returns null for an unknown name without logging. name must not be null, and the list
        /// returned is the stored one.
        /// </summary>
        public List<string> GetDepData(string name)
        {
            List<string> depData;
            _dict.TryGetValue(name, out depData);
            return depData;
        }
    }
}
