/*
 * Loads VIP privilege rows. In Init it indexes them by level into VIPPrivilegeGroup lists, and by
 * a key built from level and privilege type into a map holding one row per pair. Init reads
 * _datasheet, so it must come after LoadData. GetVIPPrivilegeGroup logs on a miss, while
 * GetVIPPrivilege returns null without logging.
 */
using System.Collections.Generic;
using System.Reflection;
using TELNERIO.Common.VIPDef;

namespace Data
{
    public class VIPPrivilegeData : DataSource
    {
        static VIPPrivilegeData _instance = null;
        private List<VIPPrivilegeTemplate> _datasheet = new List<VIPPrivilegeTemplate>();
        /// <summary>
        /// Level to that level's privilege rows, in sheet order.
        /// </summary>
        private Dictionary<ushort, VIPPrivilegeGroup> _dict = new Dictionary<ushort, VIPPrivilegeGroup>();
        /// <summary>
        /// Keyed by CalKey(level, privilege type), holding one row per pair.
        /// </summary>
        private Dictionary<uint, VIPPrivilegeTemplate> _map = new Dictionary<uint, VIPPrivilegeTemplate>();

        public VIPPrivilegeData()
        {
        }

        public static VIPPrivilegeData Instance()
        {
            if (_instance == null)
            {
                _instance = new VIPPrivilegeData();
            }

            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/VIP_Privilege.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<VIPPrivilegeTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            VIPPrivilegeGroup group;
            VIPPrivilegeTemplate lastData;
            uint testKey = 0;
            foreach (VIPPrivilegeTemplate template in _datasheet)
            {
                _dict.TryGetValue(template.Level, out group);
                if (group == null)
                {
                    group = new VIPPrivilegeGroup();
                    _dict.Add(template.Level, group);
                }
                // Every row joins its level group, even one whose key turns out below to be a
                // duplicate.
                group.AddVIPPrivilege(template);

                testKey = VIPPrivilegeTemplate.CalKey(template.Level, template.PrivilegeType);
                _map.TryGetValue(testKey, out lastData);
                // A repeated level-and-type pair is logged, and the first row stays in the map.
                if (lastData != null)
                {
                    Module.Log.Error("VIPPrivilegeData.Init key existed:" + testKey);
                }
                else
                {
                    _map.Add(testKey, template);
                }
            }
        }

        public VIPPrivilegeGroup GetVIPPrivilegeGroup(ushort level)
        {
            VIPPrivilegeGroup group;
            _dict.TryGetValue(level, out group);
            if (group == null)
            {
                Module.Log.Error("VIPPrivilegeData.GetVIPPrivilegeGroup can't find the level:" + level);
            }
            return group;
        }

        public VIPPrivilegeTemplate GetVIPPrivilege(ushort level, ushort type)
        {
            // Uses the same CalKey as Init; a miss returns null with no log.
            uint key = VIPPrivilegeTemplate.CalKey(level, type);
            VIPPrivilegeTemplate template;
            _map.TryGetValue(key, out template);            
            return template;
        }
    }
    //VIP 特权组
    public class VIPPrivilegeGroup
    {
        private List<VIPPrivilegeTemplate> _datas = new List<VIPPrivilegeTemplate>();
        public List<VIPPrivilegeTemplate> datas
        {
            get { return _datas; }
        }

        public void AddVIPPrivilege(VIPPrivilegeTemplate data)
        {
            _datas.Add(data);
        }
    }

    [Obfuscation(Exclude = true)]
    public class VIPPrivilegeTemplate : TELNERIO.Common.VIPDef.VIPPrivilegeTemplate
    {
        /// <summary>
        /// Packs the two values as level * 10000 + privilege: level 5 with privilege 12 gives
        /// 50012. Keys stay distinct only while privilege is below 10000. The largest ushort inputs
        /// give 655415535, which still fits in a uint.
        /// </summary>
        public static uint CalKey(ushort level, ushort privilege)
        {
            return level * 10000u + privilege;
        }
    }
}
