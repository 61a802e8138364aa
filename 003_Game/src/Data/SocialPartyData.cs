/*
 * Loads the social party table into a flat list, and Init then builds a map from social type to
 * that type's rows. Lookups go through the map. GetPartyTemplate first gets the group for the
 * type, then searches that group by PartyID. Init reads the list, so it relies on LoadData having
 * filled it first.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Social parties grouped by social type (couple, brother), in table order.
    /// </summary>
    public class SocialPartyData : DataSource
    {
        static SocialPartyData _instance = null;
        private List<SocialPartyTemplate> _datasheet = new List<SocialPartyTemplate>();
        private Dictionary<ushort, List<SocialPartyTemplate>> _groups = new Dictionary<ushort, List<SocialPartyTemplate>>();

        public static SocialPartyData Instance()
        {
            if (_instance == null)
            {
                _instance = new SocialPartyData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Social_Party.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<SocialPartyTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Clearing first lets a repeated Init rebuild the groups from scratch, instead of
            // adding rows to the old lists a second time.
            _groups.Clear();
            foreach (SocialPartyTemplate template in _datasheet)
            {
                List<SocialPartyTemplate> group;
                // The first row of a type creates its list and later rows append to it, so each
                // group keeps table order. For example, rows of types 1, 2, 1 give group 1 = [row
                // one, row three] and group 2 = [row two].
                if (!_groups.TryGetValue(template.SocialType, out group))
                {
                    group = new List<SocialPartyTemplate>();
                    _groups[template.SocialType] = group;
                }
                group.Add(template);
            }
        }

        /// <summary>
        /// A social type with no parties logs an error and returns null.
        /// </summary>
        public List<SocialPartyTemplate> GetPartyGroup(ushort socialType)
        {
            List<SocialPartyTemplate> group;
            _groups.TryGetValue(socialType, out group);
            if (group == null)
            {
                Module.Log.Error("SocialPartyData.GetPartyGroup can't find the group:" + socialType);
            }
            return group;
        }

        /// <summary>
        /// A missing party logs an error and returns null.
        /// </summary>
        public SocialPartyTemplate GetPartyTemplate(ushort socialType, ushort partyID)
        {
            List<SocialPartyTemplate> group = GetPartyGroup(socialType);
            if (group != null)
            {
                // Find returns the first match, so if a PartyID repeats within one type, only its
                // earliest row is ever returned.
                SocialPartyTemplate template = group.Find(t => t.PartyID == partyID);
                if (template != null)
                {
                    return template;
                }
                // Reached only when the group exists. A missing group was already logged by
                // GetPartyGroup, so each miss logs once.
                Module.Log.Error("SocialPartyData.GetPartyTemplate can't find the template:" + socialType + "," + partyID);
            }
            return null;
        }
    }

    /// <summary>
    /// The protocol's family party row, with the social type (FamilyMemberType) it belongs to.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class SocialPartyTemplate : TELNERIO.Common.FamilyDef.FamilyPartyTemplate
    {
        /// <summary>
        /// Init groups rows by this value, so the same PartyID can appear under different social
        /// types without clashing.
        /// </summary>
        public ushort SocialType;
    }
}
