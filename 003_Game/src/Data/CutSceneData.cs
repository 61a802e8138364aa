/*
 * Loads the cut scene table. Unlike the other tables, the rows are kept in a list, because many
 * rows share one CutSceneID. Init then buckets the rows by scene and orders each bucket by start
 * time, keeping table order for ties. A scene is fetched as one CutSceneGroup, and its rows are
 * read in order. Each row's Action is one of the CutSceneOperation numbers.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Cut scenes: each row is one timed action of a scene, grouped by CutSceneID in ascending
    /// Start.
    /// </summary>
    public class CutSceneData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static CutSceneData _instance = null;
        /// <summary>
        /// A list rather than a dictionary, since several rows share a CutSceneID and none is
        /// unique on its own.
        /// </summary>
        private List<CutSceneTemplate> _datasheet = new List<CutSceneTemplate>();
        /// <summary>
        /// Filled only by Init, so GetCutSceneGroup finds nothing until Init has run.
        /// </summary>
        private Dictionary<int, CutSceneGroup> _groups = new Dictionary<int, CutSceneGroup>();

        public static CutSceneData Instance()
        {
            if (_instance == null)
            {
                _instance = new CutSceneData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/CutScene_Template.csv");
        }

        override public void LoadData()
        {
            // The one-argument overload fills the list in table order; Init relies on that order
            // to break ties.
            LoadDataSheet<CutSceneTemplate>(_datasheet);
        }

        /// <summary>
        /// Rows of one scene keep their table order when they start at the same time.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Clearing first lets a second Init rebuild the groups rather than duplicating their
            // rows.
            _groups.Clear();
            foreach (CutSceneTemplate template in _datasheet)
            {
                CutSceneGroup group;
                // The first row seen for a scene creates its group, so no group is ever empty.
                if (!_groups.TryGetValue(template.CutSceneID, out group))
                {
                    group = new CutSceneGroup(template.CutSceneID);
                    _groups.Add(template.CutSceneID, group);
                }
                group.m_cutsceneTemplateList.Add(template);
            }
            foreach (CutSceneGroup group in _groups.Values)
            {
                List<CutSceneTemplate> list = group.m_cutsceneTemplateList;
                // The array is sorted while list still holds the table order, and the comparer
                // reads that order through list. That is why list is only cleared and refilled
                // after the sort.
                CutSceneTemplate[] sorted = list.ToArray();
                // Array.Sort is not stable, so equal Start values are ordered by each row's index
                // in the unsorted list. Rows A (Start 1), B (Start 0) and C (Start 1) come out as
                // B, A, C.
                System.Array.Sort(sorted, (a, b) => a.Start != b.Start ? a.Start.CompareTo(b.Start) : list.IndexOf(a).CompareTo(list.IndexOf(b)));
                list.Clear();
                list.AddRange(sorted);
            }
        }

        /// <summary>
        /// A missing scene logs an error and returns null.
        /// </summary>
        public CutSceneGroup GetCutSceneGroup(int id)
        {
            CutSceneGroup group;
            _groups.TryGetValue(id, out group);
            if (group == null)
            {
                Module.Log.Error("CutSceneData.GetCutSceneGroup can't find the cut scene:" + id);
            }
            return group;
        }
    }

    public class CutSceneGroup
    {
        private int _id;
        /// <summary>
        /// Rows of the scene in ascending Start once Init has run.
        /// </summary>
        public List<CutSceneTemplate> m_cutsceneTemplateList = new List<CutSceneTemplate>();

        public CutSceneGroup(int id)
        {
            // The ID is set only here, and nothing in the class changes it afterwards.
            _id = id;
        }

        public int GetID()
        {
            return _id;
        }
    }

    public class CutSceneTemplate
    {
        public int CutSceneID;
        /// <summary>
        /// Seconds from the scene's start; End is 0 for an action that does not end by itself.
        /// </summary>
        public float Start;
        public float End;
        /// <summary>
        /// A CutSceneOperation.
        /// </summary>
        public int Action;
        /// <summary>
        /// The scenario unit the action applies to.
        /// </summary>
        public uint UniqueID;
        public string StringParam1;
        public string StringParam2;
        public string StringParam3;
        public string StringParam4;
        public string StringParam5;

        public float GetDuration()
        {
            // A row with End 0 and Start 2 gives -2, so a negative result marks an action that
            // does not end by itself.
            return End - Start;
        }
    }

    /// <summary>
    /// The actions a cut scene row can hold, as its Action column numbers them.
    /// </summary>
    public class CutSceneOperation
    {
        /// <summary>
        /// Each constant is the value a row's Action column holds for that action.
        /// </summary>
        public const int DIALOG_CONTROL = 1;
        public const int CUTSCENE_CHAT = 2;
        public const int SHOW_CAPTION = 3;
        public const int SHOW_NAME = 4;
        public const int SOUND_PLAY = 5;
        public const int TIMESCALE = 6;
        public const int CHANGE_STATUS = 7;
        public const int CHANGE_MASK = 8;
        public const int ROLLOUT_MASK = 9;
        public const int OPENMASK_SHOW_BG = 10;
        public const int HIDE_MASK_CLOSE_BG = 11;
        public const int SHOW_BG = 12;
        public const int OPEN_UI = 13;
        public const int CLOSE_UI = 14;
        public const int SHOW_UI = 15;
        public const int HIDE_UI = 16;
        public const int TRIGGER_TUTORIAL = 17;
        public const int TUTORIAL_COMPLETE = 18;
        public const int FOLLOW_CUTSCENE = 19;
        public const int INTERRUPT_FINISH = 20;
        public const int NOOP_PLAYER = 21;
        public const int DOOP_PLAYER = 22;
        public const int SHOW_MAINPLAYER = 23;
        public const int HIDE_MAINPLAYER = 24;
        public const int SHOW_COSTAR = 25;
        public const int HIDE_COSTAR = 26;
        public const int SHOW_NPC = 27;
        public const int HIDE_NPC = 28;
        public const int GENERATE_NPC = 29;
        public const int DESTROY_UNIT = 30;
        public const int NPC_ROTATE = 31;
        public const int NPC_TRANSLATE = 32;
        public const int NPC_IDLE = 33;
        public const int NPC_ACTION_PLAY = 34;
        public const int ADD_FX = 35;
        public const int GENERATE_FX = 36;
        public const int JUMP_CAMERA = 37;
        public const int TRANSLATE_CAMERA = 38;
        public const int ROTATE_CAMERA = 39;
        public const int ANIMATE_CAMERA = 40;
        public const int SHAKE_CAMERA = 41;
    }
}
