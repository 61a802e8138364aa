/*
 * Handles the server notice of a newly gained title. The title is stored in TitleManager, and if
 * its template exists, one reusable prompt dialog is created or shown again with the title's
 * picture. The last notified title ID is kept in m_titleID, so pressing use sends a request for
 * that title and closes the prompt. The dialog's dispose handler clears m_dialog, so the next
 * notice builds a fresh prompt.
 */
using PKit;
using Data;
using Game.UI;
using World;
using TELNERIO.Proto.SS2C_Common;

namespace Game.GameLogic
{
    /// <summary>
    /// A newly gained title is added to TitleManager and offered in a prompt; the prompt's use
    /// button asks the server to put the title on.
    /// </summary>
    public class AutoUseTitleLogic : LogicBase
    {
        private static AutoUseTitleLogic s_instance = null;
        private AutoUseTitleDialog m_dialog = null;
        private ushort m_titleID = 0;

        public AutoUseTitleLogic()
        {
            // Each constructed instance registers its own handler; Instance creates just one and
            // keeps it.
            MessageCenter.Instance().Register<NotifyRoleNewTitle>(OnNetNotifyRoleNewTitle);
        }

        public static AutoUseTitleLogic Instance()
        {
            return s_instance ?? (s_instance = new AutoUseTitleLogic());
        }

        private void OnNetNotifyRoleNewTitle(NotifyRoleNewTitle msg)
        {
            // The title is added before the template check, so a title with an unknown template
            // still reaches TitleManager but shows no prompt.
            WorldSingleton<TitleManager>.Instance().AddTitle(msg.new_title_data);
            TitleTemplate template = TitleTemplateData.Instance().GetTitleTemplate(msg.new_title_data.title_id);
            if (template == null)
            {
                return;
            }
            // A later notice overwrites this, so the use button always targets the most recently
            // notified title.
            m_titleID = msg.new_title_data.title_id;
            if (m_dialog == null)
            {
                m_dialog = UIAssets.CreateDialog<AutoUseTitleDialog>(UIAssets.TITLE, "AutoUseTitleDialog");
                if (m_dialog == null)
                {
                    return;
                }
                AddDialog(m_dialog);
                m_dialog.disposeHandle += () => m_dialog = null;
            }
            m_dialog.Show();
            m_dialog.SetTitleSprite(template.Picture);
        }

        public void OnTriggerAutoUse()
        {
            TELNERIO.Proto.C2SS_Common.RequestUseRoleTitle msg = new TELNERIO.Proto.C2SS_Common.RequestUseRoleTitle();
            msg.title_id = m_titleID;
            msg.is_cancel = false;
            CommManager.Instance().Send(msg);
            if (m_dialog != null)
            {
                m_dialog.Close();
            }
        }
    }
}
