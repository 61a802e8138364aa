/*
 * Loads the camera shake table from its CSV into a dictionary keyed by a ushort ID. It is created
 * once on first use and filled by LoadData. GetShakeTemplate returns the shake for an ID, or logs
 * an error and returns null when the ID is missing.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Camera shakes keyed by ID: how long, how far, how fast and along which direction.
    /// </summary>
    public class CameraShakeData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static CameraShakeData _instance = null;
        private Dictionary<ushort, CameraShakeTemplate> _datasheet = new Dictionary<ushort, CameraShakeTemplate>();

        public static CameraShakeData Instance()
        {
            if (_instance == null)
            {
                _instance = new CameraShakeData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Camera_Shake.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, CameraShakeTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public CameraShakeTemplate GetShakeTemplate(ushort id)
        {
            CameraShakeTemplate template;
            // On a miss template stays null, which triggers the log below.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("CameraShakeData.GetShakeTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    public class CameraShakeTemplate
    {
        public ushort key
        {
            get { return ID; }
        }

        public ushort ID;
        public float ActiveTime;
        public float MaxDistance;
        public float MinDistance;
        public float Attenuate;
        public float CircleTime;
        /// <summary>
        /// DirX, DirY and DirZ are kept as three separate floats, as the sheet gives them, rather
        /// than as one vector.
        /// </summary>
        public float DirX;
        public float DirY;
        public float DirZ;
    }
}
