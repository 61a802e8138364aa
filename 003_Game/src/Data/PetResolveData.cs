using System.Collections.Generic;
using TELNERIO.Common.PetDef;

namespace Data
{
    /// <summary>
    /// What resolving a pet gives back and costs, by pet quality, resolve type (star, level or a
    /// soul type) and a level range.
    /// </summary>
    public class PetResolveData : DataSource
    {
        static PetResolveData _instance = null;
        private List<PetResolveTemplate> _datasheet = new List<PetResolveTemplate>();

        public PetResolveData()
        {

        }

        public static PetResolveData Instance()
        {
            if (_instance == null)
            {
                _instance = new PetResolveData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Pet_Resolve.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<PetResolveTemplate>(_datasheet);
        }

        /// <summary>
        /// The first row of the quality and type whose MinLevel..MaxLevel holds the level; a miss
        /// logs an error and returns null.
        /// </summary>
        public PetResolveTemplate GetResolveTemplate(ushort petQualityType, ushort levelType, ushort level)
        {
            foreach (PetResolveTemplate template in _datasheet)
            {
                if (template.PetQualityType == petQualityType && template.LevelType == levelType
                    && template.MinLevel <= level && level <= template.MaxLevel)
                {
                    return template;
                }
            }
            Module.Log.Error("PetResolveData.GetResolveTemplate can't find the template:" + petQualityType + " type:" + levelType + " level:" + level);
            return null;
        }
    }

    public class PetResolveTemplate : PetDecomposeTemplate
    {
        private List<PetResolveResult> _results;
        private List<PublicConsumeInfo> _consumes;

        /// <summary>
        /// The two result slots, built on first call; the list is shared.
        /// </summary>
        public List<PetResolveResult> GetResolveResult()
        {
            if (_results == null)
            {
                _results = new List<PetResolveResult>();
                _results.Add(new PetResolveResult(ResultID1, ResultCount1));
                _results.Add(new PetResolveResult(ResultID2, ResultCount2));
            }
            return _results;
        }

        /// <summary>
        /// The cost of resolving (ReqType1, ReqCount1), built on first call; an unset cost leaves
        /// the list empty.
        /// </summary>
        public List<PublicConsumeInfo> GetConsumeData()
        {
            if (_consumes == null)
            {
                _consumes = new List<PublicConsumeInfo>();
                if (ReqType1 != 0)
                {
                    PublicConsumeInfo info = new PublicConsumeInfo();
                    info.ConsumeType = ReqType1;
                    info.ConsumeCount = (int)ReqCount1;
                    _consumes.Add(info);
                }
            }
            return _consumes;
        }
    }

    public class PetResolveResult
    {
        public ushort ResultID;
        public ushort ResultCount;

        public PetResolveResult(ushort resultID, ushort resultCount)
        {
            ResultID = resultID;
            ResultCount = resultCount;
        }
    }
}
