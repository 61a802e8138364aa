/*
 * Reads the mail template table from its CSV file into a dictionary keyed by template ID, reached
 * through one shared instance made on first use; LoadData fills the dictionary that
 * GetMailTemplate reads.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// System mail texts and attachments, keyed by TemplateID.
    /// </summary>
    public class MailTemplateData : DataSource
    {
        /// <summary>
        /// Set by the first Instance call and reused after that.
        /// </summary>
        static MailTemplateData _instance = null;
        private Dictionary<ushort, MailTemplate> _datasheet = new Dictionary<ushort, MailTemplate>();

        public MailTemplateData()
        {

        }

        public static MailTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new MailTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Mail_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, MailTemplate>(_datasheet);
        }

        public MailTemplate GetMailTemplate(ushort templateID)
        {
            MailTemplate template;
            // On a miss TryGetValue leaves template null, so the check below catches unknown IDs.
            _datasheet.TryGetValue(templateID, out template);
            if (template == null)
            {
                // The miss is only logged and null is still returned, so callers must check the
                // result.
                Module.Log.Error("MailTemplateData.GetMailTemplate can't find the template:" + templateID);
            }
            return template;
        }
    }

    public class MailTemplate : TELNERIO.Common.MailDef.MailTemplate
    {
        public ushort key
        {
            get { return TemplateID; }
        }

        /// <summary>
        /// A mail with a PanelID offers a button that opens that panel.
        /// </summary>
        public bool HasGotoPanel()
        {
            // A PanelID of 0 means the mail has no panel button.
            return PanelID != 0;
        }
    }
}
