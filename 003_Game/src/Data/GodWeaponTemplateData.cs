/*
 * Loads god weapon templates from a CSV file into a dictionary keyed by ushort id, and Init copies
 * them into a list for bulk access. Init only sees entries if LoadData has already filled the
 * dictionary. Callers reach the data through a lazily created shared instance.
 */
using System.Collections.Generic;

namespace Data
{
    public class GodWeaponTemplateData : DataSource
    {
        private Dictionary<ushort, GodWeaponTemplate> _data = new Dictionary<ushort, GodWeaponTemplate>();
        private List<GodWeaponTemplate> _dataList = new List<GodWeaponTemplate>( );

        public GodWeaponTemplateData() { }
        private static GodWeaponTemplateData _instance = null;
        public static GodWeaponTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new GodWeaponTemplateData();
            }
            return _instance;
        }

        #region 基础方法实现

        public override void LoadFile()
        {
            base.LoadFile();
            LoadFileImpl("media/Data/GodWeapon_Template.csv");
        }

        public override void LoadData()
        {
            LoadDataSheet(_data);
        }


        public override void Init()
        {
            foreach (var kv in _data)
            {
                _dataList.Add( kv.Value );
            }
        }
        #endregion

        /// <summary>
        /// 获取多个神兵信息
        /// </summary>
        /// <returns></returns>
        public List<GodWeaponTemplate> GetAllGodWeaponTemplate()
        {
            // Returns the shared list itself rather than a copy, so any change a caller makes is
            // seen by every later caller.
            return _dataList;
        }

        public GodWeaponTemplate GetGodWeaponTemplate(ushort id, bool isWarning = true)
        {
            GodWeaponTemplate temp;
            // When the id is missing, TryGetValue leaves temp null and null is returned. Passing
            // isWarning as false suppresses the error log.
            _data.TryGetValue(id, out temp);
            if (temp == null && isWarning)
            {
                Module.Log.Error("GodWeaponTemplateData.GetGodWeaponTemplate can't find the template:" + id);
            }
            return temp;
        }
    }
}
