using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Chat emoticons keyed by ID, and by the remark that stands for them in chat text.
    /// </summary>
    public class ChatExpressionData : DataSource
    {
        static ChatExpressionData _instance = null;
        private Dictionary<ushort, ChatExpressionTemplate> _datasheet = new Dictionary<ushort, ChatExpressionTemplate>();
        private Dictionary<string, ChatExpressionTemplate> _remarkMap = new Dictionary<string, ChatExpressionTemplate>();

        public static ChatExpressionData Instance()
        {
            if (_instance == null)
            {
                _instance = new ChatExpressionData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Chat_Expression.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, ChatExpressionTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _remarkMap.Clear();
            foreach (ChatExpressionTemplate template in _datasheet.Values)
            {
                if (!string.IsNullOrEmpty(template.Remark))
                {
                    _remarkMap[template.Remark] = template;
                }
            }
        }

        public Dictionary<ushort, ChatExpressionTemplate> GetData()
        {
            return _datasheet;
        }

        /// <summary>
        /// A missing ID returns null, logging an error when showError is set.
        /// </summary>
        public ChatExpressionTemplate GetTemplate(ushort id, bool showError = true)
        {
            ChatExpressionTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null && showError)
            {
                Module.Log.Error("ChatExpressionData.GetTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// By remark; chat text holds other brace tokens too, so a miss is logged only when
        /// showError is set.
        /// </summary>
        public ChatExpressionTemplate GetTemplate(string remark, bool showError = false)
        {
            ChatExpressionTemplate template = null;
            if (remark != null)
            {
                _remarkMap.TryGetValue(remark, out template);
            }
            if (template == null && showError)
            {
                Module.Log.Error("ChatExpressionData.GetTemplate can't find the template:" + remark);
            }
            return template;
        }
    }

    public class ChatExpressionTemplate
    {
        public ushort key
        {
            get { return ID; }
        }

        public ushort ID;
        /// <summary>
        /// The picture shown in the emoticon list.
        /// </summary>
        public string Filename;
        /// <summary>
        /// The text typed for the emoticon, inside braces.
        /// </summary>
        public string Remark;
        /// <summary>
        /// What the chat shows in place of the remark.
        /// </summary>
        public string Emoticon;
    }
}
