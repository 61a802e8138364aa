/*
 * Holds exam question rows read from the question CSV in a dictionary, reached through one lazily
 * created shared instance. LoadFile reads the file, LoadData fills the dictionary, and
 * GetQuestionTemplate answers lookups by question ID.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Exam questions keyed by ExamQuestionID.
    /// </summary>
    public class ExamQuestionData : DataSource
    {
        /// <summary>
        /// Created by the first Instance call and returned by every later one.
        /// </summary>
        static ExamQuestionData _instance = null;
        /// <summary>
        /// Empty until LoadData runs, so any lookup before that misses and logs.
        /// </summary>
        private Dictionary<ushort, ExamQuestionTemplate> _datasheet = new Dictionary<ushort, ExamQuestionTemplate>();

        public static ExamQuestionData Instance()
        {
            if (_instance == null)
            {
                _instance = new ExamQuestionData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Exam_Question.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, ExamQuestionTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public ExamQuestionTemplate GetQuestionTemplate(ushort id)
        {
            ExamQuestionTemplate template;
            // On a miss TryGetValue leaves template null, which the check below relies on.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("ExamQuestionData.GetQuestionTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    public class ExamQuestionTemplate : TELNERIO.Common.ExamDef.ExamQuestionTemplate
    {
        public ushort key
        {
            get { return ExamQuestionID; }
        }
    }
}
