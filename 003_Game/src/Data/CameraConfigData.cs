/*
 * Loads the camera config table from its CSV into a dictionary keyed by an int ID. Each row gives
 * a minimum and a maximum offset for the X, Y and Z axes and for the center. The shared instance
 * is created on first use, and GetCameraConfig returns null with a logged error for an unknown ID.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Camera offset ranges keyed by ID.
    /// </summary>
    public class CameraConfigData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static CameraConfigData _instance = null;
        private Dictionary<int, CameraConfigTemplate> _datasheet = new Dictionary<int, CameraConfigTemplate>();

        public static CameraConfigData Instance()
        {
            if (_instance == null)
            {
                _instance = new CameraConfigData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Camera_Config.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<int, CameraConfigTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public CameraConfigTemplate GetCameraConfig(int id)
        {
            CameraConfigTemplate template;
            // On a miss template stays null, which is the case logged below.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("CameraConfigData.GetCameraConfig can't find the template:" + id);
            }
            return template;
        }
    }

    public class CameraConfigTemplate
    {
        public int key
        {
            get { return ID; }
        }

        public int ID;
        /// <summary>
        /// Each axis and the center come as a Max/Min pair read straight from the sheet; nothing
        /// here checks that Min is at most Max.
        /// </summary>
        public float XOffsetMax;
        public float XOffsetMin;
        public float YOffsetMax;
        public float YOffsetMin;
        public float ZOffsetMax;
        public float ZOffsetMin;
        public float CenterOffsetMax;
        public float CenterOffsetMin;
    }
}
