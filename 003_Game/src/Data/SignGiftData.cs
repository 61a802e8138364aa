/*
 * Loads sign-in gift rows as a list and, in Init, indexes them two ways: by month into
 * SignGiftGroup lists, and by a month-and-day key into a map holding one row per day. Init reads
 * _datasheet, so LoadData must have run first. Each call of Init appends every row to its month
 * group again. GetSignGiftGroup and GetSignGiftTemplate log an error and return null on a miss.
 */
using System.Collections.Generic;
using System.Reflection;
using TELNERIO.Common.SignInDef;

namespace Data
{
    public class SignGiftData : DataSource
    {        
        static SignGiftData _instance = null;
        List<SignGiftTemplate> _datasheet = new List<SignGiftTemplate>();
        /// <summary>
        /// Month to the group of that month's rows, in sheet order.
        /// </summary>
        private Dictionary<uint, SignGiftGroup> _dict = new Dictionary<uint, SignGiftGroup>();
        /// <summary>
        /// Keyed by CalKey(month, day), holding one row per day.
        /// </summary>
        private Dictionary<uint, SignGiftTemplate> _map = new Dictionary<uint, SignGiftTemplate>();
        public SignGiftData()
        {

        }

        public static SignGiftData Instance()
        {
            if (_instance == null)
            {
                _instance = new SignGiftData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Sign_Gift.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<SignGiftTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            SignGiftGroup group;
            SignGiftTemplate existed;
            uint testKey = 0;
            foreach (SignGiftTemplate template in _datasheet)
            {
                _dict.TryGetValue((uint)template.Month, out group);
                // The first row seen for a month creates that month's empty group.
                if (group == null)
                {
                    group = new SignGiftGroup();
                    _dict.Add((uint)template.Month, group);
                }
                // Every row joins its month group, even one whose day key turns out below to be a
                // duplicate.
                group.AddSignGiftData(template);

                testKey = SignGiftTemplate.CalKey(template.Month, template.Day);
                _map.TryGetValue(testKey, out existed);
                // A repeated month-and-day pair is logged, and the first row for it stays in the
                // map.
                if (existed != null)
                {
                    Module.Log.Error("SignGiftData.Init key existed:" + testKey);
                }
                else
                {
                    _map.Add(testKey, template);
                }
            }
        }

        public SignGiftGroup GetSignGiftGroup(uint month)
        {
            SignGiftGroup group;
            _dict.TryGetValue(month, out group);
            if (group == null)
            {
                Module.Log.Error("SignGiftData.GetSignGiftGroup can't find the month: " + month);
            }
            return group;
        }

        public SignGiftTemplate GetSignGiftTemplate(uint month, uint day)
        {
            // Builds the key with the same CalKey as Init, so lookups match the stored keys.
            uint key = SignGiftTemplate.CalKey(month, day);
            SignGiftTemplate template;
            _map.TryGetValue(key, out template);
            if (template == null)
            {
                Module.Log.Error("SignGiftData.GetSignGiftTemplate can't find the key:" + month + "-"+ day);
            }
            return template;
        }
    }
    //签到组
    public class SignGiftGroup
    {
        List<SignGiftTemplate> _datas = new List<SignGiftTemplate>();
        public List<SignGiftTemplate> datas
        {
            get { return _datas; }
        }

        public void AddSignGiftData(SignGiftTemplate data)
        {
            _datas.Add(data);
        }

        /// <summary>
        /// Number of rows that SignGiftData.Init gathered for this month.
        /// </summary>
        public int GetGroupCount()
        {
            return _datas.Count;
        }
    }

    [Obfuscation(Exclude = true)]
    public class SignGiftTemplate : SignRewardTemplate
    {
        /// <summary>
        /// Packs month and day into one decimal key: month 3, day 15 gives 3 * 10000 + 15 = 30015.
        /// Keys stay distinct while day is below 10000.
        /// </summary>
        public static uint CalKey(uint month, uint day)
        {
            return month * 10000u + day;
        }
    }
}
