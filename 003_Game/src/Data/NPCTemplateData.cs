using System.Collections.Generic;
using TELNERIO.Common.NpcDef;

namespace Data
{
    /// <summary>
    /// NPC templates keyed by NPCTemplateID. Init also lists, for each NPC, the quests it starts
    /// and the quests it finishes (from the quest table's StartNPCID and FinishNPCID).
    /// </summary>
    public class NPCTemplateData : DataSource
    {
        static NPCTemplateData _instance = null;
        private Dictionary<ushort, NPCTemplate> _datasheet = new Dictionary<ushort, NPCTemplate>();

        public NPCTemplateData()
        {

        }

        public static NPCTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new NPCTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/NPC_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, NPCTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            foreach (var pair in _datasheet)
            {
                pair.Value.startQuests.Clear();
                pair.Value.finishQuests.Clear();
            }
            NPCTemplate npc;
            foreach (var pair in QuestTemplateData.Instance().data)
            {
                QuestTemplate quest = pair.Value;
                if (quest.StartNPCID != 0 && _datasheet.TryGetValue(quest.StartNPCID, out npc))
                {
                    npc.startQuests.Add(quest);
                }
                if (quest.FinishNPCID != 0 && _datasheet.TryGetValue(quest.FinishNPCID, out npc))
                {
                    npc.finishQuests.Add(quest);
                }
            }
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public NPCTemplate GetNPCTemplate(ushort npcTemplateID)
        {
            NPCTemplate template;
            _datasheet.TryGetValue(npcTemplateID, out template);
            if (template == null)
            {
                Module.Log.Error("NPCTemplateData.GetNPCTemplate can't find the template:" + npcTemplateID);
            }
            return template;
        }
    }

    public class NPCTemplate : NpcBaseTemplateData
    {
        internal List<QuestTemplate> startQuests = new List<QuestTemplate>();
        internal List<QuestTemplate> finishQuests = new List<QuestTemplate>();

        public ushort key
        {
            get { return NPCTemplateID; }
        }

        public bool IsBoss()
        {
            return SocialLevel == NPCSocialLevel.NPCSL_BOSS;
        }

        public bool IsNoCombatNPC()
        {
            return Sort == NPCSort.NPCS_NONBATTLE;
        }

        public bool IsStationNPC()
        {
            return Sort == NPCSort.NPCS_STATION;
        }

        public bool IsPet()
        {
            return Sort == NPCSort.NPCS_PET;
        }

        /// <summary>
        /// The damage rank is shown where the loot goes to the top damage dealer.
        /// </summary>
        public bool IsShowDamageRank()
        {
            return BelongType == NpcBelongMode.MAX_DAMAGE;
        }

        /// <summary>
        /// The quests this NPC starts; the list is shared.
        /// </summary>
        public List<QuestTemplate> GetStartQuest()
        {
            return startQuests;
        }

        /// <summary>
        /// The quests this NPC finishes; the list is shared.
        /// </summary>
        public List<QuestTemplate> GetFinishQuest()
        {
            return finishQuests;
        }
    }
}
