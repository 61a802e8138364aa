/*
 * Shows one chat message in a UIChatLabel, sends clicked links to ChatLogic.OnTriggerLink, and
 * empties the label when the dialog is cleared.
 */
using ProtoTable;
using Engine.UI;
using Game.GameLogic;
using Engine.Utility;

namespace Game.UI
{
    public class ChatProfileDialog : Dialog
    {
        Engine.UI.UIChatLabel m_chatContent;

        protected override void Awake()
        {
            base.Awake();

            m_chatContent = AddComponentToChild<Engine.UI.UIChatLabel>("ChatContent", true);
            m_chatContent.onClick = OnClickLink;
        }

        void OnClickLink(string link)
        {
            Game.GameLogic.ChatLogic.Instance().OnTriggerLink(link);
        }

        public void SetChatContent(string txt)
        {
            if (m_chatContent != null)
            {
                m_chatContent.content = txt;
            }
        }

        public override void Clear()
        {
            base.Clear();

            // Runs after the base clear so that a reopened dialog does not show the previous
            // message.
            SetChatContent(string.Empty);
        }
    }
}
