using System.Collections.Generic;
using TELNERIO.Common.PetDef;

namespace Data
{
    /// <summary>
    /// Pet templates keyed by pet template ID and star level; star 0 is the pet as first obtained.
    /// </summary>
    public class PetTemplateData : DataSource
    {
        static PetTemplateData _instance = null;
        private Dictionary<uint, PetTemplate> _datasheet = new Dictionary<uint, PetTemplate>();
        private List<PetTemplate> _rideData = new List<PetTemplate>();

        public PetTemplateData()
        {

        }

        public static PetTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new PetTemplateData();
            }
            return _instance;
        }

        /// <summary>
        /// Every pet that can be ridden, at star 0, in table order; the list is shared.
        /// </summary>
        public List<PetTemplate> rideData
        {
            get { return _rideData; }
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Pet_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, PetTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _rideData.Clear();
            foreach (var pair in _datasheet)
            {
                PetTemplate template = pair.Value;
                if (template.PetStarLevel == 0 && template.CanRide())
                {
                    _rideData.Add(template);
                }
            }
        }

        /// <summary>
        /// A miss logs an error and returns null.
        /// </summary>
        public PetTemplate GetPetTemplate(ushort petTemplateID, int starLevel = 0)
        {
            PetTemplate template = FindPetTemplate(petTemplateID, starLevel);
            if (template == null)
            {
                Module.Log.Error("PetTemplateData.GetPetTemplate can't find the template:" + petTemplateID + " star:" + starLevel);
            }
            return template;
        }

        /// <summary>
        /// Like GetPetTemplate, without logging a miss.
        /// </summary>
        public PetTemplate FindPetTemplate(ushort petTemplateID, int starLevel)
        {
            PetTemplate template;
            _datasheet.TryGetValue(PetTemplate.MakeKey(petTemplateID, (ushort)starLevel), out template);
            return template;
        }
    }

    public class PetTemplate : TELNERIO.Common.PetDef.PetTemplate
    {
        public uint key
        {
            get { return MakeKey(PetTemplateID, PetStarLevel); }
        }

        public static uint MakeKey(ushort petTemplateID, ushort starLevel)
        {
            return ((uint)petTemplateID << 16) | starLevel;
        }

        public bool CanFight()
        {
            return PetFunctionType == TELNERIO.Common.PetDef.PetFunctionType.FIGHT || PetFunctionType == TELNERIO.Common.PetDef.PetFunctionType.FIGHT_AND_RIDE;
        }

        public bool CanRide()
        {
            return PetFunctionType == TELNERIO.Common.PetDef.PetFunctionType.RIDE || PetFunctionType == TELNERIO.Common.PetDef.PetFunctionType.FIGHT_AND_RIDE;
        }

        /// <summary>
        /// A ride can rise a star while the table has its next star level.
        /// </summary>
        public bool CanRideStar()
        {
            return CanRide() && PetTemplateData.Instance().FindPetTemplate(PetTemplateID, PetStarLevel + 1) != null;
        }

        /// <summary>
        /// GrowthRate is kept in hundredths; this is the value shown.
        /// </summary>
        public float GetShowGrowthRate()
        {
            return GrowthRate / 100f;
        }
    }
}
