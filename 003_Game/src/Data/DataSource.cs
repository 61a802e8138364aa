using System.Collections.Generic;
using System.IO;
using DataSheet;
using VFS;

namespace Data
{
    /// <summary>
    /// The base of every table class. LoadFile names the table's file (LoadFileImpl), DataManager
    /// queues it with the asset loader as bytes, LoadData fills the class's templates from the
    /// binary sheet (LoadDataSheet), then Init builds the class's own indexes.
    /// </summary>
    public class DataSource
    {
        private string _filePath;
        private byte[] _bytes;

        /// <summary>
        /// The file named by LoadFileImpl, or null before LoadFile has run.
        /// </summary>
        public string filePath
        {
            get { return _filePath; }
        }

        public virtual void LoadFile()
        {
            _filePath = null;
            _bytes = null;
        }

        protected void LoadFileImpl(string path)
        {
            _filePath = path;
        }

        public virtual void LoadData()
        {
        }

        public virtual void Init()
        {
        }

        /// <summary>
        /// Handed to the asset loader with the file; a failed load brings null bytes.
        /// </summary>
        public void OnLoadBytes(string url, byte[] bytes, object param1 = null)
        {
            _bytes = bytes;
        }

        protected bool LoadDataSheet<K, T>(Dictionary<K, T> dict)
        {
            BinarySheet sheet = OpenSheet();
            if (sheet == null)
            {
                return false;
            }
            sheet.Serialize<K, T>(dict);
            sheet.Dispose();
            return true;
        }

        protected bool LoadDataSheet<T>(List<T> list)
        {
            BinarySheet sheet = OpenSheet();
            if (sheet == null)
            {
                return false;
            }
            sheet.Serialize<T>(list);
            sheet.Dispose();
            return true;
        }

        /// <summary>
        /// Reads the loaded bytes once; they are released afterwards, here and in the asset manager.
        /// </summary>
        private BinarySheet OpenSheet()
        {
            if (string.IsNullOrEmpty(_filePath))
            {
                Module.Log.Error("DataSource.LoadDataSheet no file named by " + GetType().Name);
                return null;
            }
            byte[] bytes = _bytes;
            AssetBundleManager bundleMgr = AssetBundleManager.Instance();
            if (bytes == null && bundleMgr != null)
            {
                bytes = bundleMgr.GetBytes(_filePath);
            }
            _bytes = null;
            if (bundleMgr != null)
            {
                bundleMgr.DeleteBytes(_filePath);
            }
            if (bytes == null)
            {
                Module.Log.Error("DataSource.LoadDataSheet can't find the file:" + _filePath);
                return null;
            }
            BinarySheet sheet = new BinarySheet();
            if (!sheet.Load(new MemoryStream(bytes)))
            {
                Module.Log.Error("DataSource.LoadDataSheet invalid sheet:" + _filePath);
                return null;
            }
            return sheet;
        }
    }
}
